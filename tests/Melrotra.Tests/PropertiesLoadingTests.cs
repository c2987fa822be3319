/*
 * Tests loading of user and solution properties from files written to a fresh temporary folder.
 * The constructor loads the user-properties, solution-properties and path-resolving features, then
 * builds one path resolver whose custom "config" shortcut points at that folder. It writes a
 * configuration file, which names the properties file through %config%, and that properties file.
 * A stub registry reader hands the loader the configuration path in place of a registry lookup.
 * The solution properties loader is built on top of a user properties loader.
 */
namespace Melrotra.Tests
{
    using System.IO;
    using File = System.IO.File;
    using Melrotra.IO;
    using Melrotra.IO.PathResolving;
    using Melrotra.IO.PathResolving.Resolving;
    using Melrotra.SolutionProperties;
    using Melrotra.UserProperties.Configuration;
    using Melrotra.UserProperties.Loading;
    using Ninject;
    using Ninject.Features;
    using Xunit;

    public class PropertiesLoadingTests
    {
        /// <summary>
        /// A random folder name per test instance keeps the files of each test apart.
        /// </summary>
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        private readonly IKernel kernel = new MelrotraKernel();
        private readonly IPathResolver pathResolver;

        public PropertiesLoadingTests()
        {
            new FeatureModuleLoader(kernel).Load(new UserPropertiesLoaderFeature(), new SolutionPropertiesLoaderFeature(), new PathResolvingFeature());
            // Loaded apart from the features, because the resolver factory below needs an
            // IEnvironmentFolder.
            kernel.Load(new EnvironmentFolderModule());

            var customShortcuts = new CustomShortcuts();
            // Both written files use %config%, so each path in them expands to this test's folder.
            customShortcuts.Add(new CustomShortcut("config", folder));
            pathResolver = kernel.Get<IPathResolverFactory>().Create(kernel.Get<IEnvironmentFolder>(), customShortcuts);

            // The melrotra configuration names the properties file; the primary project location is the solution's configuration.
            File.WriteAllText(Path.Combine(folder, "melrotra.owa"), @"<Configuration><DefaultLanguage>1036</DefaultLanguage><DataItem><Type Name=""OawProperties""><OawProperties><Location Type=""1"" Path=""%config%"" Filename=""Properties.opr"" /></OawProperties></Type></DataItem></Configuration>");
            File.WriteAllText(Path.Combine(folder, "Properties.opr"), @"<Properties><ValuePair Name=""Project.Primary"">%config%\melrotra.owa</ValuePair><ValuePair Name=""AlwaysUseAltLoc"">0</ValuePair><ValuePair Name=""FrontendLanguage"">de-CH</ValuePair><ValuePair Name=""DefaultProfileUID"">P7</ValuePair></Properties>");
        }

        private IUserPropertiesLoader CreateUserPropertiesLoader(string configurationFile) =>
            kernel.Get<IUserPropertiesLoaderFactory>().Create(pathResolver, new RegistryEntry(configurationFile));

        [Fact]
        public void LoadsUserPropertiesFromTheFileTheConfigurationNames()
        {
            // The loader reads the configuration, follows its Location element (Path %config%,
            // file Properties.opr) and loads that file.
            var result = CreateUserPropertiesLoader(Path.Combine(folder, "melrotra.owa")).Load();

            Assert.True(result.Loaded);
            // Project.Primary is %config%\melrotra.owa, so it must come back with the shortcut
            // replaced by the temporary folder.
            Assert.Equal(folder + @"\melrotra.owa", (string)result.Value.PrimaryLocation);
            // The properties file gives no alternative location, so the alternative is expected to
            // equal the primary one.
            Assert.Equal(result.Value.PrimaryLocation, result.Value.AlternativeLocation);
            // AlwaysUseAltLoc is "0" in the file, which must read as false.
            Assert.False(result.Value.AlwaysUseAlternativeLocation);
            // FrontendLanguage is stored as the culture name de-CH and is expected back as its
            // Windows locale number, 2055.
            Assert.Equal("2055", (string)result.Value.FrontEndLanguage);
        }

        [Fact]
        public void LoadsNoUserPropertiesWhenTheirFileIsMissing()
        {
            // The configuration points at Missing.opr, which is never written.
            File.WriteAllText(Path.Combine(folder, "other.owa"), @"<Configuration><DataItem><Type Name=""OawProperties""><OawProperties><Location Type=""1"" Path=""%config%"" Filename=""Missing.opr"" /></OawProperties></Type></DataItem></Configuration>");

            // A missing properties file gives a result with Loaded false rather than an exception.
            Assert.False(CreateUserPropertiesLoader(Path.Combine(folder, "other.owa")).Load().Loaded);
        }

        [Fact]
        public void LoadsSolutionPropertiesWithTheConfigurationsDefaultLanguage()
        {
            var loader = kernel.Get<ISolutionPropertiesLoaderFactory>().Create(CreateUserPropertiesLoader(Path.Combine(folder, "melrotra.owa")), pathResolver);

            var result = loader.Load();

            Assert.True(result.Loaded);
            // The default document language comes from the configuration's DefaultLanguage (1036),
            // not from the properties file's FrontendLanguage.
            Assert.Equal("1036", (string)result.Value.DefaultDocumentLanguage);
            Assert.Equal("P7", result.Value.DefaultProfileUID);
        }

        /// <summary>
        /// Replaces the registry lookup of the configuration file with a fixed path.
        /// </summary>
        private class RegistryEntry : IMelrotraConfigurationFilePathRegistryReader
        {
            private readonly string path;

            public RegistryEntry(string path)
            {
                this.path = path;
            }

            /// <summary>
            /// Always reports the file as found, so the test controls which configuration the
            /// loader reads.
            /// </summary>
            public FindFileResult GetMelrotraConfigurationFilePath() => FindFileResult.CreateFound(path);
        }
    }
}
