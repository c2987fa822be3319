/*
 * Base for service-call models. Each instance starts with its own empty response list, which view
 * models fill and render as text.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    using Caliburn.Micro;

    public abstract class ServiceClientModelBase : PropertyChangedBase
    {
        protected ServiceClientModelBase()
        {
            this.Responses = new Collection<string>();
        }

        public ICollection<string> Responses { get; set; }
    }
}
