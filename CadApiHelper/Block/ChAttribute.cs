/*
 * Captures the state of one block attribute reference in a plain object that can be read and
 * edited apart from the drawing. The constructor reads every property from the AttributeReference
 * once, at construction. The settable properties are exactly the ones
 * ChAttributeCollection.UpdateAttributes writes back. Tag, constant, preset, verifiable and text
 * style values stay fixed after construction.
 */
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Runtime;
using CadApiHelper.Core;

namespace CadApiHelper.Block
{
    public class ChAttribute
    {
         /// <summary>
         /// Id of the source attribute reference. UpdateAttributes reopens the attribute through
         /// this id, so it must stay the id the object was built from.
         /// </summary>
         public ChObjectId AtributeObjectId {get;}
         public string TagString { get; }
         public string TextString { get; set; }
         public bool IsConstant { get; }
         public int FieldLength { get; set; }
         public bool Invisible { get; set; }
         public bool IsMTextAttribute { get; set; }
         public bool LockPositionInBlock { get; set; }
         public MText MTextAttribute { get; set; }
         public bool IsPreset { get; }
         public bool IsVerifiable { get; }
         public double Rotation { get; set; }
         public Point3d Position { get; set; }
         public AttachmentPoint Justify { get; set; }
         public Point3d AlignmentPoint { get; set; }
         public string TextStyleName { get; }
         public double Height { get; set; }
        
              /// <summary>
              /// A null attribute leaves every property at its default, including a null
              /// AtributeObjectId and null strings.
              /// </summary>
              public ChAttribute(AttributeReference attribute)
        {
            if (attribute == null)
                return;
            AtributeObjectId = attribute.ObjectId;
            TagString = attribute.Tag;
            TextString = attribute.TextString;
            IsConstant = attribute.IsConstant;
            FieldLength = attribute.FieldLength;
            Invisible = attribute.Invisible;
            IsMTextAttribute = attribute.IsMTextAttribute;
            LockPositionInBlock = attribute.LockPositionInBlock;
            MTextAttribute = attribute.MTextAttribute;
            IsPreset = attribute.IsPreset;
            IsVerifiable = attribute.IsVerifiable;
            Rotation = attribute.Rotation;
            Position = attribute.Position;
            Justify = attribute.Justify;
            AlignmentPoint = attribute.AlignmentPoint;
            TextStyleName = attribute.TextStyleName;
            Height = attribute.Height;
        }
    }
}
