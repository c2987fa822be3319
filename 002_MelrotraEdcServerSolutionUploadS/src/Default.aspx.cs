using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ninject;
using Melrotra.Logging;

namespace Melrotra.EdcServer.SolutionUploadService
{
    public partial class Default : Page
    {

    }
}
