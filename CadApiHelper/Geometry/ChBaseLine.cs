/*
 * Represents an infinite 2D line as Ax + By + C = 0 and provides intersection, projection,
 * distance, side and parallel tests on it. Lines built from points or directions go through
 * CalculateLineEquation, which scales the equation so that A is 1, or B is 1 when A is near zero.
 * IsParallel and DistanceToReta compare coefficients directly, so they expect both lines to be
 * scaled this way. InterseptPoint solves the two equations and, if the result misses either line
 * by more than Tolerance, refines it with RecalculatePoint. The projection methods intersect this
 * line with a line through the given point.
 */
using System;

namespace CadApiHelper.Geometry
{
    [Serializable]
    public class ChBaseLine : IChBaseLine
    {
        
        #region Private Fields

        /// <summary>
        /// Used for the near-zero coefficient tests, the parallel test and the residual check on
        /// intersections. It is an absolute value, not scaled to the coordinates.
        /// </summary>
        private const double Tolerance = 0.0001;

        // Ax + By + C = 0
        private double _a;

        private double _b;
        private double _c;

        #endregion Private Fields

        #region Public Properties

        public double A
        {
            get { return _a; }
        }

        public double B
        {
            get { return _b; }
        }

        public double C
        {
            get { return _c; }
        }

        /// <summary>
        /// (A, B) is perpendicular to the line and (B, −A) runs along it. Because of the scaling
        /// neither is unit length, and the direction need not follow the point order. For example,
        /// (0,0)→(0,1) gives A = −1, which is scaled to A = 1, so the direction is (0, −1).
        /// </summary>
        public virtual IChVector Normal
        {
            get { return ChVector.Create(_a, _b); }
        }

        public virtual IChVector VectorDiretor
        {
            get { return ChVector.Create(_b, -_a); }
        }

        #endregion Public Properties

        #region Public Constructors
        
        /// <summary>
        /// Unlike every other constructor, this one keeps the coefficients unscaled. For IsParallel
        /// and DistanceToReta they must already be scaled as CalculateLineEquation would scale
        /// them.
        /// </summary>
        public ChBaseLine(double a, double b, double c)
        {
            _a = a;
            _b = b;
            _c = c;
        }
        public ChBaseLine(IChLineSegment lineSegment)
        {
            CalculateLineEquation(lineSegment.StartPoint, lineSegment.EndPoint);
        }

        public ChBaseLine(IChPoint startPoint, IChPoint endPoint)
        {
            CalculateLineEquation(startPoint, endPoint);
        }

        public ChBaseLine(IChPoint point, IChVector vector)
        {
            CalculateLineEquation(point, point.RetangularPoint(vector.X, vector.Y));
        }

        /// <summary>
        /// The second point lies one unit along angle from point; Z is dropped.
        /// </summary>
        public ChBaseLine(IChPoint point, double angle)
        {
            var secondX = point.X + Math.Cos(angle);
            var secondY = point.Y + Math.Sin(angle);
            CalculateLineEquation(point, ChPoint.Create(secondX, secondY, 0));
        }

        /// <summary>
        /// Both points coincide, so A, B and C are all 0, and InterseptPoint rejects such a line.
        /// </summary>
        public ChBaseLine()
        {
            CalculateLineEquation(ChPoint.Create(0, 0, 0), ChPoint.Create(0, 0, 0));
        }

        #endregion Public Constructors

        #region Private Methods

        private double GetX(IChBaseLine r, double y)
        {
            return (-r.B*y - r.C)/r.A;
        }

        private double GetY(IChBaseLine r, double x)
        {
            return (-r.A*x - r.C)/r.B;
        }

        /// <summary>
        /// Called only when the direct solution misses a line. A vertical line on either side (B
        /// exactly 0) is solved directly. Otherwise x is stepped by the gap between the two lines'
        /// y values over the difference of their slopes, until the gap is within Tolerance. For y =
        /// x and y = 2 − x from x = 0, the slopes are 1 and −1 and the gap is −2, so x moves to 1
        /// and both lines give y = 1. After 100 steps it returns with x and y unchanged.
        /// </summary>
        private void RecalculatePoint(IChBaseLine r, ref double x, ref double y)
        {
            if (Math.Abs(_b) == 0)
            {
                y = (-r.C + r.A*_c/_a)/(r.B - r.A*_b/_a);
                x = (-_b*y - _c)/_a;
                return;
            }
            if (Math.Abs(r.B) == 0)
            {
                y = (-_c + _a*r.C/r.A)/(_b - _a*r.B/r.A);
                x = (-r.B*y - r.C)/r.A;
                return;
            }

            double ponto = x;
            // Slopes of both lines over a unit x step; their difference, the slope of the gap
            // between the lines, is the step divisor for the iteration.
            double first = GetY(this, ponto - 0.5), second = GetY(this, ponto + 0.5), xAux, differenceLine, delta;
            differenceLine = second - first;
            first = GetY(r, ponto - 0.5);
            second = GetY(r, ponto + 0.5);
            double differenceReta = second - first;
            first = GetY(this, ponto);
            second = GetY(r, ponto);
            delta = differenceLine - differenceReta;
            int count = 0;
            while (Math.Abs(first - second) > Tolerance)
            {
                xAux = first - second;
                ponto -= (xAux / delta);
                first = GetY(this, ponto);
                second = GetY(r, ponto);
                count += 1;
                if (count > 100)
                {
                    return;
                }
            }
            x = ponto;
            y = first;
        }

