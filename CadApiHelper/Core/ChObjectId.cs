/*
 * Wraps an ObjectId in a reference type so helper methods can pass, return and null-check ids.
 * Implicit conversions go both ways, and a null wrapper converts to ObjectId.Null, so a ChObjectId
 * can be handed straight to the CAD API.
 */
using ZwSoft.ZwCAD.DatabaseServices;

namespace CadApiHelper.Core
{
    public class ChObjectId
    {
        /// <summary>
        /// Starts as ObjectId.Null, so a wrapper made with the parameterless constructor reports
        /// IsNull as true.
        /// </summary>
        ZwSoft.ZwCAD.DatabaseServices.ObjectId m_objectId = ZwSoft.ZwCAD.DatabaseServices.ObjectId.Null;
        public ChObjectId()
        {

        }
        public ChObjectId(ZwSoft.ZwCAD.DatabaseServices.ObjectId id)
        {
            m_objectId = id;
        }
        /// <summary>
        /// These properties read the wrapped id, so calling them on a null ChObjectId reference
        /// throws, unlike the conversion below.
        /// </summary>
        public bool IsEffectivelyErased{get{return ObjectId.IsEffectivelyErased;}}
        public bool IsErased{get{return ObjectId.IsErased;}}
        public bool IsNull{get{return ObjectId.IsNull;}}
        public bool IsResident{get{return ObjectId.IsResident;}}
        public bool IsValid{get{return ObjectId.IsValid;}}
        public ZwSoft.ZwCAD.DatabaseServices.ObjectId ObjectId { get { return m_objectId; } set { m_objectId = value; } }

        public static implicit operator ZwSoft.ZwCAD.DatabaseServices.ObjectId(ChObjectId id)
        {
            if (id == null)
                return ZwSoft.ZwCAD.DatabaseServices.ObjectId.Null;
            return id.ObjectId;
        }
        /// <summary>
        /// Every conversion allocates a new wrapper, so two wrappers of the same id are different
        /// objects and == compares them by reference.
        /// </summary>
        public static implicit operator ChObjectId(ZwSoft.ZwCAD.DatabaseServices.ObjectId id)
        {
            return new ChObjectId(id);
        }
    }
}
