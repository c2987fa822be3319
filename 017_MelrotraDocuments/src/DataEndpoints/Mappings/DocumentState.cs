/*
 * Represents a document state as a validated string value limited to a fixed set of names, with
 * implicit conversions to and from string and to Optional. Equality and hashing depend only on the
 * string value, so separately created instances of the same state compare equal.
 */
using System;
using System.Collections.Generic;

namespace Melrotra.Documents.DataEndpoints.Mappings
{
    public class DocumentState
    {
        private const string UndefinedState = "Undefined";
        private const string NewState = "New";
        private const string ReceiveDataState = "ReceiveData";
        private const string ProvideDataState = "ProvideData";
        private const string OutputState = "Output";

        /// <summary>
        /// Construction goes only through this private constructor, so every instance holds one of
        /// the five known names; the check is case-sensitive, so "new" is rejected while "New" is
        /// accepted.
        /// </summary>
        private DocumentState(string value)
        {
            if (!DocumentStates.Contains(value))
                throw new ArgumentException("`" + value + "` is not a valid document state.", nameof(value));

            Value = value;
        }

        /// <summary>
        /// Each access creates a new instance through the implicit string conversion, so code must
        /// compare with == or Equals and not by reference.
        /// </summary>
        public static DocumentState Undefined => UndefinedState;
        public static DocumentState ReceiveData => ReceiveDataState;
        public static DocumentState ProvideData => ProvideDataState;
        public static DocumentState New => NewState;
        public static DocumentState Output => OutputState;

        /// <summary>
        /// Used to get DocumentState within a Product mapping definition.
        /// For some reason, a DocumentState is not recognized as an Optional DocumentState.
        /// This implicit cast will do the conversion.
        /// </summary>
        /// <param name="documentState"></param>
        public static implicit operator Optional<DocumentState>(DocumentState documentState)
        {
            return Optional<DocumentState>.CreateSet(documentState);
        }

        /// <summary>
        /// Converting an unknown string, for example "Closed", throws ArgumentException from the
        /// constructor.
        /// </summary>
        public static implicit operator DocumentState(string value)
        {
            return new DocumentState(value);
        }

        public static implicit operator string(DocumentState value)
        {
            return value.Value;
        }

        public virtual string Value { get; private set; }

        #region Equality Members

        /// <summary>
        /// Casting to object avoids calling this operator recursively during the null checks.
        /// </summary>
        public static bool operator ==(DocumentState a, DocumentState b)
        {
            // If both are null or the same object they are equal
            if (ReferenceEquals(a, b)) return true;
            // If one is null, but not both, return false.
            if ((object)a == null || (object)b == null) return false;
            return a.Value == b.Value;
        }

        public static bool operator !=(DocumentState a, DocumentState b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Only instances of the exact same runtime type can be Equals, even when their values
            // match.
            if (obj.GetType() != GetType()) return false;
            return Equals((DocumentState) obj);
        }

        public override int GetHashCode()
        {
            return ReferenceEquals(Value, null) ? 0 : Value.GetHashCode();
        }

        public override string ToString()
        {
            return Value;
        }

        protected bool Equals(DocumentState other)
        {
            return string.Equals(Value, other.Value);
        }
        #endregion

        /// <summary>
        /// Although this field is declared last, instances are only created when the static
        /// properties or conversions run, which happens after static initialisation, so the list is
        /// always filled before any constructor validates against it.
        /// </summary>
        private static readonly List<string> DocumentStates = new List<string> { UndefinedState, NewState, ProvideDataState, ReceiveDataState, OutputState };
    }
}
