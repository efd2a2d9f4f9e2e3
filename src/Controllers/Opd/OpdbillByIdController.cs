/*
 * Returns every row the bill-by-id procedure yields for an id, typed as OpdBill_dt.
 * OpdBillsController reuses that type to return only the first row. A failure gives a 500 with
 * success false and the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.opd;
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Opd
{
    public class OpdbillByIdController : ApiController
    {
        [HttpGet]
        [Route("api/OpdbillById")]
        public IHttpActionResult Get(string id)
        {
            try
            {
                var list = DapperHelper.QueryStoredProcedure<OpdBill_dt>("sp_OpdbillById", new { id }).ToList();
                return Ok(list);
            }
            catch (Exception ex)
            {

                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, result = message }));
            }
        }
        /// <summary>
        /// Every field is a string, dates and ages included, so the values arrive as text already
        /// shaped by the procedure. Dapper fills the fields by matching column names. Because this
        /// is a struct, a missing row becomes all-null fields rather than null.
        /// </summary>
        public struct OpdBill_dt
        {
            public string hospid { get; set; }
            public string pname { get; set; }
            public string address { get; set; }
            public string telephone { get; set; }
            public string email { get; set; }
            public string age { get; set; }
            public string ageYMD { get; set; }
            public string labno { get; set; }
            public string sex { get; set; }
            public string ddate { get; set; }
            public string bs_date { get; set; }
            public string pathologist { get; set; }
            public string technician { get; set; }
            public string assistant { get; set; }
            public string referer { get; set; }
        }
    }
}
