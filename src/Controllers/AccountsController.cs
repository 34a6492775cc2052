/*
 * Handles staff work on guest accounts. Every action first checks that the session key "moon"
 * holds "on", which HomeController.Validate sets after a staff sign-in; otherwise it redirects to
 * Home/Index. The GET actions only render their views. The POST actions open a fresh
 * RALVONIX_ARCADEEntities1 context, then create, rename or remove an Account matched by its CNIC_
 * value, save, and redirect back to Index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using hotel_managment_system.Models;

namespace hotel_managment_system.Controllers
{
    public class AccountsController : Controller
    {
        public accountRepositary repo;
        //
        // GET: /Accounts/

        public AccountsController(accountRepositary ac) {
            repo = ac;
        }

        public ActionResult Index()
        {
            // Session values are objects, so the null check comes first, and Equals then compares
            // the stored value with the string "on"; a missing key or any other value sends the
            // user to the home page.
            if (Session["moon"]!=null && Session["moon"].Equals("on"))
            return View();
            else
                return RedirectToAction("Index", "Home");

        }
     
        public ActionResult Update() {
           if (Session["moon"] != null && Session["moon"].Equals("on"))
                return View();
           else
               return RedirectToAction("Index", "Home");
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeleteInfo(string clientcnic)
        {
            if (Session["moon"]!=null && Session["moon"].Equals("on"))
            {
                RALVONIX_ARCADEEntities1 db = new RALVONIX_ARCADEEntities1();

                // Loads every account into memory and scans it in order. Only the first account
                // whose CNIC_ equals clientcnic is removed, and the loop stops there. If none
                // match, nothing is saved and the redirect still happens.
                Account[] arr = db.Accounts.ToArray();
                for (int i = 0; i < arr.Length; i++)
                {
                    if (arr[i].CNIC_.Equals(clientcnic))
                    {
                        db.Accounts.Remove(arr[i]);
                        db.SaveChanges();
                        break;
                    }
                }
                return RedirectToAction("Index");
            }
            else
                return RedirectToAction("Index", "Home");
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult UpdateInfo(string clientName, string clientcnic)
        {
            if (Session["moon"] != null && Session["moon"].Equals("on"))
            {
                RALVONIX_ARCADEEntities1 db = new RALVONIX_ARCADEEntities1();
                Account temp = new Account();
                Account[] arr = db.Accounts.ToArray();
                bool found = false;

                for (int i = 0; i < arr.Length; i++)
                {
                    // The match is exact, case-sensitive string equality, so "12345" does not
                    // match " 12345".
                    if (arr[i].CNIC_.Equals(clientcnic))
                    {
                        temp = arr[i];
                        temp.Name = clientName;
                        found = true;
                        break;
                    }
                }

                // Only the matched entity, already tracked by db from the ToArray load, is marked
                // Modified, so SaveChanges writes all of its columns; with no match nothing is
                // written.
                if (found)
                {
                    db.Entry(temp).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
                    db.SaveChanges();
                }
                return RedirectToAction("Index");
            }
            else
                return RedirectToAction("Index", "Home");
        }
        
        public ActionResult Delete() 
        {
            if (Session["moon"] != null && Session["moon"].Equals("on"))
                return View();
            else
                return RedirectToAction("Index", "Home");
        }

        /// <summary>
        /// Copies the ten form strings into a new Account as they are, with no parsing or checks,
        /// and inserts it. Id is not set here.
        /// </summary>
        [HttpPost]
        public ActionResult Save(string clientName, string clientcnic, string clientcountry, string clientcity, string clientbooktime, string clientdays, string clientEmail, string clientPhone, string clientroomno, string clientfloor)
        {
            if (Session["moon"] != null && Session["moon"].Equals("on"))
            {
                RALVONIX_ARCADEEntities1 db = new RALVONIX_ARCADEEntities1();
                Account ac = new Account();
                ac.Booking_Time = clientbooktime;
                ac.City = clientcity;
                ac.CNIC_ = clientcnic;
                ac.Country = clientcountry;
                ac.Duration = clientdays;
                ac.Email = clientEmail;
                ac.Mobile_ = clientPhone;
                ac.Floor_ = clientfloor;
                ac.Name = clientName;
                ac.Room_ = clientroomno;
                db.Accounts.Add(ac);
                db.SaveChanges();

                return RedirectToAction("Index", "Accounts");
            }
            else 
                return RedirectToAction("Index", "Home");
        }

    }
}
