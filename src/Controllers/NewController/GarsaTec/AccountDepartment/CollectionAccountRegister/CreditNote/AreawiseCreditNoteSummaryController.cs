/*
 * Serves the area-wise credit note report as two endpoints, one for rows and one for sums. Each
 * passes the init and final dates, firm, comp_code and an optional search text to its own
 * procedure. Rows are read into the cash receipt area-wise types, so these replies have the same
 * shape as the cash receipt area-wise endpoints. Failures reply 500 with success set to false and
 * the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.AccountDepartment.CollectionAccountRegister.CreditNote
{
    public class AreawiseCreditNoteSummaryController : ApiController
    {
        [HttpGet]
        [Route("api/AreawiseCreditNoteSummary")]
        public IHttpActionResult GetData(
            DateTime init,
            DateTime final,
            int firm,
            int comp_code,
            string search = ""
           )
        {
            try
            {
                // AreawiseCashReceiptSummary_dt is shared with the cash receipt area-wise
                // endpoint, so a change to that type alters both replies.
                var result = DapperHelper.QueryStoredProcedure<AreawiseCashReceiptSummary_dt>("sp_AreawiseCreditNoteSummary", new
                {
                    init,
                    final,
                    firm,
                    comp_code,
                    search = search
                }).ToList();

                return Ok(result);
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = msg }));
            }
        }

        [HttpGet]
        [Route("api/AreawiseCreditNoteSum")]
        public IHttpActionResult Sum(
            DateTime init,
            DateTime final,
            int firm,
            int comp_code,
            string search = ""
           )
        {
            try
            {
                // search falls back to an empty string when the query string omits it. The other
                // four values are required.
                var result = DapperHelper.QueryStoredProcedure<AreawiseCashReceiptSum_dt>("sp_AreawiseCreditNoteSum", new
                {
                    init,
                    final,
                    firm,
                    comp_code,
                    search = search
                }).ToList();

                return Ok(result);
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = msg }));
            }
        }
    }
}
