/*
 * Provides user-wise sales summaries, their sums and a lookup of one invoice by number, each as a
 * GET endpoint. Each calls one stored procedure through DapperHelper and returns the rows as a
 * list. The summary and sum actions take the same ic flag plus user, login and session ids, so one
 * query string fetches both the rows and their sums. Errors in any action come back as a 500 whose
 * body is a Message of false and the exception text.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.SalesDepartment.Sales_SalesReturnRegister.Sales
{
    public class UserwiseCashSalesSummaryController : ApiController
    {
        /// <summary>
        /// ic is a bool bound from the query string and sent unchanged beside the three ids;
        /// SelectSummarySum below takes the identical set.
        /// </summary>
        [HttpGet]
        [Route("api/UserWiseSalesSummary")]
        public IHttpActionResult SelectSummary(bool ic, int userid, int login_id, int session_id)
        {

            try
            {
                var UserWiseCashSummaryList = DapperHelper.QueryStoredProcedure<UserWiseSalesSummary_dt>("sp_UserWiseSalesSummary", new
                {
                    ic = ic,
                    userid = userid,
                    login_id = login_id,
                    session_id = session_id
                }).ToList();

                return Ok(UserWiseCashSummaryList);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new Message<bool, string>(false, message)));
            }

        }

        [HttpGet]
        [Route("api/UserWiseSalesSummarySum")]
        public IHttpActionResult SelectSummarySum(bool ic, int userid, int login_id, int session_id)
        {

            try
            {
                var UserWiseCashSummarySumList = DapperHelper.QueryStoredProcedure<UserWiseSalesSummarySum_dt>("sp_UserWiseSalesSummarySum", new
                {
                    ic = ic,
                    userid = userid,
                    login_id = login_id,
                    session_id = session_id
                }).ToList();

                return Ok(UserWiseCashSummarySumList);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new Message<bool, string>(false, message)));
            }

        }

        /// <summary>
        /// inv_no is a string, so the invoice number is handed over as text. The result is still a
        /// list, which is empty when the procedure returns no rows for that number.
        /// </summary>
        [HttpGet]
        [Route("api/SalesInvoiceById")]
        public IHttpActionResult SalesInvoiceById(string inv_no)
        {

            try
            {
                var SalesInvoiceByIdList = DapperHelper.QueryStoredProcedure<SalesInvoiceById_dt>("sp_SalesInvoiceById", new
                {
                    inv_no = inv_no
                }).ToList();

                return Ok(SalesInvoiceByIdList);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new Message<bool, string>(false, message)));
            }

        }
    }
}
