/*
 * Returns sb code rows from sp_SbCodeSelect, unfiltered on the base route and filtered by a term
 * from the path. It uses the same procedure as sbcodeController.Select but does not catch
 * exceptions.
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
    public class sbcodeselectController : ApiController
    {


        // GET api/<controller>
        [HttpGet]
        [Route("api/sbcodeselect/")]
        public IHttpActionResult Get()
        {
          
            // An empty search string is what the base route sends for the full list.
            List<sbcode> dt = DapperHelper.QueryStoredProcedure<sbcode>("sp_SbCodeSelect", new { search = "" }).ToList();
            
            return Ok(dt);
        }

        [HttpGet]
        [Route("api/sbcodeselect/{search}")]
        public IHttpActionResult Search(string search)
        {

            // The term comes from the path segment and goes to the procedure as is.
            List<sbcode> dt = DapperHelper.QueryStoredProcedure<sbcode>("sp_SbCodeSelect", new { search = search }).ToList();

            return Ok(dt);
        }
    }
}
