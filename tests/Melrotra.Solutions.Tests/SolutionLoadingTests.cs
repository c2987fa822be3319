/*
 * Loads solution files written into a fresh temporary folder and checks what the solution part
 * parsers fill in. The constructor sets up a kernel the way solution-loading programs do. Load
 * asks that kernel for a loader factory, builds a loader for the requested location and lets it
 * fill a SolutionContainer subclass, whose declared properties name the parts wanted. Solutions
 * are built from DataItem XML plus data files and TestDatabase databases. Other tests either use
 * single services from the same kernel (the database loader, the master property source definition
 * loader and the path resolver) or save a quick access file and load it back.
 */
namespace Melrotra.Solutions.Tests
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Appccelerate.IO;
    using Appccelerate.IO.Access;
    using Melrotra.IO.PathResolving;
    using Melrotra.IO.PathResolving.Resolving;
    using Melrotra.Languages;
    using Melrotra.Solutions.Loading;
    using Melrotra.Tests;
    using Melrotra.Solutions.SolutionParts.Branding;
    using Melrotra.Solutions.SolutionParts.DataItems.ChooserRoots;
    using Melrotra.Solutions.SolutionParts.DataItems.ChooserRoots.PowerPointContent;
    using Melrotra.Solutions.SolutionParts.DataItems.Databases;
    using Melrotra.Solutions.SolutionParts.DataItems.Databases.MasterProperties;
    using Melrotra.Solutions.SolutionParts.DataItems.Databases.MasterProperties.SourceDefinitions;
    using Melrotra.Solutions.SolutionParts.DataItems.PowerPointRibbons;
    using Melrotra.Solutions.SolutionParts.DataItems.Shortcuts;
    using Melrotra.Solutions.SolutionParts.DataItems.SolutionRoots;
    using Melrotra.Solutions.SolutionParts.DataItems.ViewDefinitions;
    using Melrotra.Solutions.SolutionParts.DataItems.WordRibbons;
    using Melrotra.Solutions.SolutionParts.DataItems.XmlDatabases;
    using Melrotra.Solutions.SolutionParts.DataItems.XmlDatabases.Permissions;
    using Melrotra.Solutions.SolutionParts.LanguageDatabase;
    using Melrotra.Solutions.SolutionParts.MasterProperties;
    using Melrotra.Solutions.SolutionParts.PowerPointSmartContentThemes;
    using Melrotra.Solutions.SolutionParts.QuickAccess;
    using Melrotra.Solutions.SolutionParts.Solution;
    using Melrotra.Solutions.SolutionParts.SolutionLocation;
    using Ninject;
    using Ninject.Features;
    using Xunit;

    public class SolutionLoadingTests
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own random folder and
        /// its own kernel.
        /// </summary>
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        private readonly IKernel kernel = new MelrotraKernel();

        public SolutionLoadingTests()
        {
            // As the programs that load solutions (008, 012, 013) set up their kernels.
            new FeatureModuleLoader(kernel).Load(new SolutionLoaderFeature());
            kernel.Load(new EnvironmentFolderModule());
            kernel.Bind<IMasterPropertySourceDefinitionLoader>().To<MasterPropertySourceDefinitionLoader>();
            // No scope is set, so every request for IEnvironment makes a new one through the
            // access factory.
            kernel.Bind<IEnvironment>().ToMethod(context => context.Kernel.Get<IAccessFactory>().CreateEnvironment());
        }

        /// <summary>
        /// A solution's Data shortcut, written as .\data, resolves to this folder.
        /// </summary>
        private string Data => Path.Combine(folder, "data");

        /// <summary>
        /// Builds one DataItem. The uid is the upper-cased idName, so Addresses gives ADDRESSES,
        /// the UId the databases report. more goes inside Type, the Type 1 location is always
        /// written, and a Type 2 location is written only when type2Path is given.
        /// </summary>
        private static string DataItem(string type, string idName, string path, string filename = "", string type2Path = null, string more = "") =>
            $@"<DataItem uid=""{idName.ToUpperInvariant()}""><Type Name=""{type}"">{more}</Type><IDName>{idName}</IDName><Label>{idName} label</Label>" +
            $@"<Location Type=""1"" Path=""{path}"" Filename=""{filename}""/>" + (type2Path == null ? string.Empty : $@"<Location Type=""2"" Path=""{type2Path}""/>") + "</DataItem>";

        /// <summary>
        /// A shortcut item has a path and no file name; %Name% in other items' paths refers to it.
        /// </summary>
        private static string Shortcut(string idName, string path, string type2Path = null) => DataItem("OawShortcut", idName, path, type2Path: type2Path);

        /// <summary>
        /// Writes under the test folder, creating any missing parent folders, and returns the
        /// absolute path.
        /// </summary>
        private string WriteFile(string relativePath, string content)
        {
            var path = Path.Combine(folder, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
            return path;
        }

        /// <summary>
        /// Always writes folder/solution.owp, so the solution folder the loader reports is the test
        /// folder.
        /// </summary>
        private string WriteSolution(string content) => WriteFile("solution.owp", "<DataDefinitionTable>" + content + "</DataDefinitionTable>");

        /// <summary>
        /// A new loader is built for each call from the kernel's source definition loader,
        /// environment folder and environment. location picks which Location of each item is read,
        /// and the container passed in is filled and returned.
        /// </summary>
        private T Load<T>(string solutionPath, T container, string location = SolutionLocations.Primary)
            where T : SolutionContainer
        {
            kernel.Get<ISolutionLoaderFactory>()
                .Create(kernel.Get<IMasterPropertySourceDefinitionLoader>(), kernel.Get<IEnvironmentFolder>(), kernel.Get<IEnvironment>())
                .Load(solutionPath, location, container);
            return container;
        }

        [Fact]
        public void LoadsEveryPartOfASolutionIntoTheCallersContainer()
        {
            // Properties.owd holds the master property source definitions. Recipient's source
            // DocProp.ADDRESSES points at the database item with uid ADDRESSES, which yields the
            // master property database checked below.
            TestDatabase.Create(Path.Combine(Data, "Properties.owd"), "CREATE TABLE Data (IDName TEXT, Source TEXT, UId TEXT, OneClick INTEGER)", "INSERT INTO Data VALUES ('Recipient', 'DocProp.ADDRESSES', 'P1', 0)");
            WriteFile(@"data/Quick Access.opr", @"<QuickAccess><Folder Path=""%Data%\Letters""/><Favorites><Template Path=""%Data%\Letters\Offer.owt""/></Favorites></QuickAccess>");
            // Rights are listed per group, and the Default user reaches them through its Writers
            // group.
            WriteFile("data/Users.xml", @"<UserManagement><User IDName=""Default""><Group UID=""Writers""/></User><Group UID=""Writers""><Right UID=""30""/><Right UID=""-1""/></Group></UserManagement>");
            // Empty view files are enough. One lies in a subfolder to show that views below the
            // root are found too.
            WriteFile("data/Views/Letter.orvw", string.Empty);
            WriteFile("data/Views/Internal/Memo.orvw", string.Empty);
            var solution = WriteSolution(@"<IDName>Demo</IDName><DefaultLanguage>de-CH</DefaultLanguage>
                <ThemeDefinition><PresentationThemeDefinition>deck</PresentationThemeDefinition><SlideThemeDefinition>slide</SlideThemeDefinition></ThemeDefinition>
                <AppBranding><Default><Top>%Data%\top.png</Top><Bottom>%Data%\bottom.png</Bottom><Background>%Data%\back.png</Background></Default></AppBranding>" +
                Shortcut("Data", @".\data") +
                DataItem("OawDatabase", "Language", "%Data%", "Language.owd") +
                DataItem("OawDatabase", "DocumentProperty", "%Data%", "Properties.owd") +
                DataItem("OawDatabase", "Addresses", "%Data%", "Addresses.owd") +
                DataItem("OawChooserRoot", "Slides", "%Data%", "Slides", more: @"<OawChooserRoot><ShowIn CcPowerPoint=""-1"" TcWord=""-1""/></OawChooserRoot>") +
                DataItem("OawChooserRoot", "Letters", "%Data%", "Letters", more: @"<OawChooserRoot><ShowIn CcWord=""-1"" TcWord=""0""/></OawChooserRoot>") +
                DataItem("OawQuickAccess", "QuickAccess", "%Data%", "Quick Access.opr") +
                DataItem("OawRibbon", "Ribbon", "%Data%", "Ribbons") +
                DataItem("OawXML", "UserManagement", "%Data%", "Users.xml") +
                DataItem("SolutionRoot", "Views", "%Data%", "Views", more: "<SolutionItem>orvw</SolutionItem>"));

            var container = Load(solution, new AllPartsContainer());

            Assert.Equal("Demo", container.SolutionIdentification.Id);
            Assert.Equal(new Language("de-CH"), container.DefaultLanguage.Value);
            // ShapeThemeDefinition is absent from a ThemeDefinition that exists, so it reads as an
            // empty string. Without any ThemeDefinition the themes stay null, as the
            // optional-parts test shows.
            Assert.Equal(new[] { "deck", "slide", string.Empty }, new[] { container.Themes.PresentationThemeDefinition, container.Themes.SlideThemeDefinition, container.Themes.ShapeThemeDefinition });
            Assert.Equal(solution, (string)container.SolutionLocation.AbsoluteSolutionPath);
            Assert.Equal(folder, (string)container.SolutionLocation.AbsoluteSolutionFolder);
            // .\data is taken relative to the solution folder.
            Assert.Equal(new[] { "Data=" + Data }, container.Shortcuts.Shortcuts.Select(x => x.Id + "=" + x.ShortcutPath));
            // Databases keep the order of the solution file.
            Assert.Equal(new[] { "LANGUAGE Language", "DOCUMENTPROPERTY DocumentProperty", "ADDRESSES Addresses" }, container.Databases.Databases.Select(x => x.UId + " " + x.Name));
            Assert.Equal(Path.Combine(Data, "Addresses.owd"), (string)container.Databases.Databases.Last().AbsoluteFilePath);
            Assert.Equal(Path.Combine(Data, "Language.owd"), (string)container.LanguageDatabase.Path);
            // A ShowIn attribute of -1 reads as True, and 0 or a missing attribute as False.
            // Slides has CcPowerPoint and TcWord -1 and no CcWord, giving True|False|True. Letters
            // has CcWord -1, TcWord 0 and no CcPowerPoint, giving False|True|False.
            Assert.Equal(new[] { "Slides|Slides label|True|False|True", "Letters|Letters label|False|True|False" }, container.ChooserRoots.ChooserRoots.Select(x => string.Join("|", x.Id, x.Label, x.ShowInContentChooserPowerPoint, x.ShowInContentChooserWord, x.ShowInTemplateChooserWord)));
            // Only Slides, which is shown in the PowerPoint content chooser, becomes a PowerPoint
            // content chooser root.
            Assert.Equal(Path.Combine(Data, "Slides"), (string)container.PowerPointContentChooserRoots.ChooserRoots.Single().AbsoluteFolderPath);
            Assert.Equal(Path.Combine(Data, "Quick Access.opr"), (string)container.QuickAccess.AbsoluteFilePath);
            // The expected text keeps the backslash written after %Data% in the quick access file.
            Assert.Equal(Data + @"\Letters", (string)container.QuickAccess.FolderPaths.Single());
            Assert.Equal(Data + @"\Letters\Offer.owt", (string)container.QuickAccess.FavoriteTemplatePaths.Single());
            // The one Ribbon item yields both ribbons, each in a subfolder named after its
            // application.
            Assert.Equal(Path.Combine(Data, "Ribbons", "Word"), (string)container.WordRibbon.Path);
            Assert.Equal(Path.Combine(Data, "Ribbons", "PowerPoint"), (string)container.PowerPointRibbon.Path);
            Assert.Equal(Path.Combine(Data, "Users.xml"), container.XmlData.XmlDatabases.Single(x => x.Name == "UserManagement").AbsoluteFilePath);
            Assert.Equal(new[] { "orvw" }, container.SolutionRoots.SolutionRoots.Single().AllowedSolutionItems);
            Assert.Equal(Data + @"\top.png", (string)container.Branding.TopImagePath);
            Assert.Equal(Data + @"\back.png", (string)container.Branding.BackgroundImagePath);
            Assert.Equal(Data + @"\bottom.png", (string)container.Branding.BottomImagePath);
            var masterPropertyDatabase = container.MasterPropertyDatabases.MasterPropertyDatabases.Single();
            // The source definition's database is resolved through the uid to the Addresses item's
            // absolute file path.
            Assert.Equal(new[] { "Recipient", "ADDRESSES", Path.Combine(Data, "Addresses.owd") }, new[] { masterPropertyDatabase.Name, masterPropertyDatabase.UId, (string)masterPropertyDatabase.SourceAbsoluteFilePath });
            Assert.Equal("P1=Recipient", container.MasterPropertyIdNameMappings.Mappings.Select(x => x.UId + "=" + x.IdName).Single());
            // The Default user's group lists the right 30 and switches the default right -1 off.
            Assert.Equal(new[] { "30", "-2", "-3", "-4", "-5", "-6", "-7" }, container.Permissions.Permissions.Select(x => x.Right));
            // View ids are the file names without extension: Letter from the root and Memo from
            // Internal.
            Assert.Equal(new[] { "Letter", "Memo" }, container.ViewDefinitions.ViewDefinitions.Select(x => x.Id));
        }

        [Fact]
        public void FailsWhenTheSolutionIdIsMissing()
        {
            var solution = WriteSolution("<DefaultLanguage>de-CH</DefaultLanguage>");

            // An IDName element is required, and without it the loader fails with the
            // identification parser's message.
            var exception = Assert.Throws<SolutionException>(() => Load(solution, new IdentificationContainer()));
            Assert.Equal(SolutionIdentificationParser.SolutionIdMissingMessage, exception.Message);
        }

        [Fact]
        public void ReadsADatabaseTable()
        {
            var database = TestDatabase.Create(Path.Combine(folder, "Contacts.owd"), "CREATE TABLE Contacts (Key TEXT, Name TEXT, City TEXT)", "INSERT INTO Contacts VALUES ('K1', 'Muster', NULL), ('K2', 'Beispiel', 'Bern'), ('K3', 'Later', 'Zug')");

            // Trace: the table holds K1, K2 and K3. WHERE Key < 'K3' keeps K1 and K2, and ORDER BY
            // Key DESC gives K2 then K1. The key column becomes each record's DataId.
            var records = kernel.Get<DatabaseLoader>().Load(database, "Contacts", "Key", "WHERE Key < 'K3' ORDER BY Key DESC").ToList();

            Assert.Equal(new[] { "K2", "K1" }, records.Select(x => x.DataId));
            // Fields hold every column, the key included, in table order, and the NULL City reads
            // as an empty value.
            Assert.Equal(new[] { "Key=K1", "Name=Muster", "City=" }, records[1].Fields.Select(x => x.Name + "=" + x.Value));
        }

        [Fact]
        public void LoadsMasterPropertySourceDefinitionsExceptOneClickOnes()
        {
            var database = TestDatabase.Create(Path.Combine(folder, "Properties.owd"), "CREATE TABLE Data (IDName TEXT, Source TEXT, UId TEXT, OneClick INTEGER)",
                "INSERT INTO Data VALUES ('Recipient', 'DocProp.ADDRESSES', 'P1', 0), ('Hidden', 'DocProp.OTHER', 'P2', -1), ('Author', 'USERS', 'P3', 0)");

            var definitions = kernel.Get<IMasterPropertySourceDefinitionLoader>().Load(database);

            // Hidden, with OneClick -1, is left out. The DocProp. prefix is dropped from a source,
            // so DocProp.ADDRESSES gives ADDRESSES while USERS stays as it is.
            Assert.Equal(new[] { "Recipient ADDRESSES P1", "Author USERS P3" }, definitions.Select(x => x.Name + " " + x.Source + " " + x.UId));
        }

        [Fact]
        public void SavesAQuickAccessFileThatTheSolutionReadsBack()
        {
            // The file starts with one old folder, an extra element and no Favorites.
            var file = WriteFile("Favourites.opr", @"<QuickAccess><Folder Path=""/old""/><Other/></QuickAccess>");
            var solution = WriteSolution("<IDName>Demo</IDName>" + DataItem("OawQuickAccess", "QuickAccess", folder, "Favourites.opr"));
            // A file without Favorites has no favourite templates.
            Assert.Empty(Load(solution, new QuickAccessContainer()).QuickAccess.FavoriteTemplatePaths);
            var quickAccess = new QuickAccess
            {
                AbsoluteFilePath = file,
                FolderPaths = new List<AbsoluteFolderPath> { "/srv/letters", "/srv/memos" },
                FavoriteTemplatePaths = new List<AbsoluteFilePath> { "/srv/letters/Offer.owt" },
            };

            // Saving writes to the file at AbsoluteFilePath, the same file the solution's quick
            // access item names, so the next load reads the new content.
            quickAccess.SaveToQuickAccessFileDocument();
            var readBack = Load(solution, new QuickAccessContainer()).QuickAccess;

            // Exactly the saved folders come back, and /old is gone.
            Assert.Equal(new[] { "/srv/letters", "/srv/memos" }, readBack.FolderPaths.Select(x => (string)x));
            Assert.Equal(new[] { "/srv/letters/Offer.owt" }, readBack.FavoriteTemplatePaths.Select(x => (string)x));
        }

        [Fact]
        public void TurnsShortcutDataItemsIntoCustomShortcutsThatThePathResolverResolves()
        {
            // Templates is defined through the Root shortcut, so resolving it takes two steps.
            var solution = WriteSolution("<IDName>Demo</IDName>" + Shortcut("Root", @".\root") + Shortcut("Templates", @"%Root%\Templates"));
            var shortcuts = Load(solution, new ShortcutsContainer()).Shortcuts;

            // The lower-case %templates% still matches the Templates shortcut.
            var resolved = kernel.Get<IPathResolverFactory>().Create(kernel.Get<IEnvironmentFolder>(), shortcuts.ToCustomShortcuts()).Resolve(@"%templates%\Letter.owt");

            // Trace: %templates% becomes %Root%\Templates, %Root% becomes the root folder under
            // the test folder, and Letter.owt is appended.
            Assert.Equal(Path.Combine(folder, "root") + @"\Templates\Letter.owt", (string)resolved.ResolvedPath);
        }

        [Fact]
        public void TakesThePathOfTheRequestedLocationAndFallsBackToThePrimaryOne()
        {
            // Data has a Type 1 path /primary and a Type 2 path /alternative. Language has only a
            // Type 1 location, %Data% with Language.owd.
            var solution = WriteSolution("<IDName>Demo</IDName>" + Shortcut("Data", "/primary", "/alternative") + DataItem("OawDatabase", "Language", "%Data%", "Language.owd"));

            var container = Load(solution, new ShortcutsAndDatabasesContainer(), SolutionLocations.Alternative);

            Assert.Equal("/alternative", container.Shortcuts.Shortcuts.Single().ShortcutPath);
            // Language has no alternative location, so its primary one is taken, yet its %Data%
            // resolves through the shortcut's alternative path, giving /alternative plus
            // Language.owd.
            Assert.Equal("/alternative/Language.owd", (string)container.Databases.Databases.Single().AbsoluteFilePath);
        }

        [Fact]
        public void GivesEmptyPartsForOptionalItemsThatTheSolutionLacks()
        {
            var solution = WriteSolution("<IDName>Demo</IDName>");

            // Through its base classes the container also asks for shortcuts and databases, and
            // the solution has none of either.
            var container = Load(solution, new OptionalPartsContainer());

            // A missing DefaultLanguage leaves the Optional unset instead of failing.
            Assert.False(container.DefaultLanguage.Set);
            Assert.Null(container.Themes.PresentationThemeDefinition);
            Assert.Equal(WordRibbon.Empty, container.WordRibbon);
            Assert.Equal(PowerPointRibbon.Empty, container.PowerPointRibbon);
            Assert.Empty(container.MasterPropertyDatabases.MasterPropertyDatabases);
            Assert.Empty(container.MasterPropertyIdNameMappings.Mappings);
        }

        [Fact]
        public void ParsesNothingWhenAContainerPartHasNoParser()
        {
            var solution = WriteSolution("<IDName>Demo</IDName>");
            var container = new PartWithoutParserContainer();

            // The string property Unknown has no parser behind it, so the load fails with an
            // activation error.
            Assert.ThrowsAny<ActivationException>(() => Load(solution, container));
            // The failure comes before any part is filled, so even the identification, which has a
            // parser, stays null.
            Assert.Null(container.Identification);
        }

        /// <summary>
        /// Each property declares one part for the loader to fill, and the first test reads every
        /// one of them.
        /// </summary>
        private class AllPartsContainer : SolutionContainer
        {
            // Listed against the parsing order: the parsers' dependencies, not this order, decide it.
            public IViewDefinitionDataItems ViewDefinitions { get; set; }
            public IPermissionDataItems Permissions { get; set; }
            public IMasterPropertyIdNameMappings MasterPropertyIdNameMappings { get; set; }
            public IMasterPropertyDatabaseDataItems MasterPropertyDatabases { get; set; }
            public IApplicationBranding Branding { get; set; }
            public ISolutionRootDataItems SolutionRoots { get; set; }
            public IXmlDataItems XmlData { get; set; }
            public IPowerPointRibbon PowerPointRibbon { get; set; }
            public IWordRibbon WordRibbon { get; set; }
            public IQuickAccess QuickAccess { get; set; }
            public ILanguageDatabase LanguageDatabase { get; set; }
            public IPowerPointContentChooserRoots PowerPointContentChooserRoots { get; set; }
            public IChooserRootDataItems ChooserRoots { get; set; }
            public IDatabaseDataItems Databases { get; set; }
            public IShortcutDataItems Shortcuts { get; set; }
            public ISolutionLocationInformation SolutionLocation { get; set; }
            public IPowerPointSmartContentThemeDefinitions Themes { get; set; }
            /// <summary>
            /// DefaultLanguage is an Optional because a solution file may lack it.
            /// </summary>
            public Optional<Language> DefaultLanguage { get; set; }
            public ISolutionIdentification SolutionIdentification { get; set; }
        }

        private class IdentificationContainer : SolutionContainer
        {
            public ISolutionIdentification Identification { get; set; }
        }

        private class QuickAccessContainer : SolutionContainer
        {
            public IShortcutDataItems Shortcuts { get; set; }
            public IQuickAccess QuickAccess { get; set; }
        }

        private class ShortcutsContainer : SolutionContainer
        {
            public IShortcutDataItems Shortcuts { get; set; }
        }

        /// <summary>
        /// Inherits Shortcuts, so this container asks for shortcuts and databases together.
        /// </summary>
        private class ShortcutsAndDatabasesContainer : ShortcutsContainer
        {
            public IDatabaseDataItems Databases { get; set; }
        }

        /// <summary>
        /// Through its bases it also asks for Shortcuts and Databases.
        /// </summary>
        private class OptionalPartsContainer : ShortcutsAndDatabasesContainer
        {
            public Optional<Language> DefaultLanguage { get; set; }
            public IPowerPointSmartContentThemeDefinitions Themes { get; set; }
            public IWordRibbon WordRibbon { get; set; }
            public IPowerPointRibbon PowerPointRibbon { get; set; }
            public IMasterPropertyDatabaseDataItems MasterPropertyDatabases { get; set; }
            public IMasterPropertyIdNameMappings MasterPropertyIdNameMappings { get; set; }
        }

        /// <summary>
        /// Adds to the identification part a property with no parser behind it.
        /// </summary>
        private class PartWithoutParserContainer : IdentificationContainer
        {
            public string Unknown { get; set; }
        }
    }
}
