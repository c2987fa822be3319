using System;
using System.Diagnostics.CodeAnalysis;

namespace Melrotra.Dcml.Outputs
{
	/// <summary>
	/// Represents a delicery method.
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Save", Justification = "Keep names in line for team mates.")]
	public class DeliveryMethod : IEquatable<DeliveryMethod>
	{
		readonly string name;

		private DeliveryMethod(string deliveryMethod)
		{
			name = deliveryMethod;
		}

		/// <summary>
		/// Save document to somewhere.
		/// </summary>
		public static readonly DeliveryMethod Save = new DeliveryMethod("Save");

		/// <summary>
		/// To simulate file download in the browser.
		/// </summary>
		public static readonly DeliveryMethod Download = new DeliveryMethod("Download");

		/// <summary>
		/// Converts a DeliveryMethod to string.
		/// </summary>
		/// <param name="deliveryMethod">The DeliveryMethod to convert.</param>
		/// <returns>The string for the DeliveryMethod.</returns>
		public static implicit operator string(DeliveryMethod deliveryMethod)
		{
			// Stryker disable once all: Test is useless.
			if (deliveryMethod == null)
			{
				// A null instance converts to an empty string instead of throwing.
				return string.Empty;
			}

			return deliveryMethod.name;
		}

		/// <summary>
		/// Converts a string to DeliveryMethod.
		/// </summary>
		/// <param name="deliveryMethod">The string to convert.</param>
		/// <returns>The implied DeliveryMethod.</returns>
		public static implicit operator DeliveryMethod(string deliveryMethod)
		{
			// Any string is accepted, not only the two named values; a converted "Save" equals
			// Save because equality compares names.
			return new DeliveryMethod(deliveryMethod);
		}

		/// <inheritdoc/>
		public override string ToString()
		{
			return name;
		}

		/// <summary>
		/// The name alone decides equality.
		/// </summary>
		public bool Equals(DeliveryMethod other)
		{
			// The comparison is ordinal and case-sensitive, so "save" does not equal Save.
			return !ReferenceEquals(other, null) && name == other.name;
		}

		/// <inheritdoc/>
		public override bool Equals(object obj)
		{
			return Equals(obj as DeliveryMethod);
		}

		/// <inheritdoc/>
		public override int GetHashCode()
		{
			return name == null ? 0 : name.GetHashCode();
		}
	}
}
