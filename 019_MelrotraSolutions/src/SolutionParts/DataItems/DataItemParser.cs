/*
 * Provides shared helpers for parsers that read data item elements of a solution file: the uid
 * attribute, the IDName and Label child values, a file path built from a typed Location
 * descendant, and the ShowIn flags copied onto a chooser root item. Derived parsers first pick one
 * data item element, for example by type and IDName, and then call these helpers on it. The class
 * holds no state beyond its tag-name constants, so the helpers can be called in any order.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Melrotra.Solutions.SolutionParts.DataItems.ChooserRoots;

namespace Melrotra.Solutions.SolutionParts.DataItems
{
    public abstract class DataItemParser
    {
        private const string TypeElementName = "Type";
        private const string NameAttributeName = "Name";
        private const string ShowInElementName = "ShowIn";

        protected string GetUIdOfDataItemElement(XElement dataItemElement)
        {
            return dataItemElement.GetAttributeValueAsString("uid");
        }

        protected string GetIdNameOfDataItemElement(XElement dataItemElement)
        {
            return dataItemElement.GetChildElementValueAsString("IDName");
        }

        protected string GetLabelOfDataItemElement(XElement dataItemElement)
        {
            return dataItemElement.GetChildElementValueAsString("Label");
        }
        
        /// <summary>
        /// Gets the file path. Locationtype 1 is the default location
        /// </summary>
        /// <param name="dataItemElement">The data item element.</param>
        /// <param name="locationType">Type of the location.</param>
        protected string GetFullPathOfDataItemElement(XElement dataItemElement, string locationType)
        {
            // SingleOrDefault throws when two Location descendants share the requested Type, and
            // yields null when none has it.
            var locationNode = dataItemElement.Descendants("Location").SingleOrDefault(l => l.GetAttributeValueAsString(TypeElementName) == locationType);
            var path = locationNode.GetAttributeValueAsString("Path");
            var filename = locationNode.GetAttributeValueAsString("Filename");

            // If both attributes are empty, Path.Combine returns an empty string, which lets
            // callers fall back to another location type. Example: Path "C:\\Data" and Filename
            // "lang.db" give "C:\\Data\\lang.db". A rooted Filename is returned unchanged and Path
            // is dropped.
            return Path.Combine(path, filename);
        }
        
        protected string GetTypeNameFromDataItemNode(XElement dataItemNode)
        {
            // Stays empty when the data item has no direct Type child.
            var typeName = string.Empty;
            // Element returns only the first direct child named Type.
            var typeNode = dataItemNode.Element(TypeElementName);

            if (typeNode != null)
            {
                typeName = typeNode.GetAttributeValueAsString(NameAttributeName);
            }

            return typeName;
        }

        /// <summary>
        /// Flags are set only when a matching ShowIn element exists; otherwise the item's flags
        /// keep whatever values they already had.
        /// </summary>
        protected void LoadChooserRootDataItem(XElement dataItemNode, ref ChooserRootDataItem chooserRootDataItem)
        {
            var typeName = this.GetTypeNameFromDataItemNode(dataItemNode);
            // Example: type name "Folder" gives the path "Type/Folder/ShowIn". With an empty type
            // name the path becomes "Type//ShowIn", which matches a ShowIn element at any depth
            // under Type.
            var showInElement = dataItemNode.XPathSelectElement(string.Format("{0}/{1}/{2}", TypeElementName, typeName, ShowInElementName));

            if (showInElement != null)
            {
                // Each short attribute code maps to exactly one property, so a new chooser target
                // needs both a new attribute read and a new property.
                chooserRootDataItem.ShowInContentChooserPowerPoint = showInElement.GetAttributeValueNumberAsBooleanDefaultFalse("CcPowerPoint");
                chooserRootDataItem.ShowInPowerPointSmartObjects = showInElement.GetAttributeValueNumberAsBooleanDefaultFalse("PowerPointSmartObjects");
                chooserRootDataItem.ShowInContentChooserWord = showInElement.GetAttributeValueNumberAsBooleanDefaultFalse("CcWord");
                chooserRootDataItem.ShowInTemplateChooserPowerPointSmartContentManager = showInElement.GetAttributeValueNumberAsBooleanDefaultFalse("TcCmPowerPoint");
                chooserRootDataItem.ShowInTemplateChooserWordSmartContentManager = showInElement.GetAttributeValueNumberAsBooleanDefaultFalse("TcCmWord");
                chooserRootDataItem.ShowInTemplateChooserPowerPoint = showInElement.GetAttributeValueNumberAsBooleanDefaultFalse("TcPowerPoint");
                chooserRootDataItem.ShowInTemplateChooserWordSmartTemplateManager = showInElement.GetAttributeValueNumberAsBooleanDefaultFalse("TcStmWord");
                chooserRootDataItem.ShowInTemplateChooserTrayMenu = showInElement.GetAttributeValueNumberAsBooleanDefaultFalse("TcWindows");
                chooserRootDataItem.ShowInTemplateChooserWord = showInElement.GetAttributeValueNumberAsBooleanDefaultFalse("TcWord");
            }
        }
    }
}
