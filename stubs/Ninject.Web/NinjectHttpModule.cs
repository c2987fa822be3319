// Stand-in for Ninject.Web, which no package registry serves: only the members this project calls.
using System.Web;
using System.Web.UI;
using Ninject.Web.Common;

namespace Ninject.Web
{
    /// <summary>
    /// Injects the page that handles a request, its master page and its user controls (their <c>[Inject]</c> methods and
    /// properties) once the control tree is built, before the page loads.
    /// </summary>
    public class NinjectHttpModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.PreRequestHandlerExecute += (sender, e) =>
            {
                if (((HttpApplication)sender).Context.Handler is Page page)
                {
                    page.InitComplete += (s, args) => Inject(page);
                }
            };
        }

        public void Dispose()
        {
        }

        private static void Inject(Control control)
        {
            if (control is Page || control is UserControl)
            {
                new Bootstrapper().Kernel.Inject(control);
            }

            foreach (Control child in control.Controls)
            {
                Inject(child);
            }
        }
    }
}
