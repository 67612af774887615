/*
 * Parses numbers written with either a comma or a dot as decimal separator. Each parse method
 * first rejects null or empty input. ConfiguraSeparadorDecimal then picks the decimal separator,
 * strips the other character and sets the choice on the shared NumberFormatInfo from
 * GetNumberFormatInfo. The framework TryParse runs last with that format. The Parse methods return
 * a caller-supplied default on failure, and the TryParse methods report success as a bool.
 */
using System.Globalization;

namespace WelraVo.Data.Parsers
{
    public static class NumberParser
    {
        /// <summary>
        /// One instance reused by every call; ConfiguraSeparadorDecimal rewrites its decimal
        /// separator on each parse.
        /// </summary>
        static NumberFormatInfo m_nfi;

        public static string ConfiguraSeparadorDecimal(string valor, NumberFormatInfo nfi)
        {
            // Position of the last comma in the text, or -1 when there is none.
            int separadorCasaMilhar = -1;
            // Position of the last dot, or -1 when there is none.
            int separadorCasaDecimal = -1;

            for (int i = 0; i < valor.Length; i++)
            {
                if (valor[i] == ',') separadorCasaMilhar = i;
                if (valor[i] == '.') separadorCasaDecimal = i;
            }

            // Whichever separator appears last is taken as the decimal one. "1.234,56" becomes
            // "1234,56" with "," as decimal, and "1,234.56" becomes "1234.56" with ".". With no
            // separator both are -1 and the dot branch runs. A lone "1,234" is read as 1.234.
            if (separadorCasaMilhar > separadorCasaDecimal)
            {
                valor = valor.Replace(".", "");
                nfi.NumberDecimalSeparator = ",";
            }
            else
            {
                valor = valor.Replace(",", "");
                nfi.NumberDecimalSeparator = ".";
            }

            return valor;
        }

        public static NumberFormatInfo GetNumberFormatInfo()
        {
            if (m_nfi == null)
            {
                m_nfi = new NumberFormatInfo();
            }
            // Group separators are cleared on every call, since the other separator character has
            // already been removed from the text.
            m_nfi.NumberGroupSeparator = "";
            m_nfi.CurrencyGroupSeparator = "";

            return m_nfi;
        }
        public static decimal ParseDecimal(string valor, decimal valorPadrao = 0)
        {
            // Null or empty input returns the default without touching the shared format.
            if (string.IsNullOrEmpty(valor))
            {
                return valorPadrao;
            }

            NumberFormatInfo nfi = GetNumberFormatInfo();
            valor = ConfiguraSeparadorDecimal(valor, nfi);

            decimal resultado = valorPadrao;
            // NumberStyles.Any also accepts signs, surrounding spaces, parentheses and exponents.
            // On failure the caller's default is returned instead of TryParse's zero.
            return decimal.TryParse(valor, NumberStyles.Any, nfi, out resultado) ? resultado : valorPadrao;
        }

        public static double ParseDouble(string valor, double valorPadrao = 0)
        {
            if (string.IsNullOrEmpty(valor))
            {
                return valorPadrao;
            }
            double resultado = valorPadrao;
            NumberFormatInfo nfi = GetNumberFormatInfo();
            valor = ConfiguraSeparadorDecimal(valor, nfi);

            // Same separator handling as ParseDecimal; a failed parse yields valorPadrao.
            return double.TryParse(valor, NumberStyles.Any, nfi, out resultado) ? resultado : valorPadrao;

        }
        public static float ParseFloat(string valor, float valorPadrao = 0)
        {
            if (string.IsNullOrEmpty(valor))
            {
                return valorPadrao;
            }

            NumberFormatInfo nfi = GetNumberFormatInfo();
            valor = ConfiguraSeparadorDecimal(valor, nfi);

            float resultado = valorPadrao;
            return float.TryParse(valor, NumberStyles.Any, nfi, out resultado) ? resultado : valorPadrao;
        }
        /// <summary>
        /// resultado keeps its value when the input is null or empty; on a failed parse TryParse
        /// sets it to 0. TryParseDouble and TryParseFloat behave the same way.
        /// </summary>
        public static bool TryParseDecimal(string valor, ref decimal resultado)
        {
            if (string.IsNullOrEmpty(valor))
            {
                return false;
            }
            NumberFormatInfo nfi = GetNumberFormatInfo();
            valor = ConfiguraSeparadorDecimal(valor, nfi);

            return decimal.TryParse(valor, NumberStyles.Any, nfi, out resultado);
        }
        public static bool TryParseDouble(string valor, ref double resultado)
        {
            if (string.IsNullOrEmpty(valor))
            {
                return false;
            }
            NumberFormatInfo nfi = GetNumberFormatInfo();
            valor = ConfiguraSeparadorDecimal(valor, nfi);

            return double.TryParse(valor, NumberStyles.Any, nfi, out resultado);
        }
        public static bool TryParseFloat(string valor, ref float resultado)
        {

            if (string.IsNullOrEmpty(valor))
            {
                return false;
            }
            NumberFormatInfo nfi = GetNumberFormatInfo();
            valor = ConfiguraSeparadorDecimal(valor, nfi);

            return float.TryParse(valor, NumberStyles.Any, nfi, out resultado);
        }

    }
}
