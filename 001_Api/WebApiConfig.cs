/*
 * Registers attribute routes, a binding rule for IFormFile parameters and one convention route.
 */
using System.Web.Http;
using Total.Api.Controllers;

namespace Total.Api
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Web API routes
            config.MapHttpAttributeRoutes();
            config.ParameterBindingRules.Add(typeof(IFormFile), descriptor => new ArchivoFormularioBinding(descriptor));

            // Because {action} is in the template, POST api/Cliente/GetClientes reaches
            // ClienteController.GetClientes, so renaming a method changes its URL.
            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{action}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );
        }
    }
}
