// Stand-in for ColorCode 1.x's CodeColorizer, which no package registry serves: hands on to the served ColorCode.HTML 2.x.
namespace ColorCode;

/// <summary>Turns source code into HTML with the language's syntax highlighted.</summary>
public class CodeColorizer
{
    public string Colorize(string sourceCode, ILanguage language)
    {
        return new HtmlFormatter().GetHtmlString(sourceCode, language);
    }
}
