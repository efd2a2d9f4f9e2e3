/*
 * Builds a general-ledger report in two stored-procedure steps. First sp_GeneralLedgerReport is
 * run with the account, date range, user and firm. Then sp_GeneralLedgerReportSelect is queried
 * and its rows are returned. The order matters: the second call receives only userid, so the
 * account, dates and firm reach the report only through the first call.
 */
using Dapper;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.Acc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Acc
{
    public class GeneralLedgerController : ApiController
    {

        [HttpGet]
        [Route("api/GeneralLedger/")]
        public IHttpActionResult Get(int ac_code, DateTime init, DateTime final, int userid, int firm)
        {
            // Nothing is read back from this call. It has to finish before the select below, which
            // depends on it for every filter except the user.
            DapperHelper.ExecuteStoredProcedure("sp_GeneralLedgerReport",
                    new
                    {
                        ac_code = ac_code,
                        init = init,
                        final = final,
                        userid = userid,
                        firm = firm
                    });

            List<GeneralLedger_dto> dt = DapperHelper.QueryStoredProcedure<GeneralLedger_dto>(
                    "sp_GeneralLedgerReportSelect",
                        new
                        {
                            userid = userid
                        }).ToList();

            return Ok(dt);

        }
    }
}
