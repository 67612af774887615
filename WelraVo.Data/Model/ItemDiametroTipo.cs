using WelraVo.Data.Repositories.Interfaces;
using System;

namespace WelraVo.Data.Model
{
	/// <summary>
	/// Link row between an item and a diameter type. Equality and the hash go by Id only.
	/// </summary>
	[Serializable]
	public class ItemDiametroTipo : IEntityId, IEquatable<ItemDiametroTipo>
	{
		public DiametroTipo DiametroTipo { get; set; }

		public long Id { get; set; }

		public long IdDiametroTipo { get; set; }

		public long IdItem { get; set; }

		public bool Equals(ItemDiametroTipo other)
		{
			if (other == null)
				return false;
			if (ReferenceEquals(this, other))
				return true;
			return Id == other.Id;
		}

		public override bool Equals(object obj) => Equals(obj as ItemDiametroTipo);

		public override int GetHashCode() => Id.GetHashCode();
	}
}
