// Stand-in for Caliburn.Micro's WPF platform part, which no package registry serves: only the members this project calls.
namespace Caliburn.Micro;

using System.Windows;

/// <summary>Shows view models in windows.</summary>
public interface IWindowManager
{
    void ShowWindow(object rootModel);
}

/// <summary>Shows the model's view (see <see cref="ViewLocator"/>) bound to the model, in a window of its own unless the view is one.</summary>
public class WindowManager : IWindowManager
{
    public void ShowWindow(object rootModel)
    {
        var view = ViewLocator.LocateForModel(rootModel);
        ViewModelBinder.Bind(rootModel, view);
        var window = view as Window ?? new Window { Content = view, SizeToContent = SizeToContent.WidthAndHeight };
        window.Show();
    }
}
