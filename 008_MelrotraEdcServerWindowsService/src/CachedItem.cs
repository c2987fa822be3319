/*
 * Wraps a template list Structure so it can be stored per language code in the shared cache.
 */
using Melrotra.EdcServer.WizardService.Contract;

namespace Melrotra.EdcServer.WindowsService
{
    public class CachedItem
    {
        public CachedItem(Structure value)
        {
            this.Value = value;
        }

        public Structure Value { get; private set; }
    }
}
