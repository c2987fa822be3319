namespace Ninject.Extensions.EntryAssemblyVersionInformation
{
    using AssemblyVersionInformation;
    using AssemblyVersionInformation.EntryAssembly;

    using Ninject.Modules;

    /// <summary>
    /// Module to get the version information from the entry assembly of the running application.
    /// </summary>
    public class EntryAssemblyVersionModule : NinjectModule
    {
        /// <summary>
        /// Loads the module into the kernel.
        /// </summary>
        public override void Load()
        {
            this.Bind<VersionInformation>().ToProvider<EntryAssemblyVersionProvider>().InSingletonScope();
        }
    }
}
