namespace Melrotra.Dcml.TemplateChooser.Target
{
    /// <summary>
    /// Presents the target pane of the template chooser.
    /// </summary>
    public interface ITemplateChooserTargetPresenter : IPresenter
    {
    }
}
