// Stand-in for System.Windows.Interactivity's Behavior<T>, which no package registry serves: only the members this project calls.
namespace System.Windows.Interactivity;

/// <summary>Adds behaviour to the object it is attached to: <see cref="OnAttached"/> hooks it, <see cref="OnDetaching"/> unhooks it.</summary>
public abstract class Behavior<T> : DependencyObject
    where T : DependencyObject
{
    protected T AssociatedObject { get; private set; }

    public void Attach(DependencyObject dependencyObject)
    {
        this.AssociatedObject = (T)dependencyObject;
        this.OnAttached();
    }

    public void Detach()
    {
        this.OnDetaching();
        this.AssociatedObject = null;
    }

    protected virtual void OnAttached()
    {
    }

    protected virtual void OnDetaching()
    {
    }
}
