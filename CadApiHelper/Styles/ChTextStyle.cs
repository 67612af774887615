/*
 * Looks up, checks and creates text styles in the active document's text style table.
 * GetTextStyleId is the base lookup that HasTextStyle and the name overload of GetTextStyle go
 * through. It returns a null id when the name is absent or any error occurs. CreateTextStyle
 * returns an existing style's id unchanged; otherwise it adds a new style with the given font and
 * commits.
 */
using System;
using CadApiHelper.Core;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.GraphicsInterface;

namespace CadApiHelper.Styles
{
    public static class ChTextStyle
    {
        public static ChObjectId GetTextStyleId(string styleTextName)
        {
            ObjectId styleTextId = ObjectId.Null;
            Database acDatabase = Application.DocumentManager.MdiActiveDocument.Database;
            // The transaction only reads and is never committed. Any exception in the lookup is
            // swallowed and leaves the null id.
            using (Transaction tr = acDatabase.TransactionManager.StartTransaction())
            {
                try
                {
                    var table = tr.GetObject(acDatabase.TextStyleTableId, OpenMode.ForRead) as TextStyleTable;
                    if (table == null)
                    {
                        return styleTextId;
                    }
                    // Has is checked first so that an absent name leaves the null id instead of
                    // going to the indexer.
                    if (table.Has(styleTextName))
                    {
                        styleTextId = table[styleTextName];
                    }
                }
                catch (Exception)
                {
                }
            }
            return styleTextId;
        }

        public static TextStyleTableRecord GetTextStyle(string styleTextName)
        {
            var styleId = GetTextStyleId(styleTextName);
            // A null id from a missing name is passed straight on; no check is made here.
            return GetTextStyle(styleId);
        }

        public static TextStyleTableRecord GetTextStyle(ObjectId styleId)
        {
            Database dBase = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = dBase.TransactionManager.StartTransaction())
            {
                // The as cast yields null when the id refers to an object that is not a text style
                // record.
                return tr.GetObject(styleId, OpenMode.ForRead) as TextStyleTableRecord;
            }
        }

        public static bool HasTextStyle(string styleTextName)
        {
            var styleTextId = GetTextStyleId(styleTextName);
            return !styleTextId.IsNull;
        }

        public static ChObjectId CreateTextStyle(string styleName, string fontName)
        {
            Database acDatabase = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = acDatabase.TransactionManager.StartTransaction())
            {
                try
                {
                    // Any exception that follows is swallowed.
                    var table = tr.GetObject(acDatabase.TextStyleTableId, OpenMode.ForWrite) as TextStyleTable;
                    // An existing style is returned with its font unchanged, so fontName has no
                    // effect in that case. Nothing is committed on this path.
                    if (table != null && table.Has(styleName))
                    {
                        return table[styleName];
                    }
                    if (table != null)
                    {
                        var tableRecord = new TextStyleTableRecord();
                        tableRecord.Name = styleName;
                        // The two false arguments are bold and italic; the zeros are character set
                        // and pitch-and-family.
                        tableRecord.Font = new FontDescriptor(fontName, false, false, 0, 0);
                        var objectId = table.Add(tableRecord);
                        // The new record is registered with the transaction so that Commit takes
                        // it into the database along with the table entry.
                        tr.AddNewlyCreatedDBObject(tableRecord, true);
                        tr.Commit();
                        return objectId;
                    }
                }
                catch (Exception)
                {
                }
            }
            // Reached only when the table is null or an exception was thrown; nothing is
            // committed, so nothing is added on this path.
            return null;
        }
    }
}
