using System;
using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions.AdoData;
using Melrotra.IO.PathResolving.Resolving;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions.Replacing
{
    /// <summary>
    /// Creates an <see cref="IDataFunctionReplacer"/>
    /// </summary>
    public interface IDataFunctionReplacerFactory
    {
        /// <summary>
        /// Creates the <see cref="IDataFunctionReplacer"/>.
        /// </summary>
        /// <param name="pathResolver">The path resolver.</param>
        /// <param name="adoConnection">The ado connector.</param>
        /// <returns>The created <see cref="IDataFunctionReplacer"/>.</returns>
        [Obsolete("To be removed in 5.0")]
        IDataFunctionReplacer Create(IPathResolver pathResolver, IAdoConnection adoConnection);
    }
}
