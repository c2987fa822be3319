namespace Melrotra.Functions
{
    /// <summary>
    /// Represents a string.
    /// </summary>
    public class Literal : IEvaluable
    {
        private readonly string value;

        /// <summary>
        /// A new literal with given value.
        /// </summary>
        public Literal(string value)
        {
            // Null is accepted and stored as given.
            this.value = value;
        }

        /// <summary>
        /// Returns the value.
        /// </summary>
        public string Evaluate()
        {
            // Null yields an empty string, so Evaluate never returns null.
            return value ?? string.Empty;
        }
    }
}
