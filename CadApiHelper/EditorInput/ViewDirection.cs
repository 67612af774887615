using ZwSoft.ZwCAD.Geometry;

namespace CadApiHelper.EditorInput
{
    /// <summary>
    /// Six orthographic views, then four isometric views named by compass quadrant.
    /// </summary>
    public enum ViewDirection
    {
        Top,
        Bottom,
        Front,
        Back,
        Left,
        Right,
        SeIso,
        SwIso,
        NeIso,
        NwIso,

        /// <summary>
        /// A direction that is none of the above.
        /// </summary>
        Unknown
    }
}
