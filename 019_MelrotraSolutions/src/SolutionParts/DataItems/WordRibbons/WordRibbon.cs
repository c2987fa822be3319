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
        /// Each call builds a new instance; equality comes from the generated Path comparison, not
        /// reference.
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
    }
}
