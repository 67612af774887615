/*
 * Lists ChObjectId wrappers and converts to and from the API's ObjectIdCollection and ObjectId
 * arrays, keeping element order. Each element goes through ChObjectId's implicit conversions. A
 * null source in any constructor or conversion yields an empty collection rather than null.
 */
using System.Collections.Generic;
using ZwSoft.ZwCAD.DatabaseServices;

namespace CadApiHelper.Core
{
    public class ChObjectIdCollection : List<ChObjectId>
    {
        public ChObjectIdCollection()
        {
        }

        /// <summary>
        /// Add receives an ObjectId and wraps it through ChObjectId's implicit conversion.
        /// </summary>
        public ChObjectIdCollection(ObjectIdCollection ids)
        {
            if (ids == null)
                return;
            for (int i = 0; i < ids.Count; i++)
            {
                Add(ids[i]);
            }
        }
        public ChObjectIdCollection(ObjectId[] ids)
        {
            if (ids == null)
                return;
            for (int i = 0; i < ids.Length; i++)
            {
                Add(ids[i]);
            }
        }
        /// <summary>
        /// Builds a new ObjectIdCollection on each conversion, so edits to the result do not affect
        /// this list. Null elements become ObjectId.Null.
        /// </summary>
        public static implicit operator ObjectIdCollection(ChObjectIdCollection ids)
        {
            ObjectIdCollection res = new ObjectIdCollection();
            if (ids == null)
                return res;
            for (int i = 0; i < ids.Count; i++)
            {
                res.Add(ids[i]);
            }
            return res;
        }
        public static implicit operator ChObjectIdCollection(ObjectIdCollection ids)
        {
            ChObjectIdCollection res = new ChObjectIdCollection();
            if (ids == null)
                return res;
            for (int i = 0; i < ids.Count; i++)
            {
                res.Add(ids[i]);
            }
            return res;
        }

    }
}
