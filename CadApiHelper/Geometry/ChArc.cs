/*
 * Models a circular arc segment by its centre, radius, start and end angles from the X axis, end
 * points and a normal vector, and converts it to and from the ZwCAD arc type. An arc can be built
 * from three points through CircularArc3d, read from a drawing object through ChEditArc, copied
 * from another arc, or given all its values directly. Sweep, area, length, bulge and midpoint are
 * worked out from the angles and radius on each read. An end angle below the start angle counts as
 * a sweep across angle 0. Intersection tests go by the other segment's SegmentType to
 * ChIntersectionHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CadApiHelper.Core;
using CadApiHelper.Entities.Edit;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace CadApiHelper.Geometry
{
    /// <summary>
    /// Classe que define objetos do tipo segmento arco
    /// </summary>
    [Serializable]
    public class ChArc : IChArc
    {     
        /// <summary>
        /// Set to false only by the ObjectId constructor when the object cannot be opened. Such an
        /// arc keeps null points, zero radius and zero angles.
        /// </summary>
        private bool isValid = true;

        #region Private Fields

        private IChPoint _centerPoint;

        /// <summary>
        /// This default survives only in an arc whose ObjectId could not be opened, since every
        /// other constructor assigns Normal.
        /// </summary>
        private IChVector _normal = ChVector.Create(0, 0, 1);

        private double _endAngle;

        private IChPoint _endPoint;

        private double _radius;

        private double _startAngle;

        private IChPoint _startPoint;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Cria um arco à partir de tres pontos
        /// </summary>
        /// <param name="startPoint">Ponto inicial</param>
        /// <param name="secondPoint">Ponto intermediário</param>
        /// <param name="endPoint">Ponto final</param>
        public ChArc(IChPoint startPoint, IChPoint secondPoint, IChPoint endPoint)
        {
            // The points are stored in the given order, then Arcby3Points sets centre, radius,
            // normal and angles. For clockwise input the angles come from the reversed arc, so
            // StartAngle lies at endPoint and EndAngle at startPoint, while StartPoint and
            // EndPoint stay as given.
            StartPoint = startPoint;
            EndPoint = endPoint;
            Arcby3Points(startPoint, secondPoint, endPoint);
        }

        /// <summary>
        /// Cria um objeto 
        /// </summary>
        /// <param name="id">ObjectId do arco.</param>
        public ChArc(ChObjectId id)
        {
            using (ChEditArc edit = new ChEditArc(id, false))
            {
                // The early return leaves IsValid false and every field at its default, so callers
                // need to check IsValid before using this arc.
                if (edit.DbObject is null)
                {
                    IsValid = false;
                    return;
                }

                // Every value is read from the drawing object inside the using block, while it is
                // still open.
                StartPoint = edit.DbObject.StartPoint.ToPoint();
                EndPoint = edit.DbObject.EndPoint.ToPoint();
                StartAngle = edit.DbObject.StartAngle;
                EndAngle = edit.DbObject.EndAngle;
                CenterPoint = edit.DbObject.Center.ToPoint();
                Radius = edit.DbObject.Radius;
                Normal = new ChVector(edit.DbObject.Normal.X, edit.DbObject.Normal.Y, edit.DbObject.Normal.Z);
            }
        }

        /// <summary>
        /// Cria um arco a partir de um arco.
        /// </summary>
        /// <param name="arc">Objeto arco à ser criado.</param>
        public ChArc(IChArc arc)
        {
            // The points are copied, so moving the new arc leaves the given one where it is.
            _centerPoint = arc.CenterPoint.To3dPoint().ToPoint();
            _endPoint = arc.EndPoint.To3dPoint().ToPoint();
            _startPoint = arc.StartPoint.To3dPoint().ToPoint();
            _radius = arc.Radius;
            _normal = arc.Normal;
            _endAngle = arc.EndAngle;
            _startAngle = arc.StartAngle;
        }

        /// <summary>
        /// Stores the values as given, with no check that the points lie on the circle at the given
        /// angles. IsValid stays true.
        /// </summary>
        public ChArc(IChPoint centerPoint, double endAngle, IChPoint endPoint, IChVector normal, double radius, double startAngle, IChPoint startPoint)
        {
            _centerPoint = centerPoint;
            _endAngle = endAngle;
            _endPoint = endPoint;
            _normal = normal;
            _radius = radius;
            _startAngle = startAngle;
            _startPoint = startPoint;
        }
        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Ângulo do arco.
        /// </summary>
        public double Angle
        {
            get
            {
                // Counterclockwise sweep from StartAngle to EndAngle. With StartAngle 300° and
                // EndAngle 30°, the second branch gives 360° − 270° = 90°. Equal angles give 0,
                // not a full turn.
                if (EndAngle >= StartAngle)
                {
                    return EndAngle - StartAngle;
                }
                return ChAngles.RAD360 - (StartAngle - EndAngle);
            }
        }

        /// <summary>
        /// Área delimitada pelo arco.
        /// </summary>
        public double Area
        {
            get
            {
                // A zero radius returns 0 before ChCalculateTriangleArea is called.
                if (Radius == 0)
                {
                    return 0;
                }
                // The area between the arc and its chord: the sector r²·θ/2, less the triangle
                // value for two sides of Radius with the sweep between them.
                var areaSetor = Math.Pow(Radius, 2)*Angle/2;
                var areaTriangulo = ChCalculateTriangleArea.CalculateArea(Radius, Radius, Angle);
                return areaSetor - areaTriangulo;
            }
        }

        /// <summary>
        /// Ponto médio do arco.
        /// </summary>
        public IChPoint MiddlePointArc
        {
            get
            {
                var aux = new List<double>();
                double middleAngle;

                // Midpoint is the average of the two angles, half a turn on for an arc that
                // crosses angle 0.
                if (StartAngle > EndAngle)
                {
                    aux.AddRange(new List<double> { EndAngle, StartAngle });
                }
                else
                {
                    aux.AddRange(new List<double> { StartAngle, EndAngle });
                }

                // With StartAngle 350° and EndAngle 10°, aux holds 10° and 350°, their average is
                // 180°, and the added half turn makes 360°, which is the point at angle 0 on the
                // arc. The angle can exceed 2π and is passed to PolarPoint unwrapped.
                middleAngle = ((aux[1] - aux[0]) / 2) + aux[0] + (StartAngle > EndAngle ? Math.PI : 0);

                return CenterPoint.PolarPoint(middleAngle, Radius);
            }
        }

        /// <summary>
        /// Cálculo do Bulge do Arco (utilizado em polilinhas com arcos.)
        /// </summary>
        public double Bulge
        {
            get
            {
                // Bulge is tan(sweep/4), so a half circle gives tan(45°) = 1. Its sign follows the
                // sum of the normal's components. A normal of (0, 0, −1), as set for clockwise
                // three-point arcs, gives −1, and a normal whose components sum to zero gives a
                // bulge of 0.
                double sweptAngle = EndAngle - StartAngle;
                if (sweptAngle < 0)
                {
                    sweptAngle += 2.0 * Math.PI;
                }
                return Math.Tan(sweptAngle / 4.0) * Math.Sign(Normal.Z + Normal.Y + Normal.X);
            }
        }

        /// <summary>
        /// Coordenada do centro do arco.
        /// </summary>
        public IChPoint CenterPoint
        {
            get
            {
                return _centerPoint;
            }

            private set
            {
                _centerPoint = value;
            }
        }

        public double EndAngle
        {
            get
            {
                return _endAngle;
            }

            private set
            {
                _endAngle = value;
            }
        }

        public IChPoint EndPoint
        {
            get
            {
                return _endPoint;
            }

            set
            {
                _endPoint = value;
            }
        }

        public bool IsValid
        {
            get
            {
                return isValid;
            }

            private set
            {
                isValid = value;
            }
        }

        public double Length
        {
            get
            {
                return Perimeter;
            }
        }

        public IChVector Normal
        {
            get
            {
                return _normal;
            }

            set
            {
                _normal = value;
            }
        }

        public double Perimeter
        {
            get
            {
                // Arc length is sweep times radius, with the same wrap across angle 0 as Angle;
                // radius 2 over 90° gives π.
                if (StartAngle > EndAngle)
                {
                    return (ChAngles.RAD360 - StartAngle + EndAngle) * Radius;
                }
                return (EndAngle - StartAngle) * Radius;
            }
        }

        public double Radius
        {
            get
            {
                return _radius;
            }

            private set
            {
                _radius = value;
            }
        }

        /// <summary>
        /// IntersectWith switches on this value of the other segment, so an arc passed there is
        /// handled as an IChArc.
        /// </summary>
        public ChSegmentType SegmentType
        {
            get
            {
                return ChSegmentType.Arc;
            }
        }

        public double StartAngle
        {
            get
            {
                return _startAngle;
            }

            private set
            {
                _startAngle = value;
            }
        }

        public IChPoint StartPoint
        {
            get
            {
                return _startPoint;
            }

            set
            {
                _startPoint = value;
            }
        }

        /// <summary>
        /// Marked NonSerialized, so a deserialized arc comes back with a null Tag. The arc itself
        /// never reads it.
        /// </summary>
        [NonSerialized]
        private object tag = null;

        public object Tag
        {
            get
            {
                return tag;
            }
            set
            {
                tag = value;
            }
        }

        #endregion Public Properties

        #region Private Methods

        private bool Arcby3Points(IChPoint startPoint, IChPoint secondPoint, IChPoint endPoint)
        {
            var ptTgPoint = startPoint.To3dPoint();
            var ptDivPoint = secondPoint.To3dPoint();
            var ptEdPoint = endPoint.To3dPoint();

            CircularArc3d tangentArc;

            var vector1 = ptTgPoint.GetVectorTo(ptDivPoint);
            // The Z of the cross product tells whether the three points turn clockwise; clockwise
            // points are passed in reverse so the built arc always runs counterclockwise, and the
            // normal is turned down so that Bulge keeps the sign of the turn.
            var vector2 = vector1.CrossProduct(ptDivPoint.GetVectorTo(ptEdPoint));

            if (vector2.Z < 0.0)
            {
                tangentArc = new CircularArc3d(ptEdPoint, ptDivPoint, ptTgPoint);
            }
            else
            {
                tangentArc = new CircularArc3d(ptTgPoint, ptDivPoint, ptEdPoint);
            }

            CenterPoint = tangentArc.Center.ToPoint();
            Radius = tangentArc.Radius;
            var oz = tangentArc.Normal;
            Normal = new ChVector((vector2.Z < 0.0 ? oz.Negate() : oz).ToArray());
            // The 3-point arc measures its own angles from its start point, so the angles from
            // the X axis are those of its start and end points about the centre.
            StartAngle = CenterPoint.AngleFromXAxis(tangentArc.StartPoint.ToPoint());
            EndAngle = CenterPoint.AngleFromXAxis(tangentArc.EndPoint.ToPoint());

            // Always returns true; the constructor does not use the result.
            return true;
        }

        #endregion Private Methods

        #region Public Methods

        public static IChArc Create(IChPoint startPoint, IChPoint secondPoint, IChPoint endPoint)
        {
            return new ChArc(startPoint, secondPoint, endPoint);
        }

        public static IChArc Create(IChPoint centerPoint, double endAngle, IChPoint endPoint, IChVector normal, double radius, double startAngle, IChPoint startPoint)
        {
            return new ChArc(centerPoint, endAngle,endPoint,normal,radius,startAngle, startPoint);
        }

        /// <summary>
        /// Equality runs from object to IChSegment to IChArc. Anything that is not an IChArc ends
        /// as null and compares unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as IChSegment);
        }

        public IChSegment CopySegment()
        {
            return new ChArc(this);
        }

        public bool Equals(IChSegment other)
        {
            return Equals(other as IChArc);
        }

        /// <summary>
        /// Cria um Arco de um objeto de Arco
        /// </summary>
        public ZwSoft.ZwCAD.DatabaseServices.Arc GetArc()
        {
            // Normal is not passed to the constructor, so the ZwCAD arc takes that constructor's
            // default plane. SetDatabaseDefaults applies the active database's defaults, such as
            // layer and colour. The arc is not added to any database, so the caller owns it.
            ZwSoft.ZwCAD.DatabaseServices.Arc arcAcad = new ZwSoft.ZwCAD.DatabaseServices.Arc(CenterPoint.To3dPoint(), Radius, StartAngle, EndAngle);
            arcAcad.SetDatabaseDefaults();
            return arcAcad;
        }

        public bool IntersectWith(IChSegment segment)
        {
            // Intersection points go into a throwaway list, and only the yes/no result is kept.
            var points = new List<IChPoint>();
            return IntersectWith(segment, points);
        }

        public bool IntersectWith(IChSegment segment, List<IChPoint> points)
        {
            // Line and circle segments must be the concrete ChLineSegment and ChCircle types. Any
            // other implementation, or an unknown segment type, yields false without a test.
            switch (segment.SegmentType)
            {
                case ChSegmentType.Arc:
                    var arc = segment as IChArc;
                    if (arc == null)
                    {
                        return false;
                    }

                    return ChIntersectionHelper.IntersectionArctWithArc(this, arc, points);

                case ChSegmentType.Line:
                    var lineSegment = segment as ChLineSegment;
                    if (lineSegment == null)
                    {
                        return false;
                    }

                    return ChIntersectionHelper.IntersectionLineSegmentWithArc(lineSegment, this, points);

                case ChSegmentType.Circle:
                    var circle = segment as ChCircle;
                    if (circle == null)
                    {
                        return false;
                    }

                    return ChIntersectionHelper.IntersectionCircletWithArc(circle, this, points);
                default:
                    return false;
            }
        }

        public bool IsOn(IChPoint point)
        {
            return IsOn(point, ChPoint.Tolerance);
        }

        public bool IsOn(IChPoint point, double tolerance)
        {
            // The point's angle around the centre is compared with the arc's angles with no
            // tolerance, so only the radial check uses the tolerance.
            var radiano = ChVector.Create(point.Subtract(CenterPoint));
            if (Math.Abs(CenterPoint.Distance(point) - Radius) > tolerance)
            {
                return false;
            }
            if ((StartAngle <= EndAngle) && (StartAngle <= radiano.Angle) && (radiano.Angle <= EndAngle))
            {
                return true;
            }
            // For an arc crossing angle 0, the point may lie above StartAngle or below EndAngle.
            // With an arc from 300° to 30°, a point at 10° passes the second half of the test.
            if ((StartAngle > EndAngle)
                && (((StartAngle <= radiano.Angle) && (radiano.Angle <= Math.PI * 2))
                || ((0 <= radiano.Angle) && (radiano.Angle <= EndAngle))))
            {
                return true;
            }
            return false;
        }

        public void Translation2d(double deltaX, double deltaY)
        {
            // Each point is moved in place by Translacao2d. Radius and angles do not change under
            // a shift, so they are left as they are.
            StartPoint.Translacao2d(deltaX, deltaY);
            CenterPoint.Translacao2d(deltaX, deltaY);
            EndPoint.Translacao2d(deltaX, deltaY);
        }

        /// <summary>
        /// After the null check this is the same as Equals(IChArc), so polyline segments that are
        /// not arcs compare unequal.
        /// </summary>
        public bool Equals(IChPolylineSegment other)
        {
            if (other == null)
            {
                return false;
            }
            return Equals(other as IChArc);
        }

        public bool Equals(IChArc other)
        {

            if (other == null)
            {
                return false;
            }

            // Radius, angles and points must all match exactly, with no tolerance. Normal is not
            // compared, so two arcs that differ only in normal are equal.
            var result = new List<bool>()
            {
                this.Radius == other.Radius,
                this.StartAngle == other.StartAngle,
                this.EndAngle == other.EndAngle,

                object.Equals(this.StartPoint, other.StartPoint),
                object.Equals(this.CenterPoint, other.CenterPoint),
                object.Equals(this.EndPoint, other.EndPoint),
            };

            return result.TrueForAll(x => x == true);
        }

        public override int GetHashCode()
        {
            // Mixes the same six values that Equals compares; centre, end angle and end point
            // enter twice, once by field and once by property. Equal arcs therefore hash alike as
            // long as the points' own hashes agree with their Equals.
            var hashCode = -751559578;
            hashCode = (hashCode * -1521134295) + EqualityComparer<IChPoint>.Default.GetHashCode(_centerPoint);
            hashCode = (hashCode * -1521134295) + _endAngle.GetHashCode();
            hashCode = (hashCode * -1521134295) + EqualityComparer<IChPoint>.Default.GetHashCode(_endPoint);
            hashCode = (hashCode * -1521134295) + _radius.GetHashCode();
            hashCode = (hashCode * -1521134295) + _startAngle.GetHashCode();
            hashCode = (hashCode * -1521134295) + EqualityComparer<IChPoint>.Default.GetHashCode(_startPoint);
            hashCode = (hashCode * -1521134295) + EqualityComparer<IChPoint>.Default.GetHashCode(CenterPoint);
            hashCode = (hashCode * -1521134295) + EndAngle.GetHashCode();
            hashCode = (hashCode * -1521134295) + EqualityComparer<IChPoint>.Default.GetHashCode(EndPoint);
            return hashCode;
        }
        #endregion Public Methods
    }
}
