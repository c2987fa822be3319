/*
 * Stores media files in the document as base64 text inside a custom XML part under
 * MediaNamespace.Uri, with one child element per media name. Update resolves the value as a
 * shortcut path and loads the file if it exists. It writes the file's base64 content, or an empty
 * string when the path or file is missing, into the child named after the encoded identifier, and
 * then rewrites the whole part. AsposeMediaReader reads the same part using the same name
 * encoding.
 */
namespace Melrotra.Documents.DataEndpoints.Media
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Xml.Linq;
    using Appccelerate.IO;
    using Aspose.Words;
    using Aspose.Words.Markup;
    using Melrotra.Documents.DataEndpoints.Mappings;
    using Melrotra.IO;
    using Melrotra.IO.PathResolving.Resolving;
    using Melrotra.Logging;

    public class AsposeMediaModifier : IDataEndpointModifier<NameDataEndpointIdentifier>
    {
        private readonly RuntimeContainerDependency<Document> document;
        private readonly ILogger logger;
        private readonly IPathResolver pathResolver;
        private readonly IFileSystem fileSystem;

        public AsposeMediaModifier(RuntimeContainerDependency<Document> document, ILogger logger, IPathResolver pathResolver, IFileSystem fileSystem)
        {
            this.document = document;
            this.logger = logger;
            this.pathResolver = pathResolver;
            this.fileSystem = fileSystem;
        }

        public void Update(NameDataEndpointIdentifier identifier, string value)
        {
            CustomXmlPart mediaCustomXmlPart = this.document.Value.GetOrCreateCustomXmlPart(MediaNamespace.Uri);
            var root = GetOrCreateMediaRoot(mediaCustomXmlPart);

            // The name is encoded the same way AsposeMediaReader encodes its lookup key, so the
            // two must stay in step for written media to be found.
            string encodedElementName = XmlLocalNameEncoder.Encode(identifier.Name);
            XName elementName = (XNamespace)MediaNamespace.Uri + encodedElementName;
            XElement mediaContentElement = root.GetOrCreateChildElement(elementName);
            // An unresolved path or missing file leaves an empty value, which AsposeMediaReader
            // reports as not found. A 300-byte file becomes 400 base64 characters.
            mediaContentElement.Value = this.LoadMediaContentAsBase64IfExists((ShortcutPath)value);

            // The whole part is replaced with the serialized root; this method and the root
            // parsing below both use UTF-8.
            mediaCustomXmlPart.Data = Encoding.UTF8.GetBytes(root.ToString());
        }

        private string LoadMediaContentAsBase64IfExists(ShortcutPath mediaPath)
        {
            var resolvedPath = this.pathResolver.Resolve((string)mediaPath);
            if (!resolvedPath.Resolved)
            {
                this.logger.LogMediaPathCannotBeResolved((string)mediaPath);
                return string.Empty;
            }

            AbsoluteFilePath absolutePath = resolvedPath.ResolvedPath.AsAbsoluteFilePath;
            if (!this.fileSystem.FileExists(absolutePath))
            {
                this.logger.LogMediaFileNotFound((string)(AbsolutePath)absolutePath);
                return string.Empty;
            }

            File mediaContent = this.fileSystem.LoadFrom(absolutePath);
            return Convert.ToBase64String((byte[])mediaContent);
        }

        private static XElement GetOrCreateMediaRoot(CustomXmlPart mediaCustomXmlPart)
        {
            // An empty Data array marks a new part, so a fresh root is built. Data that is not
            // empty but also not well-formed XML makes XElement.Parse throw.
            if (MediaRootExists(mediaCustomXmlPart))
            {
                return ParseXmlUsingUtf8Encoding(mediaCustomXmlPart.Data);
            }

            return CreateRootWithMediaNamespace();
        }

        private static bool MediaRootExists(CustomXmlPart mediaCustomXmlPart)
        {
            return mediaCustomXmlPart.Data.Any();
        }

        private static XElement CreateRootWithMediaNamespace()
        {
            return new XElement((XNamespace)MediaNamespace.Uri + MediaNamespace.RootNodeName);
        }

        private static XElement ParseXmlUsingUtf8Encoding(byte[] customXmlPartWithNamespace)
        {
            return XElement.Parse(Encoding.UTF8.GetString(customXmlPartWithNamespace));
        }
    }
}
