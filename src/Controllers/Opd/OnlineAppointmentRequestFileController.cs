/*
 * Lists a patient's uploaded request files filtered by user, request sn and file type, and sets
 * one file's published flag.
 */
using belmedor.api.Belmedor.Models.opd;
using System.Linq;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Opd
{
    public class OnlineAppointmentRequestFileController : ApiController
    {
        [HttpGet]
        public IHttpActionResult Get(int userid, int sn, string file_type)
        {
            var list = Helpers.DapperHelper.QueryStoredProcedure<OnlineAppointmentRequestFileDto>("sp_PatientfileUploadSelect", new { userid, sn, file_type }).ToList();
            return Ok(list);
        }

        /// <summary>
        /// The id and the published flag are simple types, so Web API binds them from the query
        /// string, not from the body.
        /// </summary>
        [HttpPost, Route("api/OnlineAppointmentRequestFile/update")]
        public IHttpActionResult Update(int id, bool published)
        {
            Helpers.DapperHelper.ExecuteStoredProcedure("sp_PatientfileUploadUpdate", new { id, published });
            return Ok();
        }
    }
}
