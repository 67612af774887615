/*
 * Row giving, for a diameter Dn, four integer values under the Declividade columns; equality and
 * hash use Dn alone.
 */
using WelraVo.Data.Repositories.Interfaces;
using System;

namespace WelraVo.Data.Model
{
    public class UhcColetoresSubcoletores : IEntityId, IEquatable<UhcColetoresSubcoletores>
    {
        public long Id { get; set; }

        public int Dn { get; set; }

        public int Declividade_05 { get; set; }

        public int Declividade_1 { get; set; }

        public int Declividade_2 { get; set; }

        public int Declividade_4 { get; set; }

        /// <summary>
        /// Matches the typed overload: only Dn decides, so two rows with the same Dn but different
        /// Ids or column values are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            UhcColetoresSubcoletores other = obj as UhcColetoresSubcoletores;
            return other != null && this.Dn == other.Dn;
        }

        public bool Equals(UhcColetoresSubcoletores other)
        {
            if (other == null)
                return false;
            if (object.ReferenceEquals(this, other))
                return true;
            return other.Dn == this.Dn;
        }

        public override int GetHashCode()
        {
            return this.Dn.GetHashCode();
        }
    }
}
