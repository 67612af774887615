/*
 * Exposes only the inherited GenericRepository operations for RamaisEsgoto, with nothing added.
 */
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories
{
    public class RamaisEsgotoRepository : GenericRepository<RamaisEsgoto>
    {
        public RamaisEsgotoRepository() : base() { }
    }
}
