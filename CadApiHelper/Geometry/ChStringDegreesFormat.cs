namespace CadApiHelper.Geometry
{
    /// <summary>
    /// Exemplo de formatação de strings em graus
    /// </summary>
    public enum ChStringDegreesFormat
    {
        /// <summary>
        /// Formatação usual em graus, exemplo: 179,22°
        /// </summary>
        Degrees,

        /// <summary>
        /// Formatação usual em graus e minutos, exemplo: 179° 13' 20''
        /// </summary>
        DegreesMinutes,

        /// <summary>
        /// Formatação usual em graus, minutos e segundos, exemplo: 179° 13' 52.2''
        /// </summary>
        DegreesMinutesSeconds
    }
}
