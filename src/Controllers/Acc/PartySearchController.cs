/*
 * Keeps a per-user temporary party list through stored procedures. Post inserts a party, Delete
 * removes entries, and Get and Get1 read the list back as account-code rows filtered by user,
 * sb_code and sect_code. The insert and delete actions answer with an empty 200 response.
 */
using Dapper;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.Acc;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Acc
{
    public class PartySearchController : ApiController
    {
        // POST api/<controller>
        [HttpPost]
        [Route("api/PartySearch/")]
        public IHttpActionResult Post(PartySearch_dt dt)
        {
            // The whole PartySearch_dt object is passed as the parameter set, so its property
            // names must match the parameters of sp_temp_PartySearchInsert.
            DapperHelper.QueryStoredProcedure<temp_SubLedgerReport_dto>(
                    "sp_temp_PartySearchInsert",
                        dt
                    );


            return Ok();

        }

        [HttpPost]
        [Route("api/PartySearch/Delete")]
        public IHttpActionResult Delete(PartySearch_dt dt)
        {
            // Only ac_code, userid and all are sent. Which rows the all flag removes is decided
            // inside sp_temp_PartySearchDelete.
            DapperHelper.QueryStoredProcedure<temp_SubLedgerReport_dto>(
                    "sp_temp_PartySearchDelete",
                        new {ac_code= dt.ac_code, userid= dt.userid, all= dt.all }
                        );


            return Ok();

        }

        [HttpGet]
        [Route("api/PartySearch/")]
        public IHttpActionResult Get(string search, int userid, int sb_code, int sect_code)
        {

            // Same procedure as Get1 but with the caller's search text.
            var dt = DapperHelper.QueryStoredProcedure<accode1>(
                    "sp_temp_PartySearchSelect",
                        new {search= search, userid= userid, sb_code= sb_code, sect_code= sect_code }
                        );


            return Ok(dt);

        }

        [HttpGet]
        [Route("api/PartySearch1/")]
        public IHttpActionResult Get1(int userid,int sb_code, int sect_code)
        {

            // Served on the separate api/PartySearch1 route and always sends an empty search,
            // making it the unfiltered form of Get for the same user and codes.
            var dt = DapperHelper.QueryStoredProcedure<accode1>(
                    "sp_temp_PartySearchSelect",
                        new { search = "", userid = userid, sb_code = sb_code, sect_code = sect_code }
                        );


            return Ok(dt);

        }


    }
}
