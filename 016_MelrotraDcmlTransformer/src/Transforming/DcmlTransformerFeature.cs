/*
 * Bundles what the transformer needs into one feature: its own bindings, the instruction
 * transformer bindings and logging. It also declares the file system feature as a prerequisite,
 * and new module instances are created on every enumeration.
 */
using System.Collections.Generic;
using Ninject.Features;
using Ninject.Modules;
using Melrotra.Dcml.InstructionTransforming;
using Melrotra.IO;
using Melrotra.Logging;

namespace Melrotra.DcmlTransformer.Transforming
{
    public class DcmlTransformerFeature : Feature
    {
        public override IEnumerable<INinjectModule> Modules
        {
            get
            {
                yield return new DcmlTransformerModule();
                yield return new InstructionTransformerModule();
                yield return new LoggerModule();
            }
        } 

        public override IEnumerable<Feature> NeededFeatures
        {
            get
            {
                yield return new FileSystemFeature();
            }
        } 
    }
}
