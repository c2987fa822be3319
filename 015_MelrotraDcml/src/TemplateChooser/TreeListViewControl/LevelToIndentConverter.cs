/*
 * Multiplies an integer level by an indent length taken from the converter parameter, producing a
 * width. Converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Melrotra.Dcml.TemplateChooser.TreeListViewControl
{
    public class LevelToIndentConverter : IValueConverter
    {
        #region IValueConverter Member

        public object Convert(object value, Type type, object parameter, CultureInfo culture)
        {
            var length = 0d;
            if (parameter != null)
			{
				// A parameter that fails to parse leaves length at 0, so every level maps to 0.
				double.TryParse(parameter.ToString(), out length);
			}
			// Level 3 with parameter "10" gives 30.
			return ((int) value)*length;
        }

        public object ConvertBack(object value, Type type, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
