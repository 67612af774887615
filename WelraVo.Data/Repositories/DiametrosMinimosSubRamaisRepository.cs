/*
 * Repository for DiametrosMinimosSubRamais rows, with only what GenericRepository provides.
 */
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories
{
    public class DiametrosMinimosSubRamaisRepository : GenericRepository<DiametrosMinimosSubRamais>
    {
    }
}