        #endregion Private Methods

        #region Protected Methods

        // Get the line equation
        protected void CalculateLineEquation(IChPoint startPoint, IChPoint endPoint)
        {
            // For (0,0) to (2,4) this gives A = −4, B = 2, C = 0, which is scaled by −1/4 to x −
            // 0.5y = 0. Coincident points give all zeros and no scaling.
            _a = startPoint.Y - endPoint.Y;
            _b = endPoint.X - startPoint.X;
            _c = startPoint.X*endPoint.Y - endPoint.X*startPoint.Y;

            if ((_a != 1) && (Math.Abs(_a) > Tolerance))
            {
                var c = 1/_a;
                _a *= c;
                _b *= c;
                _c *= c;
                return;
            }

            // Near-horizontal lines are scaled by B instead, A with it.
            if ((Math.Abs(_a) < Tolerance) && (Math.Abs(_b) > Tolerance) && (_b != 1))
            {
                var c = 1/_b;
                _a *= c;
                _b *= c;
                _c *= c;
            }
        }

        #endregion Protected Methods

        #region Public Methods

        /// <summary>
        /// Returns 0 when A is 0, where a horizontal line has no single x, so that 0 cannot be told
        /// apart from a real 0.
        /// </summary>
        public double CoordinateX(double y)
        {
            if (_a != 0)
            {
                return (-_b*y - _c)/_a;
            }
            return 0;
        }

        public double CoordinateY(double x)
        {
            if (_b != 0)
            {
                return (-_a*x - _c)/_b;
            }
            return 0;
        }

        public Tuple<IChPoint, IChPoint> DiametricallyOppositePoints(IChPoint referencePoint, double distance)
        {
            // Normalize folds the direction into the right half-plane, so lado1 comes out on the
            // same side whatever the point order. For a horizontal line the angle becomes 0 and
            // lado1 lies distance to the right. For a vertical line it becomes 90° and lado1 lies
            // above. Z stays 0.
            double angle = VectorDiretor.Angle;
            angle = ChAngles.Normalize(angle);
            var lado1 = ChPoint.Create(0, 0, 0);
            var lado2 = ChPoint.Create(0, 0, 0);
            lado1.X = referencePoint.X + Math.Cos(angle) * distance;
            lado1.Y = referencePoint.Y + Math.Sin(angle) * distance;
            lado2.X = referencePoint.X - Math.Cos(angle) * distance;
            lado2.Y = referencePoint.Y - Math.Sin(angle) * distance;
            return new Tuple<IChPoint, IChPoint>(lado1, lado2);
        }

        public double DistanceToPerpendicularPoint(IChPoint pt)
        {
            var pt2 = ChPoint.Create(0,0,0);
            // ProjectedPoint fills pt2 with the foot of the perpendicular from pt.
            ProjectedPoint(pt, ref pt2);
            return pt.Distance(pt2);
        }

        public double DistanceToReta(IChBaseLine baseLine)
        {
            // When both lines are scaled alike, parallel lines share A and B and differ only in C,
            // so the gap is |C1 − C2| / √(A² + B²). For example, x = 0 and x = 3 scale to C = 0
            // and C = −3, giving 3.
            var r = Math.Sqrt(Math.Pow(A, 2) + Math.Pow(B, 2));
            if (IsParallel(baseLine) && r != 0)
            {
                // Distance is computed only for parallel lines; lines that meet get 0.
                return Math.Abs(C - baseLine.C)/r;
            }
            return 0;
        }

        /// <summary>
        /// ptIntersect is left untouched whenever false is returned.
        /// </summary>
        public virtual bool InterseptPoint(IChBaseLine r, ref IChPoint ptIntersect)
        {
            if (r == null)
            {
                return false;
            }
            // An all-zero line, as built by the parameterless constructor, on either side has no
            // intersection.
            if (((Math.Abs(r.A) < Tolerance) && (Math.Abs(r.B) < Tolerance) && (Math.Abs(r.C) < Tolerance))
                || ((Math.Abs(_a) < Tolerance) && (Math.Abs(_b) < Tolerance) && (Math.Abs(_c) < Tolerance)))
            {
                return false;
            }
            // Lines that coincide also count as parallel, so they return false here.
            if (IsParallel(r))
            {
                return false;
            }
            double x = 0;
            double y = 0;
            // The solving order depends on which coefficient is near zero, so the code never
            // divides by it. A horizontal line fixes y first, a vertical one x.
            if (Math.Abs(_a) < Tolerance)
            {
                y = -_c/_b;
                x = (-r.C - r.B*y)/r.A;
            }
            else if (Math.Abs(_b) < Tolerance)
            {
                x = -_c/_a;
                y = (-r.C - r.A*x)/r.B;
            }
            else
            {
                y = (-r.C + r.A*_c/_a)/(r.B - r.A*_b/_a);
                x = (-_b*y - _c)/_a;
            }
            // A result that is off either line by more than Tolerance is refined by
            // RecalculatePoint.
            if ((Math.Abs(_a*x + _b*y + _c) > Tolerance)
                || (Math.Abs(r.A*x + r.B*y + r.C) > Tolerance))
            {
                RecalculatePoint(r, ref x, ref y);
            }
            ptIntersect = ChPoint.Create(x, y, 0);
            return true;
        }

