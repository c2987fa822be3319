namespace Ninject.Extensions.AssemblyVersionInformation.TypeAssembly
{
    using System.Diagnostics;
    using System.Reflection;

    using Ninject.Activation;

    /// <summary>
    /// Retrieves the <see cref="VersionInformation"/> for the assembly of the specified type.
    /// </summary>
    /// <typeparam name="TSource">The type of which to return the version information of its assembly.</typeparam>
    public class TypeBasedVersionProvider<TSource> : Provider<VersionInformation>
    {
        /// <summary>
        /// Creates an instance of <see cref="VersionInformation"/>.
        /// </summary>
        /// <param name="context">The Ninject context.</param>
        /// <returns>An instance of <see cref="VersionInformation"/></returns>
        protected override VersionInformation CreateInstance(IContext context)
        {
            // The version belongs to the assembly that defines TSource, not the caller, so binding
            // with a type from the application's own assembly yields the application's version.
            var assembly = Assembly.GetAssembly(typeof(TSource));
            // Location is read from disk, so an assembly loaded from bytes has an empty location
            // and reading its file version fails.
            var fileVersionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);

            return new VersionInformation(fileVersionInfo.ProductVersion);
        }
    }
}
