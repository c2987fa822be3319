namespace Melrotra.Dcml.TemplateChooser
{
    /// <summary>
    /// A view shown inside the branded dialog, whose settings the dialog saves and restores.
    /// </summary>
    public interface IDialogChildView : IView, IUiElementSavableSettings
    {
    }
}
