namespace Ninject.Extensions.TypeAssemblyVersionInformation
{
    using AssemblyVersionInformation;
    using AssemblyVersionInformation.TypeAssembly;

    using Ninject.Modules;

    /// <summary>
    /// Module to get the version information from an assembly, where a type (of given generic) is located.
    /// </summary>
    /// <typeparam name="T">The type from which to load the version information.</typeparam>
    public class TypeBasedVersionModule<T> : NinjectModule
    {
        /// <summary>
        /// Loads the module into the kernel.
        /// </summary>
        public override void Load()
        {
            // Singleton scope means the provider runs once per kernel, so every consumer shares
            // one VersionInformation read from the assembly containing T, not a fresh read per
            // injection.
            this.Bind<VersionInformation>().ToProvider<TypeBasedVersionProvider<T>>().InSingletonScope();
        }
    }
}
