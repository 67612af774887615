/*
 * Gives PesoRelativoAguaFria the inherited GenericRepository operations and adds nothing more.
 */
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories
{
    public class PesoRelativoAguaFriaRepository : GenericRepository<PesoRelativoAguaFria>
    {
        public PesoRelativoAguaFriaRepository() { }
    }
}
