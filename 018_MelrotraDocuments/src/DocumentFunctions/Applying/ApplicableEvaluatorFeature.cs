/*
 * Supplies the Ninject modules for applying functions: the applicable evaluator bindings, followed
 * by logging.
 */
using System.Collections.Generic;
using Ninject.Features;
using Melrotra.Logging;

namespace Melrotra.Documents.DocumentFunctions.Applying
{
    public class ApplicableEvaluatorFeature : Feature
    {
        public override IEnumerable<Ninject.Modules.INinjectModule> Modules
        {
            get
            {
                yield return new ApplicableEvaluatorModule();
                yield return new LoggerModule();
            }
        }
    }
}
