/*
 * Two overloads of ProductwiseSummary serve a product-wise summary screen. The first lists
 * divisions from sp_ProductwiseSummaryDivision for a user. The second returns summary rows from
 * sp_ProductwiseSummary for a date range, firm, party code and type. Both share a name, so their
 * attribute routes are what keep them apart. Each returns rows as a 200 list and turns any
 * exception into a 500 with success false and the message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.DrugDocs;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.SalesDepartment.Sales_SalesReturnRegister.Sales
{
    public class ProductwiseSummaryController : ApiController
    {
        #region Productwise Summary------ Page No.130
        [HttpGet]
        [Route("api/ProductwiseSummaryDivision")]
        public IHttpActionResult ProductwiseSummary(int userid,string search = "")
        {
            try
            {
                // search is optional. When it is left out of the query string, its default, an
                // empty string rather than null, is sent.
                var list = DapperHelper.QueryStoredProcedure<Division_dt>(@"sp_ProductwiseSummaryDivision", new
                {
                    userid,
                    search
                }).ToList();
                return Ok(list);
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

        [HttpGet]
        [Route("api/ProductwiseSummary")]
        public IHttpActionResult ProductwiseSummary(DateTime init,DateTime final,int firm,int pt_code, string type, string search = "")
        {
            try
            {
                // type is passed through as a string with no checks, and search defaults the same
                // way as in the division lookup.
                var list = DapperHelper.QueryStoredProcedure<ProductwiseSummary_dt>(@"sp_ProductwiseSummary", new
                {
                    init,final,firm,pt_code,type,search
                }).ToList();
                return Ok(list);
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
