/*
 * Accepts a posted result edit and passes its seven fields to one of two stored procedures. Post1
 * differs from Post only in the procedure it calls and in an added hospid fixed at 0. Neither
 * action reads the procedure's outcome.
 */
using belmedor.api.Belmedor.Helpers;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Lab
{
    public class TestReqQueryUpdateController : ApiController
    {
        [HttpPost]
        [Route("api/TestReqQueryUpdate")]
        public IHttpActionResult Post(TestReqQueryUpdate_dt model)
        {
            // results is never read, so the response is 200 whenever the call completes without an
            // exception.
            var results = DapperHelper.ExecuteStoredProcedure("sp_TestReqQueryUpdate", new
            {
                result = model.result,
                inv_no = model.inv_no,
                flag = model.flag,
                sn = model.sn,
                result_id = model.result_id,
                servid = model.servid,
                fieldname = model.fieldname,
            });
            return Ok();
        }

        /// <summary>
        /// Every field is a string, including sn, result_id and servid, and the same shape is bound
        /// by both actions.
        /// </summary>
        public class TestReqQueryUpdate_dt
        {
            public string result { get; set; }
            public string inv_no { get; set; }
            public string sn { get; set; }
            public string flag { get; set; }
            public string result_id { get; set; }
            public string servid { get; set; }
            public string fieldname { get; set; }
        }


        [HttpPost]
        [Route("api/TestReqQueryUpdate/TestReqQueryUpdate1")]
        public IHttpActionResult Post1(TestReqQueryUpdate_dt model)
        {
            // hospid is always sent as 0 from this endpoint, whatever the request contains.
            var results = DapperHelper.ExecuteStoredProcedure("sp_TestReqQueryUpdate1", new
            {
                result = model.result,
                inv_no = model.inv_no,
                flag = model.flag,
                sn = model.sn,
                result_id = model.result_id,
                servid = model.servid,
                fieldname = model.fieldname,
                hospid = 0
            });
            return Ok();
        }
    }
}
