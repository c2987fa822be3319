/*
 * Describes the variadic function named "Block", whose name is also public as a constant. It
 * creates BlockEvaluable instances through the injected factory.
 */
using Melrotra.Functions.VariadicFunctions;

namespace Melrotra.Functions.Block
{
    public class BlockEvaluableDescriptor : VariadicFunctionDescriptorWithArguments, IVariadicFunctionDescriptor
    {
        /// <summary>
        /// Being const, this value is compiled into any code that refers to it.
        /// </summary>
        public const string BlockFunctionName = "Block";

        private readonly IBlockEvaluableFactory evaluableFactory;

        public BlockEvaluableDescriptor(IBlockEvaluableFactory evaluableFactory)
        {
            this.evaluableFactory = evaluableFactory;
        }

        public string Name => BlockFunctionName;

        /// <summary>
        /// The binding is transient, so each call returns a new BlockEvaluable.
        /// </summary>
        protected override IFunction CreateDocumentFunction()
        {
            return evaluableFactory.GetBlockEvaluable();
        }
    }
}
