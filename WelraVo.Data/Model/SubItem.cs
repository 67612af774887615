/*
 * Row linking an Item to another Item with a double quantity; without equality overrides,
 * instances compare by reference.
 */
using WelraVo.Data.Repositories.Interfaces;
using System;

namespace WelraVo.Data.Model
{
	[Serializable]
	public class SubItem : IEntityId
	{
		public long Id { get; set; }

		public long IdItem { get; set; }

		public long IdSubItem { get; set; }

		public virtual Item Item { get; set; }

		public virtual Item ItemSub { get; set; }

		public double Quantidade { get; set; }
	}
}
