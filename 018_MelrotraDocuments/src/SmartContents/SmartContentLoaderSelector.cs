/*
 * Chooses the smart content loader by file extension, compared case-insensitively: .owc gets the
 * OWC loader, .docx gets the DOCX loader, and any other extension gives a not-selected result.
 */
using System.IO;

namespace Melrotra.Documents.SmartContents
{
    public class SmartContentLoaderSelector
    {
        private readonly ISmartContentLoaderFactory smartContentLoaderFactory;

        public SmartContentLoaderSelector(ISmartContentLoaderFactory smartContentLoaderFactory)
        {
            this.smartContentLoaderFactory = smartContentLoaderFactory;
        }

        public virtual LoaderSelectionResult Select(Appccelerate.IO.AbsoluteFilePath smartContentPath)
        {
            // The path is cast to string via AbsolutePath. For example, Offer.DOCX yields .DOCX,
            // which is lowered to .docx. A null extension is treated as empty and so also ends as
            // not selected.
            switch ((Path.GetExtension((string)(Appccelerate.IO.AbsolutePath)smartContentPath) ?? string.Empty).ToLowerInvariant())
            {
                case ".owc":
                    return LoaderSelectionResult.CreateSelected(this.smartContentLoaderFactory.GetOwcSmartContentLoader());
                case ".docx":
                    return LoaderSelectionResult.CreateSelected(this.smartContentLoaderFactory.GetDocxSmartContentLoader());
            }

            return LoaderSelectionResult.CreateNotSelected();
        }
    }
}
