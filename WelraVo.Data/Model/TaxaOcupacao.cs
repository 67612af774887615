/*
 * Named rate with a unit kept as text and exposed as an enum through UnidadeEnum; equality and
 * hash use Id only, and ToString returns Nome.
 */
using WelraVo.Data.Repositories.Interfaces;
using System;

namespace WelraVo.Data.Model
{
	[Serializable]
	public class TaxaOcupacao : IEntityId, IEquatable<TaxaOcupacao>
	{
		public long Id { get; set; }

		public string Nome { get; set; }

		public double Taxa { get; set; }

		public string Unidade { get; set; }

		/// <summary>
		/// Unit text parses ignoring case, null gives the enum default, and the setter writes the
		/// enum name back.
		/// </summary>
		public UnidadeTaxaOcupacao UnidadeEnum
		{
			get { return this.Unidade.ParseEnum<UnidadeTaxaOcupacao>(); }
			set { this.Unidade = value.ToString(); }
		}

		public override bool Equals(object obj)
		{
			return this.Equals(obj as TaxaOcupacao);
		}

		public bool Equals(TaxaOcupacao other)
		{
			if (other == null)
				return false;
			if (ReferenceEquals(this, other))
				return true;
			return this.Id == other.Id;
		}

		public override int GetHashCode()
		{
			return this.Id.GetHashCode();
		}

		public override string ToString()
		{
			return this.Nome;
		}
	}
}
