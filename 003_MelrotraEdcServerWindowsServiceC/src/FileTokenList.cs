using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace Melrotra.EdcServer.WindowsService.Contract
{
    /// <summary>
    /// A collection of file tokens.
    /// </summary>
    [CollectionDataContract]
    public class FileTokenList : Collection<string>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileTokenList"/> class.
        /// </summary>
        public FileTokenList()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileTokenList"/> class.
        /// </summary>
        public FileTokenList(IEnumerable<string> fileTokens)
            : base(new List<string>(fileTokens))
        {
        }
    }
}
