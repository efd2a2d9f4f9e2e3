/*
 * Serves one GET endpoint that fetches price-comparison rows for a given md_code through
 * sp_ProductPriceCompareByMdcode, with an optional search text, and returns them as
 * ProductPriceCompare_dt or a 500 response with the exception message.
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
    public class ProductPriceCompareController : ApiController
    {
        [HttpGet]
        [Route("api/ProductPriceCompareByMdcode")]
        public IHttpActionResult GetData(int md_code, string search = "")
        {
            try
            {
                List<ProductPriceCompare_dt> response = DapperHelper.QueryStoredProcedure<ProductPriceCompare_dt>("sp_ProductPriceCompareByMdcode", new
                {
                    @md_code = md_code,
                    @search = search

                }).ToList();

                return Ok(response);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }
    }
}
