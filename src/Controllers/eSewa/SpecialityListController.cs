/*
 * Returns the specialities of one hospital from sp_specialitySelectList, wrapped as { result:
 * [...] } rather than under data.
 */
using Dapper;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.eSewa;
using Newtonsoft.Json;
using System.Linq;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.eSewa
{
    public class SpecialityListController : ApiController
    {
        // GET api/<controller>
        [HttpGet]
        [Route("api/SpecialityList")]
        public IHttpActionResult Get(int hospital_code)
        {
            var list = DapperHelper.QueryStoredProcedure<SpecialityList>("sp_specialitySelectList", 
                                    new { hospital_code = hospital_code }).ToList();

            return Ok(new { result = list });
        }
    }
}
