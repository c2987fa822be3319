/*
 * Turns a plain string update into a callback-based update: the callback ignores the section
 * format it receives and returns the fixed value as an evaluated result.
 */
namespace Melrotra.Documents.DataEndpoints.Bookmarks;


public class AlwaysEvaluatedCallbackDataEndpointModifier<T> : IDataEndpointModifier<NameDataEndpointIdentifier>
where T : IValueCallbackDataEndpointModifier<NameDataEndpointIdentifier>
{
	private readonly IValueCallbackDataEndpointModifier<NameDataEndpointIdentifier> valueCallbackModifier;

	public AlwaysEvaluatedCallbackDataEndpointModifier(T valueCallbackModifier) => this.valueCallbackModifier = valueCallbackModifier;

	/// <summary>
	/// The inner modifier therefore never skips the write because of an unevaluated result.
	/// </summary>
	public void Update(NameDataEndpointIdentifier identifier, string value) => this.valueCallbackModifier.Update(identifier, orientation => Mappings.EvaluationResult.CreateEvaluated(value));
}
