// Stand-in for Caliburn.Micro's WPF platform part, which no package registry serves: only the members this project calls.
namespace Caliburn.Micro;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

/// <summary>
/// Binds a view to its model by the names of the view's elements (x:Name): a button named after a public
/// parameterless method calls it when clicked and is enabled by the model's <c>Can</c>+name property, if any;
/// another element named after a property path (<c>A_B</c> for <c>A.B</c>) has its main property bound to it,
/// unless that is bound already. Nested views (elements with <see cref="View.ModelProperty"/>) are left to their own models.
/// </summary>
public static class ViewModelBinder
{
    public static void Bind(object model, UIElement view)
    {
        if (view is FrameworkElement root)
        {
            root.DataContext = model;
        }

        foreach (var element in NamedElements(view))
        {
            BindElement(model.GetType(), element);
        }
    }

    /// <returns>The property at the end of a dotted path through the declared property types; null if there is none.</returns>
    public static PropertyInfo FindProperty(Type type, string path)
    {
        PropertyInfo property = null;
        foreach (var name in path.Split('.'))
        {
            property = type?.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            type = property?.PropertyType;
        }

        return property;
    }

    private static void BindElement(Type modelType, FrameworkElement element)
    {
        var method = modelType.GetMethod(element.Name, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
        if (method != null && element is ButtonBase button)
        {
            button.Click += (sender, e) => method.Invoke(button.DataContext, null);
            if (FindProperty(modelType, "Can" + element.Name) != null)
            {
                button.SetBinding(UIElement.IsEnabledProperty, new Binding("Can" + element.Name) { Mode = BindingMode.OneWay });
            }

            return;
        }

        var path = element.Name.Replace('_', '.');
        var property = FindProperty(modelType, path);
        var target = MainProperty(element);
        if (property == null || target == null || BindingOperations.IsDataBound(element, target))
        {
            return;
        }

        var writable = property.GetSetMethod() != null && target != ItemsControl.ItemsSourceProperty;
        element.SetBinding(target, new Binding(path)
        {
            Mode = writable ? BindingMode.TwoWay : BindingMode.OneWay,
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
        });
    }

    private static DependencyProperty MainProperty(FrameworkElement element) => element switch
    {
        TextBox => TextBox.TextProperty,
        TextBlock => TextBlock.TextProperty,
        ToggleButton => ToggleButton.IsCheckedProperty,
        ItemsControl => ItemsControl.ItemsSourceProperty,
        _ => null,
    };

    private static IEnumerable<FrameworkElement> NamedElements(DependencyObject parent)
    {
        foreach (var child in LogicalTreeHelper.GetChildren(parent).OfType<FrameworkElement>())
        {
            if (!string.IsNullOrEmpty(child.Name))
            {
                yield return child;
            }

            var isNestedView = child.ReadLocalValue(View.ModelProperty) != DependencyProperty.UnsetValue;
            if (!isNestedView)
            {
                foreach (var named in NamedElements(child))
                {
                    yield return named;
                }
            }
        }
    }
}
