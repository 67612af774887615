using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.EditorInput;
using CadApiHelper.Core;
using CadApiHelper.Entities;
using CadApiHelper.Entities.Edit;
using CadApiHelper.Entities.Jig;
using CadApiHelper.Geometry;


namespace CadApiHelper.Block
{
	/// <summary>
	/// Static helpers that share one error buffer; read GetErrors after a call that returns null, a
	/// null id or false.
	/// </summary>
	public static class ChBlockReference
    {
        #region Métodos públicos
        /// <summary>
        /// Returns null when blockId is not a block reference. Each attribute is opened read-only
        /// and copied into the collection.
        /// </summary>
        public static ChAttributeCollection GetAttributeBlock(ChObjectId blockId)
        {
            var attributes = new ChAttributeCollection(blockId);
            var blk = new ChEditDbObject<BlockReference>(blockId, false);
            using (blk)
            {
                if (blk.DbObject == null)
                    return null;

                foreach (ObjectId id in blk.DbObject.AttributeCollection)
                {
                    var att = new ChEditDbObject<AttributeReference>(id, false);
                    using (att)
                    {
                        attributes.Add(new ChAttribute(att.DbObject));
                    }
                }
            }

            return attributes;
        }

        /// <summary>
        /// Retorna um block reference a partir de um nome de uma definição já inserida no banco de dados
        /// </summary>
        /// <param name="blockFileName">Caminho do arquivo (.dwg) com a difinição do block. Caso o block
        /// já esteja inserido no banco de dados este caminho não precisa ser válido</param>
        /// <param name="insertPoint">Ponto de inserção do block</param>
        /// <param name="blockName">Nome do block no banco de dados</param>
        /// <param name="blockId">ObjectId do block encontrado</param>
        /// <returns>Objeto do tipo block reference caso nenhum erro seja encontrado; em caso contrário, null</returns>
        public static BlockReference GetBlockReference(string blockFileName, IChPoint insertPoint,
                                                        string blockName, ref ChObjectId blockId)
        {
            // Trim throws on a null name, so blockName must not be null.
            blockName = blockName.Trim();

            // The file is read only when no definition with this name exists, so an existing block
            // needs no valid path.
            if (!IsBlockLoaded(blockName, ref blockId) && !LoadBlock(blockFileName, blockName, ref blockId))
            {
                errors.AppendLine("Could not load block!!");
                return null;
            }

            // The reference is not added to the database; the caller owns it and must add it.
            var reference = new BlockReference(ChPointExtension.To3dPoint(insertPoint), blockId);
            reference.SetDatabaseDefaults();

            return reference;
        }

        public static BlockReference GetBlockReference(string blockFileName, IChPoint insertPoint)
        {
            ChObjectId blockId = new ChObjectId();

            // A missing file returns null without an error message, even if the block is already
            // defined in the drawing.
            if (blockFileName == "" || !System.IO.File.Exists(blockFileName))
                return null;

            // The name comes from the file name without its extension, e.g. "C:\Blocos\Porta.dwg"
            // gives "Porta".
            var blockName = GetBlockName(blockFileName);
            blockName = blockName.Trim();

            if (!IsBlockLoaded(blockName, ref blockId) && !LoadBlock(blockFileName, blockName, ref blockId))
            {
                errors.AppendLine("Could not load block!!");
                return null;
            }

            var reference = new BlockReference(ChPointExtension.To3dPoint(insertPoint), blockId);
            reference.SetDatabaseDefaults();

            return reference;
        }


        public static Bitmap GetDwgPreview(string path)
        {
            return ChThumbnailReader.GetThumbnail(path);
        }

        /// <summary>
        /// InsertBlock and InsertBlockJigs clear the buffer on entry. Other methods only append, so
        /// messages from earlier calls can remain.
        /// </summary>
        public static string GetErrors()
        {
            return errors.ToString();
        }

