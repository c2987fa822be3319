// Stand-in for Caliburn.Micro's WPF platform part, which no package registry serves: only the members this project calls.
namespace Caliburn.Micro;

using System;
using System.Windows;
using System.Windows.Controls;

/// <summary>Finds a model's view by name: <c>N.XViewModel</c> (or <c>N.XModel</c>) is shown by <c>N.XView</c> of the model's assembly.</summary>
public static class ViewLocator
{
    private const string ModelSuffix = "Model";

    /// <returns>The view type, or null when the model's assembly has none.</returns>
    public static Type LocateTypeForModelType(Type modelType)
    {
        var name = modelType.FullName;
        return name != null && name.EndsWith(ModelSuffix, StringComparison.Ordinal)
            ? modelType.Assembly.GetType(name.Substring(0, name.Length - ModelSuffix.Length))
            : null;
    }

    /// <summary>
    /// A new instance of the model's view, its markup loaded also when it has no code-behind to do it
    /// (InitializeComponent loads only once); a text naming the missing view when there is none.
    /// </summary>
    public static UIElement LocateForModel(object model)
    {
        var viewType = LocateTypeForModelType(model.GetType());
        if (viewType == null)
        {
            return new TextBlock { Text = "No view found for " + model.GetType().FullName + "." };
        }

        var view = (UIElement)Activator.CreateInstance(viewType);
        viewType.GetMethod("InitializeComponent", Type.EmptyTypes)?.Invoke(view, null);
        return view;
    }
}
