/*
 * Registers the bookmark function with Ninject. BookmarkEvaluable is bound for both IEvaluable and
 * IFunction under the name of GetBookmarkValueEvaluable, so the generated factory resolves it. The
 * descriptor joins the IFunctionDescriptor set.
 */
using System.Linq.Expressions;
using Ninject.Extensions.Factory;
using Ninject.Modules;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.Bookmark
{
    public class BookmarkFunctionModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IEvaluable, IFunction>().To<BookmarkEvaluable>().InTransientScope()
                .NamedLikeFactoryMethod(
                    (IBookmarkEvaluableFactory f) => f.GetBookmarkValueEvaluable());
            Bind<IBookmarkEvaluableFactory>().ToFactory().InTransientScope();
            Bind<IFunctionDescriptor>().To<BookmarkEvaluableDescriptor>().InTransientScope();
        }
    }
}
