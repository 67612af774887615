using ZwSoft.ZwCAD.Geometry;

namespace CadApiHelper.Geometry
{
    /// <summary>
    /// Adds bounded-segment operations to the unbounded-line queries of IChBaseLine.
    /// </summary>
    public interface IChLineSegment : IChBaseLine, IChPolylineSegment
    {
        /// <summary>
        /// Angulo em relação a horizontal
        /// </summary>
        double Angle { get; }

        bool IsQuadrantOneOrFour { get; }

        IChPoint MidPoint { get; }

        /// <summary>
        /// Returns void, so it acts on this segment; GetLineQuadrantOneOrFour returns a segment
        /// instead.
        /// </summary>
        void ChangeLineQuadrantOneOrFour();

        /// <summary>
        /// Changes this segment's orientation in place.
        /// </summary>
        void ChangeOrientation();

        IChLineSegment Clone();

        double DistanceToPoint2d(IChPoint point);

        bool Equals(IChLineSegment other);

        IChLineSegment GetLineQuadrantOneOrFour();

        double SmallerDistanceToLineSegment2d(IChLineSegment segLine);

        /// <summary>
        /// Redeclares IChBaseLine.VectorDiretor; one public property satisfies both interfaces.
        /// </summary>
        IChVector VectorDiretor { get; }

        /// <summary>
        /// Obtem uma linha infinita com as especificações do atual nesta classe
        /// </summary>
        /// <returns>Retorna uma linha infinita com as especificações do atual nesta classe</returns>
        Line3d GetLine3d();

        bool IsColinearTo(IChLineSegment line);

        bool IsParallelTo(IChLineSegment line);

        bool IsParallelTo(IChLineSegment line, double tolerance);

        bool IsPerpendicularTo(IChLineSegment line);

        bool IsPerpendicularTo(IChLineSegment line, double tolerance);

        /// <summary>
        /// tolerance defaults to 0, so the overlap test is exact unless a tolerance is given.
        /// </summary>
        IChLineSegment Overlap(IChLineSegment line, double tolerance = 0);

        bool IsColinearTo(IChLineSegment line, double tolerance);

        LineSegment3d GetLineSegment3d(IChLineSegment line);
    }
}
