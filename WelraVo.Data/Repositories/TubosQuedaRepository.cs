/*
 * Exposes only the inherited GenericRepository operations for TubosQueda, with nothing added.
 */
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories
{
    public class TubosQuedaRepository : GenericRepository<TubosQueda>
    {
        public TubosQuedaRepository() : base() { }
    }
}
