/*
 * Builds a MelrotraKernel and loads EdcServerWindowsServiceFeature into it through a
 * FeatureModuleLoader. The method is virtual, so subclasses can replace it.
 */
using Ninject;
using Ninject.Features;

namespace Melrotra.EdcServer.WindowsService;

public class KernelCreator
{
    public virtual IKernel CreateKernel()
    {
        IKernel kernel = new MelrotraKernel(); 

        var loader = new FeatureModuleLoader(kernel);
        loader.Load(new EdcServerWindowsServiceFeature());

        return kernel;
    }
}
