namespace Melrotra.Documents
{
    using Aspose.Words;

    public static partial class AsposeNodeExtensionMethods
    {
        /// <summary>
        /// The next sibling of the node when it is a <typeparamref name="T"/>, else null.
        /// </summary>
        public static T GetNextNodeAs<T>(this Node node) where T : Node
        {
            return node.NextSibling as T;
        }

        /// <summary>
        /// The previous sibling of the node when it is a <typeparamref name="T"/>, else null.
        /// </summary>
        public static T GetPreviousNodeAs<T>(this Node node) where T : Node
        {
            return node.PreviousSibling as T;
        }

        /// <summary>
        /// The nearest ancestor of the node that is a <typeparamref name="T"/>, or null when there is none.
        /// </summary>
        public static T FindAncestorOfTypeOrDefault<T>(this Node node) where T : Node
        {
            var parent = node.ParentNode;
            while (parent != null && !(parent is T))
            {
                parent = parent.ParentNode;
            }

            return (T)(Node)parent;
        }
    }
}
