/*
 * Passes the year, month and day integers and a date from the query string to sp_year2dob. It
 * returns every row as a JSON list, mapped to dob2year_dt.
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
    public class Year2DOBController : ApiController
    {
        [Route("api/Year2DOB")]
        [HttpGet]
        public IHttpActionResult Get(int year, int month, int day, DateTime date)
        {
            // None of the four arguments has a default value, so each must be bound from the
            // request.
            var result = DapperHelper.QueryStoredProcedure<dob2year_dt>("sp_year2dob", new
            {
                year,
                month,
                day,
                date
            }).ToList();


            return Ok(result);
        }

        
    }
}
