/*
 * Binds ViewTranslator as the IViewTranslator only when no binding exists yet, so a module loaded
 * earlier can supply its own.
 */
using System.Linq;
using Ninject.Modules;

namespace Melrotra.Dcml.Translations
{
    public class ViewTranslationsModule : NinjectModule
    {
        public override void Load()
        {
            if (!Kernel.GetBindings(typeof(IViewTranslator)).Any())
            {
                Bind<IViewTranslator>().To<ViewTranslator>().InTransientScope();
            }
        }
    }
}
