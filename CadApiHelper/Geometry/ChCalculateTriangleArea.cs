using System;

namespace CadApiHelper.Geometry
{
    /// <summary>
    /// Classe para calcular a área de triângulos.
    /// </summary>
    public static class ChCalculateTriangleArea
    {
        /// <summary>
        /// Calcula a área de um triângulo com base nos comprimentos de dois lados e no ângulo entre eles.
        /// </summary>
        /// <param name="sideA">Comprimento do lado A.</param>
        /// <param name="sideB">Comprimento do lado B.</param>
        /// <param name="angleBetweenAB">Ângulo entre os lados A e B em radianos.</param>
        /// <returns>Área do triângulo.</returns>
        public static double CalculateArea(double sideA, double sideB, double angleBetweenAB)
        {
            // Half of a times b times the sine of the included angle; an angle of pi/2 gives
            // a*b/2, e.g. sides 3 and 4 give 6. The angle is in radians, and angles past pi give a
            // negative area.
            return (sideA * sideB * Math.Sin(angleBetweenAB)) / 2.0;
        }

        /// <summary>
        /// Calcula a área de um triângulo com base nos comprimentos de sua base e altura.
        /// A = <a,h/2>
        /// </summary>
        /// <param name="baseTriangle">Comprimento da base do triângulo.</param>
        /// <param name="height">Altura do triângulo.</param>
        /// <returns>Área do triângulo.</returns>
        public static double CalculateArea(double baseTriangle, double height)
        {
            // Base 10 and height 4 give 20. No check is made, so a negative input gives a negative
            // area.
            return  (baseTriangle * height) / 2.0;
        }
    }
}
