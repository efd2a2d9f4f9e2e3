/*
 * Drives the stock balance report that carries transaction ids. A POST hands a
 * StockBalanaceAllWithTranIdInsert_dt body to a procedure, and four GETs read results back as a
 * summary, a per-company summary and two exports. The summary is keyed on user, login and session
 * ids, the per-company summary and the first export add a company code, and the second export
 * passes only the company code. Each action makes one stored procedure call and turns any
 * exception into a 500 carrying the message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.ReportsInventory.StockBalance

{
    public class StockBalanaceAllwithTranIdController : ApiController
    {
        [HttpPost]
        [Route("api/StockBalanaceAllWithTranIdInsert")]
        public IHttpActionResult Post(StockBalanaceAllWithTranIdInsert_dt model)
        {
            try
            {
                // The model is passed whole, so the procedure's parameters come from its
                // properties; the 200 reply carries no body and no count of affected rows.
                DapperHelper.ExecuteStoredProcedure("sp_StockBalanaceAllWithTranIdInsert", model);
                return Ok();
            }
            catch (Exception ex)
            { string err = ex.Message; return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = err })); }
        }

        [HttpGet]
        [Route("api/StockBalanaceAllWithTranIdSummary")]
        public IHttpActionResult Select(int userid, int login_id, int session_id)
        {
            try
            {
                // Reads the summary for one user, login and session; all three are required in the
                // query string.
                List<StockBalanaceAllWithTranIdSummary_dt> obj = DapperHelper.QueryStoredProcedure<StockBalanaceAllWithTranIdSummary_dt>("sp_StockBalanaceAllWithTranIdSummary", new { userid, login_id, session_id }).ToList();
                return Ok(obj);
            }
            catch (Exception ex)
            { string err = ex.Message; return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = err })); }
        }

        [HttpGet]
        [Route("api/StockBalanaceAllWithTranIdSummaryEach")]
        public IHttpActionResult Summary(int compcode, int userid, int login_id, int session_id)
        {
            try
            {
                // compcode narrows this summary to one company, alongside the same three ids.
                List<StockBalanaceAllWithTranIdSummaryEach_dt> obj = DapperHelper.QueryStoredProcedure<StockBalanaceAllWithTranIdSummaryEach_dt>("sp_StockBalanaceAllWithTranIdSummaryEach", new { compcode, userid, login_id, session_id }).ToList();
                return Ok(obj);
            }
            catch (Exception ex)
            { string err = ex.Message; return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = err })); }
        }

        [HttpGet]
        [Route("api/StockBalanaceAllWithTranIdExport")]
        public IHttpActionResult Export(int compcode, int userid, int login_id, int session_id)
        {
            try
            {
                // Takes the same four values as the per-company summary but returns
                // StockBalanaceAllWithTranIdExport_dt rows for export.
                List<StockBalanaceAllWithTranIdExport_dt> obj = DapperHelper.QueryStoredProcedure<StockBalanaceAllWithTranIdExport_dt>("sp_StockBalanaceAllWithTranIdExport", new { compcode, userid, login_id, session_id }).ToList();
                return Ok(obj);
            }
            catch (Exception ex)
            { string err = ex.Message; return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = err })); }
        }

        [HttpGet]
        [Route("api/StockBalanaceAllWithTranIdExport1")]
        public IHttpActionResult Export1(int compcode, int userid, int login_id, int session_id)
        {
            try
            {
                // Only compcode is passed to the procedure; userid, login_id and session_id are
                // still needed for the action to match but do not reach it.
                List<StockBalanaceAllWithTranIdExport1_dt> obj = DapperHelper.QueryStoredProcedure<StockBalanaceAllWithTranIdExport1_dt>("sp_StockBalanaceAllWithTranIdExport1", new { compcode }).ToList();
                return Ok(obj);
            }
            catch (Exception ex)
            { string err = ex.Message; return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = err })); }
        }
    }
}
