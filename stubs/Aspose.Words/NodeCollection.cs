// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>A live view of nodes under a composite node.</summary>
    public class NodeCollection : IEnumerable<Node>
    {
        private readonly CompositeNode owner;
        private readonly Func<IEnumerable<Node>> source;

        internal NodeCollection(CompositeNode owner, Func<IEnumerable<Node>> source)
        {
            this.owner = owner;
            this.source = source;
        }

        public int Count => source().Count();

        public Node this[int index]
        {
            get
            {
                var list = source().ToList();
                if (index < 0)
                {
                    index += list.Count;
                }

                return index >= 0 && index < list.Count ? list[index] : null;
            }
        }

        /// <summary>Appends the node to the node that owns this collection.</summary>
        public void Add(Node node) => owner.AppendChild(node);

        public Node[] ToArray() => source().ToArray();

        public IEnumerator<Node> GetEnumerator() => source().ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
