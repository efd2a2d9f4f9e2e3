/*
 * Serves summary and register reports for sales and sales returns. Each action binds simple values
 * from the query string and passes them as an anonymous object to one stored procedure through
 * DapperHelper. Each action returns the rows as a JSON list, or a 500 response carrying the
 * exception message on failure. The print listing maps its rows onto the nested salesPrint_dt
 * class, and the other actions use shared model types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.SalesDepartment.Sales_SalesReturnRegister.SalesReturn
{
    public class SalesSummaryController : ApiController
    {
        /// <summary>
        /// The cash, credit, super, cp and issue values and their paired income values are each
        /// forwarded unchanged. The controller neither validates their values nor checks how they
        /// combine, so any meaning they carry is decided by the procedure.
        /// </summary>
        [HttpGet]
        [Route("api/SalesReturnSalesSummary")]
        public IHttpActionResult Select(DateTime init, DateTime final, int firm, int cash, int cashincome, int credit, int creditincome, int super, int superincome, int cp, int cpincome, int issue, int all_firm)
        {
            try
            {
                // The route reads SalesReturnSalesSummary while the procedure is sp_SalesSummary,
                // so the two names cannot be matched by searching for one in the other.
                List<SalesSummary_dt> res = DapperHelper.QueryStoredProcedure<SalesSummary_dt>("sp_SalesSummary", new { init, final, firm, cash, cashincome, credit, creditincome, super, superincome, cp, cpincome, issue, all_firm }).ToList();
                return Ok(res);
            }
            catch (Exception error)
            {
                var message = error.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = message }));
            }
        }

        /// <summary>
        /// The firm value is named nfirm in this action and firm in Select, and query-string
        /// binding goes by name, so clients must send the nfirm key here.
        /// </summary>
        [HttpGet]
        [Route("api/SalesRegisterSummary")]
        public IHttpActionResult Register(DateTime init, DateTime final, int nfirm, int credit, int creditincome)
        {
            try
            {
                List<SalesRegisterSummary_dt> res = DapperHelper.QueryStoredProcedure<SalesRegisterSummary_dt>("sp_SalesRegisterSummary", new { init, final, nfirm, credit, creditincome }).ToList();
                return Ok(res);
            }
            catch (Exception error)
            {
                var message = error.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = message }));
            }
        }

        /// <summary>
        /// This action returns the same SalesRegisterSummary_dt rows as Register but sends cash and
        /// cashincome in place of credit and creditincome.
        /// </summary>
        [HttpGet]
        [Route("api/SalesRegisterSummary2")]
        public IHttpActionResult Register2(DateTime init, DateTime final, int nfirm, int cash, int cashincome)
        {
            try
            {
                List<SalesRegisterSummary_dt> res = DapperHelper.QueryStoredProcedure<SalesRegisterSummary_dt>("sp_SalesRegisterSummary2", new { init, final, nfirm, cash, cashincome }).ToList();
                return Ok(res);
            }
            catch (Exception error)
            {
                var message = error.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = message }));
            }
        }

        /// <summary>
        /// The rows map onto Report1_dt rather than the register summary type, and ac_code is
        /// forwarded as given.
        /// </summary>
        [HttpGet]
        [Route("api/SalesRegisterSummary1")]
        public IHttpActionResult Register1(DateTime init, DateTime final, int nfirm, int ac_code)
        {
            try
            {
                List<Report1_dt> res = DapperHelper.QueryStoredProcedure<Report1_dt>("sp_SalesRegisterSummary1", new { init, final, nfirm, ac_code }).ToList();
                return Ok(res);
            }
            catch (Exception error)
            {
                var message = error.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = message }));
            }
        }

        /// <summary>
        /// Query-string binding goes by name, so firm being the first parameter here has no effect
        /// on what callers send.
        /// </summary>
        [HttpGet]
        [Route("api/SalesSummaryCopay")]
        public IHttpActionResult Copay(int firm, DateTime init, DateTime final)
        {
            try
            {
                List<SalesSummaryCopay_dt> res = DapperHelper.QueryStoredProcedure<SalesSummaryCopay_dt>("sp_SalesSummaryCopay", new { firm, init, final }).ToList();
                return Ok(res);
            }
            catch (Exception error)
            {
                var message = error.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = message }));
            }
        }

        /// <summary>
        /// When inv_no or md_code is left out of the query, the defaults "" and 0 are sent to the
        /// procedure. The procedure alone decides how those defaults are treated. Its name,
        /// sp_salesListForPrint, differs from the route.
        /// </summary>
        [HttpGet]
        [Route("api/salesPrintAll")]
        public IHttpActionResult SelectQr(DateTime init, DateTime final, string inv_no = "", int md_code = 0)
        {
            try
            {
                List<salesPrint_dt> res = DapperHelper.QueryStoredProcedure<salesPrint_dt>("sp_salesListForPrint", new { init, final, inv_no, md_code }).ToList();
                return Ok(res);
            }
            catch (Exception error)
            {
                var message = error.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = message }));
            }
        }
        /// <summary>
        /// Code outside the controller refers to this nested class as
        /// SalesSummaryController.salesPrint_dt. ddate and tran_date are typed DateTime, while
        /// bs_date and exp_date are strings, so those two values are passed through as text and are
        /// not parsed.
        /// </summary>
        public class salesPrint_dt
        {
            public string compcode { get; set; }
            public DateTime ddate { get; set; }
            public string bs_date { get; set; }
            public string compname { get; set; }
            public int md_code { get; set; }
            public string prodname { get; set; }
            public string inv_no { get; set; }
            public string batch { get; set; }
            public string exp_date { get; set; }
            public int qty { get; set; }
            public int free { get; set; }
            public int sn { get; set; }
            public double mrp { get; set; }
            public string particular { get; set; }
            public string firmname { get; set; }
            public int case_qty { get; set; }
            public string ship_via { get; set; }
            public string note { get; set; }
            public string cn_no { get; set; }
            public string address { get; set; }
            public string REG_NO { get; set; }
            public string booked_by { get; set; }
            public DateTime tran_date { get; set; }
        }
    }
}
