/*
 * Writes a mapped value into the active master property set, matching properties by exact IdName
 * and fields by exact name. Update then either adds a new property, adds the missing field to the
 * first match, or overwrites every matching field. For a name equal to Recipient in any case, the
 * lookup first flags one such property with RecipientActive "-1" when none is flagged, and then
 * matches only flagged ones, so a lookup can change the set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrotra.MasterProperties;

namespace Melrotra.Documents.DataEndpoints.MasterProperties.Mapping
{
    public class MasterPropertyModifier : IDataEndpointModifier<MasterPropertyDataEndpointIdentifier>
    {
        private readonly IActiveMasterPropertySet activeMasterPropertySet;

        public MasterPropertyModifier(IActiveMasterPropertySet activeMasterPropertySet)
        {
            this.activeMasterPropertySet = activeMasterPropertySet;
        }

        public void Update(MasterPropertyDataEndpointIdentifier identifier, string value)
        {
            if (activeMasterPropertySet.ActiveSet == null) return;

            // ToList runs the lookup's query once, so Any, the field search and AddNewField all
            // see the same properties.
            var matchingMasterPropertySetItems = FindMatchingMasterPropertySetItems(activeMasterPropertySet.ActiveSet, identifier.Name).ToList();

            // When no property has this name, a new one is added holding only the requested field,
            // with no RecipientActive flag even for Recipient.
            if (!matchingMasterPropertySetItems.Any())
            {
                AddNewMasterProperty(activeMasterPropertySet.ActiveSet, identifier, value);
                return;
            }

            var matchingMasterPropertyFields = FindMatchingMasterPropertyFields(matchingMasterPropertySetItems, identifier.Field).ToList();

            // The properties exist but none has a field with this exact name, so the field is
            // added to the first matching property only.
            if (!matchingMasterPropertyFields.Any())
            {
                AddNewField(matchingMasterPropertySetItems, identifier.Field, value);
                return;
            }

            // Every matching field is overwritten, including duplicates across several properties
            // with the same IdName.
            foreach (var matchingMasterPropertyField in matchingMasterPropertyFields)
            {
                matchingMasterPropertyField.Value = value;
            }
        }

        private static IEnumerable<Melrotra.MasterProperties.MasterProperty> FindMatchingMasterPropertySetItems(MasterPropertySet masterPropertySet, string idName)
        {
            IEnumerable<Melrotra.MasterProperties.MasterProperty> matchingMasterPropertySetItems = null;

            // Only the case of the requested name is ignored here; the IdName comparisons below
            // stay exact, so "recipient" does not match a property stored as "Recipient". A null
            // name throws NullReferenceException from ToUpper.
            if (idName.ToUpper() == "RECIPIENT")
            {
                if (masterPropertySet.MasterProperties.Any(x => x.IdName == idName && x.Fields.Any(y => y.Name.ToUpper() == "RECIPIENTACTIVE" && y.Value == "-1")) == false)
                {
                    // Example: two Recipient properties, the first with RecipientActive "0" and
                    // the second without one; none is flagged, so the first gets "-1" and becomes
                    // the only match.
                    if (masterPropertySet.MasterProperties.Any(x => (x.IdName == idName && x.Fields.Any(y => y.Name.ToUpper() == "RECIPIENTACTIVE"))))
                    {
                        var currentRecipientProperty = masterPropertySet.MasterProperties.FirstOrDefault(x => x.IdName == idName && x.Fields.Any(y => y.Name.ToUpper() == "RECIPIENTACTIVE"));
                        if (currentRecipientProperty != null)
                        {
                            currentRecipientProperty.Fields.FirstOrDefault(x => x.Name.ToUpper() == "RECIPIENTACTIVE").Value ="-1";
                        }
                    }
                    else
                    {
                        // No Recipient property has a RecipientActive field, so the first one with
                        // this IdName receives RecipientActive "-1"; if there is none at all,
                        // nothing is added and the result is empty.
                        var recipientProperty = masterPropertySet.MasterProperties.Where(masterPropertySetItem => masterPropertySetItem.IdName == idName).FirstOrDefault();
                        if(recipientProperty != null)
                        recipientProperty.AddField(new MasterPropertyField("RecipientActive", "-1"));
                    }
                }
                matchingMasterPropertySetItems = masterPropertySet.MasterProperties.Where(x => x.IdName == idName && x.Fields.Any(y => y.Name.ToUpper() == "RECIPIENTACTIVE" && y.Value == "-1"));
            }
            else
            {
                matchingMasterPropertySetItems = masterPropertySet.MasterProperties.Where(masterPropertySetItem => masterPropertySetItem.IdName == idName);
            }
            return matchingMasterPropertySetItems;
        }

        /// <summary>
        /// Flattens the fields of all matching properties and keeps those whose name equals the
        /// field exactly, comparing case-sensitively.
        /// </summary>
        private static IEnumerable<MasterPropertyField> FindMatchingMasterPropertyFields(IEnumerable<Melrotra.MasterProperties.MasterProperty> matchingMasterPropertySetItems, string field)
        {
            return matchingMasterPropertySetItems.SelectMany(
                    masterPropertySetItem => masterPropertySetItem.Fields,
                    (masterPropertySetItem, masterPropertyField) => new
                                                                    {
                                                                        masterPropertySetItem,
                                                                        masterPropertyField
                                                                    })
                                                 .Where(a => a.masterPropertyField.Name == field)
                                                 .Select(a => a.masterPropertyField);
        }

        private static void AddNewMasterProperty(MasterPropertySet masterPropertySet, MasterPropertyDataEndpointIdentifier identifier, string value)
        {
            var masterPropertyFields = new List<MasterPropertyField> { new MasterPropertyField(identifier.Field, value) };
            var masterPropertySetItem = new Melrotra.MasterProperties.MasterProperty(identifier.Name, masterPropertyFields);
            masterPropertySet.AddMasterProperty(masterPropertySetItem);
        }

        private static void AddNewField(IEnumerable<Melrotra.MasterProperties.MasterProperty> matchingMasterPropertySetItems, string fieldName, string value)
        {
            var firstMatchingMasterPropertySetItem = matchingMasterPropertySetItems.First();
            var newMasterPropertyField = new MasterPropertyField(fieldName, value);
            firstMatchingMasterPropertySetItem.AddField(newMasterPropertyField);
        }
    }
}
