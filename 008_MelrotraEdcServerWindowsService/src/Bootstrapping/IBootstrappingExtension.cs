using Appccelerate.Bootstrapper;
using Ninject.Syntax;

namespace Melrotra.EdcServer.WindowsService.Bootstrapping
{
    /// <summary>
    /// Describes bootstrapping *tasks* that get executed by the agent.
    /// </summary>
    public interface IBootstrappingExtension : IExtension
    {
        /// <summary>
        /// Called once at start-up with the container. Shutdown is only valid after Start has run.
        /// </summary>
        void Start(IResolutionRoot resolutionRoot);
        void Shutdown();
    }
}
