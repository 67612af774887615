using System;
using System.Linq;
using System.Runtime.Serialization;

namespace CadApiHelper.Dictionary
{
    /// <summary>
    /// Reads back only the expected type, the types of its assembly and those that implement it,
    /// the formatter's primitive types, and arrays and generic collections of these; any other type
    /// that the data names, as from a drawing of unknown origin, stops the read.
    /// </summary>
    public sealed class Binder : SerializationBinder
    {
        private readonly Type expected;

        public Binder(Type expected)
        {
            this.expected = expected;
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            // Rebuilds the type from the serialized assembly and type names; Type.GetType returns
            // null when it cannot resolve them, and such a type stops the read too.
            var type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
            if (type == null || !IsAllowed(type))
                throw new SerializationException("Tipo não permitido: " + typeName);
            return type;
        }

        private bool IsAllowed(Type type)
        {
            if (type.IsArray)
                return IsAllowed(type.GetElementType());
            if (type.IsGenericType && type.Namespace == "System.Collections.Generic")
                return type.GetGenericArguments().All(IsAllowed);
            return type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) ||
                   type == typeof(TimeSpan) || type.Assembly == expected.Assembly || expected.IsAssignableFrom(type);
        }
    }
}
