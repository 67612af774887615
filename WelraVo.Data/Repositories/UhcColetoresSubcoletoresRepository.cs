/*
 * Gives UhcColetoresSubcoletores the inherited GenericRepository operations and adds no members of
 * its own.
 */
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories
{
    public class UhcColetoresSubcoletoresRepository : GenericRepository<UhcColetoresSubcoletores>
    {
        public UhcColetoresSubcoletoresRepository() : base() { }
    }
}
