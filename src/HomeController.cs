/*
 * Serves an online shop for mobiles and laptops through one MVC controller backed by a single LINQ
 * to SQL data context, which every action reads and changes before calling SubmitChanges. Login
 * state lives in the session: login sets the "login", "person", "userEmail" and "userId" keys, and
 * the admin, cart and order actions read them back to decide access and whose rows to touch.
 * Products flow from the catalog tables into the carts table via addToCart, from carts or a direct
 * purchase into makeOrders, and from makeOrders into Sales when an admin delivers an order. Order
 * placement and the contact form send a notification message over SMTP, and a send failure is
 * caught without stopping the database changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using EADPostMid.Models;
using System.Net.Mail;

namespace Mobile_Project_MVC.Controllers
{
    /// <summary>
    /// Admin-only actions guard themselves with isAdmin and send everyone else to loginP, while
    /// catalog listings and product pages run without any login check.
    /// </summary>
    public class HomeController : Controller
    {
        /// <summary>
        /// One data context per controller instance, so rows queued with InsertOnSubmit or
        /// DeleteOnSubmit in an action are written only when that action calls SubmitChanges.
        /// </summary>
        private DataClasses1DataContext dc = new DataClasses1DataContext();
        /// <summary>
        /// Cart item counter kept in Session["count"]; the getter uses an as int? cast, so when the
        /// session holds the string "no items" (set beside each reset) or nothing at all, it reads
        /// as 0 and the next addToCart stores 1.
        /// </summary>
        int count { get { return Session["count"] as int? ?? 0; } set { Session["count"] = value; } }
        /// <summary>
        /// Allowed upload extensions; uploads compare the lower-cased extension, so "Photo.JPG"
        /// passes as ".jpg" and a file with no extension does not.
        /// </summary>
        static string[] pictures = { ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".webp" };
        /// <summary>
        /// True only when both session keys match exactly, so a user session (person "user") or a
        /// logged-out one (login "abc" after logout) fails.
        /// </summary>
        bool isAdmin() { return (string)Session["login"] == "login" && (string)Session["person"] == "admin"; }
        /// <summary>
        /// Checks credentials against admins when the email field is the literal "admin", otherwise
        /// against users, and always redirects to loginP; the outcome is written into
        /// Session["person"] as "admin", "user" or "Not Valid".
        /// </summary>
        public ActionResult login()
        {
            string email = Request["email"];
            int flag = 1;
            admins adm = new admins();
            users us = new users();
            if (email == "admin")  // adm id is admin
            {
                try
                {
                    // The row must match both email and password; First throws when none does, and
                    // the catch turns that into flag 0, which is how a wrong email or password is
                    // detected.
                    adm = dc.admins.First(b => b.email == Request["email"] && b.password == Request["pass"]);
                }
                catch (Exception e)
                {
                    flag = 0;
                }
            }
            else // user id
            {
                try
                {
                    // Same lookup against users for every email other than "admin".
                    us = dc.users.First(b => b.email == Request["email"] && b.password == Request["pass"]);
                }
                catch (Exception e)
                {
                    flag = 0;
                }
            }
            // Only a row loaded from admins can carry the "admin" type, so this branch is reached
            // only after a successful admin lookup.
            if (email == adm.email && adm.type == "admin")
            {
                Session["login"] = "login";
                Session["person"] = "admin";
                return RedirectToAction("loginP");
            }
            else
            {
                // On the user path adm is still the empty object built above, so this test comes
                // down to flag: 1 means the users lookup found the row.
                if (adm.email != email && flag == 1)
                {
                    Session["login"] = "login";
                    Session["person"] = "user";
                    // These keys feed later actions: userId filters carts and stamps orders, and
                    // userEmail goes onto cart rows.
                    Session["user1"] = us.name;
                    Session["userEmail"] = us.email;
                    Session["userId"] = us.Id;
                    return RedirectToAction("loginP");
                }
            }
            // Reached when either lookup failed; the login key is left as it was.
            Session["person"] = "Not Valid";
            return RedirectToAction("loginP");
        }
        /// <summary>
        /// Overwrites the password of the first admin row whose password differs from the submitted
        /// one; if none differs, First throws, the catch swallows it and SubmitChanges has nothing
        /// to write.
        /// </summary>
        public ActionResult updateAd()
        {
            if (!isAdmin()) return RedirectToAction("loginP");
            try {
                admins adm = dc.admins.First(b => b.password != Request["pass"]);
                adm.password = Request["pass"];
            }
            catch(Exception e) { }
            dc.SubmitChanges();
            return RedirectToAction("loginP");
        }
        /// <summary>
        /// Lists every order, newest orderId first; the query runs inside the try while the list is
        /// filled, so a database error ends in the view with no model.
        /// </summary>
        public ActionResult viewOrders()
        {
            if (!isAdmin()) return RedirectToAction("loginP");
            try {
                var all = from n in dc.makeOrders orderby n.orderId descending select n;
                List<makeOrders> b = new List<makeOrders>();
                foreach (var t in all)
                {
                    b.Add(t);
                }
                return View(b);
            }
            catch(Exception e) {
                return View();
            }

        }
        /// <summary>
        /// Same pattern over Sales, newest saleId first.
        /// </summary>
        public ActionResult viewSales()
        {
            if (!isAdmin()) return RedirectToAction("loginP");
            try
            {
                var all = from n in dc.Sales orderby n.saleId descending select n;
                List<Sales> b = new List<Sales>();
                foreach (var t in all)
                {
                    b.Add(t);
                }
                return View(b);
            }
            catch (Exception e)
            {
                return View();
            }
        }
        /// <summary>
        /// Turns the session user's cart into orders: for each cart row it copies the fields into a
        /// new makeOrders row, emails the order details, then inserts the order and deletes the
        /// cart row.
        /// </summary>
        public ActionResult makeOrderCart()
        {
            // The counter resets before any row is processed, and the string "no items" then
            // replaces the 0 in Session["count"]; the count getter still reads that as 0.
            count = 0;
            Session["count"] = "no items";
            try {
                // The nullable cast keeps a missing userId from throwing here; it just becomes
                // null in the comparison.
                var all = from n in dc.carts where n.userId == (int?)Session["userId"] select n;
                foreach (var i in all)
                {
                    makeOrders b = new makeOrders();
                    b.userId = i.userId;
                    b.productId = i.productId;
                    b.productName = i.productName;
                    b.quantity = i.quantity;
                    b.price = i.price;
                    b.date = i.date;
                    b.email = i.email;
                    b.type = i.type;
                    // A failed send only records its message in ViewBag; the loop still moves this
                    // cart row into orders.
                    try
                    {

                        string from = "shop.orders@mail.example";
                        string to = "shop.orders@mail.example";
                        string emails = "shop.orders@mail.example";
                        string pwd = "<smtp-password>";
                        // Separate multiple email addresses with a ','
                        // Create an address collection to hold the multiple addresses
                        // This is needed because MailMessage only has an
                        // address collection, you cannot add a string of comma
                        // separated address, even though it may look like you 
                        // can in Intellisense.
                        MailAddressCollection _mailAddresses = new MailAddressCollection();
                        // Split the string on commas
                        foreach (string address in emails.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            // Create new MialAddress from each address
                            MailAddress _mailAddress = new MailAddress(address, "Custom display name");
                            // And add it to Address collection
                            _mailAddresses.Add(_mailAddress);
                        }

                        // Create a MailMessage
                        var _mailMessage = new System.Net.Mail.MailMessage();
                        var _smtpClient = new SmtpClient("smtp.gmail.com");

                        // ToString gives the date and time separated by a space and only the part
                        // before the first space is kept, e.g. "5/3/2020 12:00:00 AM" becomes
                        // "5/3/2020"; the exact text depends on the server culture.
                        var timing = b.date.ToString();
                        var timing2 = timing.Split(' ');
                        _mailMessage.Body = "user ID : "+b.userId + "\nuser Email : " + b.email + "\n Product Name : "+b.productName + "\n Quantity : " + b.quantity + "\n Price : "+b.price + "\nDate : "+timing2[0];
                        _mailMessage.From = new System.Net.Mail.MailAddress(from);
                        foreach (MailAddress _currAddress in _mailAddresses)
                        {
                            _mailMessage.To.Add(_currAddress);

                        }

                        _mailMessage.Subject = "TechShoppings.example , Order";

                        // Sending email Part

                        _smtpClient.EnableSsl = true;
                        _smtpClient.UseDefaultCredentials = false;
                        _smtpClient.Port = 587;
                        // The account name for the credentials is the same shop address used as
                        // recipient; the send goes over the network on port 587 with SSL enabled.
                        _smtpClient.Credentials = new System.Net.NetworkCredential(to, pwd);
                        _smtpClient.EnableSsl = true;
                        _smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;

                        _smtpClient.Send(_mailMessage);
                    }
                    catch (Exception erro)
                    {
                        ViewBag.message = erro.Message;
                    }
                    dc.makeOrders.InsertOnSubmit(b);
                    dc.carts.DeleteOnSubmit(i);
                    // Submitting inside the loop writes each order together with its cart
                    // deletion, so if a later row fails, the rows already processed stay
                    // converted.
                    dc.SubmitChanges();
                }
                // Success and failure both redirect to the same cart page, so the response alone
                // does not show whether the cart was converted.
                return RedirectToAction("../user/viewCart");
            }
            catch(Exception e) {
                return RedirectToAction("../user/viewCart");
            }
        }

        /// <summary>
        /// Admin-only removal of one order; First throws when the id does not exist, and that
        /// exception is not caught here.
        /// </summary>
        public ActionResult deleteOrder(int id) {
            if (!isAdmin()) return RedirectToAction("loginP");
            makeOrders b = dc.makeOrders.First(a => a.orderId == id);
            dc.makeOrders.DeleteOnSubmit(b);
            dc.SubmitChanges();
            return RedirectToAction("viewOrders");
        }
        /// <summary>
        /// Lets a logged-in non-admin change their mobile number and password; the row is found by
        /// both the submitted email and the session userId, so the email written back equals the
        /// one matched and stays the same.
        /// </summary>
        public ActionResult updateUs()
        {
            // Rejects anyone not logged in and any admin session.
            if ((string)Session["login"] != "login" || (string)Session["person"] == "admin") return RedirectToAction("loginP");
            try
            {
                // A mismatched email makes First throw; the catch hides it and SubmitChanges then
                // has nothing to write.
                users us = dc.users.First(b => b.email == Request["email"] && b.Id == (int)Session["userId"]);
                us.email = Request["email"];
                us.mobile = Request["mob"];
                us.password = Request["pass"];
            }
            catch (Exception e) { }
            dc.SubmitChanges();
            return RedirectToAction("loginP");
        }
        /// <summary>
        /// Marks the session logged out by setting login to "abc", which every check against
        /// "login" treats as logged out, and deletes the user's remaining cart rows; userId and the
        /// other user keys stay in the session.
        /// </summary>
        public ActionResult logout()
        {
            count = 0;
            Session["count"] = "no items";
            Session["login"] = "abc";
            try
            {
                // Each matching cart row is queued for deletion and written in one SubmitChanges;
                // any database error is ignored so logout still redirects.
                var ques = from n in dc.carts where n.userId == (int?)Session["userId"] select n;
                foreach (var a in ques)
                {
                    dc.carts.DeleteOnSubmit(a);
                }
                dc.SubmitChanges();
            }
            catch (Exception)
            {
            }
            return RedirectToAction("loginP");
        }
        
        /// <summary>
        /// Registers a new user unless a row with the same email and type "user" already exists, in
        /// which case signup is shown again with the error text.
        /// </summary>
        public ActionResult adduser() {
            users p = new users();
            string email = Request["email"];
            try
            {
                // First throws when the email is new; the catch leaves p as the empty object, so
                // the check below fails and the insert goes ahead.
                p = dc.users.First(b => b.email == Request["email"]);
            }
            catch (Exception) { }
            if (email == p.email && p.type == "user")
            {
                return RedirectToAction("signup", new { error = "User Already Exists" });
            }
            users u = new users();
            u.name = Request["usname"];
            u.email = Request["email"];
            u.mobile = Request["mob"];
            u.password = Request["pass"];
            // Every account created here gets type "user"; login only consults the admins table
            // for the "admin" email.
            u.type = "user";
            dc.users.InsertOnSubmit(u);
            dc.SubmitChanges();
            return RedirectToAction("Index");
        }
        /// <summary>
        /// Both this and viewMobiles hand the whole Mobiles table to their views.
        /// </summary>
        public ActionResult tryImg() {
            return View(dc.Mobiles.ToList());
        }
       
        public ActionResult viewMobiles() {
            return View(dc.Mobiles.ToList());
        }
        /// <summary>
        /// Shows one phone in the edit form; First throws if the id is not present.
        /// </summary>
        public ActionResult editMobiles(int id) {
            Mobiles ed = dc.Mobiles.First(a => a.mobId == id);
            return View(ed);
        }
        /// <summary>
        /// Admin-only; copies each form field onto the loaded phone row and writes it, leaving the
        /// picture path as it was.
        /// </summary>
        public ActionResult editMobilesCheck(int id)
        {
            if (!isAdmin()) return RedirectToAction("loginP");
            Mobiles edit = dc.Mobiles.First(a => a.mobId == id);
            edit.name = Request["name"];
            edit.desc = Request["desc"];
            // double.Parse follows the server culture and throws on an empty or non-numeric price,
            // so nothing is saved in that case.
            edit.price = double.Parse(Request["price"]);
            edit.year = Request["year"];
            edit.model = Request["model"];
            edit.company = Request["company"];
            dc.SubmitChanges();
            return RedirectToAction("viewMobiles");
        }


        /// <summary>
        /// Lists every laptop for the laptop edit screens.
        /// </summary>
        public ActionResult viewLaptops() {
            return View(dc.laptops.ToList());
        }
        public ActionResult editLaptops(int id) {
            laptops ed = dc.laptops.First(a => a.laptopId == id);
            return View(ed);
        }
        /// <summary>
        /// Same as editMobilesCheck with the laptop-only fields added; the display size is read
        /// from the "displaySize" field, while addLaptopsDB reads it from "display".
        /// </summary>
        public ActionResult editLaptopsCheck(int id)
        {
            if (!isAdmin()) return RedirectToAction("loginP");
            laptops edit = dc.laptops.First(a => a.laptopId == id);
            edit.name = Request["name"];
            edit.desc = Request["desc"];
            edit.price = double.Parse(Request["price"]);
            edit.year = Request["year"];
            edit.model = Request["model"];
            edit.company = Request["company"];
            edit.ram = Request["ram"];
            edit.rom = Request["rom"];
            edit.processor = Request["processor"];
            edit.display_size = Request["displaySize"];
            dc.SubmitChanges();
            return RedirectToAction("viewLaptops");
        }


        // delete laptops-mobiles

        public ActionResult deleteLaptops(int id) {
            // Admin-only; deletes the laptop row, and the image file saved under ~/images/laptops
            // is not touched.
            if (!isAdmin()) return RedirectToAction("loginP");
            laptops edit = dc.laptops.First(a => a.laptopId == id);
            dc.laptops.DeleteOnSubmit(edit);
            dc.SubmitChanges();
            return RedirectToAction("viewLaptops");
        }
        public ActionResult deleteMobiles(int id)
        {
            // Admin-only; deletes the phone row in the same way, leaving its image file in place.
            if (!isAdmin()) return RedirectToAction("loginP");
            Mobiles edit = dc.Mobiles.First(a => a.mobId == id);
            dc.Mobiles.DeleteOnSubmit(edit);
            dc.SubmitChanges();
            return RedirectToAction("viewMobiles");
        }


        /// <summary>
        /// Admin upload of a new phone: the file must carry an allowed picture extension, is saved
        /// under ~/images/mob with its own file name, and the phone row stores that path; any other
        /// file leads straight back to addMobiles with nothing saved.
        /// </summary>
        public ActionResult check(HttpPostedFileBase file)
        {
            if (!isAdmin()) return RedirectToAction("loginP");
            if (file != null && pictures.Contains(System.IO.Path.GetExtension(file.FileName).ToLower()))
            {
                // GetFileName drops any folder part the browser sent, so "C:\pics\a.png" is saved
                // as "a.png".
                var fileName = System.IO.Path.GetFileName(file.FileName);
                var path = System.IO.Path.Combine(Server.MapPath("~/images/mob"), fileName);
                file.SaveAs(path);
                Mobiles m = new Mobiles();
                m.name = Request["name"];
                m.desc = Request["desc"];
                m.price = double.Parse(Request["price"]);
                m.year = Request["year"];
                m.model = Request["model"];
                m.company = Request["company"];
                // The stored path keeps "mob" in it, which single and order use to tell a phone
                // from a laptop with the same id.
                m.pic = "~/images/mob/" + fileName;
                dc.Mobiles.InsertOnSubmit(m);
                dc.SubmitChanges();
                return RedirectToAction("addMobiles");
            }
            return RedirectToAction("addMobiles");
        }

        /// <summary>
        /// Laptop counterpart of check, saving under ~/images/laptops and redirecting to addLaptops
        /// in both outcomes.
        /// </summary>
        public ActionResult addLaptopsDB(HttpPostedFileBase file)
        {
            if (!isAdmin()) return RedirectToAction("loginP");
            if (file != null && pictures.Contains(System.IO.Path.GetExtension(file.FileName).ToLower()))
            {
                var fileName = System.IO.Path.GetFileName(file.FileName);
                var path = System.IO.Path.Combine(Server.MapPath("~/images/laptops"), fileName);
                file.SaveAs(path);
                laptops m = new laptops();
                m.name = Request["name"];
                m.desc = Request["desc"];
                m.price = double.Parse(Request["price"]);
                m.year = Request["year"];
                m.model = Request["model"];
                m.company = Request["company"];
                m.ram = Request["ram"];
                m.rom = Request["rom"];
                m.display_size = Request["display"];
                m.processor = Request["processor"];
                // The "laptops" segment here is what single and order look for when the phone
                // lookup fails.
                m.pic = "~/images/laptops/" + fileName;
                dc.laptops.InsertOnSubmit(m);
                dc.SubmitChanges();
                return RedirectToAction("addLaptops");
            }
            return RedirectToAction("addLaptops");
        }
        /// <summary>
        /// Admin-only: moves an order into Sales, keeping its orderId, then deletes it from
        /// makeOrders.
        /// </summary>
        public ActionResult deliverOrder(int id)
        {
            if (!isAdmin()) return RedirectToAction("loginP");
            makeOrders del = dc.makeOrders.First(a => a.orderId == id);

            // Add Into Sales Orders now delete thsi order from DataBase
            Sales s = new Sales();
            s.orderId = del.orderId;
            s.productId = del.productId;
            s.userId = del.userId;
            s.productName = del.productName;
            s.quantity = del.quantity;
            s.price = del.price;
            s.date = del.date;
            s.email = del.email;
            s.type = del.type;
            dc.Sales.InsertOnSubmit(s);

            dc.makeOrders.DeleteOnSubmit(del);
            // The insert and the delete go out in this single SubmitChanges, which LINQ to SQL
            // runs in one transaction, so either both tables change or neither does.
            dc.SubmitChanges();
            return RedirectToAction("viewOrders");
        }

        public ActionResult adminPanelSearch()
        {
            return View();
        }

        /// <summary>
        /// Admin search driven by three form fields: category ("laptop" or "mobile"), searchBy
        /// ("id" or "name") and textBox; the matches go into the laptop or mobile list of a
        /// mobAndLaptop model, the other list left as constructed.
        /// </summary>
        public ActionResult adminSearch()
        {
            mobAndLaptop pass = new mobAndLaptop();
            try
            {
                // This Part for Laptops Searching
                if (Request["category"] == "laptop" && Request["searchBy"] == "id")
                {
                    string text = Request["textBox"];
                    Console.WriteLine("Text is = " + text);
                    // A non-numeric text makes int.Parse throw and an unknown id makes First
                    // throw; both land in the catch, which sets Session["search"] and shows the
                    // empty model.
                    int id = int.Parse(text);
                    laptops filter = dc.laptops.First(a => a.laptopId == id);
                    List<laptops> list = new List<laptops>();
                    list.Add(filter);
                    pass.laptop = list;
                    return View(pass);

                }
                else if (Request["category"] == "laptop" && Request["searchBy"] == "name")
                {
                    string text = Request["textBox"];
                    // Contains on the name becomes a substring match in the database query, e.g.
                    // "Lite" matches "X2 Lite".
                    var all = from n in dc.laptops where n.name.Contains(text) select n;
                    List<laptops> fill_List = new List<laptops>();
                    if (all != null)
                    {
                        foreach (var i in all)
                        {
                            fill_List.Add(i);
                        }
                        pass.laptop = fill_List;
                    }
                    else { pass.laptop = null; }
                    return View(pass);
                }

                // This Part for Mobiles Searching
                if (Request["category"] == "mobile" && Request["searchBy"] == "id")
                {
                    string text = Request["textBox"];
                    Console.WriteLine("Text is = " + text);
                    int id = int.Parse(text);
                    Mobiles filter = dc.Mobiles.First(a => a.mobId == id);
                    List<Mobiles> list = new List<Mobiles>();
                    list.Add(filter);
                    pass.mobile = list;
                    return View(pass);

                }
                else if (Request["category"] == "mobile" && Request["searchBy"] == "name")
                {
                    string text = Request["textBox"];
                    // Same substring search over phone names; no match simply yields an empty
                    // list.
                    var all = from n in dc.Mobiles where n.name.Contains(text) select n;
                    List<Mobiles> fill_List = new List<Mobiles>();
                    foreach (var i in all) {
                        fill_List.Add(i);
                    }
                    pass.mobile = fill_List;
                    return View(pass);
                }

            }
            catch (Exception e)
            {
                Session["search"] = "Result Not found !";
                return View(pass);
            }

          // Reached when category and searchBy match none of the four pairs.
          return View(pass);
        }
        public ActionResult adminP()
        {
            return View();
        }

        /// <summary>
        /// Shows one product page: it first looks for a phone with this id whose picture path
        /// contains "mob", and only when that throws does it look for a laptop whose path contains
        /// "laptops"; if neither matches, the second First throws uncaught.
        /// </summary>
        public ActionResult single(int id)
        {
            try
            {
                Mobiles f = dc.Mobiles.First(a => a.mobId == id && a.pic.Contains("mob"));
                return View(f);
            }
            catch (Exception e)
            {
                laptops l = dc.laptops.First(a => a.laptopId == id && a.pic.Contains("laptops"));
                return View(l);
            }

        }


        /// <summary>
        /// Buys one product directly: Session["path"] decides whether the id is a phone or a
        /// laptop, the total is quantity times the stored unit price, and the order is saved before
        /// the notification mail is tried.
        /// </summary>
        public ActionResult placeOrder(int id) {
            try
            {
                string path = (string)Session["path"];
                // A missing userId or path throws here or at the Contains call below, and the
                // outer catch turns that into a plain View().
                int userId = (int)Session["userId"];

                // "mob" is tested first, so a path containing both words is treated as a phone.
                if (path.Contains("mob"))
                {

                    makeOrders order = new makeOrders();
                    order.email = Request["email"];
                    Mobiles m = dc.Mobiles.First(a => a.mobId == id);
                    order.productId = id;
                    order.productName = Request["productName"];
                    order.quantity = int.Parse(Request["quantity"]);
                    order.type = "mobile";
                    order.userId = userId;
                    order.date = DateTime.Today;
                    // e.g. quantity 3 at price 250 gives 750; the product name itself comes from
                    // the form, not from the phone row.
                    order.price = order.quantity * m.price;
                    dc.makeOrders.InsertOnSubmit(order);
                    // SubmitChanges runs before the mail, so the order exists even if sending
                    // fails.
                    dc.SubmitChanges();

                    /// For sending Mail Option
                    try
                    {

                        string from = "shop.orders@mail.example";
                        string to = "shop.orders@mail.example";
                        string emails = "shop.orders@mail.example";
                        string pwd = "<smtp-password>";
                        // Separate multiple email addresses with a ','
                        // Create an address collection to hold the multiple addresses
                        // This is needed because MailMessage only has an
                        // address collection, you cannot add a string of comma
                        // separated address, even though it may look like you 
                        // can in Intellisense.
                        MailAddressCollection _mailAddresses = new MailAddressCollection();
                        // Split the string on commas
                        foreach (string address in emails.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            // Create new MialAddress from each address
                            MailAddress _mailAddress = new MailAddress(address, "Custom display name");
                            // And add it to Address collection
                            _mailAddresses.Add(_mailAddress);
                        }

                        // Create a MailMessage
                        var _mailMessage = new System.Net.Mail.MailMessage();
                        var _smtpClient = new SmtpClient("smtp.gmail.com");

                        var timing = order.date.ToString();
                        var timing2 = timing.Split(' ');
                        _mailMessage.Body = "user ID : "+order.userId + "\nuser Email : " + order.email + "\n Product Name : "+order.productName + "\n Quantity : " + order.quantity + "\n Price : "+order.price + "\nDate : "+timing2[0];
                        _mailMessage.From = new System.Net.Mail.MailAddress(from);
                        foreach (MailAddress _currAddress in _mailAddresses)
                        {
                            _mailMessage.To.Add(_currAddress);

                        }

                        _mailMessage.Subject = "TechShoppings.example , Order";

                        // Sending email Part

                        _smtpClient.EnableSsl = true;
                        _smtpClient.UseDefaultCredentials = false;
                        _smtpClient.Port = 587;
                        _smtpClient.Credentials = new System.Net.NetworkCredential(to, pwd);
                        _smtpClient.EnableSsl = true;
                        _smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;

                        _smtpClient.Send(_mailMessage);
                    }
                    catch (Exception erro)
                    {
                        ViewBag.message = erro.Message;
                    }
                    //END

                    return RedirectToAction("mobile");
                }
                // Reached only when the path has no "mob"; a path with neither word skips both
                // branches and falls through to View().
                if (path.Contains("laptops"))
                {
                    makeOrders order = new makeOrders();

                    laptops l = dc.laptops.First(a => a.laptopId == id);
                    order.email = Request["email"];
                    order.productId = id;
                    order.productName = Request["productName"];
                    order.quantity = int.Parse(Request["quantity"]);
                    order.type = "laptop";
                    order.userId = userId;
                    order.date = DateTime.Today;
                    // Same total as the phone branch, using the laptop's stored price.
                    order.price = order.quantity * l.price;
                    dc.makeOrders.InsertOnSubmit(order);
                    dc.SubmitChanges();
                    /// For sending Mail Option
                    try
                    {

                        string from = "shop.orders@mail.example";
                        string to = "shop.orders@mail.example";
                        string emails = "shop.orders@mail.example";
                        string pwd = "<smtp-password>";
                        // Separate multiple email addresses with a ','
                        // Create an address collection to hold the multiple addresses
                        // This is needed because MailMessage only has an
                        // address collection, you cannot add a string of comma
                        // separated address, even though it may look like you 
                        // can in Intellisense.
                        MailAddressCollection _mailAddresses = new MailAddressCollection();
                        // Split the string on commas
                        foreach (string address in emails.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            // Create new MialAddress from each address
                            MailAddress _mailAddress = new MailAddress(address, "Custom display name");
                            // And add it to Address collection
                            _mailAddresses.Add(_mailAddress);
                        }

                        // Create a MailMessage
                        var _mailMessage = new System.Net.Mail.MailMessage();
                        var _smtpClient = new SmtpClient("smtp.gmail.com");

                        var timing = order.date.ToString();
                        var timing2 = timing.Split(' ');
                        _mailMessage.Body = "user ID : " + order.userId + "\nuser Email : " + order.email + "\n Product Name : " + order.productName + "\n Quantity : " + order.quantity + "\n Price : " + order.price + "\nDate : " + timing2[0];
                        _mailMessage.From = new System.Net.Mail.MailAddress(from);
                        foreach (MailAddress _currAddress in _mailAddresses)
                        {
                            _mailMessage.To.Add(_currAddress);

                        }

                        _mailMessage.Subject = "TechShoppings.example , Order";

                        // Sending email Part

                        _smtpClient.EnableSsl = true;
                        _smtpClient.UseDefaultCredentials = false;
                        _smtpClient.Port = 587;
                        _smtpClient.Credentials = new System.Net.NetworkCredential(to, pwd);
                        _smtpClient.EnableSsl = true;
                        _smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;

                        _smtpClient.Send(_mailMessage);
                    }
                    catch (Exception erro)
                    {
                        ViewBag.message = erro.Message;
                    }
                    //END
                    return RedirectToAction("laptop");
                }

            }
            catch (Exception e)
            {


            }

            return View();
        }
        /// <summary>
        /// Shows the order form for a product to a logged-in non-admin; anyone else gets
        /// Session["order"] set to "yes" and is sent to loginP.
        /// </summary>
        public ActionResult order(int id) {
            //  LOGIC APPLIED HERE FOR SESSION ORDER if person is not login
            string b = (string)Session["login"];
            if (b != "login" || Session["person"] == "admin")
            {
                Session["order"] = "yes";
                return RedirectToAction("loginP");
            }
            try
            {

                // Same phone-then-laptop lookup as single, keyed on the picture path.
                Mobiles m = dc.Mobiles.First(a => a.mobId == id && a.pic.Contains("mob"));
                return View(m);
            }
            catch (Exception e)
            {
                laptops l = dc.laptops.First(a => a.laptopId == id && a.pic.Contains("laptops"));
                return View(l);

            }
        }
        
        public ActionResult developer()
        {
            return View();
        }

        public ActionResult userP()
        {
            return View();
        }

        /// <summary>
        /// Home page: loads both full catalogs into one mobAndLaptop model.
        /// </summary>
        public ActionResult Index()
        {
            //for Custom Home Page
            List<Mobiles> list1 = dc.Mobiles.ToList();
            List<laptops> list2 = dc.laptops.ToList();
            mobAndLaptop pass = new mobAndLaptop();
            pass.laptop = list2;
            pass.mobile = list1;


            string s = (string)Session["login"];
            // For a visitor not logged in, the counter is reset and cart rows for a userId still
            // held in the session are removed, which covers a session that logged out but kept its
            // userId.
            if (s != "login")
            {
                count = 0;
                Session["count"] = "no items";
                var ques = from n in dc.carts where n.userId == (int?)Session["userId"] select n;
                foreach (var a in ques)
                {
                    dc.carts.DeleteOnSubmit(a);
                }
                dc.SubmitChanges();
            }
            return View(pass);
        }

        public ActionResult contact()
        {
            return View();
        }

        /// <summary>
        /// Sends the contact form's name, email, mobile and disc fields to the shop address and
        /// redirects to contact whether or not the send succeeded.
        /// </summary>
        public ActionResult contactUs()
        {
            try
            {
                
                string from = "shop.orders@mail.example";
                string to = "shop.orders@mail.example";
                string emails = "shop.orders@mail.example";
                string pwd = "<smtp-password>";
                // Separate multiple email addresses with a ','
                // Create an address collection to hold the multiple addresses
                // This is needed because MailMessage only has an
                // address collection, you cannot add a string of comma
                // separated address, even though it may look like you 
                // can in Intellisense.
                MailAddressCollection _mailAddresses = new MailAddressCollection();
                // Split the string on commas
                foreach (string address in emails.Split(new char[] {','}, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Create new MialAddress from each address
                    MailAddress _mailAddress = new MailAddress(address, "Custom display name");
                    // And add it to Address collection
                    _mailAddresses.Add(_mailAddress);
                }

                // Create a MailMessage
                var _mailMessage = new MailMessage();
                var _smtpClient = new SmtpClient("smtp.gmail.com");

                // The visitor's own email is only quoted in the body; the message's From stays the
                // shop address.
                _mailMessage.Body = "Name : "+Request["name"] +"\nEMAIL : "+ Request["email"] + "\n Phoneno : " + Request["mobile"] + "\nMESSAGE : \n" + Request["disc"];
                _mailMessage.From = new System.Net.Mail.MailAddress(from);
                foreach (MailAddress _currAddress in _mailAddresses) {
                    _mailMessage.To.Add(_currAddress);

                }

                _mailMessage.Subject = "TechShoppings.example , Contact";
                
                // Sending email Part

                _smtpClient.EnableSsl = true;
                _smtpClient.UseDefaultCredentials = false;
                _smtpClient.Port = 587;
                _smtpClient.Credentials = new System.Net.NetworkCredential(to, pwd);
                _smtpClient.EnableSsl = true;
                _smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;

                _smtpClient.Send(_mailMessage);
            }
            catch (Exception e) {
                ViewBag.message = e.Message;
            }
            return RedirectToAction("contact");
        }

        /// <summary>
        /// id carries the product id and its kind separated by a comma, e.g. "7,mobile" gives id1 7
        /// and res[1] "mobile"; an id without a comma makes res[1] throw.
        /// </summary>
        public ActionResult addToCart(string id)
        {
            var res = id.Split(',');
            int id1 = int.Parse(res[0]);
            // Only logged-in non-admin sessions may add; others go to loginP without touching the
            // counter.
            if (Session["login"] == "login" && Session["person"] != "admin")
            {
                // The count property already writes the new value to the session, so
                // Session["count"] holds the same integer after the next line.
                count += 1;
                Session["count"] = count;
                carts bag = new carts();
                bag.productId = id1;
                bag.email = (string)Session["userEmail"];
                if (res[1] == "mobile")
                {
                    Mobiles m = dc.Mobiles.First(a => a.mobId == id1);
                    bag.date = DateTime.Now;
                    bag.userId = (int)Session["userId"];
                    int qty = int.Parse(Request["quantity"]);
                    bag.quantity = qty;
                    // The cart row keeps the line total, e.g. unit price 200 times quantity 2
                    // stores 400.
                    bag.price = m.price * qty;
                    bag.productName = m.name;
                    bag.type = "mobile";
                    
                }
                else if (res[1] == "laptop")
                {
                    laptops m = dc.laptops.First(a => a.laptopId == id1);
                    bag.date = DateTime.Now;
                    bag.userId = (int)Session["userId"];
                    int qty = int.Parse(Request["quantity"]);
                    bag.quantity = qty;
                    bag.price = m.price * qty;
                    bag.productName = m.name;
                    bag.type = "laptop";
                }
                // The row is inserted even when res[1] names neither kind, in which case only
                // productId and email are filled.
                dc.carts.InsertOnSubmit(bag);
                dc.SubmitChanges();
            }
            else
            {
                return RedirectToAction("loginP");
            }
            // Returns to whichever action name Session["page"] holds.
            string page = (string)Session["page"];
            return RedirectToAction(page);
        }

        public ActionResult about()
        {
            return View();
        }

        public ActionResult store()
        {
            return View();
        }

        public ActionResult blog()
        {
            return View();
        }

        public ActionResult loginP()
        {
            return View();
        }

        /// <summary>
        /// The optional error text reaches the view through ViewBag.Message and is empty on a plain
        /// visit.
        /// </summary>
        public ActionResult signup(string error="")
        {
            ViewBag.Message = error;
            return View();
        }

        ///////////// ADD NEW ACTIONS FOR OPTIONAL VIEWS///////////////////////////////


        public ActionResult laptop()
        {
           
                // Every laptop, most expensive first; the brand actions below add an exact company
                // match to the same ordering.
                var all = from n in dc.laptops orderby n.price descending select n;
                return View(all.ToList());
            
        }
        public ActionResult dell_laptops()
        {
                var all = from n in dc.laptops where n.company.Equals("dell") orderby n.price descending select n;
               return View(all.ToList());
      
        }
        public ActionResult hp_laptops()
        {
            var all = from n in dc.laptops where n.company.Equals("hp") orderby n.price descending select n;
            return View(all.ToList());

        }
        public ActionResult apple_laptops()
        {
            var all = from n in dc.laptops where n.company.Equals("apple") orderby n.price descending select n;
            return View(all.ToList());
        }
        public ActionResult samsung_laptops()
        {
            var all = from n in dc.laptops where n.company.Equals("samsung") orderby n.price descending select n;
            return View(all.ToList());
        }


        public ActionResult addMobiles() {
            // Any session whose login key is not "login" is redirected to the login page; the
            // upload itself in check requires an admin.
            if (Session["login"] != "login") {
                Response.Redirect("~/Home/loginP");
            }
            return View();
        }
        /// <summary>
        /// No login check runs here; the save in addLaptopsDB is admin-only.
        /// </summary>
        public ActionResult addLaptops()
        {
            return View();
        }

        /// <summary>
        /// Phone brand lists filter on one exact company value, e.g. "G-five" or "Q-mobile", most
        /// expensive first.
        /// </summary>
        public ActionResult G_five_mobiles()
        {
                var all = from n in dc.Mobiles where n.company.Equals("G-five") orderby n.price descending select n;
                return View(all.ToList());
        }
        public ActionResult samsung_mobiles()
        {
                var all = from n in dc.Mobiles where n.company.Equals("samsung") orderby n.price descending select n;
                return View(all.ToList());
        }
        public ActionResult htc_mobiles()
        {
                var all = from n in dc.Mobiles where n.company.Equals("htc") orderby n.price descending select n;
                return View(all.ToList());
        }
        public ActionResult Q_mobiles()
        {
                var all = from n in dc.Mobiles where n.company.Equals("Q-mobile") orderby n.price descending select n;
                return View(all.ToList());
        }

        public ActionResult mobile()
        {

                // Every phone, most expensive first.
                var all = from n in dc.Mobiles orderby n.price descending select n;
                return View(all.ToList());
        }
        /////////////////////////////////////////END////////////////////////////////////////////
    }



}
