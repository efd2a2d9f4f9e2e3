/*
 * Saves and fetches user-to-doctor chat messages through two stored procedures; neither action
 * checks roles.
 */
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.opd;

namespace belmedor.api.Belmedor.Controllers.Opd {
    public class DoctorUserChatController : ApiController {
        [HttpPost]
        [Route("api/DoctorUserChat")]
        public IHttpActionResult Post(chat_message chat) {
            // The posted message itself is the parameter object, so its property names become
            // procedure parameters; the rows returned by the insert go back as a bare list.
            var lists = DapperHelper.QueryStoredProcedure<chat_message>("sp_doctor_user_chatInsert", chat).ToList();
            return Ok(lists);
        }

        [HttpGet]
        [Route("api/DoctorUserChat")]
        public IHttpActionResult Get(int userid, int doc_id) {
            var lists = DapperHelper.QueryStoredProcedure<chat_message>("sp_doctor_user_chatSelect", new { @userid = userid, @doc_id = doc_id }).ToList();
            return Ok(new {
                success = true,
                lists = lists
            });
        }
    }
}
