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
            // Repeated vertices are removed, keeping the first occurrence, so a closed list whose
            // last point equals the first is not counted twice.
            for (var i = pt.Count - 1; i >= 0; i--)
            {
                for (var j = 0; j < i; j++)
                {
                    if (pt[i].X == pt[j].X && pt[i].Y == pt[j].Y)
                    {
                        pt.RemoveAt(i);
                        break;
                    }
                }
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
