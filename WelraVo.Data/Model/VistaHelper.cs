/*
 * Maps each Vista value to its display label, such as Superior to "Planta" and TuboPrumada to
 * "Prumada"; Indefinida gives an empty string.
 */
namespace WelraVo.Data.Model
{
	public static class VistaHelper
	{
		public static string GetVistaDescricao(Vista vista)
		{
			switch (vista)
			{
				case Vista.Superior:
					return "Planta";
				case Vista.Inferior:
					return "Inferior";
				case Vista.Posterior:
					return "Posterior";
				case Vista.Frontal:
					return "Frontal";
				case Vista.LateralDireita:
					return "Lateral Direita";
				case Vista.LateralEsquerda:
					return "Lateral Esquerda";
				case Vista.Indefinida:
					return "";
				case Vista.UnifilarXY:
					return "Unifilar XY";
				case Vista.UnifilarZ:
					return "Unifilar Z";
				case Vista.UnifilarZX:
					return "Unifilar ZX";
				case Vista.UnifilarZInvertida:
					return "Unifilar Z Invertida";
				case Vista.TuboPrumada:
					return "Prumada";
				// Values with no case, including numbers outside the enum, print as their enum
				// name or number.
				default:
					return vista.ToString();
			}
		}
	}
}
