/*
 * Returns the rows of sp_PartywiseDraftReceiptSummary for init, final, firm and comp_code through
 * a single GET route, as a JSON list or a 500 response with status false and the exception
 * message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.AccountDepartment.CollectionAccountRegister.DraftReceipt
{
    public class PartywiseDraftReceiptSummaryController : ApiController
    {
        /// <summary>
        /// comp_code is required here, unlike the debit note party-wise summary, which takes only
        /// init, final and firm.
        /// </summary>
        [HttpGet]
        [Route("api/PartywiseDraftReceiptSummary")]

        public IHttpActionResult GetData(DateTime init, DateTime final, int firm, int comp_code)
        {
            try
            {
                var obj = DapperHelper.QueryStoredProcedure<PartywiseDraftReceiptSummary_dt>("sp_PartywiseDraftReceiptSummary", new
                {
                    init = init,
                    final = final,
                    firm = firm,
                    comp_code = comp_code
                });

                // No rows give an empty array with status 200.
                return Ok(obj.ToList());
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new
                {
                    status = false,
                    error = msg
                }));
            }
        }
    }
}