        public static ChObjectId InsertBlock(string blockFileName, IChPoint insertPoint,
                                                    double rotation, double scale)
        {
            return InsertBlock(blockFileName, insertPoint, rotation, scale, -1, "");
        }

        public static ChObjectId InsertBlock(string blockFileName, IChPoint insertPoint,
                                                    double rotation, double scale, double angleAttribute)
        {
            return InsertBlock(blockFileName, insertPoint, rotation, scale, angleAttribute, "");
        }

        public static ChObjectId InsertBlock(string blockFileName, IChPoint insertPoint,
                                                    double rotation, double scale, double angleAttribute,
                                                    string layer)
        {
            // One scale value is applied to all three axes.
            return InsertBlock(blockFileName, insertPoint, rotation, scale, scale, scale, angleAttribute, layer);
        }

        public static ChObjectId InsertBlock(string blockFileName, IChPoint insertPoint, double rotation,
                                                double scaleX, double scaleY, double scaleZ)
        {
            // The block rotation is also passed as the attribute angle.
            return InsertBlock(blockFileName, insertPoint, rotation, scaleX, scaleY, scaleZ, rotation, "");
        }

        public static ChObjectId InsertBlock(string blockFileName, IChPoint insertPoint, double rotation,
                                                double scaleX, double scaleY, double scaleZ,
                                                double angleAttribute, string layer)
        {
            // Clears earlier messages so GetErrors reports only this insertion.
            errors.Length = 0;

            var blockName = GetBlockName(blockFileName);
            blockName = blockName.Trim();

            ChObjectId blockId = new ChObjectId();
            var blockRef = GetBlockReference(blockFileName, insertPoint, blockName, ref blockId);
            // On failure the id returned is not a reference id; the cause is in GetErrors.
            if (blockRef == null)
                return blockId;

            blockRef.SetDatabaseDefaults();
            blockRef.Rotation = rotation;

            // The layer is applied only if it exists. An unknown name silently keeps the default
            // layer.
            if (layer != "")
            {
                var objLayer = Layer.ChLayers.GetObjectId(layer);
                if (!objLayer.IsNull)
                    blockRef.LayerId = objLayer;
            }

            blockRef.ScaleFactors = new Scale3d(scaleX, scaleY, scaleZ);
            // The reference must be in the database first, because InsertAttribute reopens it by
            // id and uses its BlockTransform.
            var idBlk = (ObjectId)Entities.ChEntity.AddEntityToDatabase(blockRef);

            InsertAttribute(idBlk, blockName, angleAttribute);

            return idBlk;
        }

        public static ChObjectId InsertBlockJigs(string blockFileName)
        {
            // By default the user first picks the point, then the angle.
            var defaultJigActions = GetOperacoesaDefaultJig();

            return InsertBlockJigs(blockFileName, ChPoint.Create(0, 0, 0), defaultJigActions);
        }

        static Dictionary<JigAction, string> GetOperacoesaDefaultJig()
        {
            return new Dictionary<JigAction, string>()
            {
                { JigAction.Move, "Ponto de inserção: " },
                { JigAction.Rotate, "Angulo de inserção: " },
            };
        }

