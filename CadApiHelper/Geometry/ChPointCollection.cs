using System.Collections.Generic;
using ZwSoft.ZwCAD.Geometry;

namespace CadApiHelper.Geometry
{
    /// <summary>
    /// Uma lista de pontos, que traz alguns metodos de extensão.
    /// </summary>
    public class ChPointCollection : List<IChPoint>
    {
        /// <summary>
        /// Cria uma nova instância da classe.
        /// </summary>
        public ChPointCollection()
        {
        }

        /// <summary>
        /// Cria uma nova instância da classe com uma capacidade específica.
        /// </summary>
        public ChPointCollection(int capacity) : base(capacity)
        {
        }

        /// <summary>
        /// Cria uma nova instância da classe, 
        /// copiando os dados da lista passada por parâmetro.
        /// </summary>
        public ChPointCollection(IEnumerable<IChPoint> collection) : base(collection)
        {
        }

        /// <summary>
        /// Cria uma nova instância da classe, 
        /// copiando os dados da lista passada por parâmetro.
        /// </summary>
        /// <param name="points">Uma lista de pontos existente.</param>
        public ChPointCollection(List<Point2d> points)
        {
            // Each point is converted through ChPoint.Create, so the list holds ChPoint objects in
            // the source order.
            foreach (var item in points)
                Add(ChPoint.Create(item));
        }

        /// <summary>
        /// Cria uma nova instância da classe, 
        /// copiando os dados da lista passada por parâmetro.
        /// </summary>
        /// <param name="points">Uma lista de pontos existente.</param>
        public ChPointCollection(List<Point3d> points)
        {
            foreach (var item in points)
                Add(ChPoint.Create(item));
        }

        /// <summary>
        /// Cria uma nova instância da classe, 
        /// copiando os dados da lista passada por parâmetro.
        /// </summary>
        /// <param name="points">Uma lista de pontos existente.</param>
        public ChPointCollection(Point2dCollection points)
        {
            // The typed loop variable is needed because Point2dCollection is enumerated as its
            // element type.
            foreach (ZwSoft.ZwCAD.Geometry.Point2d item in points)
                Add(ChPoint.Create(item));
        }

        /// <summary>
        /// Cria uma nova instância da classe, 
        /// copiando os dados da lista passada por parâmetro.
        /// </summary>
        /// <param name="points">Uma lista de pontos existente.</param>
        public ChPointCollection(Point3dCollection points)
        {
            // Same as above, with the element type stated for Point3dCollection.
            foreach (ZwSoft.ZwCAD.Geometry.Point3d item in points)
                Add(ChPoint.Create(item));
        }

        /// <summary>
        /// Cria uma nova instância da classe, 
        /// copiando os dados da lista passada por parâmetro.
        /// </summary>
        /// <param name="points">Uma lista de pontos existente.</param>
        public static ChPointCollection Create(List<Point2d> points)
        {
            return new ChPointCollection(points);
        }

        /// <summary>
        /// Cria uma nova instância da classe, 
        /// copiando os dados da lista passada por parâmetro.
        /// </summary>
        /// <param name="points">Uma lista de pontos existente.</param>
        public static ChPointCollection Create(List<Point3d> points)
        {
            return new ChPointCollection(points);
        }

        /// <summary>
        /// Cria uma nova instância da classe, 
        /// copiando os dados da lista passada por parâmetro.
        /// </summary>
        /// <param name="points">Uma lista de pontos existente.</param>
        public static ChPointCollection Create(Point2dCollection points)
        {
            return new ChPointCollection(points);
        }

        /// <summary>
        /// Cria uma nova instância da classe, 
        /// copiando os dados da lista passada por parâmetro.
        /// </summary>
        /// <param name="points">Uma lista de pontos existente.</param>
        public static ChPointCollection Create(Point3dCollection points)
        {
            return new ChPointCollection(points);
        }

        /// <summary>
        /// Retorna uma lista <see cref="Point2dCollection"/> dos pontos,
        /// convertido em <see cref="Point2d"/>.
        /// </summary>
        /// <returns>Uma lista <see cref="Point2dCollection"/></returns>
        public Point2dCollection GetPoint2dCollection()
        {
            // A new collection is returned on each call, so changing it does not change this list.
            var points2d = new Point2dCollection();

            // Every item must support To2dPoint; a null entry throws here.
            foreach (var item in this)
                points2d.Add(item.To2dPoint());

            return points2d;
        }

        /// <summary>
        /// Retorna uma lista <see cref="Point3dCollection"/> dos pontos,
        /// convertido em <see cref="Point3d"/>.
        /// </summary>
        /// <returns>Uma lista <see cref="Point3dCollection"/></returns>
        public Point3dCollection GetPoint3dCollection()
        {
            var points3d = new Point3dCollection();

            // The items are converted in list order, so the order of vertices is kept.
            foreach (var item in this)
                points3d.Add(item.To3dPoint());

            return points3d;
        }
    }
}
