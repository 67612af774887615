/*
 * Gives UhcAparelhosNaoRelacionados the inherited GenericRepository operations and adds no members
 * of its own.
 */
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories
{
    public class UhcAparelhosNaoRelacionadosRepository : GenericRepository<UhcAparelhosNaoRelacionados>
    {
        public UhcAparelhosNaoRelacionadosRepository() : base() { }
    }
}