        public static ChObjectId InsertBlockJigs(string blockFileName, IChPoint ptBase,
                                                    Dictionary<JigAction, string> actionsMessages, string layer = "", ChAttributeCollection atributos = null)
        {
            errors.Length = 0;

            // This overload requires the file to exist, even when the block is already loaded.
            var blockRef = GetBlockReference(blockFileName, ptBase);
            if (blockRef == null)
                return ObjectId.Null;

            blockRef.SetDatabaseDefaults();
            // Starts from zero rotation and the base point; the jig supplies the final angle,
            // position and scale.
            blockRef.Rotation = 0;
            // As in InsertBlock, an unknown layer name keeps the default layer.
            if (layer != "")
            {
                var objLayer = Layer.ChLayers.GetObjectId(layer);
                if (!objLayer.IsNull)
                    blockRef.LayerId = objLayer;
            }

            blockRef.Position = new Point3d(ptBase.AsArray());

            // OnlyShadow only previews the block. Nothing is added to the database until Jig
            // returns true.
            var jig = new ChEntityJig(blockRef, ptBase, actionsMessages, JigBehavior.OnlyShadow);
            if (jig.Jig())
            {
                blockRef.Position = new Point3d(jig.PtDestino.AsArray());
                blockRef.Rotation = jig.Angle;
                blockRef.ScaleFactors = new Scale3d(jig.Scale);

                var idBlk = (ObjectId)Entities.ChEntity.AddEntityToDatabase(blockRef);

                // The collection is bound to the new reference before SetAttributes so the values
                // go to this insertion.
                if (atributos != null && !idBlk.IsNull)
                {
                    atributos.BlockReferenceObjectId = idBlk;
                    SetAttributes(atributos);
                }
                return idBlk;
            }

            // A cancelled jig returns a null id, and blockRef is never added.
            blockRef.Dispose();
            return ObjectId.Null;
        }

        /// <summary>
        /// Verifica se o block com esse nome já foi carregado
        /// </summary>
        /// <param name="blockName">Nome da definição do block no banco de dados</param>
        /// <param name="blockId">Id da definição caso encontre</param>
        /// <returns>True caso tenha sido encontrado. Caso contrário, false</returns>
        public static bool IsBlockLoaded(string blockName, ref ChObjectId blockId)
        {
            // Trimmed so names with surrounding spaces still match.
            blockName = blockName.Trim();
            var curDoc = Application.DocumentManager.MdiActiveDocument;
            var currentDatabase = curDoc.Database;

            using (var tr = currentDatabase.TransactionManager.StartTransaction())
            {
                try
                {
                    var bt =
                        tr.GetObject(currentDatabase.BlockTableId, OpenMode.ForRead)
                        as BlockTable;

                    // A lookup that throws counts as not loaded; its message goes to errors.
                    blockId = (ChObjectId)bt[blockName];
                    if (blockId == ObjectId.Null)
                    {
                        tr.Commit();
                        return false;
                    }

                    tr.Commit();
                    return true;
                }
                catch (Exception ex)
                {
                    errors.AppendLine(ex.Message);
                    return false;
                }
            }
        }

