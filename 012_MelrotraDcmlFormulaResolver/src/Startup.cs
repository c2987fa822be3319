/*
 * Entry point that installs an assembly resolver before starting the WPF application, so that
 * dependencies embedded as manifest resources can load when normal probing fails.
 */
namespace Melrotra.DcmlFormulaResolver
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    public static class Startup
    {
        [STAThread]
        public static void Main(string[] args)
        {
            AppDomain.CurrentDomain.AssemblyResolve += HandleResolveAssembly;
            App.Main();
        }

        private static Assembly HandleResolveAssembly(object sender, ResolveEventArgs e)
        {
            var assembly = Assembly.GetExecutingAssembly();

            string dllName = new AssemblyName(e.Name).Name + ".dll";
            // The requested display name is cut to its simple name plus ".dll"; for example,
            // "Caliburn.Micro, Version=..., Culture=neutral" becomes "Caliburn.Micro.dll". The
            // first resource whose name ends with that string is used. If none is found, the
            // handler returns null and the load fails normally.
            var resourceName = assembly.GetManifestResourceNames().FirstOrDefault(s => s.EndsWith(dllName));

            if (resourceName == null) return null;

            using (Stream stream = assembly.GetManifestResourceStream(resourceName)) return stream == null ? null : LoadAssembly(stream);
        }

        private static Assembly LoadAssembly(Stream stream)
        {
            // The whole resource is read into one buffer and loaded from bytes. Read errors and
            // image format errors return null, as a missing resource does.
            var data = new byte[stream.Length];
            try
            {
                stream.Read(data, 0, data.Length);
                return Assembly.Load(data);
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
