/*
 * Refreshes lab report entry working data for a date range, user and group, then reads entries,
 * samples and groups back as typed lists. Unlike LabReportEntryController, every GET here returns
 * the bare list instead of a { data = [...] } wrapper, so clients of the two controllers parse
 * different shapes. Each action inside its try turns any exception into a 500 carrying success =
 * false and the message.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Lab
{
    public class LabReportEntryRefreshController : ApiController
    {
        #region refrehsqry1
        public class refrehsqry_dt
        {
            public DateTime init { get; set; }
            public DateTime final { get; set; }
            public int userid { get; set; }
        }

        /// <summary>
        /// Request body for the refresh POST. It has the same fields as refrehsqry_dt plus grpid.
        /// </summary>
        public class refrehsqry2_dt
        {
            public DateTime init { get; set; }
            public DateTime final { get; set; }
            public int userid { get; set; }
            public int grpid { get; set; }
        }
        /// <summary>
        /// Row shape returned by Get. agemonth is a double while ageyear is an int, so month values
        /// can carry fractions.
        /// </summary>
        public class refrehsqry1_dt
        {
            public string inv_no { get; set; }
            public DateTime ddate { get; set; }
            public string barcode { get; set; }
            public int hospid { get; set; }
            public string pname { get; set; }
            public string bs_date { get; set; }
            public string sex { get; set; }
            public string address { get; set; }
            public string telephone { get; set; }
            public string labno { get; set; }
            public int ageyear { get; set; }
            public double agemonth { get; set; }
            public int pathologist { get; set; }
            public int technician { get; set; }
            public int assistant { get; set; }
            public bool ipd { get; set; }
            public bool er { get; set; }
            public int dpid { get; set; }
            public string groupname { get; set; }
            public int cnt { get; set; }
            public string complete { get; set; }
            public string incomplete { get; set; }
            public string p_type { get; set; }
            public double dueamt { get; set; }
        }
        [HttpPost]
        [Route("api/LabReportEntryRefresh/refrehsqry1")]
        public IHttpActionResult Post(refrehsqry2_dt model2)
        {
            // The first procedure gets a copy holding only init, final and userid, so grpid is not
            // passed to it; the full model2 goes to the second. This copy is built before the try,
            // so a null body throws here and gets Web API's default error handling instead of the
            // 500 object below.
            refrehsqry_dt model = new refrehsqry_dt()
            {
                init = model2.init,
                final = model2.final,
                userid = model2.userid,
            };

            try
            {
                // The calls run in order. A failure in the first skips the second, while a failure
                // in the second leaves whatever the first did in place. This is the same pair as
                // the types = 0 branch of LabReportEntryController, but no servid is sent.
                DapperHelper.ExecuteStoredProcedure("sp_OpdbilltoTempTable", model);
                DapperHelper.ExecuteStoredProcedure("sp_Temp_labreportEntryInsertNew", model2);

                return Ok(); ;
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = errorMessage }));
            }
        }
        [HttpGet]
        [Route("api/LabReportEntryRefresh/refrehsqry")]
        public IHttpActionResult Get(int userid,string search = "")
        {
            try
            {
                // This is the same procedure that LabReportEntryRefreshqry calls in
                // LabReportEntryController, but er and status are not sent here.
                List<refrehsqry1_dt> result = DapperHelper.QueryStoredProcedure<refrehsqry1_dt>("sp_Temp_labreportEntrySelect", new { search, userid }).ToList();
                return Ok(result);
            }
            catch (Exception ex)
            {

                string errorMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = errorMessage }));
            }
        }
        #endregion


        #region OpdrecLabSelectById
        /// <summary>
        /// Same name and procedure as the class in LabReportEntryController, minus result and cnt.
        /// Because it is nested, it is a distinct type.
        /// </summary>
        public class sp_OpdrecLabSelectById_dt
        {
            public string sample_no { get; set; }
            public int sn { get; set; }
            public int servid { get; set; }
            public Boolean done { get; set; }
            public string servname { get; set; }
            public Boolean formatted { get; set; }
            public int lines { get; set; }
            public int serial { get; set; }
            public string sample_date { get; set; }
            public Boolean sample_collected { get; set; }
            public string sample_username { get; set; }
            public Boolean resulted { get; set; }
            public string result_username { get; set; }
            public Boolean verified { get; set; }
            public string verify_username { get; set; }
            public Boolean reported { get; set; }
            public DateTime report_datetime { get; set; }
        }

        [HttpGet]
        [Route("api/LabReportEntryRefresh/sp_OpdrecLabSelectById")]
        public IHttpActionResult OpdrecLabSelectById(string inv_no, int grpid)
        {
            try
            {
                // Only inv_no and grpid are sent. The matching action in LabReportEntryController
                // also sends servid.
                List<sp_OpdrecLabSelectById_dt> result = DapperHelper.QueryStoredProcedure<sp_OpdrecLabSelectById_dt>("sp_OpdrecLabSelectById", new { inv_no, grpid }).ToList();
                return Ok(result);
            }
            catch (Exception ex)
            {

                string errorMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = errorMessage }));
            }
        }
        #endregion

        #region OpdrecLabGroupTempSelectById

        public class OpdrecLabGroupTempSelectById_dt
        {
            public int serial { get; set; }
            public int grpid { get; set; }
            public string groupname { get; set; }
            public int cnt { get; set; }
            public int userid { get; set; }
            
        }

        [HttpGet]
        [Route("api/LabReportEntryRefresh/OpdrecLabGroupTempSelectById")]
        public IHttpActionResult OpdrecLabGroupTempSelectById(string inv_no,string userid)
        {
            try
            {
                // userid arrives as a string here and is passed on as a string, while
                // LabReportEntryController binds it as an int.
                List<OpdrecLabGroupTempSelectById_dt> result = DapperHelper.QueryStoredProcedure<OpdrecLabGroupTempSelectById_dt>("sp_OpdrecLabGroupTempSelectById", new { inv_no, userid }).ToList();
                return Ok(result);
            }
            catch (Exception ex)
            {

                string errorMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = errorMessage }));
            }
        }
        #endregion
    }
}
