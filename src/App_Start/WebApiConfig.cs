/*
 * Registers the Web API routes, with attribute routes ahead of the api/{controller}/{id}
 * convention, and lets the JSON formatter answer requests that accept text/html.
 */
using System.Net.Http.Headers;
using System.Web.Http;

namespace belmedor.api.Belmedor
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            config.MapHttpAttributeRoutes();

            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );

            // With this, a browser asking for text/html gets JSON.
            config.Formatters.JsonFormatter.SupportedMediaTypes.Add(new MediaTypeHeaderValue("text/html"));
        }
    }
}
