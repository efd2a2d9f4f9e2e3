/*
 * Returns account-code rows from the sp_accodeSearch stored procedure as JSON. The rows are either
 * unfiltered or filtered by a search term taken from the URL path. Both actions run the same
 * procedure and differ only in the search value they pass.
 */
using Dapper;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.Acc;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Acc
{
    public class AccountcodeSelectController : ApiController
    {
     
        // GET api/<controller>
        [HttpGet]
        [Route("api/AccountcodeSelect/")]
        public IHttpActionResult Get()
        {
            // The base route sends an empty string as the search term. How an empty term is
            // matched is decided inside sp_accodeSearch.
            List<accode1> batchList = DapperHelper.QueryStoredProcedure<accode1>("sp_accodeSearch", new { search = "" }).ToList();
            return Ok(batchList);
        }

        [HttpGet]
        [Route("api/AccountcodeSelect/{search}")]
        public IHttpActionResult Get(string search)
        {
            List<accode1> batchList = DapperHelper.QueryStoredProcedure<accode1>("sp_accodeSearch", new { search = search }).ToList();
            return Ok(batchList);
        }
        }
}
