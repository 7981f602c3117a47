/*
 * Registers HandleErrorAttribute globally so unhandled MVC action exceptions render the shared
 * error view.
 */
using System.Web;
using System.Web.Mvc;

namespace CommonPage
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
