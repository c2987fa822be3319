// Stand-in for Caliburn.Micro's WPF platform part, which no package registry serves: only the members this project calls.
namespace Caliburn.Micro;

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;

/// <summary>
/// Starts an application: points <see cref="IoC"/> at the container methods that a subclass overrides, runs
/// <see cref="Configure"/> once and, when it is to use the application, calls <see cref="OnStartup"/> and
/// <see cref="OnExit"/> on the running application's Startup and Exit events.
/// </summary>
public abstract class BootstrapperBase
{
    private readonly bool useApplication;
    private bool isInitialized;

    protected BootstrapperBase(bool useApplication = true)
    {
        this.useApplication = useApplication;
    }

    public void Initialize()
    {
        if (this.isInitialized)
        {
            return;
        }

        this.isInitialized = true;
        IoC.GetInstance = this.GetInstance;
        IoC.GetAllInstances = this.GetAllInstances;
        IoC.BuildUp = this.BuildUp;
        this.Configure();
        if (this.useApplication)
        {
            this.HookApplication();
        }
    }

    protected virtual void Configure()
    {
    }

    /// <summary>The assemblies that hold the application's modules and views: by default the subclass's own.</summary>
    protected virtual IEnumerable<Assembly> SelectAssemblies()
    {
        return new[] { this.GetType().Assembly };
    }

    protected virtual object GetInstance(Type service, string key)
    {
        return Activator.CreateInstance(service);
    }

    protected virtual IEnumerable<object> GetAllInstances(Type service)
    {
        return new[] { Activator.CreateInstance(service) };
    }

    protected virtual void BuildUp(object instance)
    {
    }

    protected virtual void OnStartup(object sender, StartupEventArgs e)
    {
    }

    protected virtual void OnExit(object sender, EventArgs e)
    {
    }

    /// <summary>Gets the view model from the container and shows it in a window through the container's <see cref="IWindowManager"/>.</summary>
    protected void DisplayRootViewFor<TViewModel>()
    {
        IoC.Get<IWindowManager>().ShowWindow(IoC.GetInstance(typeof(TViewModel), null));
    }

    // Kept apart so that Initialize touches WPF's Application only when it is asked to use it.
    private void HookApplication()
    {
        var application = Application.Current;
        application.Startup += this.OnStartup;
        application.Exit += this.OnExit;
    }
}
