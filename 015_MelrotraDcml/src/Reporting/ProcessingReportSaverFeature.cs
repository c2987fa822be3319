/*
 * Exposes the report saver bindings as a Ninject feature whose only module is
 * ProcessingReportSaverModule.
 */
using System.Collections.Generic;
using Ninject.Features;
using Ninject.Modules;

namespace Melrotra.Dcml.Reporting
{
    public class ProcessingReportSaverFeature : Feature
    {
        public override IEnumerable<INinjectModule> Modules
        {
            get
            {
                yield return new ProcessingReportSaverModule();
            }
        }
    }
}
