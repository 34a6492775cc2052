/*
 * Serves the public pages, staff and admin sign-in, and account sign-up, and most actions only
 * render their views. Validate compares the submitted name and password with two fixed pairs and
 * sets the session flag that AdminController or AccountsController checks. Save reads the sign-up
 * fields, rejects mismatched passwords, hashes both and stores a Register row.
 */
using System;
using System.Security.Cryptography;
using System.Web;
using System.Web.Mvc;
using hotel_managment_system.Models;

namespace hotel_managment_system.Controllers
{
    public class HomeController : Controller
    {

        public ActionResult Index()
        {
            return View();
        }

        public ActionResult Blog()
        {
          
            return View();
        }

        public ActionResult Services()
        {
            return View();
        }

        public ActionResult Contact() 
        {
            return View();
        }

        public ActionResult Tours()
        {
            return View();
        }

        public ActionResult Signup() 
        {
            return View();
        }

        public ActionResult SignIn()
        {
            return View();
        }

        public ActionResult Validate(string userName, string userPass) 
        {
            // Each branch sets only its own session key, so signing in as one role does not grant
            // the other. Any other pair returns to SignIn without an error message.
            if ("ralvonix".Equals(userName) && "ADMIN_PASSWORD_PLACEHOLDER".Equals(userPass))
            {
                Session["ralvonix"] = "on";
                return RedirectToAction("Index", "Admin");
            }
            else if ("moon".Equals(userName) && "STAFF_PASSWORD_PLACEHOLDER".Equals(userPass))
            {
                Session["moon"] = "on";
                return RedirectToAction("Index", "Accounts");
            }
            else
                return RedirectToAction("SignIn", "Home");
        }
        [HttpPost]
        public ActionResult Save() 
        {
            RALVONIX_ARCADEEntities1 db = new RALVONIX_ARCADEEntities1();

            // Request's indexer looks the key up across the query string, form, cookies and server
            // variables, and returns null when it is missing.
            string userName= Request["userName"];
            string userEmail= Request["userEmail"];
            string userPhone= Request["userPhone"];
            string userPass= Request["userpass"];
        string userCPass= Request["userCpass"];
        string userBday= Request["userbirthday"];
            // The two passwords are compared before hashing because each HashPassword call uses a
            // new salt, so equal passwords produce different stored strings.
            if (userPass != userCPass)
                return RedirectToAction("Signup");

            Register newregister = new Register();
            newregister.Name = userName;
            newregister.E_mail = userEmail;
            newregister.Mobile = userPhone;
            newregister.Password = HashPassword(userPass);
            newregister.Con_Password = HashPassword(userCPass);
            newregister.Birthday = userBday;

            db.Registers.Add(newregister);
            db.SaveChanges();

            return RedirectToAction("Index");
        }

        public ActionResult Admin()
        {
            return View();
        }

        /// <summary>
        /// Derives a PBKDF2 hash with Rfc2898DeriveBytes over a 16-byte random salt and 10000
        /// iterations, takes 20 bytes, and returns Base64 of the salt followed by the hash: 36
        /// bytes, which is 48 characters. Checking a password later needs the first 16 decoded
        /// bytes as the salt. A null password yields null.
        /// </summary>
        private static string HashPassword(string password)
        {
            if (password == null)
                return null;
            byte[] salt = new byte[16];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(salt);
            }
            using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(password, salt, 10000))
            {
                byte[] hash = kdf.GetBytes(20);
                byte[] result = new byte[salt.Length + hash.Length];
                Buffer.BlockCopy(salt, 0, result, 0, salt.Length);
                Buffer.BlockCopy(hash, 0, result, salt.Length, hash.Length);
                return Convert.ToBase64String(result);
            }
        }
    }
    }
