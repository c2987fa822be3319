/*
 * Overlays a semicolon-separated name=value string onto an Aspose SaveOptions object. It looks up
 * each name as a public instance property by reflection, ignoring case. Each value is converted
 * with the property type's TypeDescriptor converter and then set. Unknown names are logged as
 * warnings and skipped.
 */
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Aspose.Words.Saving;
using Melrotra.Logging;

namespace Melrotra.Dcml.Delivering.Saving
{
    public class SaveOptionsApplier : ISaveOptionsApplier
    {
        private readonly ILogger logger;

        public SaveOptionsApplier(ILogger logger)
        {
            this.logger = logger;
        }

        public void ApplyAdditionalOptions(SaveOptions saveOptions, string fileFormatOptions)
        {
            // A null or empty string leaves the options exactly as CreateSaveOptions made them.
            if (string.IsNullOrEmpty(fileFormatOptions))
            {
                return;
            }

            // Entries are applied left to right, so a repeated name takes its last value. A
            // trailing ';' gives an empty entry whose empty name finds no property and is logged.
            string[] properties = fileFormatOptions.Split(';');
            foreach (var property in properties)
            {
                // First and Last split "a=b" into "a" and "b". "a=b=c" gives "a" and "c", and a
                // bare "a" gives "a" as both name and value.
                string propertyName = property.Split('=').First();
                string propertyValue = property.Split('=').Last();

                PropertyInfo propertyInfo = saveOptions.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.IgnoreCase | BindingFlags.Instance);

                if (propertyInfo == null)
                {
                    logger.LogSaveOptionPropertyNotFound(propertyName, propertyValue, fileFormatOptions);
                    continue;
                }

                SetPropertyValue(saveOptions, propertyInfo, propertyValue);
            }
        }

        private static void SetPropertyValue(SaveOptions saveOptions, PropertyInfo propertyInfo, string value)
        {
            // A value the converter cannot read throws out of ApplyAdditionalOptions, leaving the
            // earlier entries already set. For an enum property, "PdfA1b" becomes the matching
            // member.
            object propertyValue = TypeDescriptor.GetConverter(propertyInfo.PropertyType).ConvertFrom(value);
            propertyInfo.SetValue(saveOptions, propertyValue);
        }
    }
}
