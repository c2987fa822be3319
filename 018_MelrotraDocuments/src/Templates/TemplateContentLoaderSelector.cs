/*
 * Maps a template file extension to the content loader the factory supplies for it.
 */
namespace Melrotra.Documents.Templates
{
    using System;

    public class TemplateContentLoaderSelector
    {
        private readonly ITemplateContentLoaderFactory templateContentLoaderFactory;

        public TemplateContentLoaderSelector(ITemplateContentLoaderFactory templateContentLoaderFactory)
        {
            this.templateContentLoaderFactory = templateContentLoaderFactory;
        }

        public virtual ITemplateContentLoader Select(string templateExtension)
        {
            // The extension must include its dot and is matched case-insensitively, e.g. ".OWS"
            // picks the smart loader. Anything else, ".dotx" included, throws ArgumentException.
            switch (templateExtension.ToLowerInvariant())
            {
                case ".ows":
                    return this.templateContentLoaderFactory.GetSmartTemplateContentLoader();
                case ".owt":
                    return this.templateContentLoaderFactory.GetMasterTemplateContentLoader();
            }

            throw new ArgumentException("No template file loader for template extension: " + templateExtension);
        }
    }
}
