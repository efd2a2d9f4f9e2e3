/*
 * Exposes the date-wise Crnote summary and its sum as two GET endpoints. Each passes the caller's
 * user, login and session ids to its own stored procedure and returns the rows as a list. The two
 * actions take identical arguments, so the same query string serves both. Any exception ends in a
 * 500 whose body is a Message of false and the exception text.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.SalesDepartment.Sales_SalesReturnRegister.SalesReturn
{
    public class DatewiseSalesReturnSummaryController : ApiController
    {
        /// <summary>
        /// Only the three ids are forwarded; this route has no date or search argument.
        /// </summary>
        [HttpGet]
        [Route("api/DateWiseSummaryCrnote")]
        public IHttpActionResult Select(int userid, int login_id, int session_id)
        {

            try
            {
                var DatewiseSalesReturnSummaryList = DapperHelper.QueryStoredProcedure<DateWiseSummaryCrnote_dt>("sp_DateWiseSummaryCrnote", new
                {
                    userid = userid,
                    login_id = login_id,
                    session_id = session_id

                }).ToList();


                return Ok(DatewiseSalesReturnSummaryList);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new Message<bool, string>(false, message)));
            }

        }
        /// <summary>
        /// The sum rows come back as a list, like the detail rows, so a client reads the figures
        /// from the first element of the collection.
        /// </summary>
        [HttpGet]
        [Route("api/DateWiseSummaryCrnoteSum")]
        public IHttpActionResult Sum(int userid, int login_id, int session_id)
        {

            try
            {
                var DatewiseSalesReturnSummarySumList = DapperHelper.QueryStoredProcedure<DateWiseSummaryCrnoteSum_dt>("sp_DateWiseSummaryCrnoteSum", new
                {
                    userid = userid,
                    login_id = login_id,
                    session_id = session_id
                }).ToList();


                return Ok(DatewiseSalesReturnSummarySumList);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new Message<bool, string>(false, message)));
            }

        }
    }
}
