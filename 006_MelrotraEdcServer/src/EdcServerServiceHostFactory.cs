using System;
using System.Linq;
using System.Net.Mime;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Ninject.Extensions.Wcf;

namespace Melrotra.EdcServer
{
    /// <summary>
    /// The factory that the .svc files name: Ninject's, with the request bodies read by their media type as .NET
    /// Framework's webHttp encoder reads them (XML for text/xml and application/xml, JSON for text/json and
    /// application/json, raw otherwise). Mono's encoder alone reads text/xml and text/json raw and then fails, and
    /// Mono's configuration cannot name a content type mapper.
    /// </summary>
    public class EdcServerServiceHostFactory : NinjectServiceHostFactory
    {
        protected override ServiceHost CreateServiceHost(Type serviceType, Uri[] baseAddresses)
        {
            var host = base.CreateServiceHost(serviceType, baseAddresses);
            foreach (var binding in host.Description.Endpoints.Select(endpoint => endpoint.Binding).OfType<WebHttpBinding>())
            {
                binding.ContentTypeMapper = new MediaTypeMapper();
            }

            return host;
        }

        private class MediaTypeMapper : WebContentTypeMapper
        {
            public override WebContentFormat GetMessageFormatForContentType(string contentType)
            {
                switch (new ContentType(contentType).MediaType)
                {
                    case "text/xml":
                    case "application/xml":
                        return WebContentFormat.Xml;
                    case "text/json":
                    case "application/json":
                        return WebContentFormat.Json;
                    default:
                        return WebContentFormat.Raw;
                }
            }
        }
    }
}
