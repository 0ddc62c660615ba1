/*
 * Resolves serialized type names against the running assembly, ignoring the assembly name stored
 * in the data.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace Core.Profiler
{
    public sealed class VersionDeserializationBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {

            if (!string.IsNullOrEmpty(assemblyName) && !string.IsNullOrEmpty(typeName))
            {
                // E.g. Core.Profiler.Data.Config is looked up as Core.Profiler.Data.Config
                // followed by the executing assembly's full name.
                assemblyName = Assembly.GetExecutingAssembly().FullName;

                return Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
            }

            // Returning null lets the formatter resolve the type itself.
            return null;
        }
    }
}
