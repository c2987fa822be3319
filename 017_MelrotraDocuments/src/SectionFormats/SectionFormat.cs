/*
 * Pairs an orientation with a page size and gives the pair value equality. Two formats are equal
 * when both parts are equal by their own Equals, with nulls handled by the static object.Equals.
 * The hash code mixes both parts in order.
 */
namespace Melrotra.Documents.SectionFormats
{
    using System;
    using Melrotra.Documents.SectionFormats.Orientations;
    using Melrotra.Documents.SectionFormats.PageSizes;

    public class SectionFormat : IEquatable<SectionFormat>
    {
        public static readonly SectionFormat Unknown = new SectionFormat(SectionOrientation.Unknown, SectionPageSize.Unknown);

        public SectionFormat(SectionOrientation sectionOrientation, SectionPageSize sectionPageSize)
        {
            SectionOrientation = sectionOrientation;
            SectionPageSize = sectionPageSize;
        }

        public SectionOrientation SectionOrientation { get; private set; }

        public SectionPageSize SectionPageSize { get; private set; }

        public virtual bool Equals(SectionFormat other)
        {
            // Checking against null with ReferenceEquals avoids the overloaded ==, which would
            // itself call Equals.
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return EqualsInternal(this, other);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // A derived format never equals a base format, even when both parts match.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return EqualsInternal(this, (SectionFormat) obj);
        }

        public override int GetHashCode()
        {
            // A null part adds 0 to the hash instead of throwing, which matches EqualsInternal
            // treating two null parts as equal.
            var hashCode = ReferenceEquals(SectionOrientation, null) ? 0 : SectionOrientation.GetHashCode();
            // Multiplying by 397 makes the order of the parts matter. If the orientation hash is 2
            // and the page size hash is 5, the result is (2*397)^5 = 794^5 = 799; with the hashes
            // swapped it is (5*397)^2 = 1987.
            hashCode = (hashCode * 397) ^ (ReferenceEquals(SectionPageSize, null) ? 0 : SectionPageSize.GetHashCode());
            return hashCode;
        }

        public static bool operator ==(SectionFormat left, SectionFormat right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(SectionFormat left, SectionFormat right)
        {
            return !Equals(left, right);
        }

        private static bool EqualsInternal(SectionFormat left, SectionFormat right)
        {
            // The static object.Equals is used for each part, so null parts compare without
            // throwing and non-null parts use their ordinal text equality.
            return Equals(left.SectionOrientation, right.SectionOrientation)
                && Equals(left.SectionPageSize, right.SectionPageSize);
        }
    }
}
