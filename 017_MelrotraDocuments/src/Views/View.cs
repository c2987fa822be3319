/*
 * Wraps a view name with name-based equality and implicit string conversions. UseDocumentView
 * wraps a fixed identifier string, and BuiltIn wraps an empty name. Equality, hashing and ToString
 * all read the virtual Name property, so a derived view that overrides Name changes all three
 * together.
 */
using System;

namespace Melrotra.Documents.Views
{
    public class View : IEquatable<View>
    {
        public static readonly View UseDocumentView = new View("1C1A29A0-AB25-408F-839A-42308C45D861");
        public static readonly View BuiltIn = new View(string.Empty);
        private readonly string name;

        public View(string viewName)
        {
            name = viewName;
        }

        /// <summary>
        /// The backing field is never changed after construction, so a base View keeps the same
        /// name, hash and equality for its whole life.
        /// </summary>
        public virtual string Name
        {
            get
            {
                return name;
            }
        }

        public static implicit operator string(View view)
        {
            // Reads the field, not the virtual Name, so this conversion ignores an override of
            // Name; a null view gives string.Empty.
            return view == null ? string.Empty : view.name;
        }

        public static implicit operator View(string viewName)
        {
            return new View(viewName);
        }

        public override string ToString()
        {
            return Name;
        }

        public virtual bool Equals(View other)
        {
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

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return EqualsInternal(this, (View) obj);
        }

        /// <summary>
        /// A null name hashes to 0, which matches EqualsInternal treating two null names as equal.
        /// </summary>
        public override int GetHashCode() => Name?.GetHashCode() ?? 0;

        public static bool operator ==(View left, View right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(View left, View right)
        {
            return !Equals(left, right);
        }

        private static bool EqualsInternal(View left, View right)
        {
            // The static object.Equals on two strings does an ordinal, case-sensitive comparison
            // and lets two null names match.
            return Equals(left.Name, right.Name);
        }
    }
}
