/*
 * Builds a statement's master property sets from its MasterPropertySets XML element, adding one
 * set per MasterPropertySet child in document order. Each set gets an id from its Id element, or a
 * new GUID when that is missing. It gets active and output flags from whether marker elements are
 * present, and its properties from the MasterProperties children. When a set is both active and
 * marked as the profile default, the fields of the default profile record are appended as extra
 * properties. That record is found by loading solution properties through a newly built path
 * resolver and loaders, then searching the records of the database item named OneClick.
 */
using Melrotra.Dcml.Instruction;
using Melrotra.Dcml.Parsing;
using Melrotra.Documents.Instruction;
using Melrotra.IO;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.Solutions.SolutionParts.DataItems.Databases;
using Melrotra.Solutions.SolutionParts.DataItems.Shortcuts;
using Melrotra.SolutionProperties;
using Melrotra.UserProperties.Configuration;
using Melrotra.UserProperties.Loading;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Melrotra.Dcml.MasterProperties.Instruction
{
    public class MasterPropertySetsParsingStep : IStatementParsingStep<IModifiableStatement>
    {
        private readonly DocumentsSolutionContainer documentsSolutionContainer;
        private readonly IPathResolverFactory pathResolverFactory;
        private readonly IEnvironmentFolder environmentFolder;
        private readonly IUserPropertiesLoaderFactory userPropertiesLoaderFactory;
        private readonly DatabaseLoader databaseLoader;
        private readonly ISolutionPropertiesLoaderFactory solutionPropertiesLoaderFactory;

        public MasterPropertySetsParsingStep(DocumentsSolutionContainer documentsSolutionContainer, IPathResolverFactory pathResolverFactory, IEnvironmentFolder environmentFolder, IUserPropertiesLoaderFactory userPropertiesLoaderFactory, ISolutionPropertiesLoaderFactory solutionPropertiesLoaderFactory, DatabaseLoader databaseLoader)
        {
            this.documentsSolutionContainer = documentsSolutionContainer;
            this.pathResolverFactory = pathResolverFactory;
            this.environmentFolder = environmentFolder;
            this.userPropertiesLoaderFactory = userPropertiesLoaderFactory;
            this.databaseLoader = databaseLoader;
            this.solutionPropertiesLoaderFactory = solutionPropertiesLoaderFactory;
        }

        public void Parse(XElement statementElement, IModifiableStatement statement)
        {
            // A statement without this container element is left untouched, and no sets are added.
            var masterPropertySetsElement = statementElement.MasterPropertySetsElement();
            if (masterPropertySetsElement == null)
            {
                return;
            }

            foreach (var masterPropertySetElement in masterPropertySetsElement.MasterPropertySetElements())
            {
                var instructionMasterPropertySet = ParseMasterPropertySet(masterPropertySetElement);

                statement.AddMasterPropertySet(instructionMasterPropertySet);
            }
        }

        /// <summary>
        /// Turns the default profile record into one property per field, skipping ID, IDName and
        /// UID. Each property gets no fields, UID as its where clause and the field value as its is
        /// clause. A field whose lowercased name is contact is renamed Contactperson. For example,
        /// fields UID, Name and Contact give two properties, Name and Contactperson.
        /// </summary>
        private  List<InstructionMasterProperty> GetDefaultProfileMasterProperties()
        {
            var list = new List<InstructionMasterProperty>();
            var excludedFields = new List<string>()
            {
                "ID", "IDName", "UID"
            };

            // Any exception, including one thrown while loading the record, returns whatever was
            // collected so far, which may be an empty list.
            try
            {
                DatabaseRecord documentDefaultProfile = this.GetDefaultProfileDatabaseRecord();

                if (documentDefaultProfile != null)
                    foreach (NamedValue namedValue in documentDefaultProfile.Fields.Where(x => !excludedFields.Contains(x.Name)))
                    {
                        
                        var instructionMasterProperty = new InstructionMasterProperty(
                            namedValue.Name.ToLower().Equals("contact") ? "Contactperson" : namedValue.Name,
                            new List<NamedValue>(),
                            "UID",
                            namedValue.Value);

                            list.Add(instructionMasterProperty);
                    }

                return list;
            } catch(Exception)
            {
                return list;
            }
        }

        /// <summary>
        /// Builds the resolver and both loaders anew on every call, so each active default set
        /// causes a fresh solution properties load and database read. Returns null when the
        /// solution properties do not load, when no OneClick database item exists, or when no
        /// record matches.
        /// </summary>
        private DatabaseRecord GetDefaultProfileDatabaseRecord()
        {
            var configurationFilePathReader = new MelrotraConfigurationFilePathRegistryReader();
            // The solution's shortcut data items are passed to the path resolver as custom
            // shortcuts.
            var pathResolver = this.pathResolverFactory.Create(this.environmentFolder, documentsSolutionContainer.ShortcutDataItems.ToCustomShortcuts());
            var userPropertiesLoader = this.userPropertiesLoaderFactory.Create(pathResolver, configurationFilePathReader);
            var solutionPropertiesLoader = this.solutionPropertiesLoaderFactory.Create(userPropertiesLoader, pathResolver);

            var solutionPropertyLoadResult = solutionPropertiesLoader.Load();
            if (solutionPropertyLoadResult.Loaded)
            {
                var databaseDataItem = documentsSolutionContainer.DatabaseDataItems.Databases.FirstOrDefault(x => x.Name == "OneClick");
                if (databaseDataItem != null)
                {
                    // ToList materialises every loaded record before the search. The first record
                    // whose DataId equals the DefaultProfileUID from the solution properties is
                    // taken.
                    return this.databaseLoader.Load(databaseDataItem.AbsoluteFilePath, "Data", "UID", string.Empty)
                        .ToList().FirstOrDefault(x => x.DataId.Equals(solutionPropertyLoadResult.Value.DefaultProfileUID));
                }
            }

            return null;
        }

        /// <summary>
        /// A missing Id, Where or Is element becomes an empty string, so a property is built even
        /// from an empty MasterProperty element. The Id value goes in the first constructor slot,
        /// the same slot the default profile code fills with a field name.
        /// </summary>
        static InstructionMasterProperty ParseMasterProperty(XElement masterPropertyElement)
        {
            var idName = GetElementValue(masterPropertyElement.IdElement());
            var whereClause = GetElementValue(masterPropertyElement.WhereElement());
            var isClause = GetElementValue(masterPropertyElement.IsElement());
            var fields = ParseFields(masterPropertyElement);

            return new InstructionMasterProperty(idName, fields, whereClause, isClause);
        }

        /// <summary>
        /// Returns an empty list when there is no Fields element. Each Field child gives one
        /// name/value pair, with a missing Name or Value becoming empty. Duplicate names are kept,
        /// in document order.
        /// </summary>
        static IEnumerable<NamedValue> ParseFields(XElement masterPropertyElement)
        {
            var fields = new List<NamedValue>();
            var masterPropertyFieldsElement = masterPropertyElement.MasterPropertyFieldsElement();
            if (masterPropertyFieldsElement == null)
            {
                return fields;
            }

            foreach (var masterPropertyFieldElement in masterPropertyFieldsElement.MasterPropertyFieldElements())
            {
                var fieldName = GetElementValue(masterPropertyFieldElement.FieldNameElement());
                var fieldValue = GetElementValue(masterPropertyFieldElement.FieldValueElement());
                var field = new NamedValue(fieldName, fieldValue);
                fields.Add(field);
            }
            return fields;
        }

        /// <summary>
        /// Adds the parsed properties in document order. A set without a MasterProperties element
        /// gets no parsed properties.
        /// </summary>
        static void ParseMasterProperties(XElement masterPropertySetElement, InstructionMasterPropertySet instructionMasterPropertySet)
        {
            var masterPropertiesElement = masterPropertySetElement.MasterPropertiesElement();
            if (masterPropertiesElement == null)
            {
                return;
            }

            foreach (var masterPropertyElement in masterPropertiesElement.MasterPropertyElements())
            {
                var instructionMasterProperty = ParseMasterProperty(masterPropertyElement);

                instructionMasterPropertySet.AddMasterProperty(instructionMasterProperty);
            }
        }

        InstructionMasterPropertySet ParseMasterPropertySet(XElement masterPropertySetElement)
        {
            var idValue = GetOrCreateMasterPropertySetIdValue(masterPropertySetElement);
            // Only the presence of the Active and SelectedForOutput elements counts. Their content
            // is ignored, so an element whose text is false still sets the flag.
            var isActive = masterPropertySetElement.ActiveElement() != null;
            var isSelectedForOutput = masterPropertySetElement.SelectedForOutputElement() != null;
            // ProfileElement is checked for null first, so DefaultElement is never called on a
            // missing Profile.
            var isProfileDefault = masterPropertySetElement.ProfileElement() != null && masterPropertySetElement.ProfileElement().DefaultElement() != null;

            var masterPropertySet = new InstructionMasterPropertySet(idValue, isActive, isSelectedForOutput);

            ParseMasterProperties(masterPropertySetElement, masterPropertySet);

            // Default profile properties are appended after the parsed ones, and only for sets
            // that are both active and profile default.
            if (isProfileDefault & isActive)
            {
                GetDefaultProfileMasterProperties().ForEach(x => {
                    masterPropertySet.AddMasterProperty(x);
                });
            }

            return masterPropertySet;
        }

        /// <summary>
        /// Maps a missing element to an empty string, so callers never deal with null.
        /// </summary>
        static string GetElementValue(XElement element)
        {
            if (element == null)
            {
                return string.Empty;
            }

            return element.Value;
        }

        /// <summary>
        /// An absent or empty Id gets a new random GUID, so such a set gets a different id each
        /// time the statement is parsed.
        /// </summary>
        string GetOrCreateMasterPropertySetIdValue(XElement masterPropertySetElement)
        {
            var idElement = masterPropertySetElement.IdElement();
            var idValue = idElement != null ? idElement.Value : string.Empty;

            if (!string.IsNullOrEmpty(idValue))
            {
                return idValue;
            }

            return Guid.NewGuid().ToString();
        }
    }
}
