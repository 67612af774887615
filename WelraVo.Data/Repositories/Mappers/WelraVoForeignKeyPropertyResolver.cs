using Dommel;
using System;
using System.Reflection;

namespace WelraVo.Data.Repositories.Mappers
{
    /// <summary>
    /// The key that points at a type X is named Id + X's name: Item.IdItemLinha, ItemLinha.IdLinha,
    /// Linha.IdGrupo and ItemDiametroTipo.IdDiametroTipo.
    /// </summary>
    public class WelraVoForeignKeyPropertyResolver : IForeignKeyPropertyResolver
    {
        public PropertyInfo ResolveForeignKeyProperty(Type sourceType, Type includingType, out ForeignKeyRelation foreignKeyRelation)
        {
            foreignKeyRelation = ForeignKeyRelation.OneToOne;
            return sourceType.GetProperty("Id" + includingType.Name);
        }
    }
}
