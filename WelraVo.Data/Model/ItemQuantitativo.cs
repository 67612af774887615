/*
 * A quantity line for an item in a given view and floor area, with group and line names copied
 * from the item's Linha at construction.
 */
using System;

namespace WelraVo.Data.Model
{
	[Serializable]
	public class ItemQuantitativo
	{
		/// <summary>
		/// Left out of binary serialization, so Tag comes back null after a round trip.
		/// </summary>
		[NonSerialized]
		private object tag;

		public string AreaPavimento { get; private set; }

		public string Codigo
		{
			get
			{
				if (this.Item == null)
					return "";
				return this.Item.Codigo;
			}
		}

		public string Descricao
		{
			get
			{
				if (this.Item == null)
					return "";
				return this.Item.Nome;
			}
		}

		public string Grupo { get; set; }

		public Item Item { get; set; }

		public string Linha { get; set; }

		public double Quantidade { get; set; }

		public int Repeticao { get; set; }

		public object Tag
		{
			get { return tag; }
			set { tag = value; }
		}

		/// <summary>
		/// Quantidade 2.5 with Repeticao 4 gives 10; a Repeticao of 0 or less leaves 2.5.
		/// </summary>
		public double TotalRepeticao
		{
			get
			{
				if (this.Repeticao > 0)
					return this.Quantidade * this.Repeticao;
				else
					return this.Quantidade;
			}
		}

		public string Unidade { get; set; }

		public Vista Vista { get; set; }

		public ItemQuantitativo(Item item, double quantidade, string unidade, Vista vista, string areaPavimento, int repeticao)
		{
			this.Item = item;
			this.Quantidade = quantidade;
			this.Unidade = unidade;
			this.Vista = vista;
			this.AreaPavimento = areaPavimento;
			this.Repeticao = repeticao;
			// A non-null item must have ItemLinha, Linha and Grupo loaded; a null item leaves
			// Grupo and Linha null.
			if (item != null)
			{
				this.Grupo = item.ItemLinha.Linha.Grupo.Nome;
				this.Linha = item.ItemLinha.Linha.Nome;
			}
		}
	}
}
