/*
 * Takes a date from the query string, passes it as the only argument to the sp_dob2year stored
 * procedure, and returns every row it yields, mapped to year2dob_dt, as a JSON list.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.opd;
using belmedor.api.Belmedor.Models.Function;
using System;
using System.Linq;
using System.Web;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Function
{
    public class DOB2YearController : ApiController
    {
        [Route("api/DOB2Year")]
        [HttpGet]
        public IHttpActionResult Get(DateTime date)
        {
            var result = DapperHelper.QueryStoredProcedure<year2dob_dt>("sp_dob2year", new
            {
                date
            }).ToList();

            return Ok(result);
         }
    }
}
