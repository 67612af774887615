using CadApiHelper.Core;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;

namespace CadApiHelper.LineType
{
    public partial class ChLineType
    {
        /// <summary>
        /// Id of the linetype in the active document's database; the id IsNull when it is missing.
        /// </summary>
        public static ChObjectId GetObjectId(string lineTypeName)
        {
            Database acDatabase = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = acDatabase.TransactionManager.StartTransaction())
            {
                var table = (LinetypeTable)tr.GetObject(acDatabase.LinetypeTableId, OpenMode.ForRead);
                return lineTypeName != null && table.Has(lineTypeName) ? table[lineTypeName] : ObjectId.Null;
            }
        }
    }
}
