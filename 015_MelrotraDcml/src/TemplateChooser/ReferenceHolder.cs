/*
 * Holds two process-wide concurrent dictionaries keyed by string; neither is initialized here, so
 * both stay null until assigned.
 */
namespace Melrotra.Dcml.TemplateChooser
{
	using System.Collections.Concurrent;
	using System.Collections.Generic;

	public static class ReferenceHolder
	{
		public static ConcurrentDictionary<string, IList<ITemplateChooserItemViewModel>> TemplateChooserItemList { get; set; }

		public static ConcurrentDictionary<string, string> DisplayNameList { get; set; }
	}
}
