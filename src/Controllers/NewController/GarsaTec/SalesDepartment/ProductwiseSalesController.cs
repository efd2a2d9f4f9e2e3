/*
 * Exposes two read-only GET endpoints that turn a date range and a firm number into rows from
 * stored procedures: Summary returns rows from sp_ProductWiseSalesSummary, and Sum returns rows
 * from sp_ProductWiseSalesSum. Both bind init, final and firm from the query string and pass them
 * to DapperHelper under those same names. Each returns its rows as a 200 list, and any exception
 * becomes a 500 whose body holds success false and the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.SalesDepartment
{
    public class ProductwiseSalesController : ApiController
    {
        #region Productwise Sales Summary------Page No.134

        [HttpGet]
        [Route("api/ProductWiseSalesSummary")]
        public IHttpActionResult Summary(DateTime init,DateTime final,int firm)
        {
            try
            {
                // ToList runs inside the try, so a failure while the result is enumerated also
                // lands in the catch. An empty result is sent as an empty list, not as an error.
                List<ProductWiseSalesSummary_dt> summary = DapperHelper.QueryStoredProcedure<ProductWiseSalesSummary_dt>(@"sp_ProductWiseSalesSummary",new
                {
                    init, final, firm
                }).ToList();
                return Ok(summary);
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
        #region Productwise Sales Sum------Page No.134

        [HttpGet]
        [Route("api/ProductWiseSalesSum")]
        public IHttpActionResult Sum(DateTime init, DateTime final, int firm)
        {
            try
            {
                List<ProductWiseSalesSum_dt> summary = DapperHelper.QueryStoredProcedure<ProductWiseSalesSum_dt>(@"sp_ProductWiseSalesSum", new
                {
                    init,
                    final,
                    firm
                }).ToList();
                return Ok(summary);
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
