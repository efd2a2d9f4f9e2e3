/*
 * Backs an item-wise department stock report in two steps: a POST hands the bound request body to
 * sp_ItemwiseDepartmentStockInsert, and a GET reads rows from sp_ItemwiseDepartmentStockSummary
 * for a userid, login_id and session_id. Both routes answer any failure with a 500 whose body is
 * success false plus the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.ReportsInventory.StockBalance
{
    public class ItemwiseDepartmentStockController : ApiController
    {
        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/ItemwiseDepartmentStockInsert")]
        public IHttpActionResult Post(ItemwiseDepartmentStockInsert_dt model)
        {
            try
            {
                // The whole model object is passed as the parameter object, so its property names
                // are what the procedure receives; Ok() then returns 200 with no body.
                DapperHelper.ExecuteStoredProcedure("sp_ItemwiseDepartmentStockInsert", model);

                return Ok();

            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = msg }));
            }
        }




        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/ItemwiseDepartmentStockSummary")]
        public IHttpActionResult Select(int  userid,int login_id,int session_id)
        {
            try
            {
                // ToList runs inside the try, so a failure while the rows are read also ends in
                // the 500 branch.
                var result = DapperHelper.QueryStoredProcedure<ItemwiseDepartmentStockSummary_dt>("sp_ItemwiseDepartmentStockSummary", new { userid,login_id,session_id}).ToList();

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
