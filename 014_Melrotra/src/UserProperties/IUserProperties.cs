/*
 * Declares user properties: primary and alternative file locations, a flag preferring the
 * alternative, and the front-end language.
 */
using Appccelerate.IO;
using Melrotra.Languages;

namespace Melrotra.UserProperties
{
    public interface IUserProperties
    {
        AbsoluteFilePath PrimaryLocation { get; }

        AbsoluteFilePath AlternativeLocation { get; }

        bool AlwaysUseAlternativeLocation { get; }

        Language FrontEndLanguage { get; }
    }
}
