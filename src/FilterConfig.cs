/*
 * Adds HandleErrorAttribute to every MVC action, so unhandled action exceptions can render the
 * shared Error view.
 */
using System.Web;
using System.Web.Mvc;

namespace hotel_managment_system
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
