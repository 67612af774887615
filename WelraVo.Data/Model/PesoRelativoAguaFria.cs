/*
 * Table row giving, per AparelhoSanitario and PecaUtilizacao, an abbreviation, a design flow and a
 * relative weight. Value equality covers the five data columns, with a matching hash and == / !=
 * operators, and Clone yields a new instance with the same six values.
 */
using WelraVo.Data.Repositories.Interfaces;
using System;
using System.Collections.Generic;

namespace WelraVo.Data.Model
{
    [Serializable]
    public class PesoRelativoAguaFria : IEntityId, IEquatable<PesoRelativoAguaFria>
    {
        public long Id { get; set; }

        public string AparelhoSanitario { get; set; }

        public string PecaUtilizacao { get; set; }

        public string Abreviatura { get; set; }

        public double VazaoProjeto { get; set; }

        public double PesoRelativo { get; set; }

        /// <summary>
        /// Copies Id as well, so the clone is equal to the source and carries the same key.
        /// </summary>
        public PesoRelativoAguaFria Clone()
        {
            return new PesoRelativoAguaFria
            {
                Id = this.Id,
                AparelhoSanitario = this.AparelhoSanitario,
                PecaUtilizacao = this.PecaUtilizacao,
                Abreviatura = this.Abreviatura,
                VazaoProjeto = this.VazaoProjeto,
                PesoRelativo = this.PesoRelativo
            };
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as PesoRelativoAguaFria);
        }

        /// <summary>
        /// Id is not compared, so rows with different keys but identical values count as equal; the
        /// cast makes the null test a reference check rather than the overloaded operator.
        /// </summary>
        public bool Equals(PesoRelativoAguaFria other)
        {
            return (object)other != null &&
                   this.AparelhoSanitario == other.AparelhoSanitario &&
                   this.PecaUtilizacao == other.PecaUtilizacao &&
                   this.Abreviatura == other.Abreviatura &&
                   this.VazaoProjeto == other.VazaoProjeto &&
                   this.PesoRelativo == other.PesoRelativo;
        }

        /// <summary>
        /// Folds the same five members as Equals, so equal rows hash alike; null strings hash to
        /// zero through the default comparer.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = -799151348;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.AparelhoSanitario);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.PecaUtilizacao);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.Abreviatura);
            hashCode = hashCode * -1521134295 + this.VazaoProjeto.GetHashCode();
            hashCode = hashCode * -1521134295 + this.PesoRelativo.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Goes through the default comparer, so two nulls are equal and a single null is not.
        /// </summary>
        public static bool operator ==(PesoRelativoAguaFria left, PesoRelativoAguaFria right)
        {
            return EqualityComparer<PesoRelativoAguaFria>.Default.Equals(left, right);
        }

        public static bool operator !=(PesoRelativoAguaFria left, PesoRelativoAguaFria right)
        {
            return !(left == right);
        }
    }
}
