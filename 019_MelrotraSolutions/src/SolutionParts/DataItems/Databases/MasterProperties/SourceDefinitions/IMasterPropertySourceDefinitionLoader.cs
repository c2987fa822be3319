/*
 * Reads master-property source definitions from an absolute path. A loader instance is supplied
 * through ISolutionLoaderFactory.Create.
 */
using Appccelerate.IO;
using System.Collections.Generic;

namespace Melrotra.Solutions.SolutionParts.DataItems.Databases.MasterProperties.SourceDefinitions
{
    public interface IMasterPropertySourceDefinitionLoader
    {
        IEnumerable<MasterPropertySourceDefinition> Load(AbsoluteFilePath masterPropertySourceDefinitionPath);
    }
}
