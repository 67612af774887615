/*
 * Row of a sizing table: for one Dn and Uhc pair it stores a maximum length for each candidate
 * diameter from 40 to 300. GetDn and GetComprimentoMaximo scan those columns in the same ascending
 * order. They pick the smallest candidate whose limit covers a given height, returning the
 * diameter or its limit respectively. Two rows with the same Dn and Uhc are equal regardless of
 * Id.
 */
using WelraVo.Data.Repositories.Interfaces;
using System;

namespace WelraVo.Data.Model
{
    public class ColunaVentilacao : IEntityId, IEquatable<ColunaVentilacao>
    {
        public long Id { get; set; }
        public int Dn { get; set; }
        public int Uhc { get; set; }
        public int ComprimentoMaxDn40 { get; set; }
        public int ComprimentoMaxDn50 { get; set; }
        public int ComprimentoMaxDn75 { get; set; }
        public int ComprimentoMaxDn100 { get; set; }
        public int ComprimentoMaxDn150 { get; set; }
        public int ComprimentoMaxDn200 { get; set; }
        public int ComprimentoMaxDn250 { get; set; }
        public int ComprimentoMaxDn300 { get; set; }

        public override bool Equals(object obj)
        {
            return Equals(obj as ColunaVentilacao);
        }

        public bool Equals(ColunaVentilacao other)
        {
            if(other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Rows are matched by Dn and Uhc, not Id, so two loaded copies of the same table entry
            // compare equal.
            return Dn == other.Dn && Uhc == other.Uhc;
        }

        public override int GetHashCode()
        {
            // Multiply-and-add hash over the same two fields used by Equals. The arithmetic wraps
            // on overflow in the default unchecked context.
            var hashCode = 1451528784;
            hashCode = hashCode * -1521134295 + Dn.GetHashCode();
            hashCode = hashCode * -1521134295 + Uhc.GetHashCode();
            return hashCode;
        }

        public int GetDn(double alturaColunaVentilacao)
        {
            // Checks candidates from smallest to largest and returns the first whose maximum
            // length is at least the height. With ComprimentoMaxDn40 = 10 and ComprimentoMaxDn50 =
            // 25, a height of 18 fails at 40 and returns 50.
            if (ComprimentoMaxDn40 >= alturaColunaVentilacao)
            {
                return 40;
            }
            else if (ComprimentoMaxDn50 >= alturaColunaVentilacao)
            {
                return 50;
            }
            else if (ComprimentoMaxDn75 >= alturaColunaVentilacao)
            {
                return 75;
            }
            else if (ComprimentoMaxDn100 >= alturaColunaVentilacao)
            {
                return 100;
            }
            else if (ComprimentoMaxDn150 >= alturaColunaVentilacao)
            {
                return 150;
            }
            else if (ComprimentoMaxDn200 >= alturaColunaVentilacao)
            {
                return 200;
            }
            else if (ComprimentoMaxDn250 >= alturaColunaVentilacao)
            {
                return 250;
            }
            else if (ComprimentoMaxDn300 >= alturaColunaVentilacao)
            {
                return 300;
            }
            // 0 means no candidate up to 300 allows the height, so callers must treat it as "no
            // diameter found".
            return 0;
        }

        public double GetComprimentoMaximo(double alturaColunaVentilacao)
        {
            // Same scan as GetDn, so both methods select the same candidate; in the GetDn example
            // this returns 25. A change to the order in one method must be mirrored in the other.
            if (ComprimentoMaxDn40 >= alturaColunaVentilacao)
            {
                return ComprimentoMaxDn40;
            }
            else if (ComprimentoMaxDn50 >= alturaColunaVentilacao)
            {
                return ComprimentoMaxDn50;
            }
            else if (ComprimentoMaxDn75 >= alturaColunaVentilacao)
            {
                return ComprimentoMaxDn75;
            }
            else if (ComprimentoMaxDn100 >= alturaColunaVentilacao)
            {
                return ComprimentoMaxDn100;
            }
            else if (ComprimentoMaxDn150 >= alturaColunaVentilacao)
            {
                return ComprimentoMaxDn150;
            }
            else if (ComprimentoMaxDn200 >= alturaColunaVentilacao)
            {
                return ComprimentoMaxDn200;
            }
            else if (ComprimentoMaxDn250 >= alturaColunaVentilacao)
            {
                return ComprimentoMaxDn250;
            }
            else if (ComprimentoMaxDn300 >= alturaColunaVentilacao)
            {
                return ComprimentoMaxDn300;
            }
            // 0 when no candidate allows the height, matching GetDn's 0.
            return 0;
        }

    }
}
