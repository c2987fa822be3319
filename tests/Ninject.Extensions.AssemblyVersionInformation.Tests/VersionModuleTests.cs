namespace Ninject.Extensions.AssemblyVersionInformation.Tests
{
    using System;
    using System.Diagnostics;

    using Ninject.Extensions.EntryAssemblyVersionInformation;
    using Ninject.Extensions.TypeAssemblyVersionInformation;

    using Xunit;

    public class VersionModuleTests
    {
        [Fact]
        public void TypeBasedVersionModuleYieldsTheVersionOfTheTypesAssembly()
        {
            var kernel = new StandardKernel(new NinjectSettings { LoadExtensions = false }, new TypeBasedVersionModule<StandardKernel>());

            var expected = FileVersionInfo.GetVersionInfo(typeof(StandardKernel).Assembly.Location).ProductVersion;
            Assert.False(string.IsNullOrEmpty(expected));
            Assert.Equal(expected, kernel.Get<VersionInformation>().ProductVersion);
        }

        [Fact]
        public void EntryAssemblyVersionModuleYieldsTheVersionOfTheEntryAssembly()
        {
            // The test host has no entry assembly, so this assembly is started as a program of its own.
            var location = new Uri(typeof(VersionModuleTests).Assembly.CodeBase).LocalPath;
            var start = new ProcessStartInfo("mono", "\"" + location + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
            using (var process = Process.Start(start))
            {
                var productVersion = process.StandardOutput.ReadToEnd().Trim();
                process.WaitForExit();

                var expected = FileVersionInfo.GetVersionInfo(location).ProductVersion;
                Assert.False(string.IsNullOrEmpty(expected));
                Assert.Equal(expected, productVersion);
            }
        }

        public static void Main()
        {
            var kernel = new StandardKernel(new NinjectSettings { LoadExtensions = false }, new EntryAssemblyVersionModule());
            Console.WriteLine(kernel.Get<VersionInformation>().ProductVersion);
        }
    }
}
