using System;

namespace Melrotra.Documents.DataEndpoints {
	public class Source : IEquatable<Source> {
		private Source(string value) {
			Value = value;
		}

		public virtual string Value { get; private set; }

		public static implicit operator Source(string value) {
			return new Source(value);
		}

		public static implicit operator string(Source value) {
			return value.Value;
		}

		public override string ToString() {
			return Value;
		}

		[System.CodeDom.Compiler.GeneratedCode("Equals.Fody", "1.6.2.0")]
		[System.Diagnostics.DebuggerNonUserCode]
		public override int GetHashCode() {
			unchecked {
			 var hashCode = 0;
			 hashCode = (hashCode * 397) ^ (Value != null ? Value.GetHashCode() : 0);
			    return hashCode;
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("Equals.Fody", "1.6.2.0")]
		[System.Diagnostics.DebuggerNonUserCode]
		private static bool EqualsInternal(Source left, Source right) {
		    if (!Equals(left.Value, right.Value)) {
			    return false;
			}
		    return true;
		}

		[System.CodeDom.Compiler.GeneratedCode("Equals.Fody", "1.6.2.0")]
		[System.Diagnostics.DebuggerNonUserCode]
		public virtual bool Equals(Source other)
		{
			if (ReferenceEquals(null, other)) return false;
			if (ReferenceEquals(this, other)) return true;
			return EqualsInternal(this, other);
		}

		[System.Diagnostics.DebuggerNonUserCode]
		[System.CodeDom.Compiler.GeneratedCode("Equals.Fody", "1.6.2.0")]
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			return GetType() == obj.GetType() && EqualsInternal(this, (Source) obj);
		}

		[System.CodeDom.Compiler.GeneratedCode("Equals.Fody", "1.6.2.0")]
		[System.Diagnostics.DebuggerNonUserCode]
		public static bool operator ==(Source left, Source right)
		{
			return Equals(left, right);
		}

		[System.CodeDom.Compiler.GeneratedCode("Equals.Fody", "1.6.2.0")]
		[System.Diagnostics.DebuggerNonUserCode]
		public static bool operator !=(Source left, Source right)
		{
			return !Equals(left, right);
		}
	}
}
