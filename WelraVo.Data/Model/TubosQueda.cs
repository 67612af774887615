/*
 * Row pairing a nominal diameter with two UHC limits, UhcPredioAte3Pav and UhcPredioMais3Pav;
 * equality and hash use Id only.
 */
using WelraVo.Data.Repositories.Interfaces;
using System;

namespace WelraVo.Data.Model
{
    public class TubosQueda : IEntityId, IEquatable<TubosQueda>
    {
        public long Id { get; set; }

        public int DiametroNominal { get; set; }

        public int UhcPredioAte3Pav { get; set; }

        public int UhcPredioMais3Pav { get; set; }

        public bool Equals(TubosQueda other)
        {
            if (other == null)
                return false;
            if (object.ReferenceEquals(this, other))
                return true;
            return Id == other.Id;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as TubosQueda);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        /// <summary>
        /// DiametroNominal 100 with limits 240 and 500 gives "DN: 100 UHC - Prédio Até 3 Pav: 240
        /// UHC - Prédio Mais de 3 Pav: 500".
        /// </summary>
        public override string ToString()
        {
            return string.Format("DN: {0} UHC - Prédio Até 3 Pav: {1} UHC - Prédio Mais de 3 Pav: {2}", DiametroNominal, UhcPredioAte3Pav, UhcPredioMais3Pav);
        }
    }
}
