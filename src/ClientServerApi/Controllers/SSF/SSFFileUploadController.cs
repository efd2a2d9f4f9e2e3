/*
 * Declares an API controller with no actions, so it exposes no routes.
 */
using System.Web;
using System.Web.Http;

namespace ClientServerApi.Controllers.SSF
{
    public class SSFFileUploadController : ApiController
    {
    }
}
