/*
 * Gives RamalVentilacaoComVaso the inherited GenericRepository operations and adds nothing more.
 */
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories
{
    public class RamalVentilacaoComVasoRepository : GenericRepository<RamalVentilacaoComVaso>
    {
        public RamalVentilacaoComVasoRepository() { }
    }
}
