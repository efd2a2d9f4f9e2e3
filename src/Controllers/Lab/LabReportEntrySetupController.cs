/*
 * Exposes lab report entry routes as a Web API controller, where each action runs named stored
 * procedures through DapperHelper using values taken from the query string or the JSON body. The
 * GET actions return the rows wrapped in an object whose single property name becomes the JSON
 * key. The POST actions run one or more procedures in sequence and return an empty 200. The
 * configuration value LABCTRLUSER decides which set of procedures the update, save and verify
 * actions run. The nested classes are the row shapes and request bodies, and most actions turn an
 * exception into a 500 response with success false and the message.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Lab
{
    public class LabReportEntrySetupController : ApiController
    {
        [HttpGet]
        [Route("api/LabReportEntrySetup/OpdrecLabGroupTempSelectById1")]
        public IHttpActionResult OpdrecLabGroupTempSelectById1(string inv_no, int userid)
        {
            try
            {
                // The anonymous object's property names come from the argument names, so inv_no
                // and userid are also the parameter names sent to the procedure, and renaming an
                // argument changes what the procedure receives. ToList puts the rows into a list
                // while still inside the try block.
                var group_dt = DapperHelper.QueryStoredProcedure<ServGroup>("sp_OpdrecLabGroupTempSelectById1", new { inv_no, userid }).ToList();

                // Wrapping the list makes the body an object with one array, e.g.
                // {"group_dt":[{"grpid":3,"groupname":"..."}]}, and an empty result still returns
                // 200 with an empty array.
                return Ok(new { group_dt });
            }
            catch (Exception ex)
            {
                // Only the exception message reaches the client, so callers must tell a failure
                // apart by the 500 status and the success flag rather than by the row key.
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = msg }));

            }
        }
        [HttpGet]
        [Route("api/LabReportEntrySetup/OpdrecLabServiceTempSelectById1")]
        public IHttpActionResult OpdrecLabServiceTempSelectById1(string inv_no, int userid)
        {
            try
            {
                var service_dt = DapperHelper.QueryStoredProcedure<service_dt>("sp_OpdrecLabServiceTempSelectById1", new { inv_no, userid }).ToList();
                // The JSON key is service_dt, which is also the name of the row class, because the
                // anonymous member takes the variable's name.
                return Ok(new { service_dt });
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = msg }));

            }
        }

        [HttpGet]
        [Route("api/LabReportEntrySetup/RefererSelect")]
        public IHttpActionResult RefererSelect(string patho)
        {
            try
            {
                var referer = DapperHelper.QueryStoredProcedure<sp_RefererSelect>("sp_RefererSelect", new { patho }).ToList();
                return Ok(new { referer });
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = msg }));

            }
        }

        [HttpGet]
        [Route("api/LabReportEntrySetup/RefererUserlist")]
        public IHttpActionResult RefererUserlist(int userid)
        {
            try
            {
                // Rows are returned as dynamic, so the JSON keys are whatever column names the
                // procedure returns rather than a fixed class.
                var pathname = DapperHelper.QueryStoredProcedure<dynamic>("sp_RefererUserlist", new { userid }).ToList();
                return Ok(new { pathname });
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = msg}));

            }
        }


        [HttpGet]
        [Route("api/LabReportEntrySetup/TempTestReqReportEntrySelectByUseridGrpid")]
        public IHttpActionResult TempTestReqReportEntrySelectByUseridGrpid(int userid, int grpid)
        {
            try
            {
                // Columns are matched onto TestReqReportTempSelect by name, so a column without a
                // property is dropped and a property without a column keeps its default (0, null
                // or false).
                var dt = DapperHelper.QueryStoredProcedure<TestReqReportTempSelect>("sp_temp_TestReqReportEntrySelectByUseridGrpid", new { userid, grpid }).ToList();
                return Ok(new { dt });
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = msg }));

            }
        }

        [HttpGet]
        [Route("api/LabReportEntrySetup/TempTestReqReportEntrySelect")]
        public IHttpActionResult TempTestReqReportEntrySelect(int userid, int grpid, int servid)
        {
            try
            {
                // This is the same procedure family as the call above but is narrowed further by
                // servid, and it returns dynamic rows under the key testreqdt.
                var testreqdt = DapperHelper.QueryStoredProcedure<dynamic>("sp_temp_TestReqReportEntrySelect", new { userid, grpid, servid }).ToList();
                return Ok(new { testreqdt});
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = msg }));

            }
        }
        [HttpGet]
        [Route("api/LabReportEntrySetup/OpdrecLabSelectById")]
        public IHttpActionResult OpdrecLabSelectById(string inv_no, string grpid,int servid)
        {
            try
            {
                var dt=  DapperHelper.QueryStoredProcedure<sp_OpdrecLabSelectById_dt>("sp_OpdrecLabSelectById", new { inv_no, grpid, servid }).ToList();
                return Ok(new { dt = dt });

            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = msg }));
            }
        }

        [HttpPost]
        [Route("api/LabReportEntrySetup/TestreqAllByIdNew")]
        public IHttpActionResult TestreqAllByIdNew(TestreqAllByIdNew1_dt model)
        {
            try
            {
                // The whole model supplies the parameters, so its two properties inv_no and userid
                // are the parameter names.
                DapperHelper.ExecuteStoredProcedure("sp_testreqAllByIdNew", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = msg }));

            }
        }

        [HttpPost]
        [Route("api/LabReportEntrySetup/TestReqQueryUpdate")]
        public IHttpActionResult TestReqQueryUpdate(TestReqQueryUpdate_dt model)
        {
            // The setting is read before the try block, and the comparison is exact and
            // case-sensitive, so only "YES" picks the first branch while "yes", "NO" or null all
            // take the else branch.
            var control = Functions.ConfigValues.ConfigValue("LABCTRLUSER");
            try
            {
                if (control == "YES")
                {
                    // Each call is a separate procedure run in the order written, and nothing in
                    // this method groups them, so a failure in a later call leaves the earlier
                    // ones already executed.
                    DapperHelper.ExecuteStoredProcedure("sp_TestReqQueryUpdate1", new { model.result, model.inv_no, model.flag, model.sn, model.result_id, model.servid, model.fieldname, retr = 0 });
                    DapperHelper.ExecuteStoredProcedure("sp_TestReqQueryUpdate1New", new { model.result, model.inv_no, model.flag, model.sn, model.result_id, model.servid, model.fieldname, retr = 0, model.userid});
                }
                else
                {
                    DapperHelper.ExecuteStoredProcedure("sp_TestReqQueryUpdate", new { model.result, model.inv_no, model.flag, model.sn, model.result_id, model.servid, model.fieldname });
                    DapperHelper.ExecuteStoredProcedure("sp_TestReqQueryUpdateNew", new { model.result, model.inv_no, model.flag, model.sn, model.result_id, model.servid, model.fieldname, model.userid });
                    // Both branches finish with this same sp_TestReqQueryUpdate1New call with retr
                    // 0 and userid, so it runs whatever the setting is.
                    DapperHelper.ExecuteStoredProcedure("sp_TestReqQueryUpdate1New", new { model.result, model.inv_no, model.flag, model.sn, model.result_id, model.servid, model.fieldname, retr = 0, model.userid });
                }
                return Ok();
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = msg }));
            }
        }

        [HttpPost]
        [Route("api/LabReportEntrySetup/LabEntrySave")]
        public IHttpActionResult LabEntrySave(LabEntrySave_dt model)
        {
            // is_title is never changed after this line, so both technician updates below run
            // whenever model.verify is true.
            var is_title = true;
            var control = Functions.ConfigValues.ConfigValue("LABCTRLUSER");
            // With "YES", the update is narrowed by grpid. Any other value uses the procedure
            // without grpid, and in both cases userid is also sent as user_userid.
            if (control == "YES")
            {
                DapperHelper.ExecuteStoredProcedure("sp_OPDRecResultIdUpdate2New", new { model.inv_no, model.userid, model.grpid, user_userid = model.userid });
            }
            else
            {
                DapperHelper.ExecuteStoredProcedure("sp_OPDRecResultIdUpdate1New", new { model.inv_no, model.userid, user_userid = model.userid });
            }

            // verify defaults to false when the body omits it, and in that case only the result-id
            // update and the done update run.
            if (model.verify)
            {
                if (is_title)
                {
                    DapperHelper.ExecuteStoredProcedure("sp_OpdbillPathologistUpdate", new { userid = model.userid, inv_no = model.inv_no, fieldname = "TECHNICIAN" });
                }
                if (is_title)
                {
                    DapperHelper.ExecuteStoredProcedure("sp_opdrecPathologistUpdate1", new { userid = model.userid, inv_no = model.inv_no, fieldname = "TECHNICIAN", user_userid = model.userid, grpid = model.grpid });
                }
            }
            // This runs last on every path, after the result-id and optional technician updates,
            // whatever verify and the setting hold.
            DapperHelper.ExecuteStoredProcedure("sp_opdrecDoneAllUpdateById", new { model.inv_no, model.userid });

            // This action has no try block, so an exception leaves the action without the
            // success/message JSON shape used elsewhere.
            return Ok();
        }

        [HttpPost]
        [Route("api/LabReportEntrySetup/LabEntryVerify")]
        public IHttpActionResult LabEntryVerify(LabEntryVerify_dt model)
        {
            var control = Functions.ConfigValues.ConfigValue("LABCTRLUSER");
            var control1 = control;
            
            // Work is done when verify is true or the setting is exactly "NO". For example,
            // setting "YES" with verify false runs nothing and still returns 200, setting "NO"
            // always runs sp_opdrecDoneAllUpdateByIdNew, and setting "YES" with verify true runs
            // the grpid variant.
            if (model.verify || control == "NO")
            {
                if (control1 == "YES")
                {
                    DapperHelper.ExecuteStoredProcedure("sp_opdrecDoneAllUpdateById1New", new { model.inv_no, model.userid,model.grpid});
                }
                else
                {
                    DapperHelper.ExecuteStoredProcedure("sp_opdrecDoneAllUpdateByIdNew", new { model.inv_no, model.userid });
                }

            }
            return Ok();
        }

        /// <summary>
        /// This is the row shape for the group list, with columns matched by name.
        /// </summary>
        public class ServGroup
        {
            public int grpid { get; set; }
            public string groupname { get; set; }
        }

        class service_dt
        {
            public int servid { get; set; }
            public string servname { get; set; }
        }
        class sp_RefererSelect
        {
            public int refid { get; set; }
            public string referer { get; set; }
            public string detail { get; set; }
            public string regno { get; set; }
        }

        /// <summary>
        /// This row shape carries each report entry line, including its range text, data type and
        /// the flags for title, formatted, done and image upload.
        /// </summary>
        class TestReqReportTempSelect
        {
            public int sn1 { get; set; }
            public int servid { get; set; }
            public string servname { get; set; }
            public int serial { get; set; }
            public string particular { get; set; }
            public string result { get; set; }
            public string minvalue { get; set; }
            public string maxvalue { get; set; }
            public int datatype { get; set; }
            public int userid { get; set; }
            public string unit { get; set; }
            public string remarks { get; set; }
            public bool title { get; set; }
            public bool formatted { get; set; }
            public int lines { get; set; }
            public string method { get; set; }
            public int master_servid { get; set; }
            public bool done { get; set; }
            public int lab_params_check { get; set; }
            public int setupserial { get; set; }
            public string specialrange { get; set; }
            public bool tag { get; set; }
            public int grpid { get; set; }
            public int servidserial { get; set; }
            public int id { get; set; }
            public bool imageupload { get; set; }
        }

        /// <summary>
        /// This row shape carries per-service sample, result, verify and report status for an
        /// invoice.
        /// </summary>
        class sp_OpdrecLabSelectById_dt
        {
            public string sample_no { get; set; }
            public int sn { get; set; }
            public int servid { get; set; }
            public bool done { get; set; }
            public string servname { get; set; }
            public bool formatted { get; set; }
            public int lines { get; set; }
            public int serial { get; set; }
            public string sample_date { get; set; }
            public bool sample_collected { get; set; }
            public string sample_username { get; set; }
            public bool resulted { get; set; }
            public string result_username { get; set; }
            public bool verified { get; set; }
            public string verify_username { get; set; }
            public string result { get; set; }
            public int cnt { get; set; }
            public bool reported { get; set; }
            public DateTime report_datetime { get; set; }
        }


        /// <summary>
        /// Request bodies are bound from JSON by property name, and any missing field takes its
        /// default (null, 0 or false).
        /// </summary>
        public class TestreqAllByIdNew1_dt
        {
            public string inv_no { get; set; }
            public int userid { get; set; }
        }
        public class TestReqQueryUpdate_dt
        {
            public string result { get; set; }
            public string inv_no { get; set; }
            public string flag { get; set; }
            public int sn { get; set; }
            public int result_id { get; set; }
            public int servid { get; set; }
            public string fieldname { get; set; }
            public int userid { get; set; }
        }

        /// <summary>
        /// grpid is used only when LABCTRLUSER is "YES" or verify is true.
        /// </summary>
        public class LabEntrySave_dt
        {
            public int grpid { get; set; }
            public string inv_no { get; set; }
            public int userid { get; set; }
            public bool verify { get; set; }
        }

        public class LabEntryVerify_dt
        {
            public bool verify { get; set; }
            public string inv_no { get; set; }
            public int userid { get; set; }
            public int grpid { get; set; }

        }
    }
}
