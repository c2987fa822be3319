/*
 * Tests the zip extractor, resolved from a kernel loaded with the file-system feature. A package
 * is written to a fresh temporary folder, extracted whole from its bytes, and then read back entry
 * by entry from its path. A second test packs an entry whose name climbs out of the destination
 * and checks that extraction fails and writes nothing outside it.
 */
namespace Melrotra.Tests
{
    using System.IO;
    using File = System.IO.File;
    using System.Linq;
    using System.Text;
    using Ionic.Zip;
    using Melrotra.Compression;
    using Melrotra.IO;
    using Ninject;
    using Ninject.Features;
    using Xunit;

    public class ZipFileExtractorTests
    {
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        private readonly ZipFileExtractor extractor;

        public ZipFileExtractorTests()
        {
            var kernel = new MelrotraKernel();
            new FeatureModuleLoader(kernel).Load(new FileSystemFeature());
            extractor = kernel.Get<ZipFileExtractor>();
        }

        [Fact]
        public void ExtractsAllEntriesAndSingleEntries()
        {
            var zipPath = Path.Combine(folder, "solution.zip");
            // One entry sits in a subfolder and one is empty, so folder creation and empty content
            // are covered.
            File.WriteAllBytes(zipPath, TestPackages.Package(("Solution.owp", "<Solution />"), ("Templates/Letter.owt", "letter"), ("Templates/1.2.ver", "")));

            extractor.ExtractAllToDirectory(File.ReadAllBytes(zipPath), Path.Combine(folder, "out"));

            Assert.Equal("letter", File.ReadAllText(Path.Combine(folder, "out", "Templates", "Letter.owt")));
            // The root element of the extracted XML must be named Solution.
            Assert.Equal("Solution", extractor.ExtractFileAsXDocument(zipPath, "Solution.owp").Root.Name.LocalName);
            Assert.Equal("letter", Encoding.UTF8.GetString(extractor.ExtractFile(zipPath, "Templates/Letter.owt")));
            // Only the empty 1.2.ver entry matches *.ver; its Name includes the Templates folder,
            // so only the file name is compared.
            Assert.Equal("1.2.ver", Path.GetFileName(extractor.ExtractFilesMatchingPattern(zipPath, "*.ver").Single().Name));
        }

        [Fact]
        public void RefusesAnEntryThatWouldLeaveTheDestination()
        {
            // "../" makes the entry resolve to the parent of the destination folder.
            var zipped = TestPackages.Package(("../escaped.txt", "x"));

            Assert.Throws<IOException>(() => extractor.ExtractAllToDirectory(zipped, Path.Combine(folder, "out")));
            // The parent of "out" is the test folder itself, so the file must not appear there.
            Assert.False(File.Exists(Path.Combine(folder, "escaped.txt")));
        }
    }
}
