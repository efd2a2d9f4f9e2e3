/*
 * Serves the party-wise Crnote summary as a single GET endpoint. The user, login and session ids
 * go to one stored procedure, and its rows are returned as a list with status 200. Any exception
 * becomes a 500 carrying a Message of false and the exception text.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.SalesDepartment.Sales_SalesReturnRegister.SalesReturn
{
    public class PartywiseSalesReturnSummaryController : ApiController
    {
        /// <summary>
        /// Uses the same three-id argument set as the date-wise Crnote summary endpoints.
        /// </summary>
        [HttpGet]
        [Route("api/PartyWiseSummaryCrnote")]
        public IHttpActionResult Select(int userid, int login_id, int session_id)
        {

            try
            {
                var PartywiseSalesReturnSummaryList = DapperHelper.QueryStoredProcedure<PartyWiseSummaryCrnote_dt>("sp_PartyWiseSummaryCrnote", new
                {
                    userid = userid,
                    login_id = login_id,
                    session_id = session_id

                }).ToList();


                return Ok(PartywiseSalesReturnSummaryList);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new Message<bool, string>(false, message)));
            }

        }
    }
}
