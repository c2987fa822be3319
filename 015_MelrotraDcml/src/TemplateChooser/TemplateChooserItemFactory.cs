/*
 * Creates item view models by resolving ITemplateChooserItemViewModel from the Ninject resolution
 * root. Given the transient binding in TemplateChooserModule, each call returns a new
 * TemplateChooserItemViewModel with its IFileIconHandler injected.
 */
namespace Melrotra.Dcml.TemplateChooser
{
	using Ninject;
	using Ninject.Syntax;

	public class TemplateChooserItemFactory : ITemplateChooserItemFactory
	{
		private readonly IResolutionRoot resolutionRoot;

		public TemplateChooserItemFactory(IResolutionRoot resolutionRoot)
		{
			this.resolutionRoot = resolutionRoot;
		}

		public ITemplateChooserItemViewModel CreateTemplateChooserItemViewModel()
		{
			return resolutionRoot.Get<ITemplateChooserItemViewModel>();
		}
	}
}
