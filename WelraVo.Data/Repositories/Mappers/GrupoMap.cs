using Dapper.FluentMap.Dommel.Mapping;
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories.Mappers
{
    /// <summary>
    /// Classe que faz o mapeamento da classe <see cref="Grupo"/> entre c# e banco de dados.
    /// </summary>
    public class GrupoMap : DommelEntityMap<Grupo>
    {
        /// <summary>
        /// Método construtor que faz o mapeamento da classe <see cref="Grupo"/> entre c# e banco de dados.
        /// </summary>
        public GrupoMap()
        {
            ToTable("Grupo");
            Map(x => x.Id).ToColumn("Id").IsKey();
            Map(x => x.Nome).ToColumn("Nome");
            // Indice is stored so that groups can keep a position of their own.
            Map(x => x.Indice).ToColumn("Indice");
        }
    }
}
