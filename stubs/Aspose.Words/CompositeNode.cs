// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    /// <summary>A node that can hold children.</summary>
    public abstract class CompositeNode : Node, IEnumerable<Node>
    {
        internal Node first;
        internal Node last;

        internal CompositeNode(DocumentBase doc)
            : base(doc)
        {
        }

        public NodeCollection ChildNodes => new NodeCollection(this, () => Children());

        public Node FirstChild => first;

        public Node LastChild => last;

        public bool HasChildNodes => first != null;

        public NodeCollection GetChildNodes(NodeType nodeType, bool isDeep)
            => new NodeCollection(this, () => (isDeep ? Descendants() : Children()).Where(n => n.NodeType == nodeType));

        public Node GetChild(NodeType nodeType, int index, bool isDeep)
        {
            var matches = (isDeep ? Descendants() : Children()).Where(n => n.NodeType == nodeType).ToList();
            if (index < 0)
            {
                index += matches.Count;
            }

            return index >= 0 && index < matches.Count ? matches[index] : null;
        }

        public int IndexOf(Node child)
        {
            var i = 0;
            for (var n = first; n != null; n = n.next, i++)
            {
                if (n == child)
                {
                    return i;
                }
            }

            return -1;
        }

        public T AppendChild<T>(T newChild)
            where T : Node
        {
            Insert(newChild, null);
            return newChild;
        }

        public T PrependChild<T>(T newChild)
            where T : Node
        {
            Insert(newChild, first);
            return newChild;
        }

        /// <summary>Inserts after refChild; a null refChild inserts at the start.</summary>
        public T InsertAfter<T>(T newChild, Node refChild)
            where T : Node
        {
            if (refChild == null)
            {
                Insert(newChild, first);
                return newChild;
            }

            CheckIsChild(refChild);
            if (refChild != newChild)
            {
                Insert(newChild, refChild.next == newChild ? newChild.next : refChild.next);
            }

            return newChild;
        }

        /// <summary>Inserts before refChild; a null refChild appends.</summary>
        public T InsertBefore<T>(T newChild, Node refChild)
            where T : Node
        {
            if (refChild != null)
            {
                CheckIsChild(refChild);
            }

            if (refChild != newChild)
            {
                Insert(newChild, refChild);
            }

            return newChild;
        }

        public T RemoveChild<T>(T oldChild)
            where T : Node
        {
            CheckIsChild(oldChild);
            Unlink(oldChild);
            return oldChild;
        }

        public void RemoveAllChildren()
        {
            while (first != null)
            {
                Unlink(first);
            }
        }

        public IEnumerator<Node> GetEnumerator() => Children().ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        internal IEnumerable<Node> Children()
        {
            for (var n = first; n != null; n = n.next)
            {
                yield return n;
            }
        }

        /// <summary>All descendants, depth first in document order.</summary>
        internal IEnumerable<Node> Descendants()
        {
            for (var n = first; n != null; n = n.next)
            {
                yield return n;
                if (n is CompositeNode c)
                {
                    foreach (var d in c.Descendants())
                    {
                        yield return d;
                    }
                }
            }
        }

        /// <summary>Whether a child of the given kind may stand here (Aspose throws otherwise).</summary>
        internal abstract bool CanHold(Node child);

        internal static bool IsBookmarkMarker(Node node) => node is BookmarkStart || node is BookmarkEnd;

        /// <summary>Links a node without checks; used while loading.</summary>
        internal void AppendInternal(Node child)
        {
            if (child.parent != null)
            {
                child.parent.Unlink(child);
            }

            Link(child, null);
        }

        internal void CloneChildrenTo(CompositeNode target, DocumentBase targetDocument)
        {
            for (var n = first; n != null; n = n.next)
            {
                target.AppendInternal(n.CloneTo(targetDocument, true));
            }
        }

        internal override void AppendText(StringBuilder text, Action<Node, int> visit)
        {
            visit?.Invoke(this, text.Length);
            for (var n = first; n != null; n = n.next)
            {
                n.AppendText(text, visit);
            }
        }

        private void Insert(Node newChild, Node before)
        {
            if (newChild == null)
            {
                throw new ArgumentNullException(nameof(newChild));
            }

            if (newChild.doc != doc)
            {
                throw new ArgumentException("The newChild was created from a different document than the one that created this node.");
            }

            if (!CanHold(newChild))
            {
                throw new ArgumentException($"Cannot insert a node of type {newChild.NodeType} into a node of type {NodeType}.");
            }

            if (newChild == this || (newChild is CompositeNode && IsDescendantOf(newChild)))
            {
                throw new ArgumentException("Cannot insert a node into itself or into one of its descendants.");
            }

            if (before == newChild)
            {
                before = newChild.next;
            }

            if (newChild.parent != null)
            {
                newChild.parent.Unlink(newChild);
            }

            Link(newChild, before);
        }

        private void Link(Node child, Node before)
        {
            child.parent = this;
            if (before == null)
            {
                child.prev = last;
                child.next = null;
                if (last != null)
                {
                    last.next = child;
                }
                else
                {
                    first = child;
                }

                last = child;
                return;
            }

            child.next = before;
            child.prev = before.prev;
            if (before.prev != null)
            {
                before.prev.next = child;
            }
            else
            {
                first = child;
            }

            before.prev = child;
        }

        internal void Unlink(Node child)
        {
            if (child.prev != null)
            {
                child.prev.next = child.next;
            }
            else
            {
                first = child.next;
            }

            if (child.next != null)
            {
                child.next.prev = child.prev;
            }
            else
            {
                last = child.prev;
            }

            child.parent = null;
            child.prev = null;
            child.next = null;
        }

        private void CheckIsChild(Node node)
        {
            if (node == null || node.parent != this)
            {
                throw new ArgumentException("The reference node is not a child of this node.");
            }
        }
    }
}
