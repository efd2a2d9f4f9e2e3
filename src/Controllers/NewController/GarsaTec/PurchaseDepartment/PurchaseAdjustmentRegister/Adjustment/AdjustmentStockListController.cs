/*
 * Returns the adjustment stock list for a date range, firm, compcode and type as
 * AdjustmentStockList_dt rows from sp_AdjustmentStockList, or a 500 with the exception message.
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
    public class AdjustmentStockListController : ApiController
    {
        [HttpGet]
        [Route("api/AdjustmentStockListReport")]
        public IHttpActionResult GetData(DateTime init, DateTime final, int firm, int compcode, string type)
        {
            try
            {
                // All five values come from the query string and are passed on unchanged under the
                // same names. When the procedure yields no rows, the response is 200 with an empty
                // JSON array.
                var model = DapperHelper.QueryStoredProcedure<AdjustmentStockList_dt>("sp_AdjustmentStockList", new { init, final, firm, compcode, type }).ToList();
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
