/*
 * Returns product-wise supplier purchase return detail as PurchDetailDrug_dt rows from
 * sp_purretuDetailDrug, filtered by date range, pt_code, md_code, firm, compcode and an optional
 * search text.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.PurchaseDepartment.PurchaseAdjustmentRegister.PurchaseReturn
{
    public class ProductwiseSupplierPurchaseReturnDetailController : ApiController
    {
        [HttpGet]
        [Route("api/ProductwiseSupplierPurchaseReturnDetails")]
        public IHttpActionResult GetData(DateTime init, DateTime final, int pt_code, int md_code, int firm, int compcode, string search = "")
        {
            try
            {
                // When search is left out of the query, it defaults to an empty string rather than
                // null, so the procedure always receives a string value.
                var model = DapperHelper.QueryStoredProcedure<PurchDetailDrug_dt>("sp_purretuDetailDrug", new { init, final, pt_code, md_code, firm, compcode, search }).ToList();
                return Ok(model);
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Error = msg }));
            }
        }
    }
}
