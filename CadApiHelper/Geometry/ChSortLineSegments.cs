using System;
using System.Collections.Generic;
using System.Linq;

namespace CadApiHelper.Geometry
{
    /// <summary>
    /// Uma classe para ordernar linhas consecutivas.
    /// </summary>
    public static class ChSortLineSegments
    {
        /// <summary>
        /// A partir de uma lista de <see cref="IChLineSegment"/>, 
        /// ordena os segmentos para que possa ser agrupado
        /// em uma polyline.
        /// </summary>
        /// <param name="lines">Uma lista de <see cref="IChLineSegment"/>.</param>
        /// <param name="sortClockwise">Classifique os pontos na ordem de desenho 
        /// (no sentido horário) ou contrário (no sentido anti-horário).</param>
        public static List<List<IChLineSegment>> SortConsecutiveLineSegments(List<IChLineSegment> lines, 
            bool sortClockwise = true)
        {
            // An empty or null input returns an empty list of groups, never null.
            var gruposDeLinhas = new List<List<IChLineSegment>>();

            if (lines == null || lines.Count == 0) 
                return gruposDeLinhas;

            // Faz uma cópia da lista.
            lines = lines.ToList();

            // Agrupar linhas consecutivas
            AgruparSegmentosConsecutivos(gruposDeLinhas, lines);
            
            // Ordenar os segmentos de linhas do grupo.
            OrdernarGrupoSegmento(gruposDeLinhas);

            // Ordenar o sentido de ordenação dos pontos do segmemnto.
            OrdenaSentidoGrupoSegmento(gruposDeLinhas, sortClockwise);
            // The outer list is a copy, but the segment objects are shared with the caller, and
            // some of them have had their direction flipped in place.
            return gruposDeLinhas;
        }

        /// <summary>
        /// Adiciona a linha em questão no grupo, caso seja consecutiva a última linha no grupo.
        /// </summary>
        /// <param name="linhaRef">O segmento de linha analisado.</param>
        /// <param name="linhas">Uma lista de segmentos de linhas colecionador.</param>
        /// <param name="grupo">Um grupo de segmentos de linhas consecutivas.</param>
        private static void AddLinhaGrupo(IChLineSegment linhaRef,
            List<IChLineSegment> linhas, List<IChLineSegment> grupo)
        {
            // Runs backwards so RemoveAt keeps the lower indexes valid; the recursive calls below
            // can also shrink the list.
            for (int i = linhas.Count - 1; i >= 0; i--)
            {
                // Verifica se foi alterado o tamanho da lista,
                // com o item inicia como final da lista.
                if (i > linhas.Count - 1)
                {
                    // After recursion removes items, the index is clamped back to the new end of
                    // the list.
                    i = linhas.Count;
                    continue;
                }

                IChLineSegment linha = linhas[i];

                //------------
                // Tolerância global, com valores menores que 0.0025 
                // se perde nas casas decimais não calaculado totamente até o fim.
                // Tolerância local.
                double tol = 0.0025;
                // Verifica se o startPoint ou enmdPoint da linha é equivalente ao startPoint da linhaRef.
                if (linhaRef.StartPoint.Equals(linha.StartPoint, tol) || linhaRef.StartPoint.Equals(linha.EndPoint, tol))
                {
                    // Obtem o valor do indice da lista grupo, 
                    // então insere o mais próximo possivel do lado esquerdo, 
                    // e assim conclui alinhar convenientemente os segmentos.
                    var indice = grupo.IndexOf(linhaRef);
                    // The segment goes at the end of the group where linhaRef sits: first when
                    // linhaRef is first, else last.
                    if (indice != 0)
                        indice = grupo.Count();
                    // Links are found by endpoint matches only, with a tolerance of 0.0025.
                    grupo.Insert(indice, linha);

                    // Remove o segmento que foi efetivado e processado.
                    linhas.RemoveAt(i);

                    // Faz a mesma verificação dessa vez com o lado direito da linha,
                    // para verificar se continua existindo possíveis segmentos para se agrupar.
                    AddLinhaGrupo(linha, linhas, grupo);
                }
                else if (linhaRef.EndPoint.Equals(linha.StartPoint, tol) || linhaRef.EndPoint.Equals(linha.EndPoint, tol))
                {
                    // Also at the end of the group where linhaRef sits; a lone linhaRef takes it
                    // after itself.
                    grupo.Insert(grupo.Count > 1 && grupo.IndexOf(linhaRef) == 0 ? 0 : grupo.Count, linha);

                    // Remove o segmento que foi processado.
                    linhas.RemoveAt(i);

                    // Faz recursivamente até que não exista mais segmentos coincidentes.
                    AddLinhaGrupo(linha, linhas, grupo);
                }
            }
        }

