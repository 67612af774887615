/*
 * Holds a layout's name, its object id and a one-based position number, which both constructors
 * set to 1 until a caller changes it.
 */
using CadApiHelper.Core;

namespace CadApiHelper.Layouts
{
    public class ChLayoutName
    {
        public ChLayoutName(string name, ChObjectId objectId)
        {
            Name = name;
            ObjectId = objectId;
            Number = 1;
        }

        public ChLayoutName()
        {
            Number = 1;
        }

        public string Name { get; set; }

        /// <summary>
        /// For example 1 - first layout, 2 - second ..
        /// </summary>
        public int Number { get; set; }

        public ChObjectId ObjectId { get; set; }
    }
}
