namespace Melrotra.Dcml.InstructionTransforming
{
    /// <summary>
    /// Creates an <see cref="IInstructionTransformer"/>
    /// </summary>
    public interface IInstructionTransformerFactory
    {
        /// <summary>
        /// Gets the DCML  v0 -> 1 transformer.
        /// </summary>
        /// <returns>The DCML transformer</returns>
        IInstructionTransformer GetDcmlV0ToV1Transformer();
        /// <summary>
        /// Gets the OSC to DCML transformer.
        /// </summary>
        /// <returns>The OSC to DCML transformer</returns>
        IInstructionTransformer GetOscToDcmlV1Transformer();
    }
}
