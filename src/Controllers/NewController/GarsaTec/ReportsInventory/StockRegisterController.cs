/*
 * Handles the stock register as a write followed by reads. A POST stores the bound model through
 * sp_StockRegisterInsert, and two GET routes return detail rows and totals from
 * sp_StockRegisterSummary and sp_StockRegisterSum. Both reads take userid, login_id, session_id
 * and an optional search, so the same values select the matching detail and total. Failures become
 * a 500 with the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.ReportsInventory
{
    public class StockRegisterController : ApiController
     {
        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/StockRegisterInsert")]
        public IHttpActionResult Post(StockRegisterInsert_dt model)
        {
            try
            {
                // The model is passed whole as the parameter object; on success the client gets
                // 200 with an empty body.
                DapperHelper.ExecuteStoredProcedure("sp_StockRegisterInsert", model);

                return Ok();

            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = msg }));
            }
        }

        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/StockRegisterSummary")]
        public IHttpActionResult Select(int userid,int login_id,int session_id,string search="")
        {
            try
            {
                // search falls back to an empty string if the caller leaves it out, and it is
                // forwarded as it is.
                var result = DapperHelper.QueryStoredProcedure<StockRegisterSummary_dt>("sp_StockRegisterSummary", new { userid, login_id, session_id,search }).ToList();

                return Ok(result);

            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = msg }));
            }
        }


        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/StockRegisterSum")]
        public IHttpActionResult Sum(int userid, int login_id, int session_id, string search="")
        {
            try
            {
                // Sum mirrors Select's parameters exactly and differs only in the procedure it
                // calls and the result type.
                var result = DapperHelper.QueryStoredProcedure<StockRegisterSum_dt>("sp_StockRegisterSum", new { userid, login_id, session_id,search }).ToList();

                return Ok(result);

            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = msg }));
            }
        }



    }
}
