/*
 * Reads the XML configuration that maps values into document variables. It selects mapping
 * elements under a parent, then returns each one's TargetName attribute and the text of its Source
 * child.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Melrotra.Documents.DataEndpoints.DocumentVariables.Mapping;

public static class DocumentVariableMappingXmlExtensionMethods
{
    public const string ConfigurationXmlTag = "DocumentVariableDataEndPointMapping";
    public const string SourceElementTag = "Source";
    public const string ConditionElementTag = "Condition";

    public const string TargetNameAttributeName = "TargetName";

    /// <summary>
    /// Only direct children match, and the string tag converts to a name with no XML namespace, so
    /// namespaced elements with this local name are not returned.
    /// </summary>
    public static IEnumerable<XElement> DocumentVariableMappingElements(this XElement dataEndpointMappingsElement) => dataEndpointMappingsElement.Elements(ConfigurationXmlTag);

    public static string TargetNameAttribute(this XElement documentVariableMappingElement) => documentVariableMappingElement.GetAttributeValueAsString(TargetNameAttributeName);

    public static string SourceElementValue(this XElement documentVariableMappingElement) => documentVariableMappingElement.Element(SourceElementTag)?.Value ?? string.Empty;
}
