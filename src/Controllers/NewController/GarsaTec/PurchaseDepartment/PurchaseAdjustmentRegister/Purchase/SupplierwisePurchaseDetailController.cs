/*
 * Gives supplier-wise purchase detail for a firm, date range and pt_code. GetData lists rows from
 * sp_SupplierwisePurchaseDetailSelect, and GetSum returns matching totals from
 * sp_SupplierwisePurchaseDetailSum. Both are stateless and take identical arguments, so a report
 * showing rows and totals calls each with the same values. Any exception becomes a 500 carrying
 * only its message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.PurchaseDepartment.PurchaseAdjustmentRegister.Purchase
{
    public class SupplierwisePurchaseDetailController : ApiController
    {
        [HttpGet]
        [Route("api/SupplierwisePurchaseDetailSelect")]
        public IHttpActionResult GetData(DateTime init, DateTime final, int firm, int pt_code, bool ic)
        {
            try
            {
                // ic is a bool, so the query string must hold a value Web API binds to a bool,
                // such as true or false. The five values reach the procedure under their C# names.
                var model = DapperHelper.QueryStoredProcedure<SupplierwisePurchaseDetailSelect_dt>("sp_SupplierwisePurchaseDetailSelect", new { init, final, firm, pt_code, ic }).ToList();
                return Ok(model);
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Error = msg }));
            }
        }

        /// <summary>
        /// Same inputs as GetData; only the procedure and the result type differ.
        /// </summary>
        [HttpGet]
        [Route("api/SupplierwisePurchaseDetailSum")]
        public IHttpActionResult GetSum(DateTime init, DateTime final, int firm, int pt_code, bool ic)
        {
            try
            {
                var model = DapperHelper.QueryStoredProcedure<SupplierwisePurchaseDetailSum_dt>("sp_SupplierwisePurchaseDetailSum", new { init, final, firm, pt_code, ic }).ToList();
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
