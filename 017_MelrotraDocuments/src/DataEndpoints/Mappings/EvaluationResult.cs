/*
 * Outcome of evaluating a mapping for one section format. It carries either the computed value or
 * a marker that nothing was evaluated.
 */
namespace Melrotra.Documents.DataEndpoints.Mappings
{
    public class EvaluationResult
    {
        private EvaluationResult(string value)
        {
            Value = value;
            // Evaluated is derived only from nullness, so CreateEvaluated(null) also reports
            // Evaluated as false.
            Evaluated = value != null;
        }

        public virtual string Value { get; private set; }
        public virtual bool Evaluated { get; private set; }

        public static EvaluationResult CreateEvaluated(string value)
        {
            return new EvaluationResult(value);
        }

        public static EvaluationResult CreateNotEvaluated()
        {
            return new EvaluationResult(null);
        }
    }
}
