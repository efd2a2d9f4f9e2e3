/*
 * Answers fiscal-year queries against fiscalyr_view: it lists years starting on or before a date,
 * returns the earliest year, and checks whether a date lies inside a period. That period is either
 * passed in by the caller or taken from the year whose prefix matches the PREFIX entry in CONFIG.
 * Both checks return an account_date_dt, whose result flag and message are serialized as the
 * response.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.DrugDocs;
using belmedor.api.Belmedor.Models.Function;
using System;
using System.Web.Http;
using System.Linq;
using System.Security.Cryptography;


namespace belmedor.api.Belmedor.Controllers.Function
{
    public class FiscalYearController : ApiController
    {

        [HttpGet]
        [Route("api/FiscalYear")]
        public IHttpActionResult Get(string final,bool show_close_fy)
        {
            // status is either empty or a clause ending in "and", so the WHERE reads correctly in
            // both cases. With show_close_fy true it becomes "where a.startdate<=@final", which
            // lists closed years too.
            string status = "";
            if (show_close_fy == false)
            {
                status = " a.account_close='FALSE' and ";
            }
            var result = DapperHelper.QuerySqlStatment<fiscalyear_dt>("select a.* from fiscalyr_view a   where "+ status + " a.startdate<=@final order by startdate "  , new
                {
                    final
                }).ToList();
            return Ok(result);
        }

        [HttpGet]
        [Route("api/FiscalYear/StarttingDate")]
        public IHttpActionResult StarttingDate()
        {
            // Ordering by startdate and taking top 1 returns only the earliest fiscal year, still
            // wrapped in a list.
            var result = DapperHelper.QuerySqlStatment<fiscalyear_dt>("select top 1 a.* from fiscalyr_view a  order by startdate ", null).ToList();
            return Ok(result);
        }

        [HttpGet]
        [Route("api/FiscalYear/Account_date")]
        public IHttpActionResult account_date(DateTime acc_initdt, DateTime acc_finaldt,DateTime fiscaldt)
        {
            account_date_dt dt = new account_date_dt();
            // Both bounds are inclusive, so a fiscaldt equal to acc_initdt or to acc_finaldt
            // passes.
            if (fiscaldt < acc_initdt || fiscaldt > acc_finaldt)
            {
                dt.msg = "The Date Is Beyond Fiscal Period";
                dt.result = false;
            }
            else
            {
                dt.msg = "";
                dt.result = true;
            }
            
            return Ok(dt);
        }


        [HttpGet]
        [Route("api/FiscalYear/FiscalDate")]
        public IHttpActionResult FiscalDate(DateTime Fiscaldt)
        {
            DateTime initdt = DateTime.Now;
            DateTime finaldt = DateTime.Now;

            // One batch first reads the PREFIX value from CONFIG into a one-character variable,
            // then selects the fiscal years with that prefix.
            var result = DapperHelper.QuerySqlStatment<fiscalyear_dt>("declare @prefix char(1) select @prefix=value from CONFIG where item='PREFIX' select * From fiscalyr_view where prefix=@prefix", null).ToList();

            // Only the first matching row is used. If there is no row, FirstOrDefault gives null
            // and reading initdt throws.
            initdt = result.FirstOrDefault().initdt;
            finaldt = result.FirstOrDefault().finaldt;

            account_date_dt dt = new account_date_dt();
            if (Fiscaldt < initdt || Fiscaldt > finaldt)
            {
                dt.msg = "The Date Is Beyond Fiscal Period";
                dt.result = false;
            }
            else
            {
                dt.msg = "";
                dt.result = true;
            }

            return Ok(dt);
        }

        private class account_date_dt
        {
            public bool result { get; set; }
            public string msg { get; set; }
            
        }

    }
}
