/*
 * Provides the process entry point. It hooks assembly resolution before handing control to the WPF
 * application, so that dependencies embedded as manifest resources in the executable can be loaded
 * from memory when normal probing fails to find them.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Melrotra.SmartTemplateUpdater
{
    public static class Startup
    {
        /// <summary>
        /// WPF needs the UI thread to run in a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            // The hook has to be in place before App.Main runs, because dependencies start loading
            // as soon as the application starts.
            AppDomain.CurrentDomain.AssemblyResolve += HandleResolveAssembly;

            App.Main();
        }

        private static Assembly HandleResolveAssembly(object sender, ResolveEventArgs e)
        {
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            var assemblyName = new AssemblyName(e.Name);
            String dllName = assemblyName.Name + ".dll";

            // Matching is by suffix on the simple name: a request for "Ninject, Version=…" looks
            // for a resource ending in "Ninject.dll", and the first one found wins.
            string resourceName = executingAssembly.GetManifestResourceNames()
                .FirstOrDefault(s => s.EndsWith(dllName));
            if (resourceName != null)
                using (Stream stream = executingAssembly.GetManifestResourceStream(resourceName))
                {
                    if (stream == null)
                    {
                        return null;
                    }

                    return LoadAssembly(stream);
                }
            // Returning null tells the runtime this handler could not supply the assembly.
            return null;
        }

        private static Assembly LoadAssembly(Stream stream)
        {
            // The buffer is sized from the stream length and loaded as a raw image. An I/O error
            // or a bad image gives null instead of an exception.
            var buffer = new Byte[stream.Length];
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
