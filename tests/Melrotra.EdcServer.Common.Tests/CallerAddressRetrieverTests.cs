namespace Melrotra.EdcServer.Common.Tests
{
    using System.IO;
    using System.ServiceModel;
    using System.Web;
    using System.Web.Hosting;
    using Ninject;
    using Xunit;

    public class CallerAddressRetrieverTests
    {
        /// <summary>
        /// The kernel is static because WCF, not Ninject, creates CallerService, which has to reach
        /// the same bindings.
        /// </summary>
        private static readonly IKernel Kernel = new StandardKernel(new NinjectSettings { LoadExtensions = false }, new EdcServerCommonModule());

        [Fact]
        public void RetrievesTheAddressOfTheHttpRequestsCaller()
        {
            Assert.Equal("<unknown>", Kernel.Get<ICallerAddressRetriever>().RetrieveCurrentCaller());

            // The context is set process-wide and cleared in finally, so later tests see no
            // request.
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest("/", Path.GetTempPath(), "Default.aspx", string.Empty, new StringWriter()));
            try
            {
                Assert.Equal("127.0.0.1", Kernel.Get<ICallerAddressRetriever>().RetrieveCurrentCaller());
            }
            finally
            {
                HttpContext.Current = null;
            }
        }

        [Fact]
        public void RetrievesTheAddressOfTheServiceCallsCaller()
        {
            // The service is hosted on loopback, so the caller's address is 127.0.0.1.
            var address = "http://127.0.0.1:" + FreePort() + "/caller";
            using (var host = new ServiceHost(typeof(CallerService), new System.Uri(address)))
            {
                host.AddServiceEndpoint(typeof(ICallerService), new BasicHttpBinding(), string.Empty);
                host.Open();

                var channel = new ChannelFactory<ICallerService>(new BasicHttpBinding(), address).CreateChannel();
                Assert.Equal("127.0.0.1", channel.Caller());
                ((IClientChannel)channel).Close();
            }
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick a free port. The listener is stopped so ServiceHost can
            // bind it, though another process could take it in between.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            var port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [ServiceContract]
        public interface ICallerService
        {
            [OperationContract]
            string Caller();
        }

        public class CallerService : ICallerService
        {
            /// <summary>
            /// The retriever is resolved during the operation, so it sees the current call.
            /// </summary>
            public string Caller() => Kernel.Get<ICallerAddressRetriever>().RetrieveCurrentCaller();
        }
    }
}
