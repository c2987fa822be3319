// Stand-in for Ninject.Web, which no package registry serves: only the members this project calls.
using System.Web.UI;

namespace Ninject.Web
{
    /// <summary>The base of pages with <c>[Inject]</c> members; <see cref="NinjectHttpModule"/> injects them before they load.</summary>
    public class PageBase : Page
    {
    }
}
