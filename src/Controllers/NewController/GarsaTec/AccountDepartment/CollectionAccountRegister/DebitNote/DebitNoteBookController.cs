/*
 * Serves the debit note book as two GET routes that take the same init, final, firm and optional
 * search values: one returns the rows of sp_DebitNoteBook, the other the rows of
 * sp_DebitNoteBookSum. Because the parameter lists match exactly, one query string can drive both
 * calls to get the listing and the sum for one filter.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.AccountDepartment.CollectionAccountRegister.DebitNote
{
    public class DebitNoteBookController : ApiController
    {
        /// <summary>
        /// search falls back to an empty string when the query leaves it out.
        /// </summary>
        [HttpGet]
        [Route("api/DebitNoteBook")]

        public IHttpActionResult GetData(DateTime init, DateTime final, int firm, string search = "")
        {
            try
            {
                var obj = DapperHelper.QueryStoredProcedure<DebitNoteBook_dt>("sp_DebitNoteBook", new
                {
                    init = init,
                    final = final,
                    firm = firm,
                    search = search
                });

                return Ok(obj.ToList());
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                // Only ex.Message reaches the client and nothing here logs the exception, so inner
                // exception details are gone once this response is sent.
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new
                {
                    status = false,
                    error = msg
                }));
            }
        }
        [HttpGet]
        [Route("api/DebitNoteBookSum")]

        public IHttpActionResult Sum(DateTime init, DateTime final, int firm, string search = "")
        {
            try
            {
                var obj = DapperHelper.QueryStoredProcedure<DatewiseCashReceiptSum_dt>("sp_DebitNoteBookSum", new
                {
                    init = init,
                    final = final,
                    firm = firm,
                    search = search
                });

                return Ok(obj.ToList());
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new
                {
                    status = false,
                    error = msg
                }));
            }
        }
    }
}
