/*
 * Updates a data endpoint through a callback that maps a section format to an evaluation result,
 * instead of taking a fixed value.
 */
using System;
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Documents.SectionFormats;

namespace Melrotra.Documents.DataEndpoints
{
	public interface IValueCallbackDataEndpointModifier<in TDataEndpointIdentifier>
	{
		void Update(TDataEndpointIdentifier identifier, Func<SectionFormat, EvaluationResult> valueCallback);
	}
}
