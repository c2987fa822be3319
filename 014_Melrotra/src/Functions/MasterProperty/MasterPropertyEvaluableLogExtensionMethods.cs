/*
 * Warning messages for lookups that match more than one master property or field. Both say the
 * first match is used.
 */
using Melrotra.Logging;

namespace Melrotra.Functions.MasterProperty
{
    public static class MasterPropertyEvaluableLogExtensionMethods
    {
        /// <summary>
        /// Placeholders {0}, {1} and {2} take the property name, the field name and the chosen
        /// first value, in that order.
        /// </summary>
        public static void LogAmbiguousValueForMasterPropertyFieldFound(this ILogger logger, string nameOfMasterProperty, string fieldOfMasterProperty, string value)
        {
            logger.Warn(
                "Multiple entries for master property '{0}' with field '{1}' found. Taking first found value '{2}'",
                nameOfMasterProperty,
                fieldOfMasterProperty,
                value);
        }

        public static void LogAmbiguousMasterPropertyFound(this ILogger logger, string nameOfMasterProperty)
        {
            logger.Warn(
                "Multiple entries for master property '{0}' found. Taking first found.",
                nameOfMasterProperty);
        }
    }
}
