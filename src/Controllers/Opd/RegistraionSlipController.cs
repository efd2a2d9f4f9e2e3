/*
 * Returns the registration slip rows for an invoice number, typed as RegistraionSlip_dt, for
 * printing or display.
 */
using belmedor.api.Belmedor.Helpers;
using System.Linq;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Opd
{
    public class RegistraionSlipController : ApiController
    {
        [HttpGet]
        [Route("api/RegistraionSlip")]
        public IHttpActionResult Get(string inv_no)
        {
            var list = DapperHelper.QueryStoredProcedure<RegistraionSlip_dt>("sp_RegistraionSelectById", new { inv_no }).ToList();
            return Ok(list);
        }
        /// <summary>
        /// Every field is a string, including amounts such as net and ids such as consid and
        /// hospid, so values come back as text formatted by the procedure. Dapper fills fields by
        /// matching column names. Columns with no match stay null.
        /// </summary>
        public class RegistraionSlip_dt
        {
            public string inv_no { get; set; }
            public string servname { get; set; }
            public string ageymd { get; set; }
            public string ddate { get; set; }
            public string bs_date { get; set; }
            public string hospid { get; set; }
            public string net { get; set; }
            public string pname { get; set; }
            public string address { get; set; }
            public string sex { get; set; }
            public string consid { get; set; }
            public string referer { get; set; }
            public string ageday { get; set; }
            public string groupname { get; set; }
            public string billtime { get; set; }
            public string telephone { get; set; }
            public string username { get; set; }
            public string referer1 { get; set; }
            public string insurance { get; set; }
            public string claim_code { get; set; }
            public string policyid { get; set; }
            public string dailynumber { get; set; }
            public string ethinics { get; set; }
            public string ethinic_code { get; set; }
            public string ipd { get; set; }
        }

    }
}
