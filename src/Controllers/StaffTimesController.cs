/*
 * Returns the staff attendance rows for the current day, as produced by the sp_StaffLoginByDate
 * stored procedure called through DapperHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Web.Http.Description;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;

namespace belmedor.api.Belmedor.Controllers
{
    public class StaffTimesController : ApiController
    {
        // GET: api/StaffTimes
        [HttpGet]
        [ResponseType(typeof(StaffAttn))]
        public IHttpActionResult Get()
        {
            var strquery = "sp_StaffLoginByDate";

            List<StaffAttn> records;

            // AddDays(0) leaves the value unchanged, so this is today's local date at midnight.
            DateTime today = DateTime.Today.AddDays(0);

            // The date is sent as a culture-dependent short date string, so its format follows the
            // server's current culture.
            records = DapperHelper.QueryStoredProcedure<StaffAttn>(strquery, new { workingDate = today.ToShortDateString() }).ToList();
            return Ok(records);

        }
    }
}
