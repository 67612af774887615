namespace CadApiHelper.Geometry
{
    public interface IChVector
    {
        double X { get; }

        double Y { get; }

        double Z { get; }

        /// <summary>
        /// Ângulo no plano XY em relação ao eixo X, em radianos de 0 a 2PI.
        /// </summary>
        double Angle { get; }

        /// <summary>
        /// Angle between the two vectors, from 0 to PI.
        /// </summary>
        double AngleBetween(IChVector vector);
    }
}
