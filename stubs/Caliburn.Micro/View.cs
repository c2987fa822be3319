// Stand-in for Caliburn.Micro's WPF platform part, which no package registry serves: only the members this project calls.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://www.caliburnproject.org", "Caliburn.Micro")]

namespace Caliburn.Micro
{
    /// <summary>
    /// <c>View.Model</c> on a content control: shows the view of the model set (see <see cref="ViewLocator"/>),
    /// bound to that model by <see cref="ViewModelBinder"/>.
    /// </summary>
    public static class View
    {
        public static readonly DependencyProperty ModelProperty =
            DependencyProperty.RegisterAttached("Model", typeof(object), typeof(View), new PropertyMetadata(null, OnModelChanged));

        public static object GetModel(DependencyObject target) => target.GetValue(ModelProperty);

        public static void SetModel(DependencyObject target, object value) => target.SetValue(ModelProperty, value);

        private static void OnModelChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            if (target is not ContentControl host)
            {
                return;
            }

            var view = e.NewValue == null ? null : ViewLocator.LocateForModel(e.NewValue);
            if (view != null)
            {
                ViewModelBinder.Bind(e.NewValue, view);
            }

            host.Content = view;
        }
    }
}
