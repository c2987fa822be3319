// Stand-in for the Appccelerate.IO.Resources part of the Appccelerate.IO library, which no package registry serves: only the members this project calls.
using System;
using System.IO;
using System.Reflection;

namespace Appccelerate.IO.Resources
{
    /// <summary>Copies embedded resources into memory streams, positioned at their start.</summary>
    public class EmbeddedResourceLoader
    {
        /// <summary>Loads the resource <paramref name="name"/>, named relative to the namespace of <paramref name="type"/>, from the assembly of that type.</summary>
        public MemoryStream LoadResourceAsStream(Type type, string name)
        {
            var fullName = string.IsNullOrEmpty(type.Namespace) ? name : type.Namespace + "." + name;
            return this.LoadResourceAsStream(type.Assembly, fullName);
        }

        /// <exception cref="ArgumentException">The assembly has no resource of that name.</exception>
        public MemoryStream LoadResourceAsStream(Assembly assembly, string fullName)
        {
            using (var resource = assembly.GetManifestResourceStream(fullName))
            {
                if (resource == null)
                {
                    throw new ArgumentException("Assembly `" + assembly.GetName().Name + "` has no embedded resource `" + fullName + "`.", nameof(fullName));
                }

                var memory = new MemoryStream();
                resource.CopyTo(memory);
                memory.Position = 0;
                return memory;
            }
        }
    }
}
