/*
 * Maps ColunaVentilacao to its same-named table, with each property tied to the column of the same
 * name and Id as the key.
 */
using Dapper.FluentMap.Dommel.Mapping;
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories.Mappers
{
    /// <summary>
    /// Declared without an access modifier, so the map is internal to this assembly, unlike most of
    /// the other maps.
    /// </summary>
    class ColunaVentilacaoMap : DommelEntityMap<ColunaVentilacao>
    {
        public ColunaVentilacaoMap()
        {
            ToTable("ColunaVentilacao");
            Map(x => x.Id).ToColumn("Id").IsKey();
            Map(x => x.Dn).ToColumn("Dn");
            Map(x => x.Uhc).ToColumn("Uhc");
            // There are eight ComprimentoMax columns, DN40 through DN300. Adding another diameter
            // needs both a new property and a new line here.
            Map(x => x.ComprimentoMaxDn40).ToColumn("ComprimentoMaxDn40");
            Map(x => x.ComprimentoMaxDn50).ToColumn("ComprimentoMaxDn50");
            Map(x => x.ComprimentoMaxDn75).ToColumn("ComprimentoMaxDn75");
            Map(x => x.ComprimentoMaxDn100).ToColumn("ComprimentoMaxDn100");
            Map(x => x.ComprimentoMaxDn150).ToColumn("ComprimentoMaxDn150");
            Map(x => x.ComprimentoMaxDn200).ToColumn("ComprimentoMaxDn200");
            Map(x => x.ComprimentoMaxDn250).ToColumn("ComprimentoMaxDn250");
            Map(x => x.ComprimentoMaxDn300).ToColumn("ComprimentoMaxDn300");
        }
    }
}
