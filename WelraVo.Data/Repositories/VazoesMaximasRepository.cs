/*
 * Gives VazoesMaximas the inherited GenericRepository operations and adds nothing more.
 */
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories
{
    public class VazoesMaximasRepository : GenericRepository<VazoesMaximas>
    {
        public VazoesMaximasRepository() : base() { }
    }
}
