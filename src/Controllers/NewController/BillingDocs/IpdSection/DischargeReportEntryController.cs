/*
 * Looks up entries between two dates, with an optional text term, through one stored procedure. It
 * returns the rows as JSON, or a 500 response with the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection;
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.BillingDocs.IpdSection
{
    public class DischargeReportEntryController : ApiController
    {
        /// <summary>
        /// init and final have no defaults and must both be supplied. search defaults to '', so an
        /// omitted term reaches the procedure as an empty string rather than null.
        /// </summary>
        [HttpGet, Route("api/Billing/IpdSection/DischargeReprotEntry/Select")]
        public IHttpActionResult Search(DateTime init, DateTime final, string search="")
        {
            try
            {

                var SelectData = DapperHelper.QueryStoredProcedure<DischargeReportEntry_dt>
                    ("sp_InpatientAdministionFormSelectByDate",
                    new
                    {
                        init = init,
                        final = final,
                        search=search
                    }).ToList();

                // If nothing matches, the response is 200 with an empty array, not 404.
                return Ok(SelectData);
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError,
                   new { status = false, message = err }));
            }
        }
    }
}
