/*
 * Defines how the application's bootstrapping extensions are started and stopped around a Ninject
 * kernel. On run, the configuration-section behavior is applied to the extensions, then the kernel
 * is created, kept in Kernel and passed to each extension's Start. On shutdown, every extension's
 * Shutdown runs before the kernel is disposed, and Kernel is only set during run, so run must come
 * before shutdown.
 */
using System.Runtime.CompilerServices;
using Appccelerate.Bootstrapper;
using Appccelerate.Bootstrapper.Configuration;
using Appccelerate.Bootstrapper.Syntax;
using Ninject;
using Melrotra.EdcServer.WindowsService.Bootstrapping;

namespace Melrotra.EdcServer.WindowsService
{
    public class BootstrappingStrategy : AbstractStrategy<IBootstrappingExtension>
    {
        public virtual IKernel Kernel { get; private set; }

        protected override void DefineRunSyntax(ISyntaxBuilder<IBootstrappingExtension> builder)
        {
            builder.Begin
                .With(new ExtensionConfigurationSectionBehavior())
                .Execute<IKernel>(() => CreateKernel(), (extension, resolutionRoot) => extension.Start(resolutionRoot));
        }

        protected override void DefineShutdownSyntax(ISyntaxBuilder<IBootstrappingExtension> builder)
        {
            builder
                .Execute(extension => extension.Shutdown())
                .Execute(() => Kernel.Dispose());
        }

        private IKernel CreateKernel()
        {
            Kernel = new KernelCreator().CreateKernel();
            return Kernel;
        }
    }
}
