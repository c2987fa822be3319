/*
 * Tests the two version modules by comparing what they bind with the ProductVersion that
 * FileVersionInfo reads from the file. The type-based module is checked inside the test process
 * against Ninject's own assembly. The entry-assembly module is checked by starting this test
 * assembly as a program, whose Main prints the version it got.
 */
namespace Ninject.Extensions.AssemblyVersionInformation.Tests
{
    using System;
    using System.Diagnostics;

    using Ninject.Extensions.EntryAssemblyVersionInformation;
    using Ninject.Extensions.TypeAssemblyVersionInformation;

    using Melrotra.Tests;

    using Xunit;

    public class VersionModuleTests
    {
        [Fact]
        public void TypeBasedVersionModuleYieldsTheVersionOfTheTypesAssembly()
        {
            // With extensions switched off, only the given module supplies the VersionInformation
            // binding.
            var kernel = new StandardKernel(new NinjectSettings { LoadExtensions = false }, new TypeBasedVersionModule<StandardKernel>());

            var expected = FileVersionInfo.GetVersionInfo(typeof(StandardKernel).Assembly.Location).ProductVersion;
            // Without this check, two empty versions would count as equal.
            Assert.False(string.IsNullOrEmpty(expected));
            Assert.Equal(expected, kernel.Get<VersionInformation>().ProductVersion);
        }

        [Fact]
        public void EntryAssemblyVersionModuleYieldsTheVersionOfTheEntryAssembly()
        {
            // The test host has no entry assembly, so this assembly is started as a program of its own.
            var (_, printed) = TestPrograms.Run(typeof(VersionModuleTests), string.Empty);

            // CodeBase is turned into a local path in the same way TestPrograms does, so both read
            // the same file.
            var expected = FileVersionInfo.GetVersionInfo(new Uri(typeof(VersionModuleTests).Assembly.CodeBase).LocalPath).ProductVersion;
            Assert.False(string.IsNullOrEmpty(expected));
            // Trim drops the line break that WriteLine adds.
            Assert.Equal(expected, printed.Trim());
        }

        /// <summary>
        /// The entry point used when TestPrograms runs this assembly; it prints the product version
        /// bound by the entry-assembly module.
        /// </summary>
        public static void Main()
        {
            var kernel = new StandardKernel(new NinjectSettings { LoadExtensions = false }, new EntryAssemblyVersionModule());
            Console.WriteLine(kernel.Get<VersionInformation>().ProductVersion);
        }
    }
}
