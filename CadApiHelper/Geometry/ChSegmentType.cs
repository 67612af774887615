namespace CadApiHelper.Geometry
{
    public enum ChSegmentType
    {
        /// <summary>
        /// Segmento é um arco
        /// </summary>
        Arc,

        /// <summary>
        /// Segmento é uma linha reta
        /// </summary>
        Line,

        /// <summary>
        /// A full circle, which has no start or end angle, unlike Arc.
        /// </summary>
        Circle
    }
}
