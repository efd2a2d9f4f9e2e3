/*
 * Serves HTTP endpoints for a token queue. Each one calls a named stored procedure through
 * DapperHelper and returns either the rows it gets or an empty OK. The reads fetch tokens for a
 * prefix (from a normal or an extra list), a token by id, and two lists that take no parameters.
 * The writes mark a token as posted or reviewed, or record a recall. Every procedure name is
 * joined to the other_database prefix, so all of them run in that one database.
 */
using System.Linq;
using System.Web;
using System.Web.Http;
using Dapper;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using System.Net.Http;
namespace belmedor.api.Belmedor.Controllers.Que {
    public class TokenNumberRefreshqryController : ApiController {
        /// <summary>
        /// The ".." forms a database-qualified name with the default schema. For example, a setting
        /// of "Q" gives "Q..sp_tokennumberselect".
        /// </summary>
        private string other_database = ConfigSettings.Current.OhterDatabase + "..";
        [HttpGet]
        [Route("api/TokenNumberRefreshqry/")]
        public IHttpActionResult Get(string extra_call, string prefix) {
            var storeProcedure = "";
            // Only the exact, case-sensitive string "YES" picks the extra procedure. Any other
            // value, including null, uses the normal one.
            if (extra_call == "YES") {
                storeProcedure = "sp_tokennumberExtraselect";
            } else {
                storeProcedure = "sp_tokennumberselect";
            }
            // ToList runs the query and collects the rows before the response is built.
            var lists = DapperHelper.QueryStoredProcedure<TokenNumberRefreshqry>(other_database + storeProcedure, new {
                @prefix = prefix
            }).ToList();
            return Ok(lists);
        }
        [HttpGet]
        [Route("api/TokenNumberRefreshqry/{id}")]
        public IHttpActionResult GetById(string id) {
            var storeProcedure = "";
            storeProcedure = "sp_tokenNumberSelectById";
            var lists = DapperHelper.QueryStoredProcedure<TokenNumberRefreshqry>(other_database + storeProcedure, new {
                @id = id
            }).ToList();
            return Ok(lists);
        }
        [HttpGet]
        [Route("api/TokenNumberRefreshqry1/")]
        public IHttpActionResult Get() {
            var lists = DapperHelper.QueryStoredProcedure<TokenNumberRefreshqry1>(other_database + "sp_TokenNumberCalledList").ToList();
            return Ok(lists);
        }
        [HttpGet]
        [Route("api/TokenNumberRefreshqryall/all/")]
        public IHttpActionResult Get(string all) {
            var lists = DapperHelper.QueryStoredProcedure<TokenNumberall>(other_database + "sp_TokenNumberMaxAllCounter").ToList();
            return Ok(lists);
        }
        [HttpPost]
        [Route("api/TokenNumberRefreshqry/")]
        public IHttpActionResult Post(string extra_call, string prefix, string counter, int userid) {
            var tokenNumber = "";
            var id = 0;
            var storeProcedure = "";
            if (extra_call == "YES") {
                storeProcedure = "sp_tokennumberExtraselect";
            } else {
                storeProcedure = "sp_tokennumberselect";
            }
            var data = DapperHelper.QueryStoredProcedure<TokenNumberRefreshqry>(other_database + storeProcedure, new {
                @prefix = prefix
            });
            // If no row comes back, FirstOrDefault yields null and reading its member throws. The
            // empty catch then leaves tokenNumber as "".
            try {
                tokenNumber = data.FirstOrDefault().tokenNumber.ToString();
            } catch { };
            try {
                // For the same reason, id stays 0 when nothing matched the prefix.
                id = data.FirstOrDefault().id;
            } catch { };
            // When id is 0, no update runs and the caller still gets OK, so an empty queue cannot
            // be told apart from a posted token.
            if (id > 0) {
                if (extra_call == "YES") {
                    // The extra branch passes only the id. The normal branch also records the
                    // counter and the user.
                    DapperHelper.ExecuteStoredProcedure(other_database + "sp_tokennumberExtraupdateposted", new {
                        @id = id
                    });
                } else {
                    DapperHelper.ExecuteStoredProcedure(other_database + "sp_tokennumberupdateposted", new {
                        @id = id,
                        @counterno = counter,
                        @userid = userid
                    });
                }
            }
            return Ok();
        }
        [HttpPost]
        [Route("api/TokenNumberRefreshqryPost/")]
        public IHttpActionResult PostByInvoice(string id,int counter, int userid) {
            // This posts an id the caller already knows without selecting it first. Here the
            // counter arrives as an int, while Post passes a string to the same procedure.
            DapperHelper.ExecuteStoredProcedure(other_database + "sp_tokennumberupdateposted", new {
                @id = id,
                @counterno = counter,
                @userid = userid
            });
            return Ok();
        }
        [HttpPost]
        [Route("api/TokenNumberReviewUpdate/")]
        public IHttpActionResult PostReview(string id,int userid) {
            DapperHelper.ExecuteStoredProcedure(other_database + "sp_tokenumberReviewUpdate", new {
                @id = id,
                @userid = userid
            });
            return Ok();
        }
        [HttpPost]
        [Route("api/TokenNumberRefreshqryRecall/")]
        public IHttpActionResult RecallPost(string token, string prefix, string counter, int userid) {
            //check if token number exists or not
            var storeProcedure = "sp_tokenNumberSelectById";
            // This checks that the token exists, using the same by-id procedure as GetById.
            var lists = DapperHelper.QueryStoredProcedure<TokenNumberRefreshqry>(other_database + storeProcedure, new {
                @id = token
            }).ToList();
            //if token number exists 
            if (lists.Count > 0) {
                // A call row is inserted only for a token that exists, and inqueue_token is always
                // sent empty.
                DapperHelper.ExecuteStoredProcedure(other_database + "sp_tokenNumberCallInsert", new {
                    @prefix = prefix,
                    @token = token,
                    @countername = counter,
                    @userid = userid,
                    @inqueue_token=""
                });
                return Ok();
            } else {
                // When the token is unknown, nothing is inserted and the caller gets 404.
                return NotFound();
            }
        }
    }
}
