/*
 * Static slots, visible process-wide, for the loaded master template contents and smart template
 * models; any code may read or replace them.
 */
using System.Collections.Generic;
using Melrotra.Documents.Templates;
using Melrotra.SmartTemplateUpdater.SmartTemplates;

namespace Melrotra.SmartTemplateUpdater
{
    public static class ReferenceHolder
    {
        public static IList<MasterTemplateContent> MasterTemplateContentList { get; set; }

        public static IReadOnlyCollection<SmartTemplateModel> SmartTemplateList { get; set; }
    }
}
