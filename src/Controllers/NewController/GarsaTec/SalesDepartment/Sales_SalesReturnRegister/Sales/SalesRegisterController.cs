/*
 * Exposes the sales register and a set of sales, issue and receipt reports as HTTP endpoints, each
 * a thin pass-through to one stored procedure via DapperHelper. Every GET action binds its
 * arguments from the query string and packs them into an anonymous object for the procedure. It
 * then reads the rows into a list and returns them with status 200. The single POST action hands
 * its body model straight to a procedure and returns an empty 200. Any exception in any action
 * becomes a 500 response whose body is a Message holding false and the exception text, and no
 * state is kept between requests.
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
    /// <summary>
    /// Declares no fields, so each request runs on its own; what the actions have in common is the
    /// call pattern and the shape of the error response.
    /// </summary>
    public class SalesRegisterController : ApiController
    {
        /// <summary>
        /// Runs sp_SalesBookByDateRange with the posted SalesRegisterInsert_dt as its argument set,
        /// bound by Web API from the request body. Nothing from the procedure is read back, so the
        /// caller learns only success (200 with no body) or failure (500 with the error text).
        /// </summary>
        [HttpPost]
        [Route("api/SalesBookByDateRange")]
        public IHttpActionResult Post(SalesRegisterInsert_dt model)
        {
            try
            {
                // The whole model object is passed rather than a projection of it, so every member
                // it carries reaches the helper.
                DapperHelper.ExecuteStoredProcedure("sp_SalesBookByDateRange", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                // The exception text travels to the client inside Message<bool, string>(false,
                // ...), the same body every action in this controller returns on failure, so a
                // client can read one false flag and text from any failing endpoint.
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new Message<bool, string>(false, message)));
            }
        }

        /// <summary>
        /// Returns the register rows for the given user, login and session ids. When the query
        /// string leaves out search, search is the empty string.
        /// </summary>
        [HttpGet]
        [Route("api/SalesBookSelect")]
        public IHttpActionResult Select(int userid, int login_id, int session_id, string search = "")
        {

            try
            {
                // ToList runs inside the try, so an error raised while the rows are being read is
                // caught here too and ends in the 500 response.
                var SalesRegisterList = DapperHelper.QueryStoredProcedure<SalesRegisterSelect_dt>("sp_SalesBookSelect", new
                {
                    userid = userid,
                    login_id = login_id,
                    session_id = session_id,
                    search = search

                }).ToList();


                // Ok with the list sends it as the response body with status 200; a query that
                // finds no rows still gives 200, with an empty collection.
                return Ok(SalesRegisterList);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new Message<bool, string>(false, message)));
            }

        }
        /// <summary>
        /// Takes exactly the same four arguments as Select and forwards them unchanged, so one
        /// query string serves both the register rows and their sum rows. The sums come back as a
        /// list of SalesRegisterSumSelect_dt, like every other result here.
        /// </summary>
        [HttpGet]
        [Route("api/SalesBookSumSelect")]
        public IHttpActionResult SumSelect(int userid, int login_id, int session_id, string search = "")
        {

            try
            {
                var SalesRegisterSum = DapperHelper.QueryStoredProcedure<SalesRegisterSumSelect_dt>("sp_SalesBookSumSelect", new
                {
                    userid = userid,
                    login_id = login_id,
                    session_id = session_id,
                    search = search

                }).ToList();


                return Ok(SalesRegisterSum);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new Message<bool, string>(false, message)));
            }

        }

        /// <summary>
        /// Forwards only the three ids to sp_MemberCount; unlike the register endpoints, there is
        /// no search argument.
        /// </summary>
        [HttpGet]
        [Route("api/MemberCount")]
        public IHttpActionResult MemberCount(int userid, int login_id, int session_id)
        {

            try
            {
                var MemberCountList = DapperHelper.QueryStoredProcedure<MemberCount_dt>("sp_MemberCount", new
                {
                    userid = userid,
                    login_id = login_id,
                    session_id = session_id

                }).ToList();


                return Ok(MemberCountList);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new Message<bool, string>(false, message)));
            }

        }

        /// <summary>
        /// Forwards the init-to-final date range, a firm number and the salestype string to
        /// sp_GroupWiseReport. No range check happens here, so a final earlier than init is passed
        /// on as given.
        /// </summary>
        [HttpGet]
        [Route("api/GroupWiseReport")]
        public IHttpActionResult GroupWiseReport(DateTime init, DateTime final, int firm, string salestype)
        {

            try
            {
                var groupwisereportList = DapperHelper.QueryStoredProcedure<GroupWiseReport_dt>("sp_GroupWiseReport", new
                {
                    init = init,
                    final = final,
                    firm = firm,
                    salestype = salestype

                }).ToList();


                return Ok(groupwisereportList);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new Message<bool, string>(false, message)));
            }

        }

        /// <summary>
        /// Same range and firm arguments as GroupWiseReport but without salestype, returning
        /// GroupwiseDiscountExport_dt rows from its own procedure.
        /// </summary>
        [HttpGet]
        [Route("api/GroupwiseDiscountExport")]
        public IHttpActionResult GroupwiseDiscountExport(DateTime init, DateTime final, int firm)
        {

            try
            {
                var groupwisereportList = DapperHelper.QueryStoredProcedure<GroupwiseDiscountExport_dt>("sp_GroupwiseDiscountExport", new
                {
                    init = init,
                    final = final,
                    firm = firm

                }).ToList();


                return Ok(groupwisereportList);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new Message<bool, string>(false, message)));
            }

        }

        /// <summary>
        /// Sends the range and firm, the same argument set as GroupwiseDiscountExport, and returns
        /// RefererSalesReport_dt rows.
        /// </summary>
        [HttpGet]
        [Route("api/RefererSalesReport")]
        public IHttpActionResult RefererSalesReport(DateTime init, DateTime final, int firm)
        {

            try
            {
                var RefererSalesReportList = DapperHelper.QueryStoredProcedure<RefererSalesReport_dt>("sp_RefererSalesReport", new
                {
                    init = init,
                    final = final,
                    firm = firm

                }).ToList();


                return Ok(RefererSalesReportList);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new Message<bool, string>(false, message)));
            }

        }

        /// <summary>
        /// Sends orgid alongside the range and firm arguments; all four go to sp_SalesReportByOrgid
        /// in a single call.
        /// </summary>
        [HttpGet]
        [Route("api/SalesReportByOrgid")]
        public IHttpActionResult SalesReportByOrgid(int orgid, DateTime init, DateTime final, int firm)
        {

            try
            {
                var SalesReportByOrgidList = DapperHelper.QueryStoredProcedure<SalesReportByOrgid_dt>("sp_SalesReportByOrgid", new
                {
                    orgid = orgid,
                    init = init,
                    final = final,
                    firm = firm

                }).ToList();


                return Ok(SalesReportByOrgidList);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new Message<bool, string>(false, message)));
            }

        }
        /// <summary>
        /// Takes two ranges, ly_init to ly_final and init to final, and sends both with the firm in
        /// one procedure call. The comparison itself is done by sp_IssueCompareWithLastYear, not in
        /// this method, and the two ranges are not checked against each other here.
        /// </summary>
        [HttpGet]
        [Route("api/IssueCompareWithLastYear")]
        public IHttpActionResult IssueCompareWithLastYear(DateTime ly_init, DateTime ly_final, DateTime init, DateTime final, int firm)
        {

            try
            {
                var IssueCompareWithLastYearList = DapperHelper.QueryStoredProcedure<IssueCompareWithLastYear_dt>("sp_IssueCompareWithLastYear", new
                {
                    ly_init = ly_init,
                    ly_final = ly_final,
                    init = init,
                    final = final,
                    firm = firm

                }).ToList();


                return Ok(IssueCompareWithLastYearList);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new Message<bool, string>(false, message)));
            }

        }


        /// <summary>
        /// Only a date range is sent here; there is no firm argument.
        /// </summary>
        [HttpGet]
        [Route("api/TokenNumberByDate")]
        public IHttpActionResult TokenNumberByDate(DateTime init, DateTime final)
        {

            try
            {
                var TokenNumberByDateList = DapperHelper.QueryStoredProcedure<TokenNumberByDate_dt>("sp_TokenNumberByDate", new
                {
                    init = init,
                    final = final

                }).ToList();


                return Ok(TokenNumberByDateList);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new Message<bool, string>(false, message)));
            }

        }

        /// <summary>
        /// Sends the range and firm to sp_CashReciptWithAdvance and returns its rows as
        /// CashReciptWithAdvance_dt.
        /// </summary>
        [HttpGet]
        [Route("api/CashReciptWithAdvance")]
        public IHttpActionResult CashReciptWithAdvance(DateTime init, DateTime final, int firm)
        {

            try
            {
                var CashReciptWithAdvanceList = DapperHelper.QueryStoredProcedure<CashReciptWithAdvance_dt>("sp_CashReciptWithAdvance", new
                {
                    init = init,
                    final = final,
                    firm = firm

                }).ToList();


                return Ok(CashReciptWithAdvanceList);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new Message<bool, string>(false, message)));
            }

        }

        /// <summary>
        /// Takes only a date range; IssueStockSummaryReport below takes the same two arguments for
        /// its summary rows.
        /// </summary>
        [HttpGet]
        [Route("api/IssueStockReport")]
        public IHttpActionResult IssueStockReport(DateTime init, DateTime final)
        {

            try
            {
                var IssueStockReportList = DapperHelper.QueryStoredProcedure<IssueStockReport_dt>("sp_IssueStockReport", new
                {
                    init = init,
                    final = final
                }).ToList();


                return Ok(IssueStockReportList);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new Message<bool, string>(false, message)));
            }

        }

        [HttpGet]
        [Route("api/IssueStockSummaryReport")]
        public IHttpActionResult IssueStockSummaryReport(DateTime init, DateTime final)
        {

            try
            {
                var IssueStockSummaryReportList = DapperHelper.QueryStoredProcedure<IssueStockSummaryReport_dt>("sp_IssueStockSummaryReport", new
                {
                    init = init,
                    final = final
                }).ToList();


                return Ok(IssueStockSummaryReportList);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new Message<bool, string>(false, message)));
            }

        }

        /// <summary>
        /// Takes only a date range, and the rows are read into SalesDetailReportDraritra_dt.
        /// </summary>
        [HttpGet]
        [Route("api/SalesDetailReportDraritra")]
        public IHttpActionResult SalesDetailReportDraritra(DateTime init, DateTime final)
        {

            try
            {
                var SalesDetailReportDraritraList = DapperHelper.QueryStoredProcedure<SalesDetailReportDraritra_dt>("sp_SalesDetailReportDraritra", new
                {
                    init = init,
                    final = final
                }).ToList();


                return Ok(SalesDetailReportDraritraList);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new Message<bool, string>(false, message)));
            }

        }

        /// <summary>
        /// Reads the rows of sp_SalesReturnAllDetailReport into SalesDetailReportDraritra_dt, the
        /// row type also used by the previous action. The result columns of both procedures are
        /// therefore mapped onto one set of members.
        /// </summary>
        [HttpGet]
        [Route("api/SalesReturnAllDetailReport")]
        public IHttpActionResult SalesReturnAllDetailReport(DateTime init, DateTime final)
        {

            try
            {
                var SalesReturnAllDetailReportList = DapperHelper.QueryStoredProcedure<SalesDetailReportDraritra_dt>("sp_SalesReturnAllDetailReport", new
                {
                    init = init,
                    final = final
                }).ToList();


                return Ok(SalesReturnAllDetailReportList);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new Message<bool, string>(false, message)));
            }

        }
    }
}
