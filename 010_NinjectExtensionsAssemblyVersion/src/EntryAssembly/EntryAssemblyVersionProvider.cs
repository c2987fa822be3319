namespace Ninject.Extensions.AssemblyVersionInformation.EntryAssembly
{
    using System.Diagnostics;
    using System.Reflection;

    using Activation;

    /// <summary>
    /// Retrieves the <see cref="VersionInformation"/> based on the version information of the current entry assembly.
    /// </summary>
    public class EntryAssemblyVersionProvider : Provider<VersionInformation>
    {
        /// <summary>
        /// Creates an instance of <see cref="VersionInformation"/>.
        /// </summary>
        /// <param name="context">The Ninject context.</param>
        /// <returns>An instance of <see cref="VersionInformation"/></returns>
        protected override VersionInformation CreateInstance(IContext context)
        {
            // GetEntryAssembly can return null when the process was not started from a managed
            // executable, such as under some unit test hosts, so this provider suits running
            // applications rather than tests.
            var assembly = Assembly.GetEntryAssembly();
            // The version comes from the file's Win32 version resource, not from the assembly's
            // AssemblyVersion, so it reflects the informational or file product version stamped
            // into the binary.
            var fileVersionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);

            return new VersionInformation(fileVersionInfo.ProductVersion);
        }
    }
}
