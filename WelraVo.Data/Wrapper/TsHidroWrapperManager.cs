/*
 * Builds a tree of group, line, diameter type and item wrappers from the items in ItensDb. Items
 * are grouped by the group of their line, then by line. Each line's items are then spread over the
 * names of the diameter types they list, so one item can appear under several diameters. Groups,
 * lines and items are ordered with preferred entries first, diameters by numeric value, and items
 * repeated under one diameter name are collapsed to one.
 */
using WelraVo.Data.DataAccess;
using WelraVo.Data.Model;
using System.Collections.Generic;
using System.Linq;

namespace WelraVo.Data.Wrapper
{
    public static class TsHidroWrapperManager
    {
        public static List<GrupoWrapper> GetItemsGruoupByGrupo()
        {
            // Grouping on Grupo uses its Id-based Equals and GetHashCode, so lines referencing
            // separate Grupo instances with the same Id land in one group. Descending order on a
            // bool puts true first.
            var listaGrupos = from x in ItensDb.Instance.Items
                              group x by x.ItemLinha.Linha.Grupo into g
                              orderby g.Key.Preferencial descending
                              select g;

            List<GrupoWrapper> grupos = new List<GrupoWrapper>();
            foreach (var gGrupo in listaGrupos)
            {
                GrupoWrapper wGrupo = new GrupoWrapper { Model = gGrupo.Key, Linhas = new List<LinhaWrapper>() };
                // Same grouping one level down, keyed on the Linha of each item.
                foreach (var gLinha in from x in gGrupo group x by x.ItemLinha.Linha into g orderby g.Key.Preferencial descending select g)
                {
                    LinhaWrapper wLinha = new LinhaWrapper { Model = gLinha.Key, DiametroTipos = new List<DiametroTipoWrapper>() };

                    // Holds one entry per item and diameter pair, keyed by diameter name so that
                    // equally named diameters from different items merge below.
                    List<DiametroTipoItem> listaDiamentroItem = new List<DiametroTipoItem>();
                    foreach (Item item in gLinha)
                    {
                        // Items without diameter types add nothing. A line whose items have none
                        // still gets added, with an empty DiametroTipos list.
                        if (item.DiametroTipos != null && item.DiametroTipos.Count > 0)
                        {
                            foreach (DiametroTipo dt in item.DiametroTipos)
                            {
                                listaDiamentroItem.Add(new DiametroTipoItem()
                                {
                                    NomeDiametroTipo = dt.Nome
                                    ,
                                    DiametroTipo = dt
                                    ,
                                    Item = item
                                });

                            }
                        }
                    }

                    // The descending name order only decides which group is built first; the list
                    // is re-sorted numerically afterwards.
                    var diamtros = from x in listaDiamentroItem group x by x.NomeDiametroTipo into g orderby g.Key descending select g;
                    foreach (var gDiametro in diamtros)
                    {
                        // Entries whose diameter has a null name are dropped.
                        if (gDiametro.Key != null)
                        {
                            // The first DiametroTipo in the name group stands for all of them;
                            // others with the same name but a different Id are not kept.
                            DiametroTipoWrapper dtWrapper = new DiametroTipoWrapper
                            {
                                Model = gDiametro.First().DiametroTipo,
                                Items = GetItens(gDiametro)
                            };
                            wLinha.DiametroTipos.Add(dtWrapper);
                        }
                    }
                    if (wLinha.DiametroTipos != null && wLinha.DiametroTipos.Count > 0)
                    {
                        // Orders ascending by the value from DiamentroNumericoConverter, replacing
                        // the name order.
                        wLinha.DiametroTipos = wLinha.DiametroTipos.OrderBy(x => x.DiamentroNumerico).ToList();
                    }

                    wGrupo.Linhas.Add(wLinha);
                }
                if (wGrupo.Linhas != null && wGrupo.Linhas.Count > 0)
                {
                    // Lines were already produced in Preferencial order. OrderByDescending is a
                    // stable sort, so this keeps that order, with ties left as they were.
                    wGrupo.Linhas = wGrupo.Linhas.OrderByDescending(x => x.Model.Preferencial).ToList();
                }
                grupos.Add(wGrupo);
            }
            // Same for groups: preferred groups first, ties kept in their grouping order.
            grupos = grupos.OrderByDescending(x => x.Model.Preferencial).ToList();
            return grupos;
        }


        /// <summary>
        /// Wraps each item of one diameter name, keeps the first wrapper per item Id, and puts
        /// items whose ItemLinha is preferred first. An item listing two diameter types with the
        /// same name appears twice in the group but once in the result.
        /// </summary>
        private static List<ItemWrapper> GetItens(IGrouping<string, DiametroTipoItem> gDiametro)
        {
            var listaAgrupada = from x in gDiametro.Select(s => new ItemWrapper(s.Item)) group x by x.Id into g select g;
            List<ItemWrapper> listaItens = new List<ItemWrapper>();
            foreach (var item in listaAgrupada)
            {
                listaItens.Add(item.First());
            }
            if (listaItens.Count > 0)
            {
                listaItens = listaItens.OrderByDescending(x => x.Model.ItemLinha.Preferencial).ToList();
            }
            return listaItens;
        }
    }
}
