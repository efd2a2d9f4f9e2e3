/*
 * Exposes Web API endpoints for lab sample collection, each handing its request values to a stored
 * procedure through DapperHelper. Query actions return HTTP 200 with the rows wrapped as { results
 * }. Command actions return a bare 200. Any exception becomes HTTP 500 with { success = false,
 * message }. The actions share no in-memory state, so whatever links them lives in database rows
 * keyed by userid, inv_no and sn.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Functions;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Lab
{
    public class SampleCollectionController : ApiController
    {
        [Route("api/SampleCollectionRefreshQry1")]
        [HttpPost]
        public IHttpActionResult SampleCollectionRefreshQry1(SampleCollectionRefreshQry1_dt model)
        {
            try
            {
                // A type of exactly 0 selects the by-date procedure; every other value, such as 1
                // or -5, falls to the by-sample-date procedure.
                if (model.type == 0)
                {
                    _ = DapperHelper.ExecuteStoredProcedure("sp_OpdbillSampleCollectedByDate", new { sample_collect = model.sample_collect, init = model.init, final = model.final, userid = model.userid });
                }
                else
                {
                    _ = DapperHelper.ExecuteStoredProcedure("sp_OpdbillSampleCollectedBySampleDate", new { sample_collect = model.sample_collect, init = model.init, final = model.final, userid = model.userid });
                }
                // The procedure's return value is discarded, so callers learn only that no
                // exception occurred, not how many rows changed.
                return Ok();
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                // The raw exception text goes back to the client in the JSON body; every action in
                // this controller repeats this handler.
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        /// <summary>
        /// Bound from the POST body. If init or final are absent from the JSON they stay at
        /// default(DateTime) and are passed to the procedure unchanged.
        /// </summary>
        public class SampleCollectionRefreshQry1_dt
        {
            public int sample_collect { get; set; }
            public DateTime init { get; set; }
            public DateTime final { get; set; }
            public int type { get; set; }
            public int userid { get; set; }
        }





        [Route("api/SampleCollectionRefreshQry3")]
        [HttpGet]

        public IHttpActionResult SampleCollectionRefreshQry3(string userid, int er, string search = "")
        {
            try
            {
                // Querying as object yields Dapper's dynamic rows, which are serialized as-is, so
                // the JSON columns are whatever the procedure selects.
                var results = DapperHelper.QueryStoredProcedure<object>("sp_temp_OpdbillSampleCollectedByDateSelect", new { search, userid, er }).ToList();
                return Ok(new { results });
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }






        [Route("api/SampleCollectionRefreshQry2")]
        [HttpGet]
        public IHttpActionResult SampleCollectionRefreshQry2(string inv_no, int userid)
        {
            try
            {
                // The read runs before the insert. If the read throws, the insert never runs. If
                // the insert throws, the rows already read are dropped and the client gets a 500.
                // No transaction spans the two calls.
                var results = DapperHelper.QueryStoredProcedure<object>("sp_ServiceListByInvoice", new { inv_no }).ToList();
                _ = DapperHelper.ExecuteStoredProcedure("sp_temp_testreqSampleCollectInsert", new { userid, inv_no });
                return Ok(new { results });
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }







        [Route("api/TempTestreqSampleCollectUpdate")]
        [HttpPost]
        public IHttpActionResult TempTestreqSampleCollectUpdate(TempTestreqSampleCollectUpdate_dt model)
        {
            try
            {
                // Sets the selected flag on the row identified by sn for this user. The rows it
                // targets are those later read back by TempTestreqSampleCollectSelect.
                _ = DapperHelper.ExecuteStoredProcedure("sp_temp_testreqSampleCollectUpdate", new { userid = model.userid, sn = model.sn, selected = model.selected });
                return Ok();
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        /// <summary>
        /// userid is a string in this body, unlike the int used by TempTestreqSampleCollectSelect.
        /// </summary>
        public class TempTestreqSampleCollectUpdate_dt
        {
            public int sn { get; set; }
            public string userid { get; set; }
            public bool selected { get; set; }


        }






        [Route("api/SampleCollectionSave")]
        [HttpPost]
        public IHttpActionResult SampleCollectionSave(sampleCollectionSave_dt model)
        {
            try
            {
                // Both flags are compared with == against "YES", so any other value, including
                // "yes", counts as off.
                var labno_autogen = ConfigValues.ConfigValue("LABNO_AUTOGEN");
                var labsample_new = ConfigValues.ConfigValue("LABSAMPLE_NEW");
                // Computed on every call, even when no lab number is generated. A null gFyPref
                // becomes empty, and single quotes are doubled before building the filter, e.g.
                // "2a'b" yields fy='2a''b'.
                var newlabsamplNo = FunctionsCall.MaxNum("LabNoGenerate", "LabNo", "fy='" + (model.gFyPref ?? "").Replace("'", "''") + "'");
                if (labno_autogen == "YES")
                {
                    // A null txtlabno makes Length throw, which the catch turns into a 500. A
                    // non-empty value is passed as sn to update the invoice's lab number instead
                    // of generating one.
                    if (model.txtlabno.Length > 0)
                    {
                        _ = DapperHelper.ExecuteStoredProcedure("sp_OpdbillLabNoUpdate", new { sn = model.txtlabno, inv_no = model.inv_no });
                    }
                    else
                    {
                        // The generated number replaces the empty txtlabno and is inserted as the
                        // invoice's lab number.
                        model.txtlabno = newlabsamplNo.ToString();
                        // formcode is the first character of inv_no, e.g. "O1042" gives "O". A
                        // null or empty inv_no throws here and returns 500.
                        _ = DapperHelper.ExecuteStoredProcedure("sp_LabNoGenerateInsertOnly", new { inv_no = model.inv_no, labno = model.txtlabno, generationdate = DateTime.Now, formcode = model.inv_no.Substring(0, 1), LABNO_AUTOGEN = 1, Assigned = false, pendingwork = false });
                    }
                }

                // Fixed at 1 for all three collection procedures below.
                var samplereceive_user = 1;
                if (labsample_new == "YES")
                {
                    // Only this branch passes sampleno, and it is reached only when LABSAMPLE_NEW
                    // is on. The other two procedures receive the same fields minus sampleno.
                    if (model.chkOldLabNo)
                    {
                        _ = DapperHelper.ExecuteStoredProcedure("sp_sample_collectionInsertNewUpdate", new { fy = model.gFyPref, samplereceive_user = samplereceive_user, inv_no = model.inv_no, @undo = model.undostatus, sample_dt = model.sample_date, userid = model.userid, sampleno = model.sampleno });
                    }
                    else
                    {
                        _ = DapperHelper.ExecuteStoredProcedure("sp_sample_collectionInsertNew", new { fy = model.gFyPref, samplereceive_user = samplereceive_user, inv_no = model.inv_no, @undo = model.undostatus, sample_dt = model.sample_date, userid = model.userid });
                    }
                }
                else
                {
                    _ = DapperHelper.ExecuteStoredProcedure("sp_sample_collectionInsert", new { fy = model.gFyPref, samplereceive_user = samplereceive_user, inv_no = model.inv_no, @undo = model.undostatus, sample_dt = model.sample_date, userid = model.userid });
                }

                return Ok();
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        /// <summary>
        /// Bound from the POST body. chkOldLabNo and sampleno matter only when LABSAMPLE_NEW is
        /// "YES". txtlabno is read only when LABNO_AUTOGEN is "YES".
        /// </summary>
        public class sampleCollectionSave_dt
        {
            public string inv_no { get; set; }
            public string gFyPref { get; set; }
            public string txtlabno { get; set; }
            public bool chkOldLabNo { get; set; }
            public int userid { get; set; }
            public bool undostatus { get; set; }
            public DateTime sample_date { get; set; }
            public string sampleno { get; set; }

        }


        [Route("api/TempTestreqSampleCollectSelect")]
        [HttpGet]
        public IHttpActionResult TempTestreqSampleCollectSelect(int userid, bool selected)
        {
            try
            {
                // Returns this user's rows filtered by the selected flag, so a client can list
                // only ticked rows (true) or only unticked ones (false).
                var results = DapperHelper.QueryStoredProcedure<object>("sp_temp_testreqSampleCollectSelect", new { userid = userid, selected = selected }).ToList();
                return Ok(new { results });
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }









        [Route("api/OpdrecSampleCollectedSelect")]
        [HttpGet]
        public IHttpActionResult OpdrecSampleCollectedSelect(string inv_no)
        {
            try
            {
                var results = DapperHelper.QueryStoredProcedure<object>("sp_OpdrecSampleCollectedSelect", new { inv_no }).ToList();
                return Ok(new { results });
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }











        [Route("api/OpdrecSampleCollectedReverseUPdate")]
        [HttpPost]
        public IHttpActionResult OpdrecSampleCollectedReverseUPdate(OpdrecSampleCollectedReverseUPdate_dt model)
        {
            try
            {
                // inv_no, sn and tag go to the procedure unvalidated. tag is an int whose meaning
                // is decided by the procedure.
                _ = DapperHelper.ExecuteStoredProcedure("sp_opdrecSampleCollectedReverseUPdate", new { inv_no = model.inv_no, sn = model.sn, tag = model.tag });
                return Ok();
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        /// <summary>
        /// Bound from the POST body. Absent numbers default to 0 and an absent inv_no to null, and
        /// these are passed on as is.
        /// </summary>
        public class OpdrecSampleCollectedReverseUPdate_dt
        {
            public string inv_no { get; set; }
            public int sn { get; set; }
            public int tag { get; set; }
        }
    }
}
