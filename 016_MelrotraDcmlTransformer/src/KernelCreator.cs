/*
 * Builds the dependency container: a new kernel gets the transformer feature loaded into it and is
 * returned for resolving services.
 */
using Ninject;
using Ninject.Features;
using Ninject.Syntax;
using Melrotra.DcmlTransformer.Transforming;

namespace Melrotra.DcmlTransformer
{
    public class KernelCreator
    {
        public virtual IResolutionRoot CreateKernel()
        {
            var kernel = new MelrotraKernel();
            var featureModuleLoader = new FeatureModuleLoader(kernel);
            featureModuleLoader.Load(new DcmlTransformerFeature());
            return kernel;
        }
    }
}
