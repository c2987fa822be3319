/*
 * Produces bookmark names, each a newly generated GUID in string form.
 */
using System;

namespace Melrotra.Documents.DocumentFunctions.InsertContent
{
    public class BookmarkNameGenerator : IBookmarkNameGenerator
    {
        public string New()
        {
            return Guid.NewGuid().ToString();
        }
    }
}
