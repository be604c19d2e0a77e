/*
 * Declares an empty public class that has no members or behaviour.
 */
using System.Net.Http;
using System.Web.Http;

namespace Total.Api.Controllers
{
    public class ActionResult
    {

    }

}
