/*
 * Adds one Account through a short-lived context that each Save call creates, saves and disposes.
 */
using System.Web;

namespace hotel_managment_system.Models
{
    public class accountRepositary : IaccountRepositary
    {
        public void Save(Account ac)
        {
            using (RALVONIX_ARCADEEntities1 db = new RALVONIX_ARCADEEntities1())
            {
                db.Accounts.Add(ac);
                db.SaveChanges();
            }
        }
    }
}
