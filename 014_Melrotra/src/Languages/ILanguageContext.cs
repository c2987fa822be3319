namespace Melrotra.Languages
{
    /// <summary>
    /// The language of the document being processed.
    /// </summary>
    public interface ILanguageContext
    {
        Language Language { get; }
    }

    /// <summary>
    /// Sets the language of the document being processed.
    /// </summary>
    public interface ILanguageContextHost
    {
        void PushLanguage(Language language);

        void PopLanguage();
    }
}
