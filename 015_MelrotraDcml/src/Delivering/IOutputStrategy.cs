using Melrotra.Documents.Instruction.OutputInstructions;
using Melrotra.IO;
using Melrotra.Dcml.Outputs;

namespace Melrotra.Dcml.Delivering
{
    /// <summary>
    /// Output strategy that handles a <see cref="DeliveryMethod"/>
    /// </summary>
    public interface IOutputStrategy
    {
        /// <summary>
        /// Determines whether the given delivery method is supported
        /// </summary>
        /// <param name="deliveryMethod">The desired delivery method</param>
        /// <returns>True if a delivery method is supported, false otherwise</returns>
        bool SupportsDeliveryMethod(DeliveryMethod deliveryMethod);

        /// <summary>
        /// Executes the output strategy
        /// </summary>
        /// <param name="document">The document that needs to be outputted</param>
        /// <param name="filename">The name of the file that is outputted</param>
        /// <param name="outputDelivery">The output delivery containing settings for delivering the file</param>
        void Execute(File document, string filename, OutputDelivery outputDelivery);
    }
}
