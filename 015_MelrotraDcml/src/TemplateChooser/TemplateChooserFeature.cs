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
		/// <summary>
		/// The chooser's views are WPF types: they are bound where WPF is (.NET Framework), not under Mono, which has none,
		/// so that a program that never shows the chooser (the EDC server) starts there.
		/// </summary>
		public static bool WpfIsPresent => System.Type.GetType("System.Windows.Window, PresentationFramework, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35") != null;

		public override IEnumerable<INinjectModule> Modules
		{
			get
			{
				yield return new TemplateChooserModule();
				if (WpfIsPresent)
				{
					yield return new TemplateChooserSourceModule();
					yield return new TemplateChooserTargetModule();
				}

				yield return new ViewTranslationsModule();
			}
		}
	}
}
