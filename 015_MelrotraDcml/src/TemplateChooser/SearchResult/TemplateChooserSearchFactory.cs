/*
 * Hands out template item filters by resolving ITemplateItemFilter from the Ninject resolution
 * root on every call, so the container's binding decides each instance's lifetime.
 */
namespace Melrotra.Dcml.TemplateChooser.SearchResult
{
	using Ninject;
	using Ninject.Syntax;

	public class TemplateChooserSearchFactory : ITemplateChooserSearchFactory
	{
		private readonly IResolutionRoot resolutionRoot;

		public TemplateChooserSearchFactory(IResolutionRoot resolutionRoot)
		{
			this.resolutionRoot = resolutionRoot;
		}

		public ITemplateItemFilter CreateTemplateItemFilter()
		{
			return this.resolutionRoot.Get<ITemplateItemFilter>();
		}
	}
}
