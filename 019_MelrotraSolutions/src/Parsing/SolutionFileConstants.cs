/*
 * Element, attribute and value names used in the solution XML file. The root element is
 * DataDefinitionTable. Each DataItem element carries a uid attribute and Type, Location and ShowIn
 * children.
 */
namespace Melrotra.Solutions.Parsing
{
    public static class SolutionFileConstants
    {
        public const string RootElementName = "DataDefinitionTable";

        public static class DataItems
        {
            public const string DataItemElementName = "DataItem";
            public const string IdAttributeName = "uid";
            public const string TypeElementName = "Type";
            public const string LocationElementName = "Location";
            public const string ShowInElementName = "ShowIn";

            /// <summary>
            /// Values matched against a data item's Type element.
            /// </summary>
            public const string SolutionRoot = "SolutionRoot";
            public const string OawDatabase = "OawDatabase";
            public const string OawShortcut = "OawShortcut";
            public const string OawChooserRoot = "OawChooserRoot";
            public const string OawRibbon = "OawRibbon";
            public const string OawXml = "OawXML";
            public const string OawRecipient = "OawRecipient";
            public const string OawCustomFields = "OawCustomFields";
            public const string OawQuickAccess = "OawQuickAccess";

            public const string SolutionItemTag = "SolutionItem";

            /// <summary>
            /// Names that may appear in a data item's ShowIn element.
            /// </summary>
            public static class ShowInLocations
            {
                public const string PowerPointContentChooserAttributeName = "CcPowerPoint";
            }
        }
    }
}
