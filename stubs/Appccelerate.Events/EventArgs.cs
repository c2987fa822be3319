// Stand-in for the Appccelerate.Events library, which no package registry serves: only the members this project calls.
namespace Appccelerate.Events
{
    /// <summary>Event arguments that carry one value.</summary>
    public class EventArgs<T> : System.EventArgs
    {
        public EventArgs(T value)
        {
            this.Value = value;
        }

        public T Value { get; }
    }
}
