/*
 * Maps the request format string to a selection index for a WPF binding, and maps the index back
 * to a format string.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Melrotra.EdcServer.TestClient.ServiceClient.Configuration
{
    public class RequestFormatToIndexConverter : IValueConverter
    {
        private const int IndexOfXml = 0;
        private const int IndexOfJson = 1;
        
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The match is exact and case-sensitive: only "xml" gives 0, and "Xml", "json", null
            // or any other value gives 1.
            if (value as string == "xml")
            {
                return IndexOfXml;
            }
            return IndexOfJson;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed int 0 gives "xml"; any other index or type gives "json", so "foo"
            // converts to 1 and back to "json".
            if (value is int && (int)value == IndexOfXml)
            {
                return "xml";
            }
            return "json";
        }
    }
}
