/*
 * Turns a diameter text into a double. Text carrying the ” mark goes to an inch parser that
 * multiplies by 25.4, converting inches to millimetres. Any other text is read as a plain number
 * through NumberParser. A null text gives 0, while text that can't be read ends as
 * double.PositiveInfinity.
 */
using WelraVo.Data.Parsers;

namespace WelraVo.Data.Converter
{
    public static class DiamentroNumericoConverter
    {

        public static double Converter(string diametrostr)
        {
            if (diametrostr == null)
                return 0;

            // Only the typographic closing quote ” selects the inch path; a text with just a
            // straight double quote goes to the plain parser.
            if (diametrostr.Contains("”"))
            {
                return ConvertPolegada(diametrostr);
            }

            double diametro = 0;
            NumberParser.TryParseDouble(diametrostr, ref diametro);

            // A zero result, whether parsed as 0 or left by a failed parse, becomes
            // PositiveInfinity.
            if (diametro == 0)
                diametro = double.PositiveInfinity;
            return diametro;
        }

        public static double ConvertPolegada(string diametrostr)
        {
            // Strips the ”, straight double quote and doubled single quote marks so they don't
            // stop the number parsing below.
            string diametroSemMarcas =diametrostr.Replace("”", "").Replace("\"", "").Replace("''", "");

            double result = double.PositiveInfinity;

            // The dot separates whole inches from a fraction, so "1.1/2" splits into "1" and
            // "1/2".
            var diametroPolegadaList = diametroSemMarcas.Split('.');

            if (diametroPolegadaList.Length == 0)
                return result;

            if (diametroPolegadaList.Length == 1)
            {
                if (diametroPolegadaList[0].Contains("/"))
                {
                    var resultList = diametroPolegadaList[0].Split('/');

                    if (resultList.Length != 2)
                        return result;

                    if (double.TryParse(resultList[0], out double numerador) && double.TryParse(resultList[1], out double denominador))
                    {
                        // A lone fraction such as "3/4" gives 0.75 × 25.4 = 19.05.
                        return (numerador / denominador) * 25.4;
                    }
                    return result;
                }
                double polegadas = 0;
                if (double.TryParse(diametroPolegadaList[0], out polegadas))
                {
                    return polegadas * 25.4;
                }
                return result;
            }

            if (diametroPolegadaList.Length == 2)
            {
                double resultDouble = 0;
                if (!double.TryParse(diametroPolegadaList[0], out double primeiroNumero))
                    return result;

                resultDouble += (primeiroNumero * 25.4);

                var diametroFracao = diametroPolegadaList[1].Split('/');
                // A part after the dot with no single slash is dropped, so "2.5" yields only 2 ×
                // 25.4 = 50.8.
                if (diametroFracao.Length != 2)
                    return resultDouble;

                if (double.TryParse(diametroFracao[0], out primeiroNumero) && double.TryParse(diametroFracao[1], out double segundoNumero))
                {
                    // A mixed number such as "1.1/2" gives 25.4 + 0.5 × 25.4 = 38.1.
                    resultDouble += ((primeiroNumero / segundoNumero) * 25.4);
                }
                return resultDouble;
            }

            // Text with more than one dot yields PositiveInfinity.
            return result;
        }

    }
}
