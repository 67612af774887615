/*
 * Holds a diameter type, an item and a separate name for the diameter type.
 */
namespace WelraVo.Data.Model
{
	public class DiametroTipoItem
	{
		public DiametroTipo DiametroTipo { get; set; }

		public Item Item { get; set; }

		public string NomeDiametroTipo { get; set; }
	}
}
