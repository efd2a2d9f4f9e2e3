/*
 * Web API is configured first, then the MVC route, so a request matching a Web API route is taken
 * there before the generic controller/action pattern.
 */
using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;

namespace belmedor.api.Belmedor
{
    public class WebApiApplication : HttpApplication
    {
        protected void Application_Start()
        {
            GlobalConfiguration.Configure(WebApiConfig.Register);
            // the MVC controllers (ClientServerWebApi's IRDSendController): after Web API's routes
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}", new { id = UrlParameter.Optional });
        }
    }
}
