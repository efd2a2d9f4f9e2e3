/*
 * Looks up account codes through the sp_accodeselect1 stored procedure and returns the rows as
 * JSON wrapped in a result property. Both GET routes call the same procedure: the bare route sends
 * an empty search string, and the other sends the search segment from the URL.
 */
using belmedor.api.Belmedor.Helpers;
using System.Linq;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Belmedor
{
    public class AcCodeSelectController : ApiController
    {
        // GET: api/AcCodeSelect
        
        [HttpGet]
        [Route("api/AcCodeSelect/")]
        public IHttpActionResult Get()
        {
            var result = DapperHelper.QueryStoredProcedure<ac_code1>("sp_accodeselect1", new { search = "" }).ToList();
            return Ok(new { result });
        }

        // GET: api/AcCodeSelect/5
        [HttpGet]
        [Route("api/AcCodeSelect/{search}")]
        public IHttpActionResult Get(string search)
        {
            var result = DapperHelper.QueryStoredProcedure<ac_code1>("sp_accodeselect1", new { search }).ToList();
            return Ok(new { result });
        }

        /// <summary>
        /// Element type for the procedure rows. It is private, so it only shapes the list this
        /// controller returns.
        /// </summary>
        private class ac_code1
        {
            public int ac_code { get; set; }

            public string sbname { get; set; }

            public string particular { get; set; }

            public string pan { get; set; }
        }
    }
}
