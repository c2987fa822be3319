/*
 * Keeps the base module's bindings and adds a transient binding of ISharePointMetadataReader to
 * AsposeSharePointMetadataAccess.
 */
namespace Melrotra.Documents.DataEndpoints.SharePointMetadata
{
    using Ninject;

    public class AsposeSharePointMetadataModule : SharePointMetadataModuleBase
    {
        public override void Load()
        {
            base.Load();
            Bind<ISharePointMetadataReader>().To<AsposeSharePointMetadataAccess>().InTransientScope();
        }
    }
}
