/*
 * Repository for Grupo that uses only GenericRepository's inherited operations.
 */
using WelraVo.Data.Model;
using WelraVo.Data.Repositories.Interfaces;

namespace WelraVo.Data.Repositories
{
    public class GrupoRepository : GenericRepository<Grupo>
    {

    }
}
