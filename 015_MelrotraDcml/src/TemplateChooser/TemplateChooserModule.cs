/*
 * Registers the chooser's core services with Ninject: a generated factory, the chooser itself,
 * presenters, commands, helpers and view models. Bindings marked InCommandScope are shared within
 * one command scope, which the chooser binding defines. As a result, the search presenter, branded
 * dialog parts and dialog view model resolved for one chooser are the same instances. WPF views
 * are bound only when WPF is present, and DelayedSolutionContainer only when nothing has bound it
 * yet.
 */
namespace Melrotra.Dcml.TemplateChooser
{
	using System.Linq;
	using Melrotra.Dcml.Templates;
	using Ninject.Modules;
	using Ninject.Extensions.Factory;
	using Melrotra.Dcml.TemplateChooser.Branding;
	using Melrotra.Dcml.TemplateChooser.Command;
	using Melrotra.Dcml.TemplateChooser.SearchResult;

	public class TemplateChooserModule : NinjectModule
	{
		public override void Load()
		{
			// Ninject's factory extension generates the ITemplateChooserFactory implementation
			// from the interface.
			Bind<ITemplateChooserFactory>().ToFactory();

			Bind<ITemplateChooser>().To<TemplateChooser>().InTransientScope().DefinesCommandScope();

			if (TemplateChooserFeature.WpfIsPresent)
			{
				BindViews();
			}

			// Bindings with no scope use Ninject's default transient scope, giving a new instance
			// on each resolve.
			Bind<ITemplateChooserDialogPresenter>().To<TemplateChooserDialogPresenter>();
			Bind<IPerformClearSearchCommand>().To<PerformClearSearchCommand>();
			Bind<IAddToQuickAccessCommand>().To<AddToQuickAccessCommand>();
			Bind<IRemoveFromQuickAccessCommand>().To<RemoveFromQuickAccessCommand>();
			Bind<IAddToFavoritesCommand>().To<AddToFavoritesCommand>();
			Bind<IRemoveFromFavoritesCommand>().To<RemoveFromFavoritesCommand>();
			Bind<IClearCacheCommand>().To<ClearCacheCommand>();
			Bind<ITemplateChooserSearchFactory>().To<TemplateChooserSearchFactory>();
			Bind<ISearchStringParser>().To<SearchStringParser>();
			Bind<IAsynchronousWorkerFactory>().To<AsynchronousWorkerFactory>();
			Bind<IWindowSettingsHandler>().To<WindowSettingsHandler>();
			Bind<IApplicationSettingsWrapper>().To<ApplicationSettingsWrapper>();
			Bind<IFileIconHandler>().To<FileIconHandler>();
			Bind<ITemplateItemFilter>().To<TemplateItemFilter>();
			Bind<ITemplateChooserItemFactory>().To<TemplateChooserItemFactory>();
			Bind<ITemplateReader>().To<TemplateReader>();

			// Transient, so each factory call gives a separate node.
			Bind<ITemplateChooserItemViewModel>().To<TemplateChooserItemViewModel>().InTransientScope();

			Bind<ITemplateChooserSearchPresenter>()
				.To<TemplateChooserSearchPresenter>()
				.InCommandScope();

			Bind<ITemplateChooserSearchViewModel>()
				.To<TemplateChooserSearchViewModel>()
				.InCommandScope();

			Bind<IBrandedDialogViewModel>()
				.To<BrandedDialogViewModel>()
				.InCommandScope();

			Bind<IBrandedDialogPresenter>()
				.To<BrandedDialogPresenter>()
				.InCommandScope();

			Bind<ITemplateChooserDialogViewModel>()
				.To<TemplateChooserDialogViewModel>()
				.InCommandScope();

			// This is checked against the kernel while this module loads, so only a binding from a
			// module loaded earlier prevents this one.
			if (!Kernel.GetBindings(typeof(DelayedSolutionContainer)).Any())
			{
				Bind<DelayedSolutionContainer>()
					.ToSelf()
					.InCommandScope();
			}
		}

		/// <summary>
		/// Called only where WPF is present. The branded dialog and search views are new on each
		/// resolve, while the dialog view is shared in the command scope.
		/// </summary>
		private void BindViews()
		{
			Bind<IBrandedDialogView>().To<BrandedDialogView>();
			Bind<ITemplateChooserSearchView>().To<TemplateChooserSearchView>();
			Bind<ITemplateChooserDialogView>()
				.To<TemplateChooserDialogView>()
				.InCommandScope();
		}
	}
}
