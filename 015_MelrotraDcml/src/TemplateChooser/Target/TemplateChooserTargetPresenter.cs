/*
 * On construction, wires the target view's SelectedItemChanged event to the view model's handler,
 * so each selection the view reports is stored in the view model. Show and Save do nothing.
 */
namespace Melrotra.Dcml.TemplateChooser.Target
{
	public class TemplateChooserTargetPresenter : ITemplateChooserTargetPresenter
	{
		private readonly ITemplateChooserTargetView templateChooserTargetView;

		public TemplateChooserTargetPresenter(
			ITemplateChooserTargetView templateChooserTargetView,
			ITemplateChooserTargetViewModel templateChooserTargetViewModel)
		{
			this.templateChooserTargetView = templateChooserTargetView;

			this.templateChooserTargetView.SelectedItemChanged += templateChooserTargetViewModel.HandleSelectedItemChanged;
		}

		public void Show()
		{
		}

		public void Save()
		{
		}
	}
}
