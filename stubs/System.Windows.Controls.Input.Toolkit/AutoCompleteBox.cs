// Stand-in for the WPF Toolkit's AutoCompleteBox, which no package registry serves: only the members this project calls.
namespace System.Windows.Controls;

using System.Windows.Controls.Primitives;

public delegate void PopulatingEventHandler(object sender, PopulatingEventArgs e);

/// <summary>
/// An editable combo box that raises <see cref="Populating"/> whenever its text changes; the handler sets the
/// suggestions (<see cref="ItemsControl.ItemsSource"/>) and calls <see cref="PopulateComplete"/> to show them.
/// </summary>
public class AutoCompleteBox : ComboBox
{
    public AutoCompleteBox()
    {
        this.IsEditable = true;
        this.IsTextSearchEnabled = false;
        this.AddHandler(TextBoxBase.TextChangedEvent, new TextChangedEventHandler((sender, e) => this.Populating?.Invoke(this, new PopulatingEventArgs(this.Text))));
    }

    public event PopulatingEventHandler Populating;

    /// <summary>Opens the suggestion list while the box has the focus and suggestions to show.</summary>
    public void PopulateComplete()
    {
        this.IsDropDownOpen = this.HasItems && this.IsKeyboardFocusWithin;
    }
}

/// <summary>The text that suggestions are asked for.</summary>
public class PopulatingEventArgs : EventArgs
{
    public PopulatingEventArgs(string parameter)
    {
        this.Parameter = parameter;
    }

    public string Parameter { get; }
}
