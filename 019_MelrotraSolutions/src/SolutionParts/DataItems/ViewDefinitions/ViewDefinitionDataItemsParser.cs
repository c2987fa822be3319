/*
 * Lists view definitions by scanning folders on disk rather than reading the solution file. Each
 * solution root whose allowed items include orvw is searched recursively for .orvw files, and each
 * file becomes a view definition named after the file. The roots come from the solution root data,
 * resolved through the container dependency.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Melrotra.IO;
using Melrotra.Solutions.SolutionParts.DataItems.SolutionRoots;
namespace Melrotra.Solutions.SolutionParts.DataItems.ViewDefinitions
{
    public class ViewDefinitionDataItemsParser : DataItemParser, ISolutionPartParser<IViewDefinitionDataItems>
    {
        private readonly SolutionContainerDependency<ISolutionRootDataItems> solutionRootDataItems;
        private readonly IFileSystem fileSystem;


        public ViewDefinitionDataItemsParser(SolutionContainerDependency<ISolutionRootDataItems> solutionRootDataItems, IFileSystem fileSystem)
        {
            this.solutionRootDataItems = solutionRootDataItems;
            this.fileSystem = fileSystem;
        }


        public int Dependencies => ParsingDependencies.DependsOnSolutionRootDataItem;


        public object Parse(XDocument solutionFileDocument, string solutionLoadPath, string locationType)
        {
            var viewDefinitionDataItems = new ViewDefinitionDataItems();

            foreach (var solutionRootDataItem in solutionRootDataItems.Resolve().SolutionRoots)
            {
                if (!AreViewDefinitionsAllowed(solutionRootDataItem))
                {
                    continue;
                }
                
                var viewDefinitionFiles = fileSystem.GetFilesOfRecursive(solutionRootDataItem.AbsoluteFolderPath, "*.orvw");
                foreach (var viewDefinitionFile in viewDefinitionFiles)
                {
                    // The Id is the file name without its extension; for example, a found file
                    // Sub\Report.orvw yields Report.
                    var viewDefinitionDataItem = new ViewDefinitionDataItem(Path.GetFileNameWithoutExtension((string)viewDefinitionFile));
                    viewDefinitionDataItems.AddViewDefinition(viewDefinitionDataItem);
                }
            }

            return viewDefinitionDataItems;
        }
        
        
        private static bool AreViewDefinitionsAllowed(SolutionRootDataItem solutionRootDataItem)
        {
            // Matches only the exact, case-sensitive string orvw, so a root with no allowed items
            // is skipped.
            return solutionRootDataItem.AllowedSolutionItems.Any(x => x.Equals("orvw"));
        }
    }
}
