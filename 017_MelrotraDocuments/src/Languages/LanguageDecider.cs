/*
 * Picks the first set language in the given priority order, with a fixed default tried last.
 */
using System.Collections.Generic;
using System.Linq;
using Melrotra.Languages;

namespace Melrotra.Documents.Languages
{
  public class LanguageDecider
  {
    private const string DefaultLanguage = "1033";

    public virtual Language DecideLanguageByPriorityOrDefault(params Optional<Language>[] prioritizedLanguages)
    {
      // The default goes after the caller's entries. For example, (unset, A, B) gives A, and the
      // default is reached only when every given entry is unset.
      var list = new List<Optional<Language>>(prioritizedLanguages)
      {
        new Language(DefaultLanguage)
      };

      return list.First(IsLanguageSpecified).Value;
    }

    private static bool IsLanguageSpecified(Optional<Language> language)
    {
      return language.Set;
    }
  }
}
