/*
 * Wraps an orientation name in a class with value equality and implicit conversions to and from
 * string. Three shared instances are provided, but any string converts into a new instance, so
 * code must compare with == or Equals rather than by reference. For example,
 * (SectionOrientation)"Portrait" == SectionOrientation.Portrait is true even though the two are
 * different objects.
 */
using System;

namespace Melrotra.Documents.SectionFormats.Orientations
{
    public class SectionOrientation : IEquatable<SectionOrientation>
    {
        public static readonly SectionOrientation Landscape = new SectionOrientation("Landscape");
        public static readonly SectionOrientation Portrait = new SectionOrientation("Portrait");
        public static readonly SectionOrientation Unknown = new SectionOrientation(string.Empty);
        private readonly string sectionOrientation;

        public SectionOrientation(string sectionOrientation)
        {
            this.sectionOrientation = sectionOrientation;
        }

        public static implicit operator string(SectionOrientation sectionOrientation)
        {
            // A null reference converts to string.Empty rather than null, which is the same text
            // that Unknown wraps.
            return sectionOrientation == null ? string.Empty : sectionOrientation.sectionOrientation;
        }

        public static implicit operator SectionOrientation(string sectionOrientation)
        {
            return new SectionOrientation(sectionOrientation);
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

            // Requires the exact same runtime type, so an instance of a derived class never equals
            // a base instance that wraps the same text.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((SectionOrientation) obj);
        }

        public bool Equals(SectionOrientation other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // string.Equals compares ordinally and is case-sensitive, so "portrait" does not equal
            // Portrait.
            return string.Equals(sectionOrientation, other.sectionOrientation);
        }

        public override string ToString()
        {
            return sectionOrientation;
        }

        public override int GetHashCode()
        {
            // Null text hashes to 0; this matches Equals, because two instances that both wrap
            // null compare equal.
            if (sectionOrientation == null)
            {
                return 0;
            }

            return sectionOrientation.GetHashCode();
        }

        public static bool operator ==(SectionOrientation left, SectionOrientation right)
        {
            // The static object.Equals returns true for two nulls and false for one null, and
            // otherwise calls the overridden Equals(object).
            return Equals(left, right);
        }

        public static bool operator !=(SectionOrientation left, SectionOrientation right)
        {
            return !Equals(left, right);
        }
    }
}
