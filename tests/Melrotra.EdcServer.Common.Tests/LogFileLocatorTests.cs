/*
 * Configures NLog with a file target named "file" and expects the locator to return its absolute
 * path. Once the configuration has no such target, the locator returns null.
 */
namespace Melrotra.EdcServer.Common.Tests
{
    using System.IO;
    using NLog;
    using NLog.Config;
    using NLog.Targets;
    using Xunit;

    public class LogFileLocatorTests
    {
        [Fact]
        public void RetrievesThePathOfTheFileTargetNamedFile()
        {
            var configuration = new LoggingConfiguration();
            configuration.AddTarget(new FileTarget("file") { FileName = "/tmp/Logs/EdcServer.log" });
            LogManager.Configuration = configuration;

            // The expected path is built with Path.Combine so its separators match the platform.
            Assert.Equal(Path.Combine(Path.DirectorySeparatorChar + "tmp", "Logs", "EdcServer.log"), new LogFileLocator().RetrieveAbsoluteLogFilePath());

            LogManager.Configuration = new LoggingConfiguration();
            Assert.Null(new LogFileLocator().RetrieveAbsoluteLogFilePath());
        }
    }
}
