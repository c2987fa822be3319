namespace Melrotra.Dcml.TemplateChooser
{
	using System.Collections.Generic;
	using Ninject.Features;
	using Ninject.Modules;
	using Melrotra.Dcml.TemplateChooser.Source;
	using Melrotra.Dcml.TemplateChooser.Target;
	using Melrotra.Dcml.Translations;

	/// <summary>
	/// The modules are yielded in this order, so the dialog, source, target and translation
	/// bindings come in that sequence.
	/// </summary>
	public class TemplateChooserFeature : Feature
	{
		public override IEnumerable<INinjectModule> Modules
		{
			get
			{
				yield return new TemplateChooserModule();
				yield return new TemplateChooserSourceModule();
				yield return new TemplateChooserTargetModule();
				yield return new ViewTranslationsModule();
			}
		}
	}
}
