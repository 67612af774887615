/*
 * Exposes only the inherited GenericRepository operations for UhcDnMinimo, with nothing added.
 */
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories
{
    public class UhcDnMinimoRepository : GenericRepository<UhcDnMinimo>
    {
        public UhcDnMinimoRepository() : base() { }
    }
}
