using System.Collections.Generic;

namespace Melrotra.Dcml.TemplateChooser.SearchResult
{
    /// <summary>
    /// Represents a filter for a item that need to share another item with specified properties
    /// 
    /// EXAMPLE:
    /// 
    /// <code>
    /// var fileFilter = new PropertyFilter();
    /// 
    /// fileFilter.DirectoryMeetsCriteria("Formulario 1340-MG");
    /// bool filteredDirectory = true
    /// 
    /// var properties = new List&lt;KeyValuePair&lt;string, string&gt;&gt;();
    /// 
    /// fileFilter.FileMeetsCriteria("1340-MG.xml",properies);
    /// bool filteredFile1 = false
    /// 
    /// fileFilter.FileMeetsCriteria("1340-MG.docx",properies);
    /// bool filteredFile2 = true
    /// </code>
    /// </summary>
    public interface ITemplateItemFilter
    {
        /// <summary>
        /// Gets or sets the criteria.
        /// </summary>
        /// <value>
        /// The criteria.
        /// </value>
        string Criteria { get; set; }

        /// <summary>
        /// Determines whether the specified file meets filter criterion.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <param name="matchedProperties">The matchedProperty.</param>
        bool FileMeetsCriteria(string file, IList<KeyValuePair<string, string>> matchedProperties);

        /// <summary>
        /// Determines whether the specified directory meets filter criterion.
        /// </summary>
        /// <param name="directoryPath">The directory path.</param>
        bool DirectoryMeetsCriteria(string directoryPath);
    }
}
