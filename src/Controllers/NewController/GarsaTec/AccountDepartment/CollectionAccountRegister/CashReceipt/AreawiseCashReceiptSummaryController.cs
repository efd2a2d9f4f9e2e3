/*
 * Serves two GET endpoints that send the same filters to two stored procedures: the init and final
 * dates, firm, comp_code and an optional search text. One procedure returns the area-wise cash
 * receipt rows and the other returns their sums. Neither action holds or shares any state, so they
 * can be called in any order. Each one replies 200 with the rows as a list. If anything throws, it
 * replies 500 with success set to false and the exception's message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.AccountDepartment.CollectionAccountRegister.CashReceipt
{
    public class AreawiseCashReceiptSummaryController : ApiController
    {
        [HttpGet]
        [Route("api/AreawiseCashReceiptSummary")]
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
                // ToList reads every row while still inside the try, so an error raised during
                // reading also reaches the catch. When there are no rows, the reply is an empty
                // array rather than an error.
                var result = DapperHelper.QueryStoredProcedure<AreawiseCashReceiptSummary_dt>("sp_AreawiseCashReceiptSummary", new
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

        /// <summary>
        /// The inputs match GetData's exactly, and search falls back to an empty string when the
        /// query string leaves it out.
        /// </summary>
        [HttpGet]
        [Route("api/AreawiseCashReceiptSum")]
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
                var result = DapperHelper.QueryStoredProcedure<AreawiseCashReceiptSum_dt>("sp_AreawiseCashReceiptSum", new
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
