/*
 * Custom entry point that hooks AssemblyResolve before the WPF application starts, so that
 * libraries not found on disk can be loaded from resources embedded in this executable. The
 * handler has to be attached before App.Main runs any code that needs those libraries.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Melrotra.EdcServer.TestClient
{
    public static class Startup
    {
        // Enable .NET 4.0 to find embedded 3rd party libraries.

        [STAThread]
        public static void Main()
        {
            AppDomain.CurrentDomain.AssemblyResolve += HandleResolveAssembly;
            App.Main();
        }

        private static Assembly HandleResolveAssembly(object sender, ResolveEventArgs e)
        {
            var executingAssembly = Assembly.GetExecutingAssembly();
            var dllName = new AssemblyName(e.Name).Name + ".dll";
            // Matches by file-name suffix only, and the first match wins. For example, a request
            // for 'NLog, Version=…' looks for a resource name ending in 'NLog.dll'.
            var resourceName = executingAssembly.GetManifestResourceNames().FirstOrDefault(s => s.EndsWith(dllName));
            if (resourceName != null)
            {
                using (var stream = executingAssembly.GetManifestResourceStream(resourceName))
                {
                    if (stream == null)
                    {
                        return null;
                    }

                    return LoadAssembly(stream);
                }
            }

            return null;
        }

        /// <summary>
        /// Reads the resource into a byte array sized to the stream and loads it from memory. An IO
        /// or bad-image error returns null, which leaves the assembly unresolved.
        /// </summary>
        private static Assembly LoadAssembly(Stream stream)
        {
            var buffer = new byte[stream.Length];
            try
            {
                stream.Read(buffer, 0, buffer.Length);
                return Assembly.Load(buffer);
            }
            catch (IOException)
            {
                return null;
            }
            catch (BadImageFormatException)
            {
                return null;
            }
        }
    }
}
