/*
 * Builds block definitions in the active document's database from a set of entities and can insert
 * a reference to the new block. Entities are appended to a new block table record inside one
 * transaction. For the insert variant, nested block references are reopened after the commit so
 * their attribute definitions can be applied, and then the block is inserted by name through
 * ChBlockReference. Names of the form CHBLK plus a counter are generated when an empty name is
 * given.
 */
using CadApiHelper.Core;
using CadApiHelper.Geometry;
using System.Collections.Generic;
using ZwSoft.ZwCAD.DatabaseServices;

namespace CadApiHelper.Block
{
    public static class ChBlock
    {
        /// <summary>
        /// Clones each entity found by id, so the originals stay where they are, then builds and
        /// inserts the block from the clones.
        /// </summary>
        public static bool CreateBlockAndInsert(ChObjectIdCollection ids, ref string name, IChPoint insertPoint, ref ChObjectId blockId, double rotation, double scale, IChPoint origem)
        {
            List<Entity> collection = new List<Entity>();
            foreach (ChObjectId id in ids)
            {
                Entity ent = (Entity)CadApiHelper.Entities.ChEntity.GetEntity(id).Clone();
                collection.Add(ent);
            }
            return CreateBlockAndInsert(collection, ref name, insertPoint, ref blockId, rotation, scale, origem);
        }

        /// <summary>
        /// The entities are appended to the new definition and disposed inside the loop, so the
        /// caller must not use them afterwards. An empty name is replaced by a generated one and
        /// handed back through name. The inserted reference id comes back through blockId, and the
        /// result is true only when that id is not null.
        /// </summary>
        public static bool CreateBlockAndInsert(List<Entity> entities, ref string name, IChPoint insertPoint, ref ChObjectId blockId, double rotation, double scale, IChPoint origem)
        {
            if (name == "")
                name = CreateBlockName();

            Database db = ZwSoft.ZwCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;
            ObjectIdCollection refs = new ObjectIdCollection();
            ObjectId id = new ObjectId();

            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                // The block table is opened for write because a new record is added to it.
                BlockTable blkTable = trans.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable;

                using (BlockTableRecord blkTableRecord = new BlockTableRecord())
                {

                    blkTableRecord.Name = name;
                    blkTableRecord.Origin = new ZwSoft.ZwCAD.Geometry.Point3d(origem.X, origem.Y, origem.Z);
                    blkTable.Add(blkTableRecord);
                    trans.AddNewlyCreatedDBObject(blkTableRecord, true);

                    foreach (Entity item in entities)
                    {
                        using (item)
                        {
                            id = blkTableRecord.AppendEntity(item);
                            trans.AddNewlyCreatedDBObject(item, true);
                            // Nested block references are remembered by id so their attributes can
                            // be set once the definition is committed.
                            if (item as BlockReference != null)
                                refs.Add(id);
                        }
                    }

                }
                trans.Commit();
            }

            // This pass runs after the commit, so each nested reference is opened by its id from
            // the database and given the attributes defined by its own block table record.
            for (int i = 0; i < refs.Count; i++)
            {
                Entities.Edit.ChEditDbObject<BlockReference> current = new Entities.Edit.ChEditDbObject<BlockReference>(refs[i], OpenMode.ForWrite);
                using (current)
                {

                    ChBlockReference.SetAttributesDefinition(current.DbObject.BlockTableRecord, current.DbObject);

                    current.Comit();
                }



            }

            blockId = ChBlockReference.InsertBlock(name, insertPoint, rotation, scale);

            if (blockId.IsNull)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Returns a null ChObjectId reference, not a null ObjectId, for a null or whitespace name.
        /// A missing origin defaults to ChPoint.Origin. Unlike CreateBlockAndInsert, no name is
        /// generated and nested block references get no attribute pass.
        /// </summary>
        public static ChObjectId CreateBlock(List<Entity> entities, string name, IChPoint origem = null)
        {
            if (string.IsNullOrWhiteSpace(name))
                return null;

            if (origem == null)
                origem = ChPoint.Origin;

            Database db = ZwSoft.ZwCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;
            ObjectIdCollection refs = new ObjectIdCollection();
            ObjectId id = new ObjectId();
            ObjectId blockId;

            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                BlockTable blkTable = trans.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable;

                using (BlockTableRecord blkTableRecord = new BlockTableRecord())
                {
                    blkTableRecord.Name = name;
                    blkTableRecord.Origin = new ZwSoft.ZwCAD.Geometry.Point3d(origem.X, origem.Y, origem.Z);

                    // The id returned by adding the record to the table is the method's result.
                    blockId = blkTable.Add(blkTableRecord);
                    trans.AddNewlyCreatedDBObject(blkTableRecord, true);

                    foreach (Entity item in entities)
                    {
                        using (item)
                        {
                            id = blkTableRecord.AppendEntity(item);
                            trans.AddNewlyCreatedDBObject(item, true);
                            if (item as BlockReference != null)
                                refs.Add(id);
                        }
                    }

                }
                trans.Commit();
            }
            return blockId;
        }
        /// <summary>
        /// Cria um nome de bloco válido
        /// </summary>
        /// <returns></returns>
        public static string CreateBlockName()
        {
            // Counts upward from zero and returns the first unused name. For example, with CHBLK0
            // and CHBLK1 already defined, the third check succeeds and CHBLK2 is returned. Each
            // check opens its own transaction.
            long i = 0; string name = "";
            while (true)
            {
                name = "CHBLK" + i.ToString();
                if (!HasBlockName(name))
                    return name;
                i++;
            }
        }

        public static bool HasBlockName(string name)
        {
            Database db = ZwSoft.ZwCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;
            // The transaction is used only for reading and is disposed without a commit.
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                BlockTable blkTable = trans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                return blkTable.Has(name);
            }
        }
    }
}
