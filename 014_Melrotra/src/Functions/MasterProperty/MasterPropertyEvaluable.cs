/*
 * Looks up a value among the active master properties: the first argument names the property and
 * the second names the field. The property is matched by IdName and the field by Name, both
 * through EqualsIgnoringCaseCultureInvariant, and the first match wins, with a warning logged when
 * several match. A missing property or field yields an empty string rather than an error. The name
 * RECIPIENT is handled specially: among its matches, one flagged active is preferred, and its
 * duplicates are not logged.
 */
using Melrotra.Logging;
using System.Collections.Generic;
using System.Linq;

namespace Melrotra.Functions.MasterProperty
{
    using Melrotra.MasterProperties;

    public class MasterPropertyEvaluable : Function, IEvaluable
    {
        /// <summary>
        /// This name makes the lookup prefer an active entry and turns off the ambiguous-property
        /// warning.
        /// </summary>
        private const string RecipientMasterPropertyName = "RECIPIENT";
        private const int IndexOfMasterPropertyNameArgument = 0;
        private const int IndexOfMasterPropertyFieldArgument = 1;
        private readonly IActiveMasterProperties activeMasterProperties;
        private readonly ILogger logger;

        public MasterPropertyEvaluable(
            IActiveMasterProperties activeMasterProperties,
            ILogger logger)
        {
            this.activeMasterProperties = activeMasterProperties;
            this.logger = logger;
        }

        /// <summary>
        /// Both arguments are evaluated up front, even when no property matches; ElementAt throws
        /// if fewer than two arguments were added.
        /// </summary>
        public string Evaluate()
        {
            var masterPropertyName = EvaluateMasterPropertyName();
            var masterPropertyField = EvaluateMasterPropertyField();

            return EvaluateMasterPropertyValue(masterPropertyField, masterPropertyName);
        }

        private string EvaluateMasterPropertyValue(string masterPropertyField, string masterPropertyName)
        {
            var masterProperty = GetFirstMatchingMasterPropertyWith(masterPropertyName);
            if (masterProperty == null)
            {
                return string.Empty;
            }

            var masterPropertyFieldValue = GetFirstFoundMasterPropertyFieldWith(masterPropertyField, masterProperty);
            if (masterPropertyFieldValue != null)
            {
                return masterPropertyFieldValue.Value;
            }

            return string.Empty;
        }

        /// <summary>
        /// The matches are materialized into a list so that the ambiguity check and FirstOrDefault
        /// see the same fields.
        /// </summary>
        private MasterPropertyField GetFirstFoundMasterPropertyFieldWith(string name, MasterProperty masterProperty)
        {
            var foundMasterPropertyFields = masterProperty.Fields
                .Where(field => field.Name.EqualsIgnoringCaseCultureInvariant(name)).ToList();
            LogIfAmbiguousMasterPropertyFieldFound(masterProperty.IdName, name, foundMasterPropertyFields);

            return foundMasterPropertyFields.FirstOrDefault();
        }

        private MasterProperty GetFirstMatchingMasterPropertyWith(string name)
        {
            // This is a deferred query, so the Count in the logging check and each FirstOrDefault
            // below re-run the filter over MasterPropertyValues.
            IEnumerable<MasterProperty> foundMasterProperties = activeMasterProperties.MasterPropertyValues
                .Where(masterProperty => masterProperty.IdName.EqualsIgnoringCaseCultureInvariant(name));
            LogIfAmbiguousMasterPropertyFound(name, foundMasterProperties);

            MasterProperty masterPropertyToReturn = null;
            // Example: for "recipient" with two matches where only the second has a
            // RECIPIENTACTIVE field of "-1", the second is returned and no warning is logged. If
            // neither has that field, the first is returned.
            if (name.ToUpper() == RecipientMasterPropertyName)
            {
                masterPropertyToReturn = foundMasterProperties.FirstOrDefault(x => x.Fields.Any(y => y.Name.ToUpper() == "RECIPIENTACTIVE" && y.Value == "-1"));
            }
            if (masterPropertyToReturn == null)
            {
                masterPropertyToReturn = foundMasterProperties.FirstOrDefault();
            }
            return masterPropertyToReturn;
            
        }

        private string EvaluateMasterPropertyName()
        {
            return Arguments.ElementAt(IndexOfMasterPropertyNameArgument).Evaluate();
        }

        private string EvaluateMasterPropertyField()
        {
            return Arguments.ElementAt(IndexOfMasterPropertyFieldArgument).Evaluate();
        }

        private void LogIfAmbiguousMasterPropertyFound(string name, IEnumerable<MasterProperty> foundMasterProperties)
        {
            if (foundMasterProperties.Count() > 1 && name.ToUpper() != RecipientMasterPropertyName)
            {
                logger.LogAmbiguousMasterPropertyFound(name);
            }
        }

        private void LogIfAmbiguousMasterPropertyFieldFound(
            string name,
            string field,
            List<MasterPropertyField> foundMasterPropertyFields)
        {
            if (foundMasterPropertyFields.Count() > 1)
            {
                // The warning reports the same value that GetFirstFoundMasterPropertyFieldWith
                // goes on to return.
                logger.LogAmbiguousValueForMasterPropertyFieldFound(name, field, foundMasterPropertyFields.First().Value);
            }
        }
    }
}
