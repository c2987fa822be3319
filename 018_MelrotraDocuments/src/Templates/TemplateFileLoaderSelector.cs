/*
 * Picks a file loader from the extension of a full template path. Ows and owt archives go to their
 * own loaders, and dotx and docx files share the Word loader.
 */
namespace Melrotra.Documents.Templates
{
    using System;
    using System.IO;

    public class TemplateFileLoaderSelector
    {
        private readonly ITemplateFileLoaderFactory templateFileLoaderFactory;

        public TemplateFileLoaderSelector(ITemplateFileLoaderFactory templateFileLoaderFactory)
        {
            this.templateFileLoaderFactory = templateFileLoaderFactory;
        }

        public virtual ITemplateFileLoader Select(string templateLocation)
        {
            // Lowering the whole path first makes the match case-insensitive, e.g.
            // "C:\T\Letter.DOCX" yields ".docx". The exception message shows the extension in its
            // original case.
            switch (Path.GetExtension(templateLocation.ToLowerInvariant()))
            {
                case ".ows":
                    return this.templateFileLoaderFactory.GetSmartTemplateFileLoader();
                case ".owt":
                    return this.templateFileLoaderFactory.GetMasterTemplateFileLoader();
                case ".dotx":
                case ".docx":
                    return this.templateFileLoaderFactory.GetWordTemplateFileLoader();
            }

            throw new ArgumentException("No template file loader for template extension: " + Path.GetExtension(templateLocation));
        }
    }
}