        /// <summary>
        /// Agrupa as linhaas consecutivas um lado da outra e armazena.
        /// </summary>
        /// <param name="result">Armazena os grupos encontrados.</param>
        /// <param name="linhas">Um segmento se não houver consecutivo.</param>
        private static void AgruparSegmentosConsecutivos(List<List<IChLineSegment>> result, List<IChLineSegment> linhas)
        {
            // Every segment ends up in exactly one group; a segment with no neighbour becomes a
            // group of one.
            if (result == null)
                return;

            // Percorre os segmentos da lista.
            for (int i = linhas.Count - 1; i >= 0; i--)
            {
                // Verifica se a quantidade de itens foi alterada.
                if (i > linhas.Count - 1)
                {
                    // The recursive grouping can remove many segments, so the index is reset to
                    // the end of the list.
                    i = linhas.Count;
                    continue;
                }
 
                // Lista auxiliar do grupo alinhados.
                var grupo = new List<IChLineSegment>();

                // Definimos o atual sendo lista como o primeiro segmento.
                var linha = linhas[i];

                // Adiciona o segmento na lista auxiliar.
                grupo.Add(linha);

                // Remove o mesmo da lista.
                linhas.RemoveAt(i);

                // Adicionamos os próximo segmentos consecutivos no grupo,
                // se necessário.
                AddLinhaGrupo(linha, linhas, grupo);

                // Terminada a verificação dos segmentos consecutivos,
                // adciona o grupo na lista de grupos.
                result.Add(grupo);
            }
        }

        /// <summary>
        /// Invertendo o sentido de ordenação dos pontos do segmento, se necessário.
        /// </summary>
        /// <param name="gruposDeLinhas">Rretorna grupos de segmentos consecutivos.</param>
        /// <param name="ordenarSentidoHorario">Classifique os sentido dos pontos 
        /// de desenho (no sentido horário) 
        /// ou (no sentido anti-horário).</param>
        private static void OrdenaSentidoGrupoSegmento(List<List<IChLineSegment>> gruposDeLinhas, 
            bool ordenarSentidoHorario)
        {
            // Percorre os segmentos consecutivos da lista.
            // Se o sentido horário retorna os sentido anti-horário,
            // invertendo os sentido dos pontos dos segmentos.
            int pontosToFora = 0;
            // These are reset for each group; the count of shifted midpoints that land inside
            // decides the direction.
            int pontosToDentro = 0;
            foreach (var grupo in gruposDeLinhas)
            {
                // Precisa de no mínimo uma área com três pontos.
                if (grupo.Count() < 3)
                    continue;

                // Monta um poligono com os segmentos do grupo.
                var poligono = new ChPolyline(grupo, true);
                // Each group is judged on its own counts.
                pontosToFora = 0;
                pontosToDentro = 0;

                // Percorre os pontos dos segmentos para verificar 
                // quantos pontos estão dentro do poligono e vice-versa.
                foreach (IChLineSegment line in grupo)
                {
                    // Verifica se está dentro do poliogono, 
                    // somente obtendo o ponto médio do segmento e
                    // deslocando uma distância mínima usando o angulo do vetor normal,
                    // para obter a posição filha do segmento ponto médio.
                    if (poligono.IsPointInside2D(line.MidPoint.PolarPoint(line.Normal.Angle, 0.0001), 0.001))
                        pontosToDentro++;
                    else
                        pontosToFora++;
                }

                // Se a lista de pontos estão no sentido anti-horário,
                // então invertemos o sentido dos pontos dos segmentos.
                if ((!ordenarSentidoHorario && pontosToFora > pontosToDentro) || 
                    (ordenarSentidoHorario && pontosToDentro > pontosToFora))
                {
                    // The whole group is flipped and its order reversed, so each segment still
                    // starts where the previous one ends.
                    foreach (var item in grupo)
                        item.ChangeOrientation();
                    grupo.Reverse();
                }
            }
        }

        /// <summary>
        /// Ordenar os pontos do segmento do grupo de segmento passado.
        /// </summary>
        /// <param name="grupos">Os agrupamentos de segmentos consecutivos.</param>
        private static void OrdernarGrupoSegmento(List<List<IChLineSegment>> grupos)
        {
            // Percorre os grupos dos segmentos consecutivos
            foreach (var grupo in grupos)
            {
                // The orientation is aligned so that each segment starts where the previous one
                // ends.
                if (grupo.Count >= 2)
                {
                    var _line1 = grupo[0];
                    // The first segment is turned to end where the second one meets it.
                    if (_line1.StartPoint.Equals(grupo[1].StartPoint, 0.0025) || _line1.StartPoint.Equals(grupo[1].EndPoint, 0.0025))
                        _line1.ChangeOrientation();
                    for (int i = 1; i < grupo.Count(); i++)
                    {
                        // Inverter orientação de pontos da line2
                        // quando seu ponto final coincide com o ponto final da linha anterior.
                        if (_line1.EndPoint.Equals(grupo[i].EndPoint, 0.0025))
                            grupo[i].ChangeOrientation();

                        // Inverter orientação de pontos da line2
                        if (_line1.StartPoint.Equals(grupo[i].StartPoint, 0.0025))
                            grupo[i].ChangeOrientation();

                        // Compares against the segment that may have just been flipped, so the
                        // alignment carries down the chain.
                        _line1 = grupo[i];
                    }
                }
            }
        }
    }
}