        /// <summary>
        /// Verifica se o id passado é referente a um BlockReference
        /// </summary>
        /// <param name="blockId">Id da entidade</param>
        /// <returns>True caso seja block reference. Caso contrário, false</returns>
        public static bool IsBlockReference(ChObjectId blockId)
        {
            // blockId must be valid in the active document, because no exception is caught here.
            var curDoc = Application.DocumentManager.MdiActiveDocument;

            using (var tr = curDoc.TransactionManager.StartTransaction())
            {
                var blk = tr.GetObject(blockId, OpenMode.ForRead) as BlockReference;
                tr.Commit();

                if (blk == null)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Carrega a definição de um Block a partir de um arquivo
        /// </summary>
        /// <param name="blockName">Nome do block no banco de dados</param>
        /// <param name="blockId">Id da definição do block</param>
        /// <returns>Retorna true caso tenha sido carregado. Caso contrário, false</returns>
        public static bool LoadBlock(string blockFileName, string blockName, ref ChObjectId blockId)
        {
            blockName = blockName.Trim();
            try
            {
                var doc = Application.DocumentManager.MdiActiveDocument;
                var mdiDatabase = doc.Database;
                // Builds an empty database with no document attached, used only to read the file,
                // and disposed when the method returns.
                using var blockDatabase = new Database(false, true);
                const FileShare fileOpenMode = FileShare.Read;

                // Read-only sharing, code-page conversion allowed, no password.
                blockDatabase.ReadDwgFile(blockFileName, fileOpenMode, true, "");
                // The whole drawing in the file becomes one definition named blockName.
                blockId = (ChObjectId)mdiDatabase.Insert(blockName, blockDatabase, true);

                return true;
            }
            catch (Exception ex)
            {
                errors.AppendLine(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Seta os valores dos atributos presentes dentro da ChAtributeCollection no autocad. Caso o BlockReference do atributo
        /// esteja null, coloca o block inserido em 0, 0 e atualiza os atributos presentes na ChAtributeCollection com os novos atributos
        /// </summary>
        /// <param name="atributos">ChAtributeCollection com os atributos que serão inseridos</param>
        /// <param name="allInvisible">Caso seja true, todos os atributos são invisíveis; caso contrário, respeita a visibilidade</param>
        /// <param name="allLockPositionInBlock">Caso seja true, todos os atributos terão sua posição bloqueada; caso contrário, respeita as posições</param>
        public static void SetAttributes(ChAttributeCollection atributos, bool? allInvisible = null, bool? allLockPositionInBlock = null)
        {
            // A null collection does nothing.
            if (atributos == null)
                return;

            atributos.UpdateAttributes(allInvisible, allLockPositionInBlock);
        }

        /// <summary>
        /// Retorna se foi possível obter a posição do objeto a partir de seu objectId
        /// </summary>
        /// <param name="point">Parâmetro de saída da posição</param>
        /// <param name="objectId">Id da entidade</param>
        /// <returns>True caso a entidade seja um blockReference. Caso contrário, false</returns>
        public static bool TryGetPosition(ref IChPoint point, ChObjectId objectId)
        {
            // Any failure returns false and leaves point unchanged, including an id that is not a
            // block reference.
            using (var blc = new ChEditBlockReference(objectId, false))
            {
                try
                {
                    point = blc.DbObject.Position.ToPoint();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public static bool TryGetPosition(ChObjectId objectId, ref IChPoint point, ref double angle)
        {
            using (var blc = new ChEditBlockReference(objectId, false))
            {
                try
                {
                    point = blc.DbObject.Position.ToPoint();
                    // Rotation is in radians.
                    angle = blc.DbObject.Rotation;
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Troca o layer das entidades da definição do block que estejam no layer informado
        /// </summary>
        /// <param name="blockId">Id do block reference</param>
        /// <param name="oldLayer">Layer atual das entidades</param>
        /// <param name="newLayer">Novo layer das entidades</param>
        /// <returns>True caso a troca tenha sido feita. Caso contrário, false</returns>
        public static bool ChangeLayerSubEntity(ChObjectId blockId, string oldLayer, string newLayer)
        {
            // Uses the working database, while the other methods use the active document.
            var currentDatabase = HostApplicationServices.WorkingDatabase;
            try
            {
                using (var tr = currentDatabase.TransactionManager.StartTransaction())
                {
                    var blk = tr.GetObject(blockId, OpenMode.ForWrite) as BlockReference;
                    if (blk == null)
                        return false;

                    // This edits the definition, so every reference to the same block changes, not
                    // only this one.
                    var definitionId = blk.BlockTableRecord;
                    if (definitionId.IsNull)
                        return false;

                    var btr = tr.GetObject(definitionId, OpenMode.ForWrite) as BlockTableRecord;
                    if (btr == null)
                        return false;

                    foreach (ObjectId id in btr)
                    {
                        var ent = tr.GetObject(id, OpenMode.ForWrite) as Entity;
                        // Layer names are compared case-insensitively. If an assignment throws,
                        // the transaction is not committed, so no entity changes.
                        if (ent != null && ent.Layer.Equals(oldLayer, StringComparison.OrdinalIgnoreCase))
                            ent.Layer = newLayer;
                    }

                    tr.Commit();
                }

                // True even when no entity was on oldLayer.
                return true;
            }
            catch (Exception ex)
            {
                errors.AppendLine(ex.Message);
                return false;
            }
        }
        #endregion

        #region Métodos internos
        /// <summary>
        /// Appends one attribute reference per non-constant definition to bl. These references are
        /// not registered with any transaction here.
        /// </summary>
        internal static void SetAttributesDefinition(ChObjectId blockDefinitionId, BlockReference bl)
        {
            var btr = new ChEditDbObject<BlockTableRecord>(blockDefinitionId, false);
            using (btr)
            {
                foreach (ObjectId id in btr.DbObject)
                {
                    var dbObj = new ChEditDbObject<DBObject>(id, false);
                    using (dbObj)
                    {
                        var attDef = dbObj.DbObject as AttributeDefinition;
                        // Constant attributes keep their value in the definition and get no
                        // reference.
                        if (attDef == null || attDef.Constant)
                            continue;

                        var attRef = new AttributeReference();
                        attRef.SetDatabaseDefaults();

                        attRef.TextString = attDef.TextString;
                        // SetAttributeFromBlock places the attribute with the block transform; its
                        // rotation is then overwritten with the block's.
                        attRef.SetAttributeFromBlock(attDef, bl.BlockTransform);
                        attRef.Rotation = bl.Rotation;

                        bl.AttributeCollection.AppendAttribute(attRef);
                    }
                }
            }
        }
        #endregion

        #region Métodos privados
        /// <summary>
        /// The definition is looked up by blockName, not read from the reference.
        /// </summary>
        static void InsertAttribute(ChObjectId idBlk, string blockName, double angleAttribute)
        {
            blockName = blockName.Trim();
            if (idBlk.IsNull)
                return;

            var doc = Application.DocumentManager.MdiActiveDocument;
            var currentDatabase = doc.Database;
            using (var tr = currentDatabase.TransactionManager.StartTransaction())
            {
                var blk = tr.GetObject(
                    idBlk,
                    OpenMode.ForWrite)
                    as BlockReference;
                var bt =
                    tr.GetObject(currentDatabase.BlockTableId, OpenMode.ForWrite)
                    as BlockTable;
                var btr =
                    tr.GetObject(bt[blockName], OpenMode.ForWrite) as
                    BlockTableRecord;

                foreach (ObjectId id in btr)
                {
                    var attDef = tr.GetObject(id, OpenMode.ForWrite) as AttributeDefinition;

                    if (attDef == null || attDef.Constant)
                        continue;

                    // If any step fails, attRef is disposed without being registered, and the loop
                    // continues.
                    using (var attRef = new AttributeReference())
                    {
                        try
                        {
                            attRef.SetDatabaseDefaults();

                            attRef.TextString = attDef.TextString;
                            attRef.SetAttributeFromBlock(attDef, blk.BlockTransform);
                            // -1 means no attribute angle was given: the rotation from the block stays.
                            attRef.Rotation = ChAngles.Normalize(angleAttribute == -1 ? attRef.Rotation : angleAttribute);
                            blk.AttributeCollection.AppendAttribute(attRef);
                        }
                        catch (Exception e) 
                        { 
                            errors.AppendLine(e.Message);
                            continue;
                        }
                        // Registered with the transaction only after it has been appended to the
                        // reference.
                        tr.AddNewlyCreatedDBObject(attRef, true);
                    }
                }

                tr.Commit();
            }
        }

        /// <summary>
        /// A path that is not an existing file is returned unchanged, so a plain block name passes
        /// through.
        /// </summary>
        public static string GetBlockName(string blockFileName)
        {
            if (!System.IO.File.Exists(blockFileName))
                return blockFileName;

            System.IO.FileInfo fileInfo = new System.IO.FileInfo(blockFileName);
            if (fileInfo.Exists)
                return fileInfo.Name.Substring(0, fileInfo.Name.LastIndexOf(fileInfo.Extension)).Trim();

            return blockFileName;
        }
        #endregion

        #region Private fields
        /// <summary>
        /// Static and shared by all callers; messages accumulate until a method clears them.
        /// </summary>
        static StringBuilder errors = new StringBuilder();
        #endregion
    }
}
