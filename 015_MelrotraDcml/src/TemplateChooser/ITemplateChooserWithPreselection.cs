using Appccelerate.IO;
using System.Collections.Generic;

namespace Melrotra.Dcml.TemplateChooser
{
    /// <summary>
    /// Template Chooser component with an preselection
    /// </summary>
    public interface ITemplateChooserWithPreselection
    {
        /// <summary>
        /// Shows the template chooser.
        /// </summary>
        /// <param name="preselectedTemplateFiles">Preselected template files</param>
        /// <returns>Contains the chosen item</returns>
        string ShowTemplateChooser(IEnumerable<AbsoluteFilePath> preselectedTemplateFiles);
    }
}
