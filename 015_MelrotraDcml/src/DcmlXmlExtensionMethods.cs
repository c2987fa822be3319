/*
 * Navigates DCML instruction XML by element and attribute name through extension methods on
 * XDocument and XElement, with the names kept as public constants. The document-level helpers
 * chain: DcmlControlElement and DcmlInstructionElement first take the DCML root via DcmlElement,
 * then its Control or Instruction child. Single-element lookups return the first matching direct
 * child or null. Collection lookups return a lazy sequence that is empty when nothing matches.
 * Attribute lookups return the value or an empty string.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Melrotra.Dcml
{
    public static class DcmlXmlExtensionMethods
    {
        public const string DcmlTag = "DCML";
        public const string ControlTag = "Control";
        public const string ProcessingReportTag = "ProcessingReport";
        public const string FileNameTag = "FileName";
        public const string FilenameTagV0 = "Filename";
        public const string PathTag = "Path";
        public const string InstructionTag = "Instruction";
        public const string DataTag = "Data";
        public const string ParametersTag = "Parameters";
        public const string CreateDocumentTag = "CreateDocument";
        public const string EditDocumentTag = "EditDocument";
        public const string FolderTag = "Folder";
        public const string TranslationTag = "Translation";
        public const string VersionAttribute = "Version";
        public const string CustomIdAttributeName = "CustomId";
        public const string LcidAttributeName = "LCID";
        public const string ValueAttributeName = "Value";

        /// <summary>
        /// Needs a DCML root. When DcmlElement returns null, ControlElement runs on null and
        /// element.Element throws NullReferenceException. DcmlInstructionElement has the same
        /// precondition.
        /// </summary>
        public static XElement DcmlControlElement(this XDocument document)
        {
            return ControlElement(DcmlElement(document));
        }

        public static XElement DcmlInstructionElement(this XDocument document)
        {
            return InstructionElement(DcmlElement(document));
        }

        /// <summary>
        /// XDocument.Element only looks at the root, so this returns the root when it is named DCML
        /// and null otherwise. The names carry no XML namespace, so a namespaced root does not
        /// match.
        /// </summary>
        public static XElement DcmlElement(this XDocument document)
        {
            return document.Element(DcmlTag);
        }

        public static XElement ControlElement(this XElement element)
        {
            return element.Element(ControlTag);
        }

        public static XElement ProcessingReportElement(this XElement element)
        {
            return element.Element(ProcessingReportTag);
        }

        public static XElement FileNameElement(this XElement element)
        {
            return element.Element(FileNameTag);
        }

        public static XElement PathElement(this XElement element)
        {
            return element.Element(PathTag);
        }

        public static XElement InstructionElement(this XElement element)
        {
            return element.Element(InstructionTag);
        }

        /// <summary>
        /// Like DcmlElement, this checks the document root itself, not a child of the DCML element.
        /// It finds Parameters only when that element is the root; FolderElement works the same
        /// way.
        /// </summary>
        public static XElement ParametersElement(this XDocument document)
        {
            return document.Element(ParametersTag);
        }

        public static XElement FolderElement(this XDocument document)
        {
            return document.Element(FolderTag);
        }

        public static IEnumerable<XElement> CreateDocumentElements(this XElement element)
        {
            return element.Elements(CreateDocumentTag);
        }

        public static IEnumerable<XElement> EditDocumentElements(this XElement element)
        {
            return element.Elements(EditDocumentTag);
        }

        public static IEnumerable<XElement> TranslationElements(this XElement element)
        {
            return element.Elements(TranslationTag);
        }

        public static string CustomIdAttribute(this XElement element)
        {
            return GetAttributeWithName(element, CustomIdAttributeName);
        }

        public static string LcidAttribute(this XElement element)
        {
            return GetAttributeWithName(element, LcidAttributeName);
        }

        public static string ValueAttribute(this XElement element)
        {
            return GetAttributeWithName(element, ValueAttributeName);
        }

        /// <summary>
        /// A missing attribute and an attribute with an empty value both yield an empty string, so
        /// callers cannot tell them apart. The attribute name must match exactly, including case.
        /// </summary>
        public static string GetAttributeWithName(this XElement element, string name)
        {
            var attribute = element.Attribute(name);
            if (attribute != null)
            {
                return attribute.Value;
            }

            return string.Empty;
        }
    }
}
