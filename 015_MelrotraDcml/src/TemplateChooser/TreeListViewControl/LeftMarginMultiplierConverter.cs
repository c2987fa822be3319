/*
 * Turns a TreeViewItem into a left margin that grows with the item's nesting depth, giving tree
 * rows their indentation. Converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Melrotra.Dcml.TemplateChooser.TreeListViewControl
{
    public class LeftMarginMultiplierConverter : IValueConverter
    {
        public double Length { get; set; }

        #region IValueConverter Member

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var item = value as TreeViewItem;
            if(item == null)
            {
                return new Thickness(0);
            }
            // Length 19 at depth 2 gives a left margin of 38. A value that is not a TreeViewItem
            // gets a zero margin.
            return new Thickness(Length * item.GetDepth(), 0, 0, 0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
