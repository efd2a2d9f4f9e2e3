/*
 * Returns the rows of sp_TokenNumberMaxAllCounter, run in the database named by configuration,
 * under the property lists.
 */
using System.Linq;
using System.Web.Http;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
namespace belmedor.api.Belmedor.Controllers.Que {
    public class TokenAllCounterController : ApiController {
        /// <summary>
        /// The .. form names the procedure in that database's default schema; for example, a
        /// setting of ABC gives ABC..sp_TokenNumberMaxAllCounter.
        /// </summary>
        private string other_database = ConfigSettings.Current.OhterDatabase + "..";
        [HttpGet]
        [Route("api/TokenAllCounter")]
        public IHttpActionResult Get() {
            var lists = DapperHelper.QueryStoredProcedure<TokenNumberall>(other_database + "sp_TokenNumberMaxAllCounter").ToList();
            return Ok(new {
                lists
            });
        }
    }
}
