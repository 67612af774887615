using System;
using System.Collections.Generic;

namespace CadApiHelper.Geometry
{
    public static class ChCalculateAreaPolygon
    {
        public static double CalculateArea(List<IChPoint> pontos)
        {
            var area1 = 0.0;
            var area2 = 0.0;

            var pt = new List<IChPoint>();
            pt.AddRange(pontos);
            // A last point equal to the first is removed, so a closed list is not counted twice;
            // other repeated vertices stay, as where two loops touch.
            if (pt.Count > 1 && pt[pt.Count - 1].X == pt[0].X && pt[pt.Count - 1].Y == pt[0].Y)
            {
                pt.RemoveAt(pt.Count - 1);
            }
            // Shoelace formula: the unit square (0,0),(1,0),(1,1),(0,1) gives |2-0|/2 = 1. The
            // result ignores orientation, and fewer than three points give 0.
            for (var i = 0; i < pt.Count; i++)
            {
                area1 = area1 + pt[i].X * pt[(i + 1) % pt.Count].Y;
                area2 = area2 + pt[(i + 1) % pt.Count].X * pt[i].Y;
            }
            return Math.Abs((area1 - area2) / 2.0);
        }
    }
}
