/*
 * Accepts a posted bill header with its medicine line items, which Web API binds from the request
 * body into the nested Objbill and ITEMMEDICINEBILLTR classes. Post turns the item list into a
 * List, loops over it, and replies with an anonymous object that echoes PATNO under the DONOTNO
 * key alongside IsSaved, RETURNCODE and MSG.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;


namespace belmedor.api.Belmedor.Controllers.Lorladex
{
    public class AddMedicineBillItemController : ApiController
    {
        [HttpPost]   
        public IHttpActionResult Post(Objbill  test)
        {
            // If the request carries no ITEMTR array, the property is null and ToList throws
            // ArgumentNullException.
            var itemlist = test.ITEMTR.ToList();
            foreach (var item in itemlist)
            {
                
            }

            return Ok(new { DONOTNO = test.PATNO, IsSaved = true, RETURNCODE = "", MSG = "Ok" });

        }
        public class Objbill
        {
            public string PATNO { get; set; }
            public string BILLNO { get; set; }
            public double BILLAMT { get; set; }
            public DateTime BILLDATE { get; set; }
            public double TAXABLEAMT { get; set; }
            public double TAXAMT { get; set; }
            public double NETAMT { get; set; }
            public List<ITEMMEDICINEBILLTR> ITEMTR { get; set; }
        }
        public class ITEMMEDICINEBILLTR
        {
            public string ICODE { get; set; }
            public double QTY { get; set; }
            public double RATE { get; set; }
            public double AMT { get; set; }
            public double TAXPERCENT { get; set; }
            public double TAXAMT { get; set; }      
        }
    }
}
