/*
 * Wraps a page size name with string conversions and ordinal, text-based equality. It works like
 * the orientation wrapper, but it does not declare IEquatable and its Equals(SectionPageSize) is
 * virtual. Its Unknown member wraps the literal text "Unknown", while a null page size converts to
 * string.Empty, so the two give different strings.
 */
using System;

namespace Melrotra.Documents.SectionFormats.PageSizes
{
    public class SectionPageSize
    {
        public static readonly SectionPageSize A3 = new SectionPageSize("A3");
        public static readonly SectionPageSize A4 = new SectionPageSize("A4");
        public static readonly SectionPageSize A5 = new SectionPageSize("A5");
        public static readonly SectionPageSize Legal = new SectionPageSize("Legal");
        public static readonly SectionPageSize Letter = new SectionPageSize("Letter");
        public static readonly SectionPageSize EnvelopeC3 = new SectionPageSize("EnvelopeC3");
        public static readonly SectionPageSize EnvelopeC4 = new SectionPageSize("EnvelopeC4");
        public static readonly SectionPageSize EnvelopeC5 = new SectionPageSize("EnvelopeC5");
        public static readonly SectionPageSize EnvelopeC6 = new SectionPageSize("EnvelopeC6");
        /// <summary>
        /// Equality is by text, so any instance built from "Unknown" through the implicit
        /// conversion equals this member.
        /// </summary>
        public static readonly SectionPageSize Unknown = new SectionPageSize("Unknown");
        private readonly string sectionPageSize;

        /// <summary>
        /// The constructor is private, but the public implicit conversion from string still turns
        /// any text into a new instance, so the listed sizes are not the only possible values.
        /// </summary>
        private SectionPageSize(string sectionPageSize)
        {
            this.sectionPageSize = sectionPageSize;
        }

        public static implicit operator string(SectionPageSize sectionPageSize)
        {
            return sectionPageSize == null ? string.Empty : sectionPageSize.sectionPageSize;
        }

        public static implicit operator SectionPageSize(string sectionPageSize)
        {
            return new SectionPageSize(sectionPageSize);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The exact-type check keeps derived instances from ever matching base ones, even when
            // the text is the same.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((SectionPageSize) obj);
        }

        /// <summary>
        /// Equals(object) reaches this method after its type check, so an override here changes
        /// both equality paths and the == operator.
        /// </summary>
        public virtual bool Equals(SectionPageSize other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Case-sensitive ordinal comparison: "a4" is a different size from A4.
            return string.Equals(sectionPageSize, other.sectionPageSize);
        }

        public override string ToString()
        {
            return sectionPageSize;
        }

        public override int GetHashCode()
        {
            // Null text hashes to 0, which matches Equals, because two null texts compare equal.
            if (sectionPageSize == null)
            {
                return 0;
            }

            return sectionPageSize.GetHashCode();
        }

        public static bool operator ==(SectionPageSize left, SectionPageSize right)
        {
            // The static object.Equals handles a null on either side before calling the overridden
            // Equals(object).
            return Equals(left, right);
        }

        public static bool operator !=(SectionPageSize left, SectionPageSize right)
        {
            return !Equals(left, right);
        }
    }
}
