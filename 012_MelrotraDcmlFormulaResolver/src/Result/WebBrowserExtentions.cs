/*
 * Adds an attached Document property that puts an HTML string into a WPF WebBrowser. Each change
 * of the value calls NavigateToString on the target.
 */
namespace Melrotra.DcmlFormulaResolver.Result
{
    using System.Windows;
    using System.Windows.Controls;

    public static class WebBrowserExtentions
    {
        /// <summary>
        /// WPF invokes the callback only when the value actually changes, so assigning the same
        /// string again does not reload the page.
        /// </summary>
        public static readonly DependencyProperty DocumentProperty = DependencyProperty.RegisterAttached(
            "Document", typeof(string), typeof(WebBrowserExtentions), new UIPropertyMetadata(null, DocumentPropertyChanged));

        public static string GetDocument(DependencyObject element)
        {
            return (string)element.GetValue(DocumentProperty);
        }

        public static void SetDocument(DependencyObject element, string value)
        {
            element.SetValue(DocumentProperty, value);
        }

        public static void DocumentPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var browser = target as WebBrowser;
            if (browser != null)
            {
                var document = e.NewValue as string;
                // Null or empty gives an empty page; targets other than WebBrowser are ignored.
                browser.NavigateToString(string.IsNullOrEmpty(document) ? "<html></html>" : document);
            }
        }
    }
}
