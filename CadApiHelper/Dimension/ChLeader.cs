/*
 * Builds leaders, optionally with attached multiline text, and adds them to the current space of
 * the active drawing. The point-list overloads turn each point into a leader vertex and pass the
 * leader and its text to CreateLeader(Leader, MText). That method appends the text first, links it
 * as the leader's annotation and then appends the leader, all in one transaction. A list of fewer
 * than two points, a missing database or any failure gives an empty ChObjectId instead of an
 * exception.
 */
using System;
using System.Linq;
using CadApiHelper.Core;
using CadApiHelper.EditorInput;
using CadApiHelper.Geometry;
using CadApiHelper.Styles;
using ZwSoft.ZwCAD.DatabaseServices;

namespace CadApiHelper.Dimension
{
    /// <summary>
    ///     类ChLeader.
    /// </summary>
    public static class ChLeader
    {
        /// <summary>
        ///     创建带有引线的多行文字
        /// </summary>
        /// <param name="points">点集合</param>
        /// <param name="contents">文字内容</param>
        /// <param name="textHeight">文字高度</param>
        /// <param name="scale">标注样式全局比例</param>
        public static ChObjectId CreateLeader(ChPointCollection points, string contents, double textHeight,
            double scale = -1)
        {
            // A leader needs at least two vertices, so a null or shorter list returns an empty id
            // without touching the drawing.
            if (points == null || points.Count < 2)
                return new ChObjectId();
            // The text sits at the last vertex, where the leader ends, and uses the given height
            // rather than a text style's height.
            var mtext = GetMtext(points.Last(), textHeight, contents);
            var leader = new Leader();
            // A scale that is not positive leaves the leader's Dimscale at its default; for
            // example, -1 changes nothing and 2.0 is written as is.
            if (scale > 0) leader.Dimscale = scale;
            for (var i = 0; i < points.Count; i++)
                leader.AppendVertex(points[i].To3dPoint());
            return CreateLeader(leader, mtext);
        }

        /// <summary>
        ///     创建带有引线的多行文字
        /// </summary>
        /// <param name="points">点集合</param>
        /// <param name="mtext">文本格式</param>
        /// <param name="style">标注样式</param>
        public static ChObjectId CreateLeader(ChPointCollection points, MText mtext, ChObjectId style)
        {
            if (points == null || points.Count < 2)
                return new ChObjectId();
            var leader = new Leader();
            // This overload sets a dimension style instead of a scale and uses the text as given,
            // which may be null for a leader with no text.
            leader.DimensionStyle = style;
            for (var i = 0; i < points.Count; i++)
                leader.AppendVertex(points[i].To3dPoint());
            return CreateLeader(leader, mtext);
        }

        /// <summary>
        ///     创建带有引线的多行文字
        /// </summary>
        /// <param name="leader">引线实体</param>
        /// <param name="mtext">文本格式</param>
        public static ChObjectId CreateLeader(Leader leader, MText mtext)
        {
            var id = new ChObjectId();
            var acCurDb = ChEditor.GetDatabase();
            if (acCurDb == null)
                return id;
            using (var acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                try
                {
                    // CurrentSpaceId is whichever of model or paper space is active, and it is
                    // opened for write so that both entities can be appended.
                    var acBlkTbl = acTrans.GetObject(acCurDb.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;
                    if (acBlkTbl == null)
                        return id;
                    if (mtext != null)
                    {
                        // The text has to be in the database before its id can be given to
                        // leader.Annotation, so it is appended and registered first.
                        var ftext = acBlkTbl.AppendEntity(mtext);
                        acTrans.AddNewlyCreatedDBObject(mtext, true);
                        leader.Annotation = ftext;
                    }

                    id = acBlkTbl.AppendEntity(leader);
                    acTrans.AddNewlyCreatedDBObject(leader, true);
                    // The text and the leader are committed together, and an exception before this
                    // point keeps neither.
                    acTrans.Commit();
                }
                catch (Exception e)
                {
                    // Errors are swallowed; the caller only sees an empty id.
                    return new ChObjectId();
                }
            }

            return id;
        }

        /// <summary>
        ///     获取文本格式
        /// </summary>
        /// <param name="point">点</param>
        /// <param name="textStyleId">文字样式</param>
        /// <param name="contents">文本内容</param>
        /// <param name="attachmentPoint">锚定点</param>
        private static MText GetMtext(IChPoint point, ChObjectId textStyleId, string contents,
            AttachmentPoint attachmentPoint)
        {
            var mtext = new MText();
            mtext.SetDatabaseDefaults();
            //设置文字的锚定点
            mtext.Attachment = attachmentPoint;
            mtext.Contents = contents;
            //设置文字的插入点，也是起点
            mtext.Location = point.To3dPoint();
            //指定文字的样式ID
            mtext.TextStyleId = textStyleId;
            var textStyle = ChTextStyle.GetTextStyle(textStyleId);
            // The height comes from the style's TextSize when the style is found; otherwise the
            // database default set above stays.
            if (textStyle != null) mtext.TextHeight = textStyle.TextSize;
            return mtext;
        }

        /// <summary>
        ///     获取文本格式
        /// </summary>
        /// <param name="point">点</param>
        /// <param name="textHeight">文字高度</param>
        /// <param name="contents">文本内容</param>
        private static MText GetMtext(IChPoint point, double textHeight, string contents)
        {
            var mtext = new MText();
            mtext.SetDatabaseDefaults();
            mtext.Contents = contents;
            mtext.TextHeight = textHeight;
            //设置文字的插入点，也是起点
            mtext.Location = point.To3dPoint();
            return mtext;
        }
    }
}
