/*
 * Base for endpoint identifiers; subclasses supply a label and define equality themselves.
 */
using System;

namespace Melrotra.Documents.DataEndpoints {
	public abstract class DataEndpointIdentifier : IEquatable<DataEndpointIdentifier> {
		public abstract string Label { get; }

		public abstract bool Equals(DataEndpointIdentifier other);
	}
}
