/*
 * Exposes two GET reports over sp_DatewiseDebitNoteSummary and sp_DatewiseDebitNoteSum and returns
 * each procedure's rows as a JSON list, or a 500 response with status false and the exception
 * message.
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
    public class DatewiseDebitNoteSummaryController : ApiController
    {
        /// <summary>
        /// All three query values are required, and unlike the area-wise report this route takes no
        /// search filter.
        /// </summary>
        [HttpGet]
        [Route("api/DatewiseDebitNoteSummary")]

        public IHttpActionResult GetData(DateTime init, DateTime final, int firm)
        {
            try
            {
                var obj = DapperHelper.QueryStoredProcedure<DatewiseCashReceiptSummary_dt>("sp_DatewiseDebitNoteSummary", new
                {
                    init = init,
                    final = final,
                    firm = firm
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
        /// <summary>
        /// The sum route takes pt_code as well as the summary's three values, so a client pairing
        /// the two calls must supply a pt_code that the summary call never receives.
        /// </summary>
        [HttpGet]
        [Route("api/DatewiseDebitNoteSum")]

        public IHttpActionResult Sum(DateTime init, DateTime final, int firm, int pt_code)
        {
            try
            {
                var obj = DapperHelper.QueryStoredProcedure<DatewiseCashReceiptSum_dt>("sp_DatewiseDebitNoteSum", new
                {
                    init = init,
                    final = final,
                    firm = firm,
                    pt_code = pt_code
                });

                // Enumeration happens here inside the try, so a failure while reading rows still
                // becomes the 500 response below.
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
