/*
 * Returns the stock adjustment register for a date range, firm and type as a JSON list of
 * StockAdjustmentRegister_dt rows read from sp_StockAdjustmentRegister, or a 500 with the
 * exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.PurchaseDepartment.PurchaseAdjustmentRegister.Adjustment
{
    public class AdjustmentBookController : ApiController
    {
        [HttpGet]
        [Route("api/StockAdjustmentRegister")]
        public IHttpActionResult GetData(DateTime init, DateTime final, int firm, string type)
        {
            try
            {
                // The four query values go to the procedure under their C# names, so renaming a
                // parameter renames what the call receives. ToList reads every row inside the try,
                // so errors while reading also reach the catch.
                var model = DapperHelper.QueryStoredProcedure<StockAdjustmentRegister_dt>("sp_StockAdjustmentRegister", new { init, final, firm, type }).ToList();
                return Ok(model);
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Error = msg }));
            }
        }
    }
}
