/*
 * A reader that returns the configuration as an XDocument.
 */
using System.Xml.Linq;

namespace Melrotra.Documents.Pictures.DocumentConfigurations
{
	public interface IDocumentConfigurationVariableReader
	{
        XDocument ReadConfiguration();
	}
}
