/*
 * Creates an ISolutionLoader. Ninject's factory extension implements it in SolutionLoaderModule,
 * and the three arguments are passed into the new loader's object graph.
 */
using Appccelerate.IO.Access;
using Melrotra.IO.PathResolving;
using Melrotra.Solutions.SolutionParts.DataItems.Databases.MasterProperties.SourceDefinitions;

namespace Melrotra.Solutions.Loading
{
    public interface ISolutionLoaderFactory
    {
        ISolutionLoader Create(IMasterPropertySourceDefinitionLoader masterPropertySourceDefinitionLoader, IEnvironmentFolder environmentFolder, IEnvironment environment);
    }
}
