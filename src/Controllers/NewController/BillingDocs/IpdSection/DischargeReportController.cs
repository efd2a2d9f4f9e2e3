/*
 * Serves two read-only queries that take the same filter. Select returns DischargeReport_dt rows
 * for a date range, firm and optional discharge type. CountSearch returns DischargeReportCount_dt
 * rows from sp_DischargeReportCountByDateRange. Both actions report failure the same way.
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
    public class DischargeReportController : ApiController
    {
        /// <summary>
        /// discharge_type defaults to an empty string, so an omitted filter reaches the procedure
        /// as '' rather than null. What '' selects is decided in the database.
        /// </summary>
        [HttpGet, Route("api/DischargeReport/Select")]
        public IHttpActionResult Select(DateTime init, DateTime final, int firm, string discharge_type = "")
        {
            try
            {

                var SelectData = DapperHelper.QueryStoredProcedure<DischargeReport_dt>
                    ("sp_DischargeReportSelectByDateRange",
                    new
                    {
                        init = init,
                        final = final,
                        firm = firm,
                        discharge_type=discharge_type
                    }).ToList();

                // ToList has already read every row inside the try, so an error while reading is
                // caught below. An empty result goes out as 200 with an empty array.
                return Ok(SelectData);
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                // The client gets HTTP 500 with status false and ex.Message only; the stack trace
                // is not included.
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError,
                   new { status = false, message = err }));
            }
        }

        /// <summary>
        /// Takes the same four inputs as Select under the same names. One query string given to
        /// both routes therefore hands both procedures the same date range, firm and discharge
        /// type.
        /// </summary>
        [HttpGet, Route("api/DischargeReport/Count")]
        public IHttpActionResult CountSearch(DateTime init, DateTime final, int firm, string discharge_type = "")
        {
            try
            {
                
                var SelectData = DapperHelper.QueryStoredProcedure<DischargeReportCount_dt>
                    ("sp_DischargeReportCountByDateRange",
                    new
                    {
                        init = init,
                        final = final,
                        firm = firm,
                        discharge_type = discharge_type
                    }).ToList();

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
