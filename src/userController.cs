/*
 * Lists the cart rows whose userId equals the session's userId; a missing session value casts to
 * null, which matches no row.
 */
using System.Linq;
using System.Web.Mvc;
using EADPostMid.Models;

namespace Mobile_Project_MVC.Controllers
{
    public class userController : Controller
    {
        private DataClasses1DataContext dc = new DataClasses1DataContext();
        public ActionResult viewCart()
        {
            return View(dc.carts.Where(c => c.userId == (int?)Session["userId"]).ToList());
        }
    }
}
