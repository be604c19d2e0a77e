/*
 * Starts Web API when the application starts and adds CORS headers to every incoming request
 * before routing.
 */
using System;
using System.Web;
using System.Web.Http;

namespace Total.Api
{
    public class WebApiApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            GlobalConfiguration.Configure(WebApiConfig.Register);
        }
        protected void Application_BeginRequest(object sender, EventArgs e)
        {
            // Every response, whether preflight or not, allows any origin.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            if (HttpContext.Current.Request.HttpMethod == "OPTIONS")
            {
                HttpContext.Current.Response.AddHeader("Cache-Control", "no-cache");
                HttpContext.Current.Response.AddHeader("Access-Control-Allow-Credentials", "true");
                HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "GET, POST, PUT, DELETE,OPTIONS");
                HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Accept, Authorization");
                // Lets the browser cache the preflight answer for 1728000 seconds, which is 20
                // days.
                HttpContext.Current.Response.AddHeader("Access-Control-Max-Age", "1728000");
                HttpContext.Current.Response.ContentType = "json";
                // Ending the response here stops an OPTIONS preflight before it reaches Web API,
                // so no controller action runs for it.
                HttpContext.Current.Response.End();
            }
        }
    }
}
