using System.Linq;
using CadApiHelper.Core;
using CadApiHelper.Geometry;
using Xunit;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace CadApiHelper.Tests
{
    /// <summary>
    /// The host's part in the drawing tests: a new empty drawing, made active, and reading back what
    /// the library put in it.
    /// </summary>
    internal static class Drawing
    {
        public static Database New(string name) => Application.DocumentManager.Add(name).Database;

        public static IChPoint P(double x, double y, double z = 0) => ChPoint.Create(x, y, z);

        public static Point3d Pt(double x, double y) => new Point3d(x, y, 0);

        /// <summary>The object behind the id, read in a transaction of its own.</summary>
        public static T Get<T>(ChObjectId id) where T : DBObject
        {
            using (var tr = ((ObjectId)id).Database.TransactionManager.StartTransaction())
            {
                return (T)tr.GetObject(id, OpenMode.ForRead);
            }
        }

        /// <summary>The ids in the model space of the active drawing.</summary>
        public static ObjectId[] ModelSpace()
        {
            var db = Application.DocumentManager.MdiActiveDocument.Database;
            return Get<BlockTableRecord>(SymbolUtilityServices.GetBlockModelSpaceId(db)).ToArray();
        }

        public static void AssertBox(double minX, double minY, double maxX, double maxY, Entity entity)
        {
            var box = entity.GeometricExtents;
            Assert.Equal(new[] { minX, minY, maxX, maxY }, new[] { box.MinPoint.X, box.MinPoint.Y, box.MaxPoint.X, box.MaxPoint.Y }.Select(v => System.Math.Round(v, 9) + 0));
        }
    }
}
