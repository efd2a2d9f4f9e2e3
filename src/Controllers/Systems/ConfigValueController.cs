/*
 * Looks up one configuration entry, keyed by the item route value, through sp_config. It returns
 * the first row, or a null body when the procedure yields no rows.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.Systems;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Systems
{
    public class ConfigValueController : ApiController
    {
        [HttpGet]
        [Route("api/System/ConfigValue/{item}")]
        public IHttpActionResult GetByDate(string item)
        {
            ConfigValue configvalue = DapperHelper.QueryStoredProcedure<ConfigValue>("sp_config", new { item = item }).FirstOrDefault();

            return Ok(configvalue);
        }
    }
}
