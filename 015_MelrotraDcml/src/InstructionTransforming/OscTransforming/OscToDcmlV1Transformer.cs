/*
 * Transformer for instructions with a Parameters root, using the embedded XSLT resource named by
 * ResourceName.
 */
using Melrotra.Logging;

namespace Melrotra.Dcml.InstructionTransforming.OscTransforming
{
    public class OscToDcmlV1Transformer : InstructionTransformer
    {
        public const string ResourceName = "OscToDcmlV1Transformer";

        public OscToDcmlV1Transformer(ILogger logger)
            : base(ResourceName, logger)
        {
        }
    }
}
