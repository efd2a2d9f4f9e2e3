/*
 * Returns insurance sales report rows from sp_InsuraceSalesReport for a date range and a hospital
 * id as a 200 list, and turns any exception into a 500 with success false and the message.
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
    public class InsuranceSalesReportController : ApiController
    {
        #region InsuraceSalesReport------Page No.174

        [HttpGet]
        [Route("api/InsuraceSalesReport")]
        public IHttpActionResult InsuraceSalesReport(DateTime init, DateTime final, int hospid)
        {
            try
            {
                // hospid stands where the other date-range reports send firm. The names init,
                // final and hospid are what the helper receives, so renaming a method parameter
                // changes the call.
                var list = DapperHelper.QueryStoredProcedure<InsuraceSalesReport_dt>(@"sp_InsuraceSalesReport", new
                {
                    init, final,hospid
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
    }
    #endregion
}
