/*
 * Returns the next voucher number for a journal entry as an object with a single vr_no property.
 * It builds a where clause from fiscal year, firm and voucher type. That clause goes to
 * AccountFunctions.NewInvoice together with the jmaster table and vr_no column names.
 */
using Dapper;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.Acc;
using System;
using System.Web.Http;
using belmedor.api.Belmedor.Controllers.Function;
namespace belmedor.api.Belmedor.Controllers.Acc
{
    public class JmasterVrNoController : ApiController
    {
        public class jmaster_dt
        {
            public string vr_no { get; set; }

        }
        // GET api/<controller>
        [HttpGet]
        public IHttpActionResult Get(string fy, string firmtype,string Salestype, string firm)
        {
            string where;
            int firmNo;
            // If firm is not a valid integer, TryParse leaves firmNo at 0, so the clause filters
            // on firm=0. In fy and Salestype, null becomes empty and single quotes are doubled, so
            // fy 80'81 ends up as fy='80''81'.
            int.TryParse(firm, out firmNo);
            where= "fy='" + (fy ?? "").Replace("'", "''") + "' and firm="+firmNo+ " and vr_type='" + (Salestype ?? "").Replace("'", "''") + "'";
            AccountFunctions af = new AccountFunctions();
            string vr_no = af.NewInvoice(fy, firmtype, Salestype, "jmaster", "vr_no", where);
            var jm = new jmaster_dt();
            jm.vr_no = vr_no;
            return Ok(jm);
        }
        
    }
}
