/*
 * Describes AdoData to the data function grammar: its name, a single signature of exactly three
 * parameters, and how each occurrence gets its evaluable. The evaluable comes from the injected
 * factory.
 */
using System.Collections.Generic;
using Melrotra.Functions;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions.AdoData
{
    /// <summary>
    /// Registers AdoData(provider, connectionString, selectQuery) in the data function grammar.
    /// </summary>
    public class AdoDataEvaluableDescriptor : FunctionDescriptorWithArguments<IEvaluable>, IDataFunctionDescriptor
    {
        private readonly IAdoDataEvaluableFactory evaluableFactory;

        public AdoDataEvaluableDescriptor(IAdoDataEvaluableFactory evaluableFactory)
        {
            this.evaluableFactory = evaluableFactory;
        }

        public string Name => "AdoData";

        public IEnumerable<int> ParametersPerSignature => new[] { 3 };

        /// <summary>
        /// Each call asks the factory again, and the evaluable is bound transient, so every
        /// occurrence of AdoData gets its own instance and its own argument list.
        /// </summary>
        protected override IFunction CreateDocumentFunction()
        {
            return evaluableFactory.GetAdoDataEvaluable();
        }
    }
}
