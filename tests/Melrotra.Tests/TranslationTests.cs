/*
 * Tests that translations load from two database files into one translator that answers by key and
 * language. Each database is made in the temporary folder with a Data table of key, locale number
 * or name, and value. The kernel binds the translator as a singleton under both of its interfaces,
 * then the loader reads the solution database before the installed one. The asserts check
 * precedence, language matching by name or number, and the empty string for anything absent.
 */
namespace Melrotra.Tests
{
    using System.IO;
    using Melrotra.Languages;
    using Melrotra.Logging;
    using Melrotra.Translations;
    using Ninject;
    using Xunit;

    public class TranslationTests
    {
        /// <summary>
        /// A random name per call, so the two databases of the test never share a file.
        /// </summary>
        private static string NewDatabasePath() => Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".owd");

        [Fact]
        public void LoadsTranslationsFromDatabasesAndTranslatesAKeyForALanguage()
        {
            // Rows for English with a NULL value and with a NULL key check that incomplete rows
            // yield nothing.
            var solutionDatabase = TestDatabase.Create(NewDatabasePath(), "CREATE TABLE Data (UID TEXT, LCID TEXT, Value TEXT)",
                "INSERT INTO Data VALUES ('Salutation', '1031', 'Sehr geehrte Damen und Herren'), ('Salutation', '1033', NULL), (NULL, '1033', 'no key')");
            var installedDatabase = TestDatabase.Create(NewDatabasePath(), "CREATE TABLE Data (UID TEXT, LCID TEXT, Value TEXT)",
                "INSERT INTO Data VALUES ('Salutation', 'de-DE', 'Hallo'), ('Closing', '1031', 'Mit freundlichen Grüssen')");

            var kernel = new MelrotraKernel();
            kernel.Load(new LoggerModule());
            // One Translator instance answers requests for either interface within this kernel.
            kernel.Bind<ITranslator, ITranslatorModifier>().To<Translator>().InSingletonScope();
            kernel.Bind<ITranslationDataTableReader>().To<TranslationDataTableReader>();

            kernel.Get<TranslationLoader>().Load(solutionDatabase, installedDatabase);
            var translator = kernel.Get<ITranslator>();

            // The first source wins, and a language given by name finds the one stored by its number.
            Assert.Equal("Sehr geehrte Damen und Herren", translator.Translate("salutation", new Language("de-DE")));
            // "Closing" exists only in the second, installed database, so it must still be found.
            Assert.Equal("Mit freundlichen Grüssen", translator.Translate("Closing", new Language("1031")));
            // en-US maps to 1033, whose row holds NULL, so an empty string is expected instead of
            // null.
            Assert.Equal(string.Empty, translator.Translate("Salutation", new Language("en-US")));
            Assert.Equal(string.Empty, translator.Translate("Closing", new Language("fr-FR")));
            // An unknown key also gives an empty string, not an exception.
            Assert.Equal(string.Empty, translator.Translate("Unknown", new Language("de-DE")));
        }
    }
}
