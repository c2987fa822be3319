/*
 * Holds a view definition's identifier, which is set once by the constructor and is read-only from
 * outside.
 */
namespace Melrotra.Solutions.SolutionParts.DataItems.ViewDefinitions
{
    public class ViewDefinitionDataItem
    {
        public ViewDefinitionDataItem(string id)
        {
            this.Id = id;
        }

        public string Id { get; private set; }
    }
}
