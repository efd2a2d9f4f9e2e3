/*
 * Serves cash receipt details for one pt_code within a firm between the init and final dates. One
 * GET returns the rows and a second GET returns their sums. Both send the same four required
 * values to their own procedure. Each replies with the list, or with 500, success set to false and
 * the exception message.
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
    public class PartywiseCashReceiptDetailController : ApiController
    {
        [HttpGet]
        [Route("api/PartywiseCashReceiptDetails")]
        public IHttpActionResult GetData(
            DateTime init,
            DateTime final,
            int firm,
            int pt_code
           )
        {
            try
            {
                var result = DapperHelper.QueryStoredProcedure<PartywiseCashReceiptDetails_dt>("sp_PartywiseCashReceiptDetails", new
                {
                    init,
                    final,
                    firm,
                    pt_code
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
        [Route("api/PartywiseCashReceiptDetailsSum")]
        public IHttpActionResult Sum(
          DateTime init,
          DateTime final,
          int firm,
          int pt_code
         )
        {
            try
            {
                // The sum rows are read into DatewiseCashReceiptSum_dt, the same type the
                // date-wise sum endpoint uses, so a change to that type changes this reply too.
                var result = DapperHelper.QueryStoredProcedure<DatewiseCashReceiptSum_dt>("sp_PartywiseCashReceiptDetailsSum", new
                {
                    init,
                    final,
                    firm,
                    pt_code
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
