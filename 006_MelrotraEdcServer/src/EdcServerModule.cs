/*
 * Registers the web service's Ninject bindings and supplies the WCF client that reaches the
 * Windows service. Every binding is transient, so each resolution gets a new object. For
 * IEdcServerWindowsService that means the nested provider builds a new channel each time
 * IWindowsServiceFactory.Create is called. The provider keeps one ChannelFactory in a static
 * field, built on first use, and reads the service URL from the application settings on every
 * call.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Ninject.Activation;
using Ninject.Modules;
using Ninject.Syntax;
using Ninject.Extensions.Factory;
using Melrotra.Configuration;
using Melrotra.EdcServer.WindowsService.Contract;

namespace Melrotra.EdcServer
{
    public class EdcServerModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IEdcServerService>().To<EdcServerService>().InTransientScope();
            // ToFactory generates the IWindowsServiceFactory implementation; its Create method
            // resolves IEdcServerWindowsService through the provider bound on the next line.
            Bind<IWindowsServiceFactory>().ToFactory().InTransientScope();
            Bind<IEdcServerWindowsService>().ToProvider<EdcServerServiceClientProvider>().InTransientScope();
            Bind<IRequestContextRetriever>().To<HttpRequestContextRetriever>().InTransientScope();
            // Ninject prefers a conditional binding whose condition holds over the unconditional
            // one above. Inside a WCF operation the OperationContext-based retriever is therefore
            // used, and otherwise the HttpContext-based one.
            Bind<IRequestContextRetriever>().To<OperationRequestContextRetriever>().When(x => OperationContext.Current != null).InTransientScope();
            Bind<IOrderRequestCreator>().To<OrderRequestCreator>().InTransientScope();
            Bind<IApplicationConfigurationReader>().To<ApplicationConfigurationReader>().InTransientScope();

            Bind<IWizardServerService>().To<WizardServerService>().InTransientScope();
        }

        private class EdcServerServiceClientProvider : Provider<IEdcServerWindowsService>
        {
            /// <summary>
            /// Static, so it is shared by all provider instances and lives as long as the
            /// AppDomain; the binding settings below take effect only in the first CreateInstance
            /// call.
            /// </summary>
            private static ChannelFactory<IEdcServerWindowsService> channelFactory;

            private readonly IApplicationConfigurationReader applicationConfigurationReader;

            public EdcServerServiceClientProvider(IApplicationConfigurationReader applicationConfigurationReader)
            {
                this.applicationConfigurationReader = applicationConfigurationReader;
            }

            protected override IEdcServerWindowsService CreateInstance(IContext context)
            {
                // The same fifteen minutes applies to opening, closing, sending and receiving.
                TimeSpan timeOut = TimeSpan.FromMinutes(15);

                // Message and quota sizes are set to Int32.MaxValue so that large uploaded and
                // downloaded file contents fit into one message. One factory serves every channel.
                channelFactory = channelFactory ?? new ChannelFactory<IEdcServerWindowsService>(
                    new BasicHttpBinding()
                    {
                        MaxReceivedMessageSize = Int32.MaxValue,
                        MaxBufferPoolSize = Int32.MaxValue,
                        MaxBufferSize = Int32.MaxValue,
                        CloseTimeout = timeOut,
                        OpenTimeout = timeOut,
                        ReceiveTimeout = timeOut,
                        SendTimeout = timeOut,
                        TextEncoding = System.Text.Encoding.UTF8,
                        ReaderQuotas =
                        {
                            MaxArrayLength = Int32.MaxValue,
                            MaxBytesPerRead = 4096,
                            MaxDepth = 64,
                            MaxNameTableCharCount = Int32.MaxValue,
                            MaxStringContentLength = Int32.MaxValue,
                        },
                    });

                // The URL is read on every call, so each channel targets the current setting while
                // the shared factory keeps the binding it was built with.
                var endpointAddress = new EndpointAddress(applicationConfigurationReader.ReadApplicationSetting("WindowsService.ServiceUrl"));
                return channelFactory.CreateChannel(endpointAddress);
            }
        }
    }
}
