/*
 * Returns sales report rows by drug category from sp_SalesReportByDrugCategory for a category, an
 * md_code, a date range and a firm, as a 200 list. Any exception becomes a 500 with success false
 * and the message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.SalesDepartment.Sales_SalesReturnRegister.Sales
{
    public class ProductwiseSalesByCategoryController : ApiController
    {
        #region Sales Report By Drug Category ------ page no.134

        [HttpGet]
        [Route("api/SalesReportByDrugCategory")]
        public IHttpActionResult SelectSummary(int drugcat,int md_code,DateTime init,DateTime final, int firm)
        {
            try
            {
                // The five query values reach the helper under their own names. Because ToList
                // runs inside the try, errors raised while reading rows stay within the catch.
                var list = DapperHelper.QueryStoredProcedure<ProductwiseSalesCategory_dt>(@"sp_SalesReportByDrugCategory", new
                {
                    drugcat,
                    md_code,
                    init,
                    final,
                     firm
                }).ToList();
                return (Ok(list));
            }
            catch (Exception e)
            {
                var message = e.Message;

                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new
                {
                    success = false,
                    message
                }));
            }

        }

        #endregion
    }
}
