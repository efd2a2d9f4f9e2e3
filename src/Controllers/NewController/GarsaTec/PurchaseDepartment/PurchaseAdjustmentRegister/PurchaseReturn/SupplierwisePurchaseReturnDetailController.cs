/*
 * Gives supplier-wise purchase return detail for a firm, date range, pt_code and ic flag. It
 * reuses SupplierwisePurchaseDetailSelect_dt and SupplierwisePurchaseDetailSum_dt from the
 * purchase detail controller, so changing those models alters both endpoints. GetData calls
 * sp_SupplierwisePurchaseReturnDetail, and GetSum calls the matching Sum procedure. The two are
 * independent, and callers should send them the same arguments.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.PurchaseDepartment.PurchaseAdjustmentRegister.PurchaseReturn
{
    public class SupplierwisePurchaseReturnDetailController : ApiController
    {
        [HttpGet]
        [Route("api/SupplierwisePurchaseReturnDetail")]
        public IHttpActionResult GetData(DateTime init, DateTime final, int firm, int pt_code, bool ic)
        {
            try
            {
                // The five query values reach the procedure under their C# names. No matching rows
                // yields 200 with an empty JSON array.
                var model = DapperHelper.QueryStoredProcedure<SupplierwisePurchaseDetailSelect_dt>("sp_SupplierwisePurchaseReturnDetail", new { init, final, firm, pt_code, ic }).ToList();
                return Ok(model);
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Error = msg }));
            }
        }

        /// <summary>
        /// Mirrors GetData's inputs; only the procedure and the result type change.
        /// </summary>
        [HttpGet]
        [Route("api/SupplierwisePurchaseReturnDetailSum")]
        public IHttpActionResult GetSum(DateTime init, DateTime final, int firm, int pt_code, bool ic)
        {
            try
            {
                var model = DapperHelper.QueryStoredProcedure<SupplierwisePurchaseDetailSum_dt>("sp_SupplierwisePurchaseReturnDetailSum", new { init, final, firm, pt_code, ic }).ToList();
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
