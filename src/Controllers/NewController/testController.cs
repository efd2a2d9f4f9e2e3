/*
 * An MVC controller whose Index action renders the view found by MVC's naming convention.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace belmedor.api.Belmedor.Controllers.NewController
{
    public class testController : Controller
    {
        // GET: test
        public ActionResult Index()
        {
            return View();
        }
    }
}
