/*
 * Binds the three master-property interfaces to one MasterPropertySetsHost binding, so all three
 * share that implementation and the InDocumentScope lifetime.
 */
using Ninject.Modules;
using Ninject.Syntax;
using Melrotra.MasterProperties;

namespace Melrotra.Documents.MasterProperties
{
    public class MasterPropertyModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IActiveMasterProperties, IMasterPropertySetsHost, IActiveMasterPropertySet>()
                .To<MasterPropertySetsHost>()
                .InDocumentScope<MasterPropertySetsHost>()
         ;
        }
    }
}
