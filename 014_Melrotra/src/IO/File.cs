namespace Melrotra.IO
{
    /// <summary>
    /// The contents of a file, with the name it had or is to have.
    /// </summary>
    public class File
    {
        public File(byte[] content)
        {
            Content = content;
        }

        public string Name { get; set; }

        public byte[] Content { get; private set; }

        public static implicit operator File(byte[] content) => content == null ? null : new File(content);

        public static implicit operator byte[](File file) => file?.Content;
    }
}
