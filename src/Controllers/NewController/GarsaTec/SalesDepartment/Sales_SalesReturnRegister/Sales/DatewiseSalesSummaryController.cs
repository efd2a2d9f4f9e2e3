/*
 * Returns date-wise sales summary rows from sp_DatewiseSalesSummarySelect for a user, login and
 * session, with the bool ic passed through unchanged. The four query values go to the helper under
 * their own names, and the rows come back as a 200 list. Any exception becomes a 500 with success
 * false and the message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.SalesDepartment.Sales_SalesReturnRegister.Sales
{
    public class DatewiseSalesSummaryController : ApiController
    {
        #region Date Wise Sales Summary------Page No.126

        [HttpGet]
        [Route("api/DatewiseSalesSummarySelect")]
        public IHttpActionResult Select(bool ic,int userid,int login_id,int session_id)
        {
            try
            {
                // Unlike the date-range reports, no dates are sent here; the rows are chosen only
                // by these four values.
                var list = DapperHelper.QueryStoredProcedure<DatewiseSalesSummarySelect_dt>(@"sp_DatewiseSalesSummarySelect", new
                {
                    ic,
                    userid,
                    login_id,
                    session_id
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
