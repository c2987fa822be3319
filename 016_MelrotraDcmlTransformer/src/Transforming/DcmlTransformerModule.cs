/*
 * Registers the transformer and its file-handling services with the kernel, each in transient
 * scope so every resolution yields a new instance.
 */
using Ninject.Extensions.Factory;
using Ninject.Modules;
using Melrotra.Dcml.InstructionFileLoading;
using Melrotra.DcmlTransformer.OscFileTransforming;

namespace Melrotra.DcmlTransformer.Transforming
{
    public class DcmlTransformerModule : NinjectModule
    {
        public override void Load()
        {
            // ToFactory generates the IDcmlTransformerFactory implementation at runtime; its
            // Create resolves ITransformer from the kernel.
            this.Bind<IDcmlTransformerFactory>().ToFactory().InTransientScope();
            this.Bind<ITransformer>().To<Transformer>().InTransientScope();

            this.Bind<InstructionFileLoader>().ToSelf().InTransientScope();
            this.Bind<XmlPrologueFunctionResolver>().ToSelf().InTransientScope();
            this.Bind<XmlEncodingReader>().ToSelf().InTransientScope();
            this.Bind<OscFileTransformer>().ToSelf().InTransientScope();
        }
    }
}
