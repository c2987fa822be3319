/*
 * Wraps a CultureInfo that is resolved from either a numeric LCID or a culture name. It converts
 * implicitly to and from strings, and compares instances by their culture. Converting to a string
 * yields the LCID digits rather than the culture name.
 */
using System;
using System.Globalization;

namespace Melrotra.Languages {
    public class Language : IEquatable<Language> {
        public Language(string cultureNameOrLcid) {
            if (string.IsNullOrEmpty(cultureNameOrLcid)) {
                throw new ArgumentException("The language cannot be null or empty.");
            }

            // Any text that parses as an int is treated as an LCID; anything else is looked up as
            // a culture name. An unknown name or number makes GetCultureInfo throw
            // CultureNotFoundException.
            bool isNumber = int.TryParse(cultureNameOrLcid, out int lcid);
            this.CultureInfo = isNumber
                ? CultureInfo.GetCultureInfo(lcid)
                : CultureInfo.GetCultureInfo(cultureNameOrLcid);
        }

        public virtual CultureInfo CultureInfo { get; private set; }

        public static implicit operator string(Language language) {
            if (language is null) {
                // A null Language converts to an empty string instead of throwing.
                return string.Empty;
            }

            return language.ToString();
        }

        /// <summary>
        /// A null or empty string throws ArgumentException here, so this implicit conversion can
        /// fail.
        /// </summary>
        public static implicit operator Language(string language) => new Language(language);

        public static implicit operator Optional<Language>(Language language) => Optional<Language>.CreateSet(language);

        public static bool operator ==(Language left, Language right) => object.Equals(left, right);

        public static bool operator !=(Language left, Language right) => !object.Equals(left, right);

        /// <summary>
        /// Hashing the culture keeps the hash consistent with EqualsInternal.
        /// </summary>
        public override int GetHashCode() => this.CultureInfo.GetHashCode();

        public override string ToString() => this.CultureInfo.LCID.ToString(CultureInfo.InvariantCulture);

        public virtual bool Equals(Language other) {
            if (other is null) {
                return false;
            }

            if (ReferenceEquals(this, other)) {
                return true;
            }

            return EqualsInternal(this, other);
        }

        public override bool Equals(object obj) {
            if (obj is null) {
                return false;
            }

            if (ReferenceEquals(this, obj)) {
                return true;
            }

            // Here the runtime types must be identical, while Equals(Language) compares cultures
            // without this check.
            if (this.GetType() != obj.GetType()) {
                return false;
            }

            return EqualsInternal(this, (Language)obj);
        }

        /// <summary>
        /// An LCID and a culture name that resolve to the same culture compare equal.
        /// </summary>
        private static bool EqualsInternal(Language left, Language right) => object.Equals(left.CultureInfo, right.CultureInfo);
    }
}
