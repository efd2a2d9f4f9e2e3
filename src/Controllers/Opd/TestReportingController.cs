/*
 * Reads test reports through four GET routes, each one a single stored procedure call. The
 * date-range list and the invoice list return every mapped row. The by-id route and GetByDate keep
 * only the first row. Dates come from the query string and go to the procedures as init_date and
 * final_date.
 */
using belmedor.api.Belmedor.Models.opd;
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using belmedor.api.Belmedor.Helpers;

namespace belmedor.api.Belmedor.Controllers.Opd
{
    public class TestReportingController : ApiController
    {
        [HttpGet]
        [Route("api/TestReporting")]
        public IHttpActionResult Get(DateTime init, DateTime final)
        {
            var Queryresults = DapperHelper.QueryStoredProcedure<TestReporting>(@"sp_TestReportingSelect", new { init_date=init,final_date=final }).ToList();

            return Ok(Queryresults);
        }

        [HttpGet]
        [Route("api/TestReporting/{id}")]
        public IHttpActionResult Get(int  id)
        {
            // When no report matches sn, FirstOrDefault yields null, and the 200 response then
            // carries a null value instead of an object.
            var Queryresults = DapperHelper.QueryStoredProcedure<TestReporting>(@"sp_TestReportingSelectById", new { sn = id }).FirstOrDefault();

            return Ok(Queryresults);
        }

        [HttpGet]
        [Route("api/TestReporting/GetByDate")]
        public IHttpActionResult GetByDate(DateTime init,DateTime final)
        {

            var Queryresults = DapperHelper.QueryStoredProcedure<TestReporting>(@"sp_TestReportingSelectByDate", new { init_date = init, final_date = final }).FirstOrDefault();

            return Ok(Queryresults);

        }

        [HttpGet]
        [Route("api/TestReporting/InvoiceList")]
        public IHttpActionResult InvoiceList(DateTime init, DateTime final,int grpid)
        {

            // grpid is forwarded unchanged next to the date range, and the rows map to
            // TestReportInvoiceList rather than TestReporting.
            var Queryresults = DapperHelper.QueryStoredProcedure<TestReportInvoiceList>(@"sp_TestReportInvoiceList", new { init_date = init, final_date = final,grpid=grpid}).ToList();
            
            return Ok(Queryresults);

        }




    }
}
