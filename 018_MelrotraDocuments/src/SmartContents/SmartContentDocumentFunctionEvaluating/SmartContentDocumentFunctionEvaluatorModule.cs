/*
 * Registers the evaluator and its factory interface with Ninject, both in transient scope so each
 * resolution yields a new instance; the factory is generated by Ninject's factory extension.
 */
using Ninject.Extensions.Factory;
using Ninject.Modules;

namespace Melrotra.Documents.SmartContents.SmartContentDocumentFunctionEvaluating
{
    public class SmartContentDocumentFunctionEvaluatorModule : NinjectModule
    {
        public override void Load()
        {
            this.Bind<ISmartContentDocumentFunctionEvaluatorFactory>().ToFactory(() => new TypeMatchingArgumentInheritanceInstanceProvider()).InTransientScope();

            this.Bind<ISmartContentDocumentFunctionEvaluator>().To<SmartContentDocumentFunctionEvaluator>().InTransientScope();
        }
    }
}
