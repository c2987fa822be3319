/*
 * Declares translation lookup by key and language, and a modifier that adds translations. It also
 * declares a view of merged translations as string, language and string triples, and a reader that
 * yields rows of strings from a translation source file given by absolute path.
 */
using System;
using System.Collections.Generic;
using Appccelerate.IO;
using Melrotra.Languages;

namespace Melrotra.Translations
{
    public interface ITranslator
    {
        string Translate(string key, Language language);
    }

    public interface ITranslatorModifier
    {
        void Add(string key, Language language, string translation);
    }

    public interface IMergedTranslations
    {
        IEnumerable<Tuple<string, Language, string>> MergedTranslations { get; }
    }

    /// <summary>
    /// Reads the rows (key, language, value) of a translation database.
    /// </summary>
    public interface ITranslationDataTableReader
    {
        IEnumerable<IEnumerable<string>> GetTranslationsFrom(AbsoluteFilePath absolutePathToTranlsationSource);
    }
}
