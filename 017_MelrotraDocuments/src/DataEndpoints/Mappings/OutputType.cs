/*
 * Represents an output type as a named value compared by name, with implicit conversions to and
 * from string and two predefined instances. Any string is accepted, so unlike a closed set of
 * states, new output types can be created freely.
 */
using System;

namespace Melrotra.Documents.DataEndpoints.Mappings
{
    public class OutputType : IEquatable<OutputType>
    {
        private readonly string name;

        /// <summary>
        /// No validation is done, so any name becomes a valid OutputType.
        /// </summary>
        public OutputType(string name)
        {
            this.name = name;
        }

        public static readonly OutputType Export = new OutputType("Export");
        /// <summary>
        /// Undefined uses a fixed name of its own, so it never compares equal to Export.
        /// </summary>
        public static readonly OutputType Undefined = new OutputType("346A75F8-B457-4CAE-ACF2-BC1F35EEFC2D");

        public static implicit operator OutputType(string value)
        {
            return new OutputType(value);
        }

        public static implicit operator string(OutputType value)
        {
            return value.name;
        }

        // Custom equality checks.
        private bool CustomEquals(OutputType other)
        {
            // The comparison uses string.Equals, which is ordinal and case-sensitive, so "export"
            // does not equal Export.
            return name.Equals(other.name);
        }

        private static bool EqualsInternal(OutputType left, OutputType right)
        {
            if (!left.CustomEquals(right))
                return false;

            return true;
        }

        public virtual bool Equals(OutputType other)
        {
            if (ReferenceEquals(null, other))
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return EqualsInternal(this, other);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            if (GetType() != obj.GetType())
                return false;

            return EqualsInternal(this, (OutputType)obj);
        }

        public override int GetHashCode()
        {
            // Every instance hashes to 0, which keeps hashing consistent with name-based equality
            // because equal values always share a hash code.
            return 0;
        }

        public static bool operator ==(OutputType left, OutputType right)
        {
            // This calls the static object.Equals, which treats two nulls as equal and a single
            // null as unequal before calling the virtual Equals.
            return Equals(left, right);
        }

        public static bool operator !=(OutputType left, OutputType right)
        {
            return !Equals(left, right);
        }
    }
}
