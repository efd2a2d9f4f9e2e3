/*
 * Exposes read-only lab report endpoints. Each action forwards its query-string arguments to one
 * stored procedure through DapperHelper.QueryStoredProcedure and returns the materialized rows as
 * a JSON array. The nested _dt classes are the row shapes, and result columns are matched to their
 * properties by name. A column a procedure renames therefore leaves the matching property at its
 * default. No state is shared between the actions, and none depends on another having been called
 * first.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Lab
{
    public class LabReportTestController : ApiController
    {
        /// <summary>
        /// Attribute routing fixes the path. inv_no, contact, userid, selected, done and grouping
        /// are bound from the query string and none has a default value, so a request that omits
        /// any of them does not match this action.
        /// </summary>
        [Route("api/LabReportTest/TestReq")]
        [HttpGet]
        public IHttpActionResult Get(string inv_no, string contact, int userid, bool selected, bool done, bool grouping)
        {
            // The anonymous object's property names are the parameter names sp_TestReq receives,
            // so renaming a C# parameter here changes what the procedure is sent. ToList runs the
            // query to completion before the response is built, and no rows yields a 200 response
            // carrying an empty array.
            List<LabReportTest_dt> results = DapperHelper.QueryStoredProcedure<LabReportTest_dt>("sp_TestReq", new { inv_no, contact, userid, selected, done, grouping }).ToList();
            return Ok(results);
        }

        /// <summary>
        /// Header-type fields such as FIRM_NAME, PNAME and REFERER sit beside per-test fields such
        /// as RESULT, UNIT, MINVALUE and MAXVALUE in this one row type, so each returned row
        /// carries both kinds together.
        /// </summary>
        public class LabReportTest_dt
        {
            public string labpassword { get; set; }
            public bool pathologist_pw { get; set; }
            public bool Assistant_pw { get; set; }
            public bool technician_pw { get; set; }
            public bool child { get; set; }
            public bool test_panel { get; set; }
            public int master_servid { get; set; }
            public string master_servname { get; set; }
            public bool panel { get; set; }
            public string footnote { get; set; }
            public string qualification { get; set; }
            public string headerlogo { get; set; }
            public string footerlogo { get; set; }
            public bool dones { get; set; }
            public bool grouping { get; set; }
            /// <summary>
            /// sample_dt is a DateTime while bs_sample_dt is a string. The same DateTime and string
            /// pairing recurs for report_dt, DDATE with BS_DATE, collection_date and report_date.
            /// Both members of each pair come from the procedure as returned, with no conversion
            /// between them here.
            /// </summary>
            public DateTime sample_dt { get; set; }
            public string bs_sample_dt { get; set; }
            public DateTime report_dt { get; set; }
            public string bs_report_dt { get; set; }
            public int ref_cnt { get; set; }
            public int anti_cnt { get; set; }
            public string full_bs_date { get; set; }
            public string full_coll_date { get; set; }
            public string full_report_date { get; set; }
            public string ageymd { get; set; }
            /// <summary>
            /// master_servid1, DATATYPE1, GRPID1 and REMARKS1 are separate columns from
            /// master_servid, datatype, grpid and remarks, each mapped on its own, so merging a
            /// pair would drop one of the procedure's values.
            /// </summary>
            public int master_servid1 { get; set; }
            public string flag { get; set; }
            public string FIRM_NAME { get; set; }
            public string FIRM_ADDRESS { get; set; }
            public string FIRM_TELEPHONE { get; set; }
            public string LABHEAD { get; set; }
            public string LABNAMEHEAD { get; set; }
            public string logo { get; set; }
            public bool abnormal { get; set; }
            public string EMPTYRESULT { get; set; }
            public int grpid { get; set; }
            public int datatype { get; set; }
            public string INV_NO { get; set; }
            public DateTime DDATE { get; set; }
            public string BS_DATE { get; set; }
            public string labno { get; set; }
            public int hospid { get; set; }
            public int ipdno { get; set; }
            public string PNAME { get; set; }
            /// <summary>
            /// age is a float here but an int in the TempLabReportEntrySelect row, so a fractional
            /// age can come through this endpoint only.
            /// </summary>
            public float age { get; set; }
            public string SEX { get; set; }
            public string ADDRESS { get; set; }
            public string BILLMODE { get; set; }
            public string REFERER { get; set; }
            public string TELEPHONE { get; set; }
            public DateTime collection_date { get; set; }
            public string bs_collection_date { get; set; }
            public DateTime report_date { get; set; }
            public string bs_report_date { get; set; }
            public string bedno { get; set; }
            public int SERVID { get; set; }
            public string servname { get; set; }
            public string particular { get; set; }
            public int DATATYPE1 { get; set; }
            public string RESULT { get; set; }
            public string UNIT { get; set; }
            public string remarks { get; set; }
            public string MINVALUE { get; set; }
            public string MAXVALUE { get; set; }
            public string REMARKS1 { get; set; }
            public bool formatted { get; set; }
            public int GRPID1 { get; set; }
            public string groupname { get; set; }
            public string footer { get; set; }
            public int sr { get; set; }
            public int sr1 { get; set; }
            public int sr2 { get; set; }
            public string SerialGrpid { get; set; }
            public string SerialServid { get; set; }
            public string SerialSn { get; set; }
            /// <summary>
            /// Signatory data arrives in several parallel sets. The first set covers pathologist,
            /// technician and Assistant, each as an int plus name, regno, speciality and sign
            /// strings. The same roles repeat with _id and _new suffixes, and the result, verify
            /// and report user fields follow LABCTRLUSER. Nothing in this class chooses between the
            /// sets, and all are passed through as returned.
            /// </summary>
            public int pathologist { get; set; }
            public string pathologist_name { get; set; }
            public string pathologist_regno { get; set; }
            public string pathologist_speciality { get; set; }
            public string pathologist_sign { get; set; }
            public int technician { get; set; }
            public string technician_name { get; set; }
            public string technician_regno { get; set; }
            public string technician_speciality { get; set; }
            public string technician_sign { get; set; }
            public int Assistant { get; set; }
            public string Assistant_name { get; set; }
            public string assistant_regno { get; set; }
            public string assistant_speciality { get; set; }
            public string assistant_sign { get; set; }
            public string note1 { get; set; }
            public string note2 { get; set; }
            public string note3 { get; set; }
            public string note4 { get; set; }
            public bool title { get; set; }
            public int formatted_serial { get; set; }
            public int lines { get; set; }
            public string consultant { get; set; }
            public string method { get; set; }
            public string testnote { get; set; }
            public string specialrange { get; set; }
            public int pathologist_id { get; set; }
            public string pathologist_name_new { get; set; }
            public string pathologist_regno_new { get; set; }
            public string pathologist_speciality_new { get; set; }
            public string pathologist_sign_new { get; set; }
            public int technician_id { get; set; }
            public string technician_name_new { get; set; }
            public string technician_regno_new { get; set; }
            public string technician_speciality_new { get; set; }
            public string technician_sign_new { get; set; }
            public int Assistant_id { get; set; }
            public string Assistant_name_new { get; set; }
            public string assistant_regno_new { get; set; }
            public string assistant_speciality_new { get; set; }
            public string assistant_sign_new { get; set; }
            public string LABCTRLUSER { get; set; }
            public int result_id { get; set; }
            public string result_username { get; set; }
            public string result_nmcno { get; set; }
            public string result_designation { get; set; }
            public int verified_id { get; set; }
            public string verify_username { get; set; }
            public string verify_nmcno { get; set; }
            public string verify_designation { get; set; }
            public int report_userid { get; set; }
            public string report_username { get; set; }
            public string report_nmcno { get; set; }
            public string report_designation { get; set; }

        }



        /// <summary>
        /// Returns the tests on one invoice as servid and servname pairs with their testnote. The
        /// meaning of selected and userid is left entirely to sp_OpdRecTestNameSelect.
        /// </summary>
        [Route("api/LabReportTest/OpdRecTestNameSelect")]
        [HttpGet]
        public IHttpActionResult OpdRecTestNameSelect(string inv_no, bool selected, int userid)
        {
            // The anonymous object lists userid before selected, unlike the method signature. This
            // does not matter because the stored procedure parameters are bound by name, not by
            // position.
            List<sp_OpdRecTestNameSelect_dt> results = DapperHelper.QueryStoredProcedure<sp_OpdRecTestNameSelect_dt>("sp_OpdRecTestNameSelect", new { inv_no, userid, selected }).ToList();
            return Ok(results);
        }

        public class sp_OpdRecTestNameSelect_dt
        {
            public string inv_no { get; set; }
            public int servid { get; set; }
            public string servname { get; set; }
            public string testnote { get; set; }

        }




        /// <summary>
        /// Keyed by invoice and service id, so sensitivity rows are fetched one test at a time.
        /// servid is an int, the same type as the servid returned by OpdRecTestNameSelect.
        /// </summary>
        [Route("api/LabReportTest/antibioticslistSelectNew")]
        [HttpGet]
        public IHttpActionResult sp_antibioticslistSelectNew(string inv_no, int servid)
        {
            List<sp_antibioticslistSelectNew_dt> results = DapperHelper.QueryStoredProcedure<sp_antibioticslistSelectNew_dt>("sp_antibioticslistSelectNew", new { inv_no, servid }).ToList();
            return Ok(results);
        }
        /// <summary>
        /// Intermediate_ has a trailing underscore, so the procedure's column must carry that exact
        /// name for the value to be filled.
        /// </summary>
        public class sp_antibioticslistSelectNew_dt
        {
            public int ID { get; set; }
            public int servid { get; set; }
            public string Sensitive { get; set; }
            public string Resistant { get; set; }
            public string Intermediate_ { get; set; }

        }



        /// <summary>
        /// The route path and procedure name both use the spelling refrence, and requests must use
        /// that exact path to reach this action.
        /// </summary>
        [Route("api/LabReportTest/refrence_range_detailSelect")]
        [HttpGet]
        public IHttpActionResult refrence_range_detailSelect(string inv_no)
        {
            List<sp_refrence_range_detailSelect_dt> results = DapperHelper.QueryStoredProcedure<sp_refrence_range_detailSelect_dt>("sp_refrence_range_detailSelect", new { inv_no}).ToList();
            return Ok(results);
        }
        /// <summary>
        /// minvalue and maxvalue are strings, so range bounds are neither parsed nor compared here,
        /// and nonnumeric bounds pass through unchanged.
        /// </summary>
        public class sp_refrence_range_detailSelect_dt
        {
            public int sn { get; set; }
            public string inv_no { get; set; }
            public int servid { get; set; }
            public int id { get; set; }
            public string minvalue { get; set; }
            public string maxvalue { get; set; }
            public string caption { get; set; }
            public string unit { get; set; }
            public int serial { get; set; }

        }



        [Route("api/LabReportTest/LabReportUserListGroup")]
        [HttpGet]
        public IHttpActionResult LabReportUserListGroup(string inv_no)
        {
            // The procedure called is sp_LabReportUserListGroup1, not a name matching the route,
            // so changes to this list belong in that procedure.
            List<LabReportUserListGroup_dt> results = DapperHelper.QueryStoredProcedure<LabReportUserListGroup_dt>("sp_LabReportUserListGroup1", new { inv_no }).ToList();
            return Ok(results);
        }

        /// <summary>
        /// Up to three users per group are spread across numbered columns rather than rows.
        /// username1 goes with userid1, nmcno1 and designation1, and likewise for 2 and 3. The
        /// userid columns are strings here, although userid is an int parameter elsewhere in this
        /// controller.
        /// </summary>
        public class LabReportUserListGroup_dt
        {
            public int gr { get; set; }
            public int grpid { get; set; }
            public string username1 { get; set; }
            public string username2 { get; set; }
            public string username3 { get; set; }
            public string userid1 { get; set; }
            public string userid2 { get; set; }
            public string userid3 { get; set; }
            public string nmcno1 { get; set; }
            public string nmcno2 { get; set; }
            public string nmcno3 { get; set; }
            public string designation1 { get; set; }
            public string designation2 { get; set; }
            public string designation3 { get; set; }

        }
    }
}
