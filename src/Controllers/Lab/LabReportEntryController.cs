/*
 * Backs the lab report entry screen. A POST refreshes working data for a date range, user, group
 * and service, and several GETs read entries, groups and lookup lists. The refresh and the entry
 * and group reads all pass userid to their procedures, while the reads take no date range. Every
 * GET here wraps its rows as { data = [...] }, and every action turns any exception into a 500
 * carrying success = false and the message.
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
    /// <summary>
    /// * Method - POST,GET
    /// * route - api/LabReportEntryRefreshqry1
    /// * Remarks- Ref Qry 1,Ref Qry 2
    ///
    /// </summary>
    /// 
    public class LabReportEntryController : ApiController
    {
        #region LabReportEntryRefreshqry1
        public class Refreshqry1_dt
        {
            /// <summary>
            /// types chooses the procedure pair in LabReportEntryRefreshqry1. A value of 0 picks
            /// the plain pair, and any other value, such as 1 or -1, picks the BySampleDate pair.
            /// </summary>
            public int types { get; set; }
            public DateTime init { get; set; }
            public DateTime final { get; set; }
            public int userid { get; set; }
            public int grpid { get; set; }
            public int servid { get; set; }
        }
        [HttpPost]
        [Route("api/LabReportEntryRefreshqry1")]
        public IHttpActionResult LabReportEntryRefreshqry1(Refreshqry1_dt model)
        {
            try
            {
                if (model.types == 0)
                {
                    // The two calls run in order. If the first throws, the second is skipped and a
                    // 500 is returned. If the second throws, nothing here undoes the first. The
                    // first call gets only the range and userid, while grpid and servid go only to
                    // the second.
                    DapperHelper.ExecuteStoredProcedure("sp_OpdbilltoTempTable", new { model.init, model.final, model.userid });
                    DapperHelper.ExecuteStoredProcedure("sp_Temp_labreportEntryInsertNew", new { model.init, model.final, model.userid, model.grpid, model.servid });
                }
                else
                {
                    DapperHelper.ExecuteStoredProcedure("sp_OpdbilltoTempTableBySampleDate", new { model.init, model.final, model.userid });
                    DapperHelper.ExecuteStoredProcedure("sp_Temp_labreportEntryInsertNewBySampleDate", new { model.init, model.final, model.userid, model.grpid, model.servid });
                }

                return Ok();
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = errorMessage }));
            }
        }

        #endregion


        #region LabReportEntryRefreshqry
        [HttpGet]
        [Route("api/LabReportEntryRefreshqry")]
        public IHttpActionResult LabReportEntryRefreshqry(int userid,int er , string status, string search = "")
        {
            try
            {
                // userid and er are ints and status is a string, and all three are required in the
                // query string; search defaults to empty. Rows are read as object, so their
                // columns go out as the procedure returns them, unlike the typed list of the
                // similar action in LabReportEntryRefreshController.
                List<object> result = DapperHelper.QueryStoredProcedure<object>("sp_Temp_labreportEntrySelect", new { search, userid,er,status }).ToList();
                return Ok(new { data = result } );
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
        /// Row shape for OpdrecLabSelectById. Compared with the class of the same name in
        /// LabReportEntryRefreshController, it adds result and cnt. Because both are nested, they
        /// are separate types.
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
            public string result { get; set; }
            public int cnt { get; set; }
            public Boolean reported { get; set; }

            public DateTime report_datetime { get; set; }
        }

        [HttpGet]
        [Route("api/OpdrecLabSelectById")]
        public IHttpActionResult OpdrecLabSelectById(string inv_no, int grpid, int servid)
        {
            try
            {
                // Sends servid along with inv_no and grpid. The LabReportEntryRefreshController
                // action calling the same procedure name sends only inv_no and grpid.
                List<sp_OpdrecLabSelectById_dt> result = DapperHelper.QueryStoredProcedure<sp_OpdrecLabSelectById_dt>("sp_OpdrecLabSelectById", new { inv_no, grpid, servid }).ToList();
                return Ok(new { data = result });
            }
            catch (Exception ex)
            {

                string errorMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = errorMessage }));
            }
        }
        #endregion

        #region OpdrecLabGroupTempSelectById
        [HttpGet]
        [Route("api/OpdrecLabGroupTempSelectById")]
        public IHttpActionResult OpdrecLabGroupTempSelectById(string inv_no, int userid)
        {
            try
            {
                // userid is an int here but a string in the matching action of
                // LabReportEntryRefreshController.
                List<object> result = DapperHelper.QueryStoredProcedure<object>("sp_OpdrecLabGroupTempSelectById", new { inv_no, userid }).ToList();
                return Ok(new { data = result });
            }
            catch (Exception ex)
            {

                string errorMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = errorMessage }));
            }
        }
        #endregion

        #region ServgroupPathoList
        public class ServgroupPathoList_dt
        {
            public string inv_no { get; set; }
            public int userid { get; set; }
        }

        [HttpGet]
        [Route("api/ServgroupPathoList")]
        public IHttpActionResult ServgroupPathoList()
        {
            try
            {
                // An empty anonymous object is passed, so the procedure receives no parameters.
                List<object> result = DapperHelper.QueryStoredProcedure<object>("sp_ServgroupPathoList", new { }).ToList();
                return Ok(new { data = result });
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = errorMessage }));
            }
        }
        #endregion


        #region ServicePathoList
        [HttpGet]
        [Route("api/ServicePathoList")]
        public IHttpActionResult ServicePathoList(int grpid)
        {
            try
            {
                // grpid is a required int in the query string. A request without it does not
                // select this action.
                List<object> result = DapperHelper.QueryStoredProcedure<object>("sp_ServicePathoList", new { grpid }).ToList();
                return Ok(new { data = result });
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
