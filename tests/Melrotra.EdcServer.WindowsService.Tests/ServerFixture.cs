namespace Melrotra.EdcServer.WindowsService.Tests
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.ServiceModel;
    using System.Text;
    using Melrotra.Tests;
    using Melrotra.EdcServer.WindowsService.Contract;
    using Ninject;
    using Ninject.Extensions.AssemblyVersionInformation;

    /// <summary>
    /// The service as its kernel (<see cref="KernelCreator"/>) builds it, started on the loopback port of App.config, with
    /// the example solution in the solutions folder and a WCF client of it.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        public const string Solution = "contosocom";

        private readonly Service host;
        private readonly ChannelFactory<IEdcServerWindowsService> channelFactory;

        public ServerFixture()
        {
            MakeExampleSolution();
            Kernel = new KernelCreator().CreateKernel();
            // The test host has no entry assembly to take the logged version from.
            Kernel.Rebind<VersionInformation>().ToConstant(new VersionInformation("test"));
            host = Kernel.Get<Service>();
            // Program.Main's console mode starts the service the same way.
            typeof(Service).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(host, null);
            channelFactory = new ChannelFactory<IEdcServerWindowsService>(
                new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue },
                new EndpointAddress(System.Configuration.ConfigurationManager.AppSettings["WindowsService.ServiceUrl"]));
            Client = channelFactory.CreateChannel();
        }

        public IKernel Kernel { get; }

        public IEdcServerWindowsService Client { get; }

        public static string SolutionsFolder => System.Configuration.ConfigurationManager.AppSettings["SolutionDirectoryPath"];

        public string NewOrder(string format = "dcml") =>
            Client.CreateOrder(new CreateOrderRequest { Format = format, SolutionId = Solution, ProjectId = Solution });

        public void Dispose()
        {
            channelFactory.Abort();
            host.Stop();
            Kernel.Dispose();
        }

        /// <summary>
        /// Copies the example solution (008's example/solutions) into the solutions folder and makes its databases and the
        /// installed translations (language.owd beside the program) from the example's .sql files.
        /// </summary>
        private static void MakeExampleSolution()
        {
            var example = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "example");
            if (Directory.Exists(SolutionsFolder))
            {
                Directory.Delete(SolutionsFolder, true);
            }

            foreach (var file in Directory.GetFiles(Path.Combine(example, "solutions"), "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(SolutionsFolder, file.Substring(Path.Combine(example, "solutions").Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                if (Path.GetExtension(file) == ".sql")
                {
                    TestDatabase.Create(Path.ChangeExtension(target, ".owd"), File.ReadAllText(file, Encoding.UTF8));
                }
                else
                {
                    File.Copy(file, target);
                }
            }

            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "language.owd"));
            TestDatabase.Create(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "language.owd"), File.ReadAllText(Path.Combine(example, "language.sql"), Encoding.UTF8));
        }
    }
}

namespace Melrotra.EdcServer.WindowsService.Tests
{
    using Xunit;

    /// <summary>The test classes share one started service.</summary>
    [CollectionDefinition(nameof(ServerCollection))]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
