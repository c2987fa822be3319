/*
 * Transformer for DCML without a Version attribute, using the embedded XSLT resource named by
 * ResourceName.
 */
using Melrotra.Logging;

namespace Melrotra.Dcml.InstructionTransforming.DcmlTransforming
{
    public class DcmlV0ToV1Transformer : InstructionTransformer
    {
        public const string ResourceName = "DcmlV0ToV1Transformer";

        public DcmlV0ToV1Transformer(ILogger logger)
            : base(ResourceName, logger)
        {
        }
    }
}
