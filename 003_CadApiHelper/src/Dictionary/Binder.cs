using System;
using System.Runtime.Serialization;

namespace CadApiHelper.Dictionary
{
    public sealed class Binder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Rebuilds the type from the serialized assembly and type names; Type.GetType returns
            // null when it cannot resolve them.
            return Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
        }
    }
}
