/*
 * Holds attribute snapshots for one block reference and pushes their edited values back into the
 * drawing. Callers fill the list with ChAttribute objects, change them, then call
 * UpdateAttributes. UpdateAttributes opens each attribute reference by its stored id and copies
 * the snapshot's settable values onto it. Two optional flags override visibility and position
 * locking for every attribute at once.
 */
using CadApiHelper.Core;
using CadApiHelper.Entities.Edit;
using System;
using System.Collections.Generic;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.GraphicsInterface;
using ZwSoft.ZwCAD.Runtime;

namespace CadApiHelper.Block
{
    public class ChAttributeCollection : List<ChAttribute>
    {
        public ChObjectId BlockReferenceObjectId {  get; set; }


        public ChAttributeCollection(ChObjectId blockReferenceObjectId)
        {
            BlockReferenceObjectId = blockReferenceObjectId;
        }
        /// <summary>
        /// Null flags mean each attribute keeps its own Invisible and LockPositionInBlock values. A
        /// non-null flag replaces them all, so UpdateAttributes(allInvisible: true) hides every
        /// attribute whatever its snapshot says.
        /// </summary>
        public void UpdateAttributes(bool? allInvisible = null, bool? allLockPositionInBlock = null)
        {
            // Nothing is written when the owning block reference id is null.
            if (BlockReferenceObjectId.IsNull)
                return;
            ChAttributeCollection attributeCollectionUpdated = new ChAttributeCollection(BlockReferenceObjectId);
            SetValuesAtributes(attributeCollectionUpdated);


            foreach (ChAttribute att in this)
            {
                using (ChEditAttributeReference res = new ChEditAttributeReference(att.AtributeObjectId, true))
                {
                    // An attribute that could not be opened is skipped, and the rest still update.
                    if (res.DbObject == null) continue;
                    res.DbObject.TextString = att.TextString;
                    res.DbObject.FieldLength = att.FieldLength;
                    if (allInvisible != null)
                        res.DbObject.Invisible = allInvisible.GetValueOrDefault();
                    else
                        res.DbObject.Invisible = att.Invisible;
                    res.DbObject.IsMTextAttribute = att.IsMTextAttribute;
                    if (allLockPositionInBlock != null)
                        res.DbObject.LockPositionInBlock = allLockPositionInBlock.GetValueOrDefault();
                    else
                        res.DbObject.LockPositionInBlock = att.LockPositionInBlock;
                    // The MText content is written only for multiline attributes, so a single-line
                    // snapshot's MTextAttribute is ignored.
                    if (att.IsMTextAttribute)
                        res.DbObject.MTextAttribute = att.MTextAttribute;
                    res.DbObject.Rotation = att.Rotation;
                    res.DbObject.Position = att.Position;
                    res.DbObject.Justify = att.Justify;
                    res.DbObject.AlignmentPoint = att.AlignmentPoint;
                    res.DbObject.Height = att.Height;
                    res.Comit();
                }
            }

        }
        void SetValuesAtributes(ChAttributeCollection atts)
        {
            foreach (var attext in atts)
            {
                Find(x => x.TagString.Equals(attext.TagString, StringComparison.OrdinalIgnoreCase));
            }
        }
    }
}
