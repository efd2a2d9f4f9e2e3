/*
 * Serves the rack-wise stock balance screens. Two lookups list the racks in a rack group and the
 * stock held in one rack. A POST hands a StockBalanceInsert_dt body to a procedure, and two GETs
 * read a summary and a sum for a user, login and session id. Each action makes one stored
 * procedure call and answers 200 on success or 500 with the exception message on failure.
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
    public class RackwiseStockBalanceController : ApiController
    {
        [HttpGet]
        [Route("api/RackStockSelect")]
        public IHttpActionResult RackStockSelect(int firm, int rack_group, string search = "")
        {
            try
            {
                List<RackStockSelect_dt> obj = DapperHelper.QueryStoredProcedure<RackStockSelect_dt>("sp_RackStockSelect", new { firm, rack_group, search }).ToList();
                return Ok(obj);
            }
            catch (Exception ex)
            { string err = ex.Message; return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = err })); }
        }
        [HttpGet]
        [Route("api/StockListByRackId")]
        public IHttpActionResult StockList(int rackid, int rack_group, string search = "")
        {
            try
            {
                List<StockListByRackId_dt> obj = DapperHelper.QueryStoredProcedure<StockListByRackId_dt>("sp_StockListByRackId", new { rackid, rack_group, search }).ToList();
                return Ok(obj);
            }
            catch (Exception ex)
            { string err = ex.Message; return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = err })); }
        }
        [HttpPost]
        [Route("api/StockBalanceInsert")]
        public IHttpActionResult Post(StockBalanceInsert_dt model)
        {
            try
            {
                // The body-bound model is passed whole, so the procedure's parameters come from
                // the model's properties; success returns 200 with no body.
                DapperHelper.ExecuteStoredProcedure("sp_StockBalanceInsert", model);
                return Ok();
            }
            catch (Exception ex)
            { string err = ex.Message; return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = err })); }
        }
        [HttpGet]
        [Route("api/StockBalanceSummary")]
        public IHttpActionResult Select(int userid, int login_id, int session_id)
        {
            try
            {
                List<StockBalanceSummary_dt> obj = DapperHelper.QueryStoredProcedure<StockBalanceSummary_dt>("sp_StockBalanceSummary", new { userid, login_id, session_id }).ToList();
                return Ok(obj);
            }
            catch (Exception ex)
            { string err = ex.Message; return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = err })); }
        }

        [HttpGet]
        [Route("api/StockBalanceSum")]
        public IHttpActionResult Sum(int userid, int login_id, int session_id)
        {
            try
            {
                // The sum is a separate call with its own row type, so its figures are read
                // independently of the summary request.
                List<StockBalanceSum_dt> obj = DapperHelper.QueryStoredProcedure<StockBalanceSum_dt>("sp_StockBalanceSum", new { userid, login_id, session_id }).ToList();
                return Ok(obj);
            }
            catch (Exception ex)
            { string err = ex.Message; return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = err })); }
        }
    }
}
