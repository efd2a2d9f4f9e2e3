/*
 * Fronts three procedures for the debtor list. POST api/DebtorListInsert sends a body model to
 * sp_DebtorListInsert. GET api/DebtorListSummary and GET api/DebtorListSum read rows keyed by
 * userid, login_id and session_id. It follows the same structure as DebtorList1Controller with
 * different procedures and types.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.ReportsAccount.DebtorSection
{
    public class DebtorListController : ApiController
    {
        [HttpPost]
        [Route("api/DebtorListInsert")]
        public IHttpActionResult Post(DebtorListInsert_dt model)
        {
            try
            {
                // Every property on DebtorListInsert_dt is passed as a same-named procedure
                // parameter, so changes to the model surface directly as parameter changes.
                DapperHelper.ExecuteStoredProcedure("sp_DebtorListInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpGet]
        [Route("api/DebtorListSummary")]
        public IHttpActionResult Select(bool hide_zero, int userid, int login_id, int session_id)
        {
            try
            {
                // The boolean arrives in the query string as hide_zero and goes straight through
                // as a bit-like parameter of that name.
                var res = DapperHelper.QueryStoredProcedure<DebtorListSelect_dt>("sp_DebtorListSummary", new { hide_zero, userid, login_id, session_id }).ToList();
                return Ok(res);
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpGet]
        [Route("api/DebtorListSum")]
        public IHttpActionResult Sum(int userid, int login_id, int session_id)
        {
            try
            {
                // The same three session ids as the summary are sent, but with no hide_zero flag.
                var res = DapperHelper.QueryStoredProcedure<DebtorListSum_dt>("sp_DebtorListSum", new { userid, login_id, session_id }).ToList();
                return Ok(res);
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }
    }
}
