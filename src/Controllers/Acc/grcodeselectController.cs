/*
 * Lists group codes as Grcode1_dt rows from sp_GrCodeSelect. The base route passes an empty search
 * and the second route passes a term from the URL path. Both actions call the same procedure and
 * return the materialized list.
 */
using Dapper;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.Acc;
using belmedor.api.Belmedor.Models.NewModels.AccountDocs;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Acc
{
    public class grcodeselectController : ApiController
    {

        [HttpGet]
        [Route("api/grcodeselect/")]
        public IHttpActionResult Get()
        {

            // The unfiltered route sends an empty search. How that is matched is decided inside
            // sp_GrCodeSelect.
            List<Grcode1_dt> dt = DapperHelper.QueryStoredProcedure<Grcode1_dt>(
                    "sp_GrCodeSelect",
                        new
                        {
                            search=""
                        }).ToList();

            return Ok(dt);

        }
        [HttpGet]
        [Route("api/grcodeselect/{search}")]
        public IHttpActionResult Search(string search)
        {

            // The path segment is passed through unchanged. A request to api/grcodeselect/ with
            // nothing after the slash matches the Get route instead.
            List<Grcode1_dt> dt = DapperHelper.QueryStoredProcedure<Grcode1_dt>(
                    "sp_GrCodeSelect",
                        new
                        {
                            search = search
                        }).ToList();

            return Ok(dt);
    }
    }
}
