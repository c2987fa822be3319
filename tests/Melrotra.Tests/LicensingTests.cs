/*
 * Checks that LicenseLoader reports no license when none it finds is usable.
 * LicenseLoaderWithMelrotraFolder adds an ISpecialFolder to the kernel the loader creates, and
 * that folder's melrotra shortcut is a temporary folder. The tests put their .lcf files into its
 * Licenses subfolder, and each test calls Initialize before Load.
 */
namespace Melrotra.Tests
{
    using System.IO;
    using Melrotra.IO.PathResolving;
    using Melrotra.Licensing;
    using Ninject;
    using Xunit;

    public class LicensingTests
    {
        /// <summary>
        /// Well-formed license XML whose LicenseNumber the loader is expected to refuse.
        /// </summary>
        private const string LicenseWithWrongNumber = @"<Licenses><License UID=""L1"" ValidFrom="""" ValidTo="""" ModuleUID=""M1"" ModuleFunctions=""Documents|Wizard"" ClientID=""C1"" ClientName1=""Example"" ClientName2=""Ltd"" NOL=""5"" LicenseNumber=""00000-00000-00000-00000-00000"" /></Licenses>";

        [Fact]
        public void LoadsNoLicenseWhenTheLicensesFolderIsMissing()
        {
            // A random path that is never created, so the melrotra folder itself does not exist.
            var loader = new LicenseLoaderWithMelrotraFolder(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            loader.Initialize();

            Assert.False(loader.Load().Loaded);
        }

        [Fact]
        public void RefusesALicenseWithAWrongLicenseNumberOrThatIsNoXml()
        {
            var melrotraFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            Directory.CreateDirectory(Path.Combine(melrotraFolder, "Licenses"));
            File.WriteAllText(Path.Combine(melrotraFolder, "Licenses", "client.lcf"), LicenseWithWrongNumber);
            File.WriteAllText(Path.Combine(melrotraFolder, "Licenses", "broken.lcf"), "no xml");
            var loader = new LicenseLoaderWithMelrotraFolder(melrotraFolder);
            loader.Initialize();

            var result = loader.Load();

            Assert.False(result.Loaded);
            // With Loaded false, reading License throws instead of giving a value.
            Assert.Throws<System.InvalidOperationException>(() => result.License);
        }

        private class LicenseLoaderWithMelrotraFolder : LicenseLoader
        {
            private readonly string melrotraFolder;

            public LicenseLoaderWithMelrotraFolder(string melrotraFolder)
            {
                this.melrotraFolder = melrotraFolder;
            }

            protected override IKernel CreateKernel()
            {
                // The base kernel is kept and only the special folder binding is added, always
                // answering with this one instance.
                var kernel = base.CreateKernel();
                kernel.Bind<ISpecialFolder>().ToConstant(new MelrotraFolderAt(melrotraFolder));
                return kernel;
            }
        }

        private class MelrotraFolderAt : ISpecialFolder
        {
            private readonly string folder;

            public MelrotraFolderAt(string folder)
            {
                this.folder = folder;
            }

            /// <summary>
            /// Only the melrotra shortcut resolves, to the given folder; every other shortcut is
            /// unresolved.
            /// </summary>
            public ResolveShortcutResult GetPath(string shortcut) =>
                shortcut == "melrotra" ? ResolveShortcutResult.CreateResolvedShortcutResult(folder) : ResolveShortcutResult.CreateUnresolvedShortcutResult();
        }
    }
}
