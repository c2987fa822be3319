/*
 * Mutable holder for the four loaded user property values. Its ToString gives the one-line summary
 * used when the loaded values are logged.
 */
using Appccelerate.IO;
using Melrotra.Languages;

namespace Melrotra.UserProperties
{
    public class UserPropertiesContainer : IUserProperties
    {
        public AbsoluteFilePath PrimaryLocation { get; set; }

        public AbsoluteFilePath AlternativeLocation { get; set; }

        public bool AlwaysUseAlternativeLocation { get; set; }

        public Language FrontEndLanguage { get; set; }

        /// <summary>
        /// FrontEndLanguage is left out of this text, and a null location appears as nothing, for
        /// example "Primary location = , ...".
        /// </summary>
        public override string ToString()
        {
            return "Primary location = " + this.PrimaryLocation + ", " +
                   "Alternative location = " + this.AlternativeLocation + ", " +
                   "AlwaysUseAlternativeLocation = " + this.AlwaysUseAlternativeLocation;
        }
    }
}
