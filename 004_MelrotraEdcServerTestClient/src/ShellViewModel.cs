/*
 * Root view model shown at startup. It exposes the service-client view model to the UI and builds
 * the window title from the injected version information.
 */
using System.ComponentModel.Composition;
using Ninject.Extensions.AssemblyVersionInformation;
using Melrotra.EdcServer.TestClient.ServiceClient;

namespace Melrotra.EdcServer.TestClient
{
    [Export(typeof(IShell))] // Make sure Ninject module contains singleton binding. Currently enforced via Export attribute.
    public class ShellViewModel : IShell
    {
        public ShellViewModel(IServiceClientViewModel serviceClientViewModel, VersionInformation versionInformation)
        {
            this.serviceClientViewModel = serviceClientViewModel;
            this.versionInformation = versionInformation;
        }

        /// <summary>
        /// For example, product version 1.2.0 gives a title ending in 'Beta - 1.2.0'.
        /// </summary>
        public string Title => "EDC Server Test Client Beta" + " - " + versionInformation.ProductVersion;

        public IServiceClientViewModel ServiceClient => serviceClientViewModel;

        private readonly IServiceClientViewModel serviceClientViewModel;
        private readonly VersionInformation versionInformation;
    }
}
