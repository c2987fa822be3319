/*
 * Binds the target pane for Ninject. The presenter is new on every resolve, while the view and
 * view model are shared within one command scope, so the view's DataContext and the presenter's
 * handler target are the same view model.
 */
namespace Melrotra.Dcml.TemplateChooser.Target
{
	using Ninject.Modules;
	using Melrotra.Dcml.TemplateChooser.Command;

	public class TemplateChooserTargetModule : NinjectModule
	{
		public override void Load()
		{
			Bind<ITemplateChooserTargetPresenter>()
				.To<TemplateChooserTargetPresenter>()
				.InTransientScope();

			Bind<ITemplateChooserTargetView>()
				.To<TemplateChooserTargetView>()
				.InCommandScope();

			Bind<ITemplateChooserTargetViewModel>()
				.To<TemplateChooserTargetViewModel>()
				.InCommandScope();
		}
	}
}
