using System;
using CadApiHelper.Core;
using CadApiHelper.EditorInput;
using CadApiHelper.Entities;
using CadApiHelper.Geometry;
using CadApiHelper.Layer;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace CadApiHelper.Dimension
{
    /// <summary>
    ///     Class ChDimension.
    /// </summary>
    public static class ChDimension
    {
        /// <summary>
        ///     创建旋转标注
        /// </summary>
        /// <param name="rotation">Double number [input]
        ///  旋转角度，该值乘以180 / PI之后是标注线的角度</param>
        /// <param name="line1Point">ChPoint object[input]
        ///  第一个延伸线的起点</param>
        /// <param name="line2Point">ChPoint object[input]
        ///  第二个延伸线的起点</param>
        /// <param name="dimensionLinePoint">ChPoint object[input]
        ///  标注线的位置</param>
        /// <param name="styleId">ChObjectId [input]
        ///  标注的样式</param>
        public static ChObjectId CreateRotatedDimension(double rotation, IChPoint line1Point, IChPoint line2Point,
            IChPoint dimensionLinePoint, ChObjectId styleId)
        {
            // Passes an empty override text, so the dimension shows its measured value; the scale
            // is left at its default of -1, so Dimscale is not set here.
            return CreateRotatedDimension(rotation, line1Point, line2Point, dimensionLinePoint, string.Empty, styleId);
        }

        /// <summary>
        ///     创建旋转标注
        /// </summary>
        /// <param name="rotation">Double number [input]
        ///  旋转角度，该值乘以180 / PI之后是标注线的角度</param>
        /// <param name="line1Point">ChPoint object[input]
        ///  第一个延伸线的起点</param>
        /// <param name="line2Point">ChPoint object[input]
        ///  第二个延伸线的起点</param>
        /// <param name="dimensionLinePoint">ChPoint object[input]
        ///  标注线的位置</param>
        /// <param name="styleId">ChObjectId [input]
        ///  标注的样式</param>
        /// <param name="layer">被创建标注的图层</param>
        public static ChObjectId CreateRotatedDimension(double rotation, IChPoint line1Point, IChPoint line2Point,
            IChPoint dimensionLinePoint, ChObjectId styleId, string layer)
        {
            // Forwards with scale -1, so the style's own Dimscale stays in effect and the
            // dimension is not made annotative.
            return CreateRotatedDimension(rotation, line1Point, line2Point, dimensionLinePoint, styleId, layer, -1);
        }

        /// <summary>
        ///     创建旋转标注
        /// </summary>
        /// <param name="rotation">Double number [input]
        ///  旋转角度，该值乘以180 / PI之后是标注线的角度</param>
        /// <param name="line1Point">ChPoint object[input]
        ///  第一个延伸线的起点</param>
        /// <param name="line2Point">ChPoint object[input]
        ///  第二个延伸线的起点</param>
        /// <param name="dimensionLinePoint">ChPoint object[input]
        ///  标注线的位置</param>
        /// <param name="styleId">ChObjectId [input]
        ///  标注的样式</param>
        /// <param name="dimensionText">标注文本</param>
        /// <param name="scale">标注全局比例</param>
        public static ChObjectId CreateRotatedDimension(double rotation, IChPoint line1Point, IChPoint line2Point,
            IChPoint dimensionLinePoint, string dimensionText, ChObjectId styleId, double scale = -1)
        {
            // This constructor takes no layer, so the dimension lands on whatever layer the entity
            // gets when it is added, not through AddToDatabase's create-if-missing path.
            var d = new RotatedDimension(rotation, line1Point.To3dPoint(), line2Point.To3dPoint(),
                dimensionLinePoint.To3dPoint(), dimensionText, styleId);
            // Only a positive scale overrides Dimscale; zero or any negative value, including the
            // -1 default, keeps the style's value.
            if (scale > 0) d.Dimscale = scale;
            return d.AddEntityToDatabase();
        }

        /// <summary>
        ///     创建旋转标注
        /// </summary>
        /// <param name="rotation">Double number [input]
        ///  旋转角度，该值乘以180 / PI之后是标注线的角度</param>
        /// <param name="line1Point">ChPoint object[input]
        ///  第一个延伸线的起点</param>
        /// <param name="line2Point">ChPoint object[input]
        ///  第二个延伸线的起点</param>
        /// <param name="dimensionLinePoint">ChPoint object[input]
        ///  标注线的位置</param>
        /// <param name="styleId">ChObjectId [input]
        ///  标注的样式</param>
        /// <param name="layer">被创建标注的图层</param>
        /// <param name="scale">标注的比例，默认是-1进行项目设置读取</param>
        /// <param name="annotative">是否是注释性的，默认是false，不是注释性的</param>
        public static ChObjectId CreateRotatedDimension(double rotation, IChPoint line1Point, IChPoint line2Point,
            IChPoint dimensionLinePoint, ChObjectId styleId, string layer, double scale = -1, bool annotative = false)
        {
            // SetDatabaseDefaults must run before the properties below; called later it would
            // reset rotation, points and style to the database values.
            var rotateDim = new RotatedDimension();
            rotateDim.SetDatabaseDefaults();
            rotateDim.Rotation = rotation;
            rotateDim.XLine1Point = line1Point.To3dPoint();
            rotateDim.XLine2Point = line2Point.To3dPoint();
            rotateDim.DimLinePoint = dimensionLinePoint.To3dPoint();
            rotateDim.DimensionStyle = styleId;
            // A scale of zero or below leaves Dimscale as set by the style and database defaults.
            if (scale > 0) rotateDim.Dimscale = scale;
            if (annotative)
                rotateDim.Annotative = AnnotativeStates.True;

            // The layer is created when it does not exist yet, so a missing layer name does not
            // make the call fail.
            return AddToDatabase(layer, rotateDim);
        }

        /// <summary>
        ///     创建旋转标注
        /// </summary>
        /// <param name="rotation">Double number [input]
        ///  旋转角度，该值乘以180 / PI之后是标注线的角度</param>
        /// <param name="line1Point">ChPoint object[input]
        ///  第一个延伸线的起点</param>
        /// <param name="line2Point">ChPoint object[input]
        ///  第二个延伸线的起点</param>
        /// <param name="dimensionLinePoint">ChPoint object[input]
        ///  标注线的位置</param>
        /// <param name="dimensionText">标注文本</param>
        /// <param name="styleId">ChObjectId [input]
        ///  标注的样式</param>
        /// <param name="layer">被创建标注的图层</param>
        /// <param name="scale">标注的比例，默认是-1进行项目设置读取</param>
        /// <param name="annotative">是否是注释性的，默认是false，不是注释性的</param>
        public static ChObjectId CreateRotatedDimension(double rotation, IChPoint line1Point, IChPoint line2Point,
            IChPoint dimensionLinePoint, string dimensionText, ChObjectId styleId, string layer, double scale = -1,
            bool annotative = false)
        {
            // SetDatabaseDefaults runs after the constructor and may reset the style to the
            // database's, so the caller's style is set after it, as in the overload above.
            var rotateDim = new RotatedDimension(rotation, line1Point.To3dPoint(), line2Point.To3dPoint(),
                dimensionLinePoint.To3dPoint(),
                dimensionText, styleId);
            rotateDim.SetDatabaseDefaults();
            rotateDim.DimensionStyle = styleId;
            if (scale > 0) rotateDim.Dimscale = scale;
            if (annotative)
                rotateDim.Annotative = AnnotativeStates.True;
            return AddToDatabase(layer, rotateDim);
        }

        /// <summary>
        ///     创建对齐标注
        /// </summary>
        /// <param name="line1Point">ChPoint object[input]
        ///  第一个延伸线的起点</param>
        /// <param name="line2Point">ChPoint object[input]
        ///  第二个延伸线的起点</param>
        /// <param name="dimensionLinePoint">ChPoint object[input]
        ///  标注线的位置</param>
        /// <param name="styleId">ChObjectId [input]
        ///  标注的样式</param>
        public static ChObjectId CreateAlignedDimension(IChPoint line1Point, IChPoint line2Point,
            IChPoint dimensionLinePoint, ChObjectId styleId)
        {
            // An empty override text makes the dimension display the measured distance between the
            // two extension line origins.
            return CreateAlignedDimension(line1Point, line2Point, dimensionLinePoint, string.Empty, styleId);
        }

        /// <summary>
        ///     创建对齐标注
        /// </summary>
        /// <param name="line1Point">ChPoint object[input]
        ///  第一个延伸线的起点</param>
        /// <param name="line2Point">ChPoint object[input]
        ///  第二个延伸线的起点</param>
        /// <param name="dimensionLinePoint">ChPoint object[input]
        ///  标注线的位置</param>
        /// <param name="styleId">ChObjectId [input]
        ///  标注的样式</param>
        /// <param name="layer">被创建标注的图层</param>
        public static ChObjectId CreateAlignedDimension(IChPoint line1Point, IChPoint line2Point,
            IChPoint dimensionLinePoint, ChObjectId styleId, string layer)
        {
            // Forwards with the default scale of -1, so Dimscale comes from the style.
            return CreateAlignedDimension(line1Point, line2Point, dimensionLinePoint, string.Empty, styleId, layer);
        }

        /// <summary>
        ///     创建对齐标注
        /// </summary>
        /// <param name="line1Point">ChPoint object[input]
        ///  第一个延伸线的起点</param>
        /// <param name="line2Point">ChPoint object[input]
        ///  第二个延伸线的起点</param>
        /// <param name="dimensionLinePoint">ChPoint object[input]
        ///  标注线的位置</param>
        /// <param name="dimensionText">标注文本</param>
        /// <param name="styleId">ChObjectId [input]
        ///  标注的样式</param>
        public static ChObjectId CreateAlignedDimension(IChPoint line1Point, IChPoint line2Point,
            IChPoint dimensionLinePoint, string dimensionText, ChObjectId styleId)
        {
            // Added without a layer lookup or scale, so the entity keeps whatever layer and
            // Dimscale it has at creation.
            var dim = new AlignedDimension(line1Point.To3dPoint(), line2Point.To3dPoint(), dimensionLinePoint.To3dPoint(),
                dimensionText, styleId);
            return dim.AddEntityToDatabase();
        }

        /// <summary>
        ///     创建对齐标注
        /// </summary>
        /// <param name="line1Point">ChPoint object[input]
        ///  第一个延伸线的起点</param>
        /// <param name="line2Point">ChPoint object[input]
        ///  第二个延伸线的起点</param>
        /// <param name="dimensionLinePoint">ChPoint object[input]
        ///  标注线的位置</param>
        /// <param name="styleId">ChObjectId [input]
        ///  标注的样式</param>
        /// <param name="layer">被创建标注的图层</param>
        /// <param name="dimensionText">标注文本</param>
        public static ChObjectId CreateAlignedDimension(IChPoint line1Point, IChPoint line2Point,
            IChPoint dimensionLinePoint, string dimensionText, ChObjectId styleId, string layer, double scale = -1)
        {
            var dim = new AlignedDimension(line1Point.To3dPoint(), line2Point.To3dPoint(), dimensionLinePoint.To3dPoint(),
                dimensionText,
                styleId);
            // Only a positive value overrides the style's Dimscale; the -1 default leaves it
            // untouched.
            if (scale > 0)
            {
                dim.Dimscale = scale;
            }
            return AddToDatabase(layer, dim);
        }

        /// <summary>
        ///     创建角度标注
        /// </summary>
        /// <param name="centerPoint">圆心</param>
        /// <param name="line1Point">延伸线1</param>
        /// <param name="line2Point">延伸线2</param>
        /// <param name="arcPoint">标注圆弧</param>
        /// <param name="dimensionText">标注文本</param>
        /// <param name="layer">图层</param>
        /// <param name="dimensionStyle">标注样式</param>
        /// <param name="scale">全局比例</param>
        public static ChObjectId CreateAngularDimension(Point3d centerPoint, Point3d line1Point, Point3d line2Point,
            Point3d arcPoint, string dimensionText, ChObjectId dimensionStyle, string layer = null, double scale = -1)
        {
            // Takes Point3d directly, unlike the other creators, so callers pass world points
            // without the IChPoint conversion.
            var dim = new Point3AngularDimension(centerPoint, line1Point, line2Point, arcPoint, dimensionText,
                dimensionStyle);
            if (scale > 0) dim.Dimscale = scale;
            // A null layer goes to AddToDatabase as is; what the layer lookup and creation do with
            // null is up to ChLayers.
            return AddToDatabase(layer, dim);
        }

        /// <summary>
        ///     获取标注样式Id
        /// </summary>
        /// <param name="styleName">样式名称</param>
        /// <returns>样式Id</returns>
        public static ChObjectId GetDimensionStyleId(string styleName)
        {
            // Null is returned for a missing style, no open database or any failure; callers must
            // test the id, since no exception reaches them.
            var objId = ObjectId.Null;
            var acCurDb = ChEditor.GetDatabase();
            if (acCurDb == null)
                return objId;
            using (var acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                try
                {
                    // Only read access is taken and nothing is changed, so the transaction is
                    // disposed without Commit and aborts harmlessly.
                    var acDimStyleTbl = acTrans.GetObject(acCurDb.DimStyleTableId, OpenMode.ForRead) as DimStyleTable;
                    if (acDimStyleTbl == null)
                        return objId;

                    // Has guards the indexer, which would throw for an unknown name; an unknown
                    // name therefore gives a null id.
                    if (acDimStyleTbl.Has(styleName))
                        objId = acDimStyleTbl[styleName];
                }
                catch (Exception e)
                {
                    // Any lookup failure is swallowed and reported as a null id, just like a
                    // missing style.
                    return objId;
                }
            }

            return objId;
        }

        /// <summary>
        ///     添加到数据库
        /// </summary>
        /// <param name="layer">图层</param>
        /// <param name="ent">实体</param>
        /// <returns>id</returns>
        private static ObjectId AddToDatabase(string layer, ZwSoft.ZwCAD.DatabaseServices.Dimension ent)
        {
            // Looks up the layer, creates it if missing, then looks it up again; if creation fails
            // the id stays null and the entity keeps its current layer.
            var id = ChLayers.GetObjectId(layer);
            if (id.IsNull)
            {
                ChLayers.CreateLayer(layer);
                id = ChLayers.GetObjectId(layer);
            }

            // LayerId is only assigned from a non-null id, so a failed creation never puts the
            // entity on a null layer.
            if (!id.IsNull)
                ent.LayerId = id;

            return ent.AddEntityToDatabase();
        }
    }
}
