/*
 * Registers the single Web API route api/{controller}/{id}, in which id may be left out.
 */
using System.Web.Http;

namespace DrariRex.WCF
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            config.Routes.MapHttpRoute("DefaultApi", "api/{controller}/{id}", new { id = RouteParameter.Optional });
        }
    }
}
