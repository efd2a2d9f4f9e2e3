/*
 * Lists locked products for one firm by passing the firm id to a stored procedure and returning
 * the rows, or a 500 with the exception message when the call throws.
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
    public class ProductLockListController : ApiController
    {
        [HttpGet]
        [Route("api/ProductLockList")]
        public IHttpActionResult Select(int firm)
        {
            try
            {
                // An empty result set still answers 200 with an empty JSON array, not a 404.
                List<ProductLockList_dt> obj = DapperHelper.QueryStoredProcedure<ProductLockList_dt>("sp_ProductLockList", new { firm }).ToList();
                return Ok(obj);
            }
            catch (Exception ex)
            { string err = ex.Message; return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = err })); }
        }
    }
}
