/*
 * Registers the transformer factory and binds IInstructionTransformer to the DCML V0 transformer
 * and the OSC transformer. Each binding is named after its factory method, so
 * GetDcmlV0ToV1Transformer and GetOscToDcmlV1Transformer on IInstructionTransformerFactory resolve
 * the matching class, with a new instance for each call.
 */
using Ninject.Extensions.Factory;
using Ninject.Modules;
using Melrotra.Dcml.InstructionTransforming.DcmlTransforming;
using Melrotra.Dcml.InstructionTransforming.OscTransforming;

namespace Melrotra.Dcml.InstructionTransforming
{
    public class InstructionTransformerModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IInstructionTransformerFactory>().ToFactory().InTransientScope();

            Bind<IInstructionTransformer>()
                .To<DcmlV0ToV1Transformer>()
                .InTransientScope()
                .NamedLikeFactoryMethod((IInstructionTransformerFactory f) => f.GetDcmlV0ToV1Transformer());

            Bind<IInstructionTransformer>()
                .To<OscToDcmlV1Transformer>()
                .InTransientScope()
                .NamedLikeFactoryMethod((IInstructionTransformerFactory f) => f.GetOscToDcmlV1Transformer());
        }
    }
}
