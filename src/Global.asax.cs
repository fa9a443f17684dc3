/*
 * Application class for Global.asax, with no event handlers of its own.
 */
using System.Web;

namespace ASP
{
    public class global_asax : HttpApplication
    {
    }
}
