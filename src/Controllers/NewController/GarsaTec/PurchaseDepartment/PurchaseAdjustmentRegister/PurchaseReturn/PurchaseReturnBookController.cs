/*
 * Serves the purchase return register for a firm, date range, pt_code, ic flag and posted value.
 * Get returns register rows from sp_PurchaseReturnRegister, and GetSum returns totals from
 * sp_PurchaseReturnRegisterSum. The two actions share no state and take identical parameters, so a
 * screen that shows rows and totals makes two calls with the same six values. Each call maps any
 * exception to a 500 with its message.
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
    public class PurchaseReturnBookController : ApiController
    {
        [HttpGet]
        [Route("api/PurchaseReturnRegister")]
        public IHttpActionResult Get(DateTime init, DateTime final, int firm, int pt_code, bool ic, int posted)
        {
            try
            {
                // posted is an int passed through unchanged; this code applies no range check, so
                // the procedure decides what each value selects.
                var model = DapperHelper.QueryStoredProcedure<PurchaseReturnBook_dt>("sp_PurchaseReturnRegister", new { init, final, firm, pt_code, ic, posted }).ToList();
                return Ok(model);
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Error = msg }));
            }
        }

        /// <summary>
        /// Takes exactly Get's six parameters so the totals describe the same set of rows.
        /// </summary>
        [HttpGet]
        [Route("api/PurchaseReturnRegisterSum")]
        public IHttpActionResult GetSum(DateTime init, DateTime final, int firm, int pt_code, bool ic, int posted)
        {
            try
            {
                var model = DapperHelper.QueryStoredProcedure<PurchaseReturnBookSum_dt>("sp_PurchaseReturnRegisterSum", new { init, final, firm, pt_code, ic, posted }).ToList();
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
