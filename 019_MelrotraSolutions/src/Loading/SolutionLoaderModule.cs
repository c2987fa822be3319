/*
 * Sets up Ninject for loading. It binds the loader factory and the loader, and scopes the
 * container host. It maps four data-item interfaces to values read back from the container under
 * construction, and binds every solution-part parser class to all of its interfaces. A parser
 * asking for one of those interfaces therefore receives the container property that an earlier
 * parser filled.
 */
using System.Reflection;
using Ninject.Activation;
using Ninject.Extensions.Conventions;
using Ninject.Extensions.ContextPreservation;
using Ninject.Extensions.Factory;
using Melrotra.Solutions.SolutionParts;
using Melrotra.Solutions.SolutionParts.DataItems.Databases;
using Melrotra.Solutions.SolutionParts.DataItems.Shortcuts;
using Melrotra.Solutions.SolutionParts.DataItems.SolutionRoots;
using Melrotra.Solutions.SolutionParts.DataItems.XmlDatabases;
using Ninject.Modules;

namespace Melrotra.Solutions.Loading
{
    public class SolutionLoaderModule : NinjectModule
    {
        public override void Load()
        {
            // The factory's arguments are handled by
            // TypeMatchingArgumentInheritanceInstanceProvider, not by Ninject's default factory
            // instance provider.
            Bind<ISolutionLoaderFactory>().ToFactory(() => new TypeMatchingArgumentInheritanceInstanceProvider())
                .InTransientScope();

            // The host is bound in the solution scope that the loader binding defines. That is how
            // the host SolutionLoader.Load writes to is the one ResolveSolutionContainerDependency
            // reads from.
            NinjectScopes.DefinesSolutionScope(Bind<ISolutionLoader>().To<SolutionLoader>().InTransientScope());
            NinjectScopes.InSolutionScope(Bind<PathResolvingDuringLoading.SolutionContainerHost>().ToSelf());

            this.BindSolutionContainerDependency<IShortcutDataItems>();
            this.BindSolutionContainerDependency<IDatabaseDataItems>();
            this.BindSolutionContainerDependency<IXmlDataItems>();
            this.BindSolutionContainerDependency<ISolutionRootDataItems>();

            // Binds each ISolutionPartParser class to every interface it implements. For example,
            // ApplicationBrandingParser becomes reachable as
            // ISolutionPartParser<IApplicationBranding>, which SolutionFileParser requests by
            // property type.
            this.Bind(type => type
                .FromThisAssembly()
                .SelectAllClasses()
                .InheritedFrom<ISolutionPartParser>()
                .BindAllInterfaces()
                .Configure(c => c.InTransientScope()));
        }

        /// <summary>
        /// Scans the current container's public instance properties and returns the value of the
        /// first whose type is exactly T. Its value depends on whether that part was already
        /// parsed. Throws when no property has that type, naming T in the message.
        /// </summary>
        private static T ResolveSolutionContainerDependency<T>(Ninject.Activation.IContext context)
        {
            var solutionContainer = context.ContextPreservingGet<PathResolvingDuringLoading.SolutionContainerHost>().SolutionContainer;
            var properties = solutionContainer.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

            foreach (var property in properties)
            {
                if (property.PropertyType == typeof(T))
                {
                    return (T)property.GetValue(solutionContainer, null);
                }
            }

            throw new System.InvalidOperationException("requested dependency is not available. Add it to your SolutionContainer: " + typeof(T).FullName);
        }

        private void BindSolutionContainerDependency<T>()
        {
            this.Bind<SolutionContainerDependency<T>>().ToSelf().InTransientScope();
            // Requests for T are resolved at activation time from the host's container, not
            // constructed, so each binding must match a container property type.
            this.Bind<T>().ToMethod(ResolveSolutionContainerDependency<T>);
        }
    }
}
