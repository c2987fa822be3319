/*
 * Saves the solution id, the document language, the view and the page selection as document
 * settings.
 */
using Melrotra.Languages;
using Melrotra.Documents.Views;

namespace Melrotra.Documents.DocumentSettings.Accessing
{
    public interface IDocumentSettingsSaver
    {
        void SaveDocumentSettings(string solutionId, Language documentLanguage, View documentView, string pageSelect);
    }
}
