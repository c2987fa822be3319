/*
 * Ninject feature for instruction preprocessing. It names the instruction function replacer, data
 * function replacer and path resolving features it needs, and it supplies the preprocessor and
 * transformer modules. Because the transformer module is included here, the transformers the
 * preprocessors select come with this feature.
 */
using System.Collections.Generic;
using Ninject.Extensions.Factory;
using Ninject.Features;
using Ninject.Modules;
using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions.Replacing;
using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.Replacing;
using Melrotra.Dcml.InstructionTransforming;
using Melrotra.IO.PathResolving.Resolving;

namespace Melrotra.Dcml.InstructionPreprocessing
{
    public class InstructionPreprocessorFeature : Feature
    {
        public override IEnumerable<Feature> NeededFeatures
        {
            get
            {
                yield return new InstructionFunctionReplacerFeature();
                yield return new DataFunctionReplacerFeature();
                yield return new PathResolvingFeature();
            }
        }

        public override IEnumerable<INinjectModule> Modules
        {
            get
            {
                yield return new InstructionPreprocessorModule();
                yield return new InstructionTransformerModule();
            }
        }
    }
}
