/*
 * Returns the rows a stored procedure gives for one date and firm, as JSON, or a 500 response with
 * the exception message. Each request makes one database call, and the controller keeps no state.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.BillingDocs.IpdSection
{
    public class DischargePostLedgerController : ApiController
    {
        [HttpGet, Route("api/DischargePostLedgerSelect")]
        public IHttpActionResult Select(DateTime ddate, int firm)
        {
            try
            {
                
                // ddate and firm have no defaults, so both must be in the query string. If no rows
                // match, the response is 200 with an empty array.
                List<DischargePostLedgerSelect_dt> SelectData =
                    DapperHelper.QueryStoredProcedure<DischargePostLedgerSelect_dt>("sp_DischargePostLedgerSelect",
                        new { ddate = ddate, firm = firm }).ToList();

                return Ok(SelectData);
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                // Only the message text is sent, with status false.
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError,
                   new { status = false, message = err }));
            }


        }
    }
}
