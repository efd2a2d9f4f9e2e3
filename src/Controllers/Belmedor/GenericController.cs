/*
 * Reads, lists, inserts and updates generic records through stored procedures, returning procedure
 * rows directly as JSON.
 */
using belmedor.api.Belmedor.Models.Belmedor;
using belmedor.api.Belmedor.Helpers;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Belmedor
{
    public class GenericController : ApiController
    {
        // GET: api/Generic
        [HttpGet]
        [Route("api/Generic")]
        public IHttpActionResult Get(int genid, string search)
        {
            var result = DapperHelper.QueryStoredProcedure<belmedor.api.Belmedor.Models.Belmedor.generic>("sp_genericselect", new { genid, search });
            return Ok(result);
        }

        [HttpGet]
        [Route("api/GenericList")]
        [Authorize(Roles = "admin, user")]
        public IHttpActionResult GetList()
        {
            var result = DapperHelper.QueryStoredProcedure<genericlist_dt >("sp_genericlistselect", null);
            return Ok(result);
        }


        [HttpPost]
        [Route("api/Generic")]
        public IHttpActionResult Post(generic Gen)
        {
            DapperHelper.ExecuteStoredProcedure("sp_genericInsert", Gen);
            return Ok();
        }

        [HttpPost]
        [Route("api/Generic/Update")]
        public IHttpActionResult Update(generic Gen)
        {

            // Update sends only genid, genericname and product_info, while insert passes the whole
            // posted object.
            DapperHelper.ExecuteStoredProcedure("sp_genericUpdate", new { Gen.genid, Gen.genericname, Gen.product_info });
            return Ok();
        }

    }
}
