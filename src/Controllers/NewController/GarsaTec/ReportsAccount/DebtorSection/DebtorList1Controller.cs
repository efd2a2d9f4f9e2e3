/*
 * Fronts three procedures for the first debtor list. POST api/DebtorList1Insert sends a body model
 * to sp_DebtorList1Insertion. The two GETs, DebtorList1Summary and DebtorList1Sum, read rows keyed
 * by userid, login_id and session_id. The controller keeps no fields, so anything linking the
 * insert to the later reads is held by the database.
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
    public class DebtorList1Controller : ApiController
    {
        [HttpPost]
        [Route("api/DebtorList1Insert")]
        public IHttpActionResult Post(DebtorList1Insert_dt model)
        {
            try
            {
                // The model's property names become the procedure's parameter names, and the
                // action returns an empty 200 once the procedure runs without error.
                DapperHelper.ExecuteStoredProcedure("sp_DebtorList1Insertion", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpGet]
        [Route("api/DebtorList1Summary")]
        public IHttpActionResult Select(bool hide_zerobal, int userid, int login_id, int session_id)
        {
            try
            {
                // The flag here is named hide_zerobal, while DebtorListController uses hide_zero,
                // so each route expects its own key and procedure parameter.
                var res = DapperHelper.QueryStoredProcedure<DebtorList1Select_dt>("sp_DebtorList1Summary", new { hide_zerobal, userid, login_id, session_id }).ToList();
                return Ok(res);
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpGet]
        [Route("api/DebtorList1Sum")]
        public IHttpActionResult Sum(int userid, int login_id, int session_id)
        {
            try
            {
                // This read takes the same three ids as the summary but no zero-balance flag, so
                // the flag cannot change which rows the sum procedure receives.
                var res = DapperHelper.QueryStoredProcedure<DebtorList1Sum_dt>("sp_DebtorList1Sum", new { userid, login_id, session_id }).ToList();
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
