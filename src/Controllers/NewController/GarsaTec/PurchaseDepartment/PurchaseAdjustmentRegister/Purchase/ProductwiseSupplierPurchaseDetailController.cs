/*
 * Returns purchase detail rows from sp_purchDetailDrug filtered by date range, pt_code, md_code,
 * firm, compcode and an optional search text, mapped to PurchDetailDrug_dt, or a 500 response
 * carrying the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.PurchaseDepartment.PurchaseAdjustmentRegister.Purchase
{
    public class ProductwiseSupplierPurchaseDetailController : ApiController
    {
        [HttpGet]
        [Route("api/ProductwiseSupplierPurchaseDetails")]
        public IHttpActionResult GetData(DateTime init, DateTime final, int pt_code, int md_code, int firm, int compcode, string search = "")
        {
            try
            {
                List<PurchDetailDrug_dt> response = DapperHelper.QueryStoredProcedure<PurchDetailDrug_dt>("sp_purchDetailDrug", new
                {
                    @init = init,
                    @final = final,
                    @pt_code = pt_code,
                    @md_code = md_code,
                    @firm = firm,
                    @compcode = compcode,
                    @search = search

                }).ToList();

                return Ok(response);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                // Inner exceptions and stack traces are not sent; only the top-level message is.
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }
    }
}
