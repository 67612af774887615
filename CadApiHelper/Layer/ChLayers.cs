using System;
using CadApiHelper.Core;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.Colors;
using ZwSoft.ZwCAD.DatabaseServices;

namespace CadApiHelper.Layer
{
    /// <summary>
    /// Layer helpers that work on the database of the active document, each call in its own
    /// transaction.
    /// </summary>
    public static class ChLayers
    {
        /// <summary>
        /// Never null: the id IsNull when the layer is missing or the name is null.
        /// </summary>
        public static ChObjectId GetObjectId(string name, Database database = null)
        {
            Database acDatabase = database ?? Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = acDatabase.TransactionManager.StartTransaction())
            {
                var table = (LayerTable)tr.GetObject(acDatabase.LayerTableId, OpenMode.ForRead);
                return name != null && table.Has(name) ? table[name] : ObjectId.Null;
            }
        }

        public static bool HasLayer(string name)
        {
            return !GetObjectId(name).IsNull;
        }

        /// <summary>
        /// Returns the existing layer's id when there is one, unchanged; null id when the name is
        /// not valid.
        /// </summary>
        public static ChObjectId CreateLayer(string name, short colorIndex = 7)
        {
            Database acDatabase = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = acDatabase.TransactionManager.StartTransaction())
            {
                try
                {
                    var table = (LayerTable)tr.GetObject(acDatabase.LayerTableId, OpenMode.ForWrite);
                    if (table.Has(name))
                    {
                        return table[name];
                    }
                    var record = new LayerTableRecord
                    {
                        Name = name,
                        Color = Color.FromColorIndex(ColorMethod.ByAci, colorIndex)
                    };
                    var id = table.Add(record);
                    tr.AddNewlyCreatedDBObject(record, true);
                    tr.Commit();
                    return id;
                }
                catch (Exception)
                {
                    return ObjectId.Null;
                }
            }
        }
    }
}
