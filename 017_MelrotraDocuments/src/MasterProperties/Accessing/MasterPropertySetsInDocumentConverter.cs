/*
 * Maps master property sets to and from XML nested as MasterPropertySets, MasterPropertySet,
 * MasterProperties, MasterProperty, Fields, Field. Serialize always writes every attribute and
 * container element, even when empty. Deserialize tolerates missing ones by falling back to
 * defaults, so sparser documents still load. Reading goes through element accessor extension
 * methods while writing uses literal names, so the accessors must be kept in step with these
 * literals.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Melrotra.MasterProperties;

namespace Melrotra.Documents.MasterProperties.Accessing
{
    public class MasterPropertySetsInDocumentConverter
    {
        /// <summary>
        /// Id name given to a set whose IDName attribute is missing, empty or whitespace.
        /// </summary>
        private const string ClientSuiteValueOfMasterPropertySetIDName = "ClientSuite";

        public virtual XElement Serialize(IEnumerable<MasterPropertySet> masterPropertySets)
        {
            var masterPropertySetsElement = new XElement("MasterPropertySets");
            foreach (var masterPropertySet in masterPropertySets)
            {
                var masterPropertySetElement = SerializeMasterPropertySet(masterPropertySet);
                masterPropertySetsElement.Add(masterPropertySetElement);
            }

            return masterPropertySetsElement;
        }

        public virtual IReadOnlyCollection<MasterPropertySet> Deserialize(XElement masterPropertySetsElement)
        {
            var masterPropertySets = new List<MasterPropertySet>();
            // Each child set element becomes one MasterPropertySet in a new list; a root with no
            // set children gives an empty collection.
            foreach (var masterPropertySetElement in masterPropertySetsElement.MasterPropertySetElements())
            {
                var masterPropertySet = DeserializeMasterPropertySet(masterPropertySetElement);
                masterPropertySets.Add(masterPropertySet);
            }

            return masterPropertySets;
        }

        private static MasterPropertySet DeserializeMasterPropertySet(XElement masterPropertySetElement)
        {
            var idName = masterPropertySetElement.IdNameAttribute();
            idName = string.IsNullOrWhiteSpace(idName) == false ? idName : ClientSuiteValueOfMasterPropertySetIDName;
            // Active and SelectedForOutput are read as nullable flags, and a missing value counts
            // as false. For example, an element with only Active set to true gives active true and
            // selected false.
            var active = masterPropertySetElement.ActiveAttribute();
            var selectedForOutput = masterPropertySetElement.SelectedForOutputAttribute();
            var masterProperties = new List<MasterProperty>();
            var masterPropertiesElement = masterPropertySetElement.MasterPropertiesElement();
            // A missing MasterProperties element gives a set with no properties rather than an
            // error.
            if (masterPropertiesElement != null)
            {
                foreach (var masterPropertyElement in masterPropertiesElement.MasterPropertyElements())
                {
                    var masterProperty = DeserializeMasterProperty(masterPropertyElement);
                    masterProperties.Add(masterProperty);
                }
            }

            return new MasterPropertySet(idName, active.HasValue && active.Value, selectedForOutput.HasValue && selectedForOutput.Value, masterProperties);
        }

        private static MasterProperty DeserializeMasterProperty(XElement masterPropertyElement)
        {
            var masterPropertyFields = new List<MasterPropertyField>();
            var masterPropertyFieldsElement = masterPropertyElement.MasterPropertyFieldsElement();
            // A missing Fields element gives a property with no fields.
            if (masterPropertyFieldsElement != null)
            {
                foreach (var masterPropertyFieldElement in masterPropertyFieldsElement.MasterPropertyFieldElements())
                {
                    // Field values come from the element's text, so an empty Field element gives
                    // an empty string.
                    masterPropertyFields.Add(new MasterPropertyField(masterPropertyFieldElement.MasterPropertyFieldNameAttribute(), masterPropertyFieldElement.Value));
                }
            }

            // Unlike sets, a property's IDName gets no default and is passed through as read.
            return new MasterProperty(masterPropertyElement.IdNameAttribute(), masterPropertyFields);
        }

        private static XElement SerializeMasterPropertySet(MasterPropertySet masterPropertySet)
        {
            var idNameAttribute = new XAttribute("IDName", masterPropertySet.IdName);
            // XAttribute writes bool values as lower-case true or false.
            var activeAttribute = new XAttribute("Active", masterPropertySet.Active);
            var selectedForOutputAttribute = new XAttribute("SelectedForOutput", masterPropertySet.SelectedForOutput);
            var masterPropertySetElement = new XElement("MasterPropertySet", idNameAttribute, activeAttribute, selectedForOutputAttribute);
            // The container is added even when the set has no properties, so the output always has
            // the same shape.
            var masterPropertiesElement = new XElement("MasterProperties");
            foreach (var masterProperty in masterPropertySet.MasterProperties)
            {
                var masterPropertyElement = SerializeMasterProperty(masterProperty);
                masterPropertiesElement.Add(masterPropertyElement);
            }

            masterPropertySetElement.Add(masterPropertiesElement);
            return masterPropertySetElement;
        }

        private static XElement SerializeMasterProperty(MasterProperty masterProperty)
        {
            var idNameAttribute = new XAttribute("IDName", masterProperty.IdName);
            var masterPropertyElement = new XElement("MasterProperty", idNameAttribute);
            // Like MasterProperties, Fields is written even when empty.
            var masterPropertyFieldsElement = new XElement("Fields");
            foreach (var masterPropertyField in masterProperty.Fields)
            {
                var masterPropertyFieldElement = SerializeMasterPropertyField(masterPropertyField);
                masterPropertyFieldsElement.Add(masterPropertyFieldElement);
            }

            masterPropertyElement.Add(masterPropertyFieldsElement);
            return masterPropertyElement;
        }

        private static XElement SerializeMasterPropertyField(MasterPropertyField masterPropertyField)
        {
            // A null field value adds no content, so the element reloads with an empty string
            // value instead of null.
            return new XElement("Field", new XAttribute("Name", masterPropertyField.Name), masterPropertyField.Value);
        }
    }
}
