/*
 * Starts the web service by its start.sh under setsid on a free loopback port, then polls its URL
 * every half second. The fixture fails with the script's collected output if the script exits or
 * five minutes pass before the URL answers. Kernel builds test client kernels that are pointed at
 * that URL. Dispose ends the whole process group the script leads: first with TERM, then, after
 * waiting for it to empty, with KILL.
 */
namespace Melrotra.EdcServer.TestClient.Tests
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using Melrotra.EdcServer.TestClient.ServiceClient;
    using Melrotra.Logging;
    using Ninject;

    /// <summary>
    /// The web service (006) with its windows service (008), started as the README starts them (006's start.sh, which
    /// starts 008 unless it answers) on a free loopback port, in a process group of their own that ends with the tests.
    /// </summary>
    public sealed class WebServiceFixture : IDisposable
    {
        /// <summary>
        /// Five levels above the test's bin folder, the repository root that holds
        /// 006_MelrotraEdcServer.
        /// </summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));

        private readonly Process script;
        /// <summary>
        /// Collects stdout and stderr for the failure message; it is locked because the two
        /// streams' handlers run on other threads.
        /// </summary>
        private readonly StringBuilder output = new StringBuilder();

        public WebServiceFixture()
        {
            // Every call goes straight to 127.0.0.1, whatever proxy the environment names.
            WebRequest.DefaultWebProxy = null;
            var port = FreePort();
            // The two contosocom path segments match the two contosocom arguments passed to
            // start.sh.
            ServerUrl = $"http://127.0.0.1:{port}/melrotra/contosocom/contosocom/EdcServer/";
            // The started setsid is not a group leader, so it makes itself leader of a new session
            // and group and runs the script under the same process id; that id is what Signal and
            // pgrep use as the group id.
            var start = new ProcessStartInfo("setsid", $"\"{Root}/006_MelrotraEdcServer/start.sh\" {port} contosocom contosocom")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            // Lets tools in the script reach the loopback server without going through a proxy.
            start.EnvironmentVariables["no_proxy"] = "127.0.0.1";
            script = Process.Start(start);
            DataReceivedEventHandler record = (sender, line) => { lock (output) output.AppendLine(line.Data); };
            script.OutputDataReceived += record;
            script.ErrorDataReceived += record;
            script.BeginOutputReadLine();
            script.BeginErrorReadLine();

            var watch = Stopwatch.StartNew();
            while (!Answers(ServerUrl))
            {
                // If the script has exited it can no longer answer. Dispose runs here because a
                // constructor that throws leaves xUnit no fixture to dispose, and started children
                // would remain.
                if (script.HasExited || watch.Elapsed > TimeSpan.FromMinutes(5))
                {
                    Dispose();
                    throw new InvalidOperationException("The web service did not start:\n" + output);
                }

                Thread.Sleep(500);
            }
        }

        public string ServerUrl { get; }

        /// <summary>The test client's kernel with the modules its bootstrapper loads, its settings naming this server and the request format.</summary>
        public IKernel Kernel(string requestFormat)
        {
            var kernel = new MelrotraKernel();
            kernel.Load(new TestClientModule(), new LoggerModule());
            var settings = kernel.Get<IUserSettings>();
            settings.ServerUrl = ServerUrl;
            settings.RequestFormat = requestFormat;
            settings.SaveFolderPath = Path.Combine(Path.GetTempPath(), "Melrotra.EdcServer.TestClient.Tests");
            return kernel;
        }

        /// <summary>Stops the script's process group: the script, nginx, fastcgi-mono-server4 and the windows service it started.</summary>
        public void Dispose()
        {
            Signal("TERM");
            // pgrep exits with 0 while the group still has a member; this allows up to 100 × 200
            // ms = 20 seconds for a clean TERM shutdown.
            for (var i = 0; i < 100 && Run("pgrep", $"-g {script.Id}") == 0; i++)
            {
                Thread.Sleep(200);
            }

            // Ends any members that ignored TERM; the exit code is not used, so it does not matter
            // when the group is already empty.
            Signal("KILL");
        }

        private static int FreePort()
        {
            // fastcgi-mono-server4 takes the port 1000 above.
            while (true)
            {
                // Port 0 lets the operating system pick a free port, which is read back and
                // released.
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                var port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                try
                {
                    // port + 1000 must be free as well. A pick such as 65000 gives 66000, out of
                    // range, and is retried like a taken port.
                    var fastcgi = new TcpListener(IPAddress.Loopback, port + 1000);
                    fastcgi.Start();
                    fastcgi.Stop();
                    return port;
                }
                catch (Exception exception) when (exception is SocketException || exception is ArgumentOutOfRangeException)
                {
                }
            }
        }

        private static bool Answers(string url)
        {
            try
            {
                var request = WebRequest.Create(url);
                request.Timeout = 10000;
                // Any successful response counts; connection failures, timeouts and HTTP error
                // statuses all raise WebException and count as not answering yet.
                request.GetResponse().Dispose();
                return true;
            }
            catch (WebException)
            {
                return false;
            }
        }

        /// <summary>
        /// "--" ends kill's options, and the leading minus in "-id" addresses the whole process
        /// group rather than one process.
        /// </summary>
        private void Signal(string signal) => Run("kill", $"-{signal} -- -{script.Id}");

        private static int Run(string program, string arguments)
        {
            // Redirecting stderr keeps the messages of kill and pgrep, for example about an
            // already empty group, out of the test output.
            using (var process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardError = true }))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
