/*
 * Lists hospitals from sp_hospitalListSelect for callers in the khalti role. It returns either all
 * hospitals or the one matching a hospital_code, wrapped under a data property.
 */
using Dapper;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.eSewa;
using Newtonsoft.Json;
using System.Linq;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.eSewa
{
    public class HospitalListController : ApiController
    {
        // GET api/<controller>
        [HttpGet]
        [Authorize(Roles = "khalti")]
        [Route("api/HospitalList")]
        public IHttpActionResult Get()
        {
            var list = DapperHelper.QueryStoredProcedure<HospitalList>("sp_hospitalListSelect", null).ToList();

            return Ok(new { data = list });
        }

        // GET api/<controller>/5
        [HttpGet]
        [Authorize(Roles = "khalti")]
        [Route("api/HospitalList/{id}")]
        public IHttpActionResult Get(int id)
        {
            // Loads the full list and filters by hospital_code in memory. FirstOrDefault gives
            // null for an unknown id, so the response is { data: null } with status 200.
            var lists = DapperHelper.QueryStoredProcedure<HospitalList>("sp_hospitalListSelect", null)
                                     .Where(o => o.hospital_code == id).FirstOrDefault();

            return Ok(new { data = lists });
        }
    }
}
