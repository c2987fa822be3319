/*
 * Registers the preprocessor factory and binds IInstructionPreprocessor twice, once to
 * DcmlPreprocessor and once to OscPreprocessor. Each binding is named after the factory method
 * that returns it, so calling that method on IInstructionPreprocessorFactory resolves the matching
 * class.
 */
using Ninject.Extensions.Factory;
using Ninject.Modules;
using Melrotra.Dcml.InstructionPreprocessing.DcmlPreprocessing;
using Melrotra.Dcml.InstructionPreprocessing.OscPreprocessing;

namespace Melrotra.Dcml.InstructionPreprocessing
{
    public class InstructionPreprocessorModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IInstructionPreprocessorFactory>().ToFactory(() => new TypeMatchingArgumentInheritanceInstanceProvider()).InTransientScope();

            // The null arguments only let the lambda name GetDcmlPreprocessor; the binding uses
            // the method's name, not the values.
            Bind<IInstructionPreprocessor>()
                .To<DcmlPreprocessor>()
                .InTransientScope()
                .NamedLikeFactoryMethod((IInstructionPreprocessorFactory f) => f.GetDcmlPreprocessor(null, null, null));

            Bind<IInstructionPreprocessor>()
                .To<OscPreprocessor>()
                .InTransientScope()
                .NamedLikeFactoryMethod((IInstructionPreprocessorFactory f) => f.GetOscPreprocessor());
        }
    }
}
