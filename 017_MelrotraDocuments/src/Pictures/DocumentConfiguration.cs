/*
 * IDocumentConfiguration exposes picture metadata; IDocumentConfigurationReader returns nothing
 * and instead writes what it reads from an XML element into the DocumentConfiguration passed to
 * it.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Melrotra.Documents.Pictures.DocumentConfigurations;

namespace Melrotra.Documents.Pictures
{
    public interface IDocumentConfiguration
	{
        IEnumerable<PictureMetadata> PictureMetadata { get; }
	}

	public interface IDocumentConfigurationReader
	{
        void Read( XElement configurationElement, DocumentConfiguration documentConfiguration );
	}
}