        public bool IsParallel(IChBaseLine baseLine)
        {
            // Meaningful only when both lines are scaled alike. With that scaling, opposite point
            // orders still give the same A and B.
            if ((Math.Abs(_a - baseLine.A) < Tolerance) && (Math.Abs(_b - baseLine.B) < Tolerance))
                return true;
            return false;
        }

        public bool IsPerpendicular(IChBaseLine baseLine)
        {
            // Compares the cosine of the angle between the two directions with 0.00001, a tighter
            // bound than Tolerance.
            if (Math.Abs(Math.Cos(VectorDiretor.AngleBetween(baseLine.VectorDiretor))) < 0.00001)
                return true;
            return false;
        }

        public virtual bool OnPoint(IChPoint point)
        {
            return OnPoint(point, ChPoint.Tolerance);
        }

        public virtual bool OnPoint(IChPoint point, double tolerance)
        {
            // The residual is not a perpendicular distance. After scaling A to 1 it equals the
            // horizontal gap to the line, and after scaling B to 1 the vertical gap.
            if (Math.Abs(_a*point.X + _b*point.Y + _c) <= tolerance)
            {
                return true;
            }
            return false;
        }

        public double PointRelationLinePosition(IChPoint pt)
        {
            // Signed residual: 0 on the line, and its sign tells which side of the line the point
            // lies on.
            return _a*pt.X + _b*pt.Y + _c;
        }

        public bool ProjectedPoint(IChPoint pointReference, ref IChPoint projectedPoint)
        {
            // The line through the point along Normal is perpendicular to this one, so their
            // intersection is the foot of the perpendicular. The result is true when that foot
            // passes OnPoint.
            var baseLine = new ChBaseLine(pointReference, Normal);

            InterseptPoint(baseLine, ref projectedPoint);
            return OnPoint(projectedPoint);
        }

        public bool ProjectedPoint(IChPoint pointReference, ref IChPoint projectedPoint, double angle)
        {
            // Projects along the direction given by angle instead of along the perpendicular.
            var normalPerpendicular = ChVector.Create(angle);
            var baseLine = new ChBaseLine(pointReference, normalPerpendicular);
            InterseptPoint(baseLine, ref projectedPoint);
            return OnPoint(projectedPoint);
        }

        public bool ProjectedPointTolerance(IChPoint pointReference, ref IChPoint projectedPoint, double tolerance)
        {
            var baseLine = new ChBaseLine(pointReference, Normal);
            InterseptPoint(baseLine, ref projectedPoint);
            // Same as ProjectedPoint, except that the final OnPoint check uses the caller's
            // tolerance.
            return OnPoint(projectedPoint, tolerance);
        }

        public override string ToString()
        {
            // The n3 format gives three decimals with the current culture's separators.
            return $"{A.ToString("n3")}*x + {B.ToString("n3")}*y + {C.ToString("n3")} = 0";
        }

        /// <summary>
        /// Takes two points on the line, shifts them and rebuilds the line from them. The exact
        /// zero tests pick out the horizontal and vertical cases, where only the shift across the
        /// line is applied. The shifted points are handed back through startPoint and endPoint.
        /// </summary>
        public void Translation2d(double deltaX, double deltaY, ref IChPoint startPoint, ref IChPoint endPoint)
        {
            if (_a == 0)
            {
                // Y = -C / B
                startPoint = ChPoint.Create(1, -C / B + deltaY, 0);
                endPoint = ChPoint.Create(2, -C / B + deltaY, 0);
            }
            else if (_b == 0)
            {
                // X = -C / A
                startPoint = ChPoint.Create(-C / A + deltaX, 1, 0);
                endPoint = ChPoint.Create(-C / A + deltaX, 2, 0);
            }
            else
            {
                // For any other line, the points at x = −1 and x = 1 are shifted by both deltas.
                startPoint = ChPoint.Create(-1, CoordinateY(-1), 0).Sum(ChPoint.Create(deltaX, deltaY, 0));
                endPoint = ChPoint.Create(1, CoordinateY(1), 0).Sum(ChPoint.Create(deltaX, deltaY, 0));
            }
            CalculateLineEquation(startPoint, endPoint);
        }

        #endregion Public Methods
    }
}
