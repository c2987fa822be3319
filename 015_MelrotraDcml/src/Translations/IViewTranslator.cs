/*
 * Turns a qualified key and a plain key into display text, taking a default value.
 */
namespace Melrotra.Dcml.Translations
{
    public interface IViewTranslator
    {
        string Translate(string qualifiedKey, string key, string defaultValue);
    }
}
