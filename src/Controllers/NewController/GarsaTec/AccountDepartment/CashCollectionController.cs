/*
 * Serves a read-only report: the start and end values from the query string go straight to one
 * stored procedure, and its rows come back as JSON, while any exception becomes a 500 response
 * with a success flag and the message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.AccountDepartment
{
    public class CashCollectionController : ApiController
    {
        //Get
        [HttpGet, Route("api/CashCollectionReport")]
        public IHttpActionResult GetData(DateTime init, DateTime final)
        {
            try
            {
                // ToList reads every row before Ok runs, so a database error is raised here inside
                // the try and lands in the catch, not later while the response is written.
                var users = DapperHelper.QueryStoredProcedure<CashCollectionReport_dt>("sp_CashCollectionReport", new
                {
                    init = init,
                    final = final
                }).ToList();

                return Ok(users);
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = strMessage }));
            }
        }
    }
}
