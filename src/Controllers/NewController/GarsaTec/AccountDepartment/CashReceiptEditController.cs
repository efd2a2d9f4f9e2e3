/*
 * Backs the editing of one cash receipt keyed by r_no. One GET loads its rows, and another GET
 * returns a balance for a date and receipt. Two POSTs update or delete it, each through its own
 * stored procedure. The update accepts the same model type the details call returns, so a loaded
 * row can be sent back after editing. No state is kept between requests, and every action turns an
 * exception into a 500 with success false and the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.AccountDepartment
{
    public class CashReceiptEditController : ApiController
    {
        //Get
        [HttpGet, Route("api/CashReceiptDetails")]
        public IHttpActionResult GetData(string r_no)
        {
            try
            {
                // The result is a list, not a single object: an r_no with no rows gives an empty
                // JSON array with status 200, not a 404.
                var users = DapperHelper.QueryStoredProcedure<CashReceiptEditUpdate_dt>("sp_RbookById", new
                {
                    r_no = r_no
                }).ToList();

                return Ok(users);
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = strMessage }));
            }
        }

        //Get
        [HttpGet, Route("api/CashReceiptBalance")]
        public IHttpActionResult Balance(DateTime ddate, string r_no)
        {
            try
            {
                // Both ddate and r_no are bound from the query string and passed to the procedure
                // under those same names.
                var users = DapperHelper.QueryStoredProcedure<PartyBalance_dt>("sp_CashReceiptBal", new
                {
                    ddate = ddate,
                    r_no = r_no
                }).ToList();

                return Ok(users);
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = strMessage }));
            }
        }

        //Update
        [HttpPost, Route("api/CashReceiptUpdate")]
        public IHttpActionResult Update(CashReceiptEditUpdate_dt model)
        {
            try
            {
                // The procedure's result is discarded, so the caller gets a bodiless 200 whenever
                // nothing throws, even if no row matched.
                var post = DapperHelper.ExecuteStoredProcedure("sp_CashReceiptUpdate", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = strMessage }));
            }
        }

        //Post
        [HttpPost, Route("api/CashReceiptDelete")]
        public IHttpActionResult Delete(CashReceiptDelete_dt model)
        {
            try
            {
                // Deletion is routed as POST, so the receipt's key fields travel in the JSON body
                // bound to CashReceiptDelete_dt rather than in the URL.
                var post = DapperHelper.ExecuteStoredProcedure("sp_CashReceiptDelete", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = strMessage }));
            }
        }
    }
}
