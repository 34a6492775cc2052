/*
 * Shows the admin dashboard figures. Both actions require the session key "ralvonix" to equal
 * "on", which HomeController.Validate sets; otherwise they redirect to Home/Index. Index computes
 * the figures from all accounts and renders them. Save first stores any uploaded files, then
 * computes the same figures and renders the Index view.
 */
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using hotel_managment_system.Models;
namespace hotel_managment_system.Controllers
{
    public class AdminController : Controller
    {
        //
        // GET: /Admin/

        public ActionResult Index()
        {
            if (Session["ralvonix"] != null && Session["ralvonix"].Equals("on"))
            {
                RALVONIX_ARCADEEntities1 db = new RALVONIX_ARCADEEntities1();
                int count = db.Accounts.Count();
                int reserved = 0;
                Account[] arr = db.Accounts.ToArray();

                // An account counts as one reserved room when Room_ is non-null and non-empty, so
                // two accounts naming the same room count twice.
                for (int i = 0; i < arr.Length; i++)
                {
                    if (arr[i].Room_ != null)
                        if (arr[i].Room_.Length > 0)
                            reserved++;
                }
                ViewBag.TotalClients = count;
                ViewBag.ReservedRooms = reserved;
                // The totals are fixed formulas: with 3 reserved accounts, VacantRooms is 200 - 3
                // = 197 and TotalIncome is 3 * 1000 = 3000. More than 200 reserved gives a
                // negative vacancy.
                ViewBag.VacantRooms = 200 - reserved;
                ViewBag.TotalIncome = reserved * 1000;

                return View();
            }
            else
                return RedirectToAction("Index", "Home");
        }
        public ActionResult Save()
        {
            if (Session["ralvonix"] != null && Session["ralvonix"].Equals("on"))
            {
                for (int i = 0; i < Request.Files.Count; i++)
                {
                    HttpPostedFileBase file = Request.Files[i];
                    // Path.GetFileName keeps only the last segment of the client-supplied name, so
                    // each file lands directly in ~/Files under that name.
                    file.SaveAs(Server.MapPath("~/Files/" + Path.GetFileName(file.FileName)));
                }
                ////aggregate code

                RALVONIX_ARCADEEntities1 db = new RALVONIX_ARCADEEntities1();
                int count = db.Accounts.Count();

                int reserved = 0;
                Account[] arr = db.Accounts.ToArray();

                for (int i = 0; i < arr.Length; i++)
                {
                    if (arr[i].Room_ != null)
                        if (arr[i].Room_.Length > 0)
                            reserved++;
                }
                ViewBag.TotalClients = count;
                ViewBag.ReservedRooms = reserved;
                ViewBag.VacantRooms = 200 - reserved;
                ViewBag.TotalIncome = reserved * 1000;


                return View("Index");
            }
            else
                return RedirectToAction("Index", "Home");
        }
    }
}
