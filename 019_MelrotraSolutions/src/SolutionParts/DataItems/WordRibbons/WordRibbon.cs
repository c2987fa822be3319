/*
 * Represents a Word ribbon as an optional folder path, where a null path marks the empty ribbon.
 * Because the constructor is private, instances come only from Empty or Create.
 */
namespace Melrotra.Solutions.SolutionParts.DataItems.WordRibbons
{
    using Appccelerate.IO;
    using Equals;

    [Equatable]
    public class WordRibbon : IWordRibbon
    {
        private WordRibbon()
        {
        }

        /// <summary>
        /// Each access builds a new instance, so test for emptiness with IsEmpty or Equals rather
        /// than by reference.
        /// </summary>
        public static WordRibbon Empty => new WordRibbon { Path = null };

        public AbsoluteFolderPath Path { get; private set; }

        public static WordRibbon Create(string path)
        {
            return new WordRibbon { Path = path };
        }

        public bool IsEmpty()
        {
            return this.Path == null;
        }

        // Value equality on Path, as Equals.Fody would weave it: all Empty instances are equal.
        public override bool Equals(object obj) => obj is WordRibbon other && object.Equals(this.Path, other.Path);

        public override int GetHashCode() => this.Path?.GetHashCode() ?? 0;
    }
}
