/*
 * Manages a per-user temporary cart through stored procedures and one inline SQL sum. Inserts and
 * updates pass the bound models whole. Reads go through one select procedure that always takes
 * both a user id and an id.
 */
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.OnlineCart;

namespace belmedor.api.Belmedor.Controllers.OnlineCart
{
    public class TempCartController : ApiController
    {
        [HttpPost]
        [Route("api/TempCart")]
        public IHttpActionResult Post(TempCart1 Model)
        {
            DapperHelper.ExecuteStoredProcedure("sp_temp_online_cartInsert", Model);
            return Ok();
        }
         [HttpGet]
        [Route("api/TempCart/{id}")]
        public IHttpActionResult Get(int  id)
        {
           
            // On this route the path value is the user id, and the procedure's id parameter is
            // always sent as 0.
            var Queryresults = DapperHelper.QueryStoredProcedure<TempCart>(@"sp_temp_online_cartSelect", new { userid = id,id=0 }).ToList();

            return Ok(Queryresults);
        }
        [HttpGet]
        [Route("api/TempCart/Sum/{id}")]
        public IHttpActionResult GetSum(int id)
        {

            // Multiplies qty by s_price per row and sums over the user's rows, so rows with qty 2
            // and 3 at prices 10 and 5 give amount 35. When the user has no rows, SUM yields NULL.
            var Queryresults = DapperHelper.QuerySqlStatment<TempCart3>(@"select SUM(qty*s_price) as amount From temp_online_cart where userid=" + id).ToList();

            return Ok(Queryresults);
        }

        [HttpGet]
        [Route("api/TempCart")]
        public IHttpActionResult Get(int userid, int id)
        {
            // Query-string form of the same read, where the caller chooses both userid and id.
            var Queryresults = DapperHelper.QueryStoredProcedure<TempCart>(@"sp_temp_online_cartSelect", new { userid = userid, id = id }).ToList();

            return Ok(Queryresults);
        }

        [HttpPost]
        [Route("api/TempCart/TempCartUpdate")]
        public IHttpActionResult Update(TempCart2 Model)
        {
            // The parameter object has the TempCart2 shape, which differs from the TempCart1 used
            // for inserts.
            DapperHelper.ExecuteStoredProcedure("sp_temp_online_cartUpdate", Model);
            return Ok();
        }
    }
}
