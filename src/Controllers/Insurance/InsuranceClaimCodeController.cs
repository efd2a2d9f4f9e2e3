/*
 * Web API endpoints for insurance claim codes, each of which hands its input to one stored
 * procedure through DapperHelper and returns the outcome. Write endpoints pass the posted model or
 * an anonymous object and reply with an empty 200. Read endpoints return the mapped rows as JSON.
 * SSF_SalesServiceList picks one of two procedures by claim system. The two ...Max endpoints work
 * out the next claim number from the highest one stored. Every action catches all exceptions and
 * answers 500 with a body of success=false and the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Description;

namespace belmedor.api.Belmedor.Controllers.Insurance
{
    public class InsuranceClaimCodeController : ApiController
    {
        /// <summary>
        /// Stores one claim-code record, passing the whole posted InsuranceClaimCode_dt as the
        /// procedure's parameter object.
        /// </summary>
        [HttpPost]
        [Route("api/InsuranceClaimCode/Insert")]
        public IHttpActionResult Post(InsuranceClaimCode_dt model)
        {
            try
            {
                // The model is bound from the JSON body, so a body with missing fields reaches the
                // procedure with default values (0, false, null, DateTime.MinValue).
                DapperHelper.ExecuteStoredProcedure(
                    "sp_InsuranceClaimCodeInsert", model);

                return Ok();
            }
            catch (Exception ex)
            {
                string exMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = exMessage }));
            }
        }
        /// <summary>
        /// Posts the filter values in TEMP_INSURANCE_CLAIM_POST_dt to sp_SSFPatientSalesList1. The
        /// rows that procedure prepares are later read per user by TEMP_INSURANCE_CLAIM_SELECT.
        /// </summary>
        [HttpPost]
        [Route("api/InsuranceClaimCode/TEMP_INSURANCE_CLAIM_POST")]
        public IHttpActionResult TEMP_INSURANCE_CLAIM_POST(TEMP_INSURANCE_CLAIM_POST_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure(
                   "sp_SSFPatientSalesList1", model);

                return Ok();
            }
            catch (Exception ex)
            {
                string exMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = exMessage }));
            }
        }
        /// <summary>
        /// search defaults to an empty string, so a caller that omits it sends "" to the procedure
        /// rather than null.
        /// </summary>
        [HttpGet]
        [Route("api/InsuranceClaimCode/TEMP_INSURANCE_CLAIM_SELECT")]
        public IHttpActionResult TEMP_INSURANCE_CLAIM_SELECT(int userid, string search="")
        {
            try
            {
                var result = DapperHelper.QueryStoredProcedure<TEMP_INSURANCE_CLAIM_SELECT_dt>(@"sp_SSFPatientSalesListSelect",
                    new
                    {
                        search = search,
                        userid = userid,
                    })
                            .ToList();

                return Ok(result);

                
            }
            catch (Exception ex)
            {
                string exMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = exMessage }));
            }
        }
        /// <summary>
        /// userid is a simple type on a POST action, so Web API binds it from the query string, not
        /// from the body.
        /// </summary>
        [HttpPost]
        [Route("api/InsuranceClaimCode/temp_InsuranceClaimCodeImagePathDelete")]
        public IHttpActionResult temp_InsuranceClaimCodeImagePath(int userid)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure(
                   "temp_InsuranceClaimCodeImagePath", new
                   {
                       userid = userid,
                   });
                return Ok();
            }
            catch (Exception ex)
            {
                string exMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = exMessage }));
            }
        }
        /// <summary>
        /// Returns the service lines for one claim. The claim_system value chooses the procedure,
        /// and both procedures get the same six parameters.
        /// </summary>
        [HttpGet]
        [Route("api/InsuranceClaimCode/SSF_SalesServiceList")]
        public IHttpActionResult SSF_SalesServiceList(int userid, string policyid, DateTime init, DateTime final,string claim_code,string claim_system)
        {
            try
            {
                List<SSF_SalesServiceList_dt> query=new List<SSF_SalesServiceList_dt>();
                // The comparison is ordinal and case-sensitive: only the exact text "HIB" goes to
                // sp_SSF_SalesServiceList. Any other value, including "hib" or null, goes to
                // sp_SSF_SalesServiceListSSF.
                if(claim_system== "HIB")
                {
                     query = DapperHelper.QueryStoredProcedure<SSF_SalesServiceList_dt>(@"sp_SSF_SalesServiceList",
                   new
                   {
                       userid = userid,
                       policyid = policyid,
                       init = init,
                       final = final,
                       claim_code = claim_code,
                       claim_system = claim_system,
                   })
                            .ToList();

                    return Ok(query);
                }
                else
                {
                     query = DapperHelper.QueryStoredProcedure<SSF_SalesServiceList_dt>(@"sp_SSF_SalesServiceListSSF",
                   new
                   {
                       userid = userid,
                       policyid = policyid,
                       init = init,
                       final = final,
                       claim_code = claim_code,
                       claim_system = claim_system,
                   })
                            .ToList();

                    return Ok(query);
                }
                

               

                
            }
            catch (Exception ex)
            {
                string exMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = exMessage }));
            }
        }
        /// <summary>
        /// Passes icdcode, claim_code and hospid from the body to the ICD update procedure, which
        /// selects the record by claim code and hospital.
        /// </summary>
        [HttpPost]
        [Route("api/InsuranceClaimCode/InsuranceIcdCodeUpdate")]
        public IHttpActionResult InsuranceIcdCodeUpdate(InsuranceIcdCodeUpdate_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure(
                               "sp_InsuranceClaimCodeICDCodeUpdate", model);

                return Ok();
            }
            catch (Exception ex)
            {
                string exMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = exMessage }));
            }
        }
        /// <summary>
        /// Suggests the next claim number inside the configured range. It reads the range and
        /// prefix from the claim-code master, then asks InsuranceClaimCodeMax for the highest
        /// number used under that prefix.
        /// </summary>
        [HttpGet]
        [Route("api/InsuranceClaimCode/InsuranceClaimCodeMax")]
        public IHttpActionResult InsuranceClaimCodeMax()
        {
            try
            {
                // Only the first master row is used. If the procedure returns no rows, query is
                // null and reading its members throws, which the catch turns into a 500 reply.
                var query = DapperHelper.QueryStoredProcedure<sp_ClaimCodeMasterSelect_dt>(@"sp_ClaimCodeMasterSelect",null)
                                        .FirstOrDefault();

                // The prefix from the master row is sent as hospid_rto, so the stored maximum is
                // looked up for that prefix.
                var query1 = DapperHelper.QueryStoredProcedure<InsuranceClaimCodeMax_dt>(@"InsuranceClaimCodeMax", new
                {
                    hospid_rto = query.prefix,
                })
                                        .FirstOrDefault();

                int claim_code = query.code_start;

                int claim_max = query.code_end;

                int claim_prefix = query.prefix;
                int newcode=0;
                // A stored maximum of 0 means no claim exists yet, so numbering starts at
                // code_start. For example, with code_start 1000 and a stored maximum of 0 the
                // result is 1000, and with a stored maximum of 1057 it is 1058. claim_max is
                // returned to the caller but is not compared here.
                if (query1.newcode == 0)
                {
                    newcode = claim_code;

                }
                else
                {
                    newcode = query1.newcode+1;
                }

                // The result is wrapped in a one-element list, so the client receives a JSON array
                // and not a single object.
                List<sp_ClaimCodeMasterSelect1_dt> qury = new List<sp_ClaimCodeMasterSelect1_dt>();
                qury.Add(new sp_ClaimCodeMasterSelect1_dt
                {
                    claim_code=newcode,
                    claim_max=claim_max,
                    claim_min=claim_code,
                    claim_prefix=claim_prefix
                });

                return Ok(qury);

            }
            catch (Exception ex)
            {
                string exMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = exMessage }));
            }
        }
        /// <summary>
        /// Same next-number rule as InsuranceClaimCodeMax, but with fixed arguments (hospid_rto 1,
        /// ssf 1) and no master lookup, so numbering starts at 1.
        /// </summary>
        [HttpGet]
        [Route("api/InsuranceClaimCode/InsuranceClaimCodeMaxSSF")]
        public IHttpActionResult InsuranceClaimCodeMaxSSF()
        {
            try
            {
                int newcode = 0;

                var query1 = DapperHelper.QueryStoredProcedure<InsuranceClaimCodeMax_dt>(@"InsuranceClaimCodeMaxSSF", new
                {
                    hospid_rto = 1,
                    ssf = 1
                })
                                        .FirstOrDefault();
                
                // A stored maximum of 0 gives 1, and a stored maximum of 42 gives 43. If the
                // procedure returns no row, query1 is null and the reply becomes a 500.
                if (query1.newcode == 0)
                {
                    newcode = 1;

                }
                else
                {
                    newcode = query1.newcode + 1;
                }

                List<sp_ClaimCodeMasterSelect1_dt> qury = new List<sp_ClaimCodeMasterSelect1_dt>();
                // Only claim_code is set here, so claim_min, claim_max and claim_prefix reach the
                // client as 0.
                qury.Add(new sp_ClaimCodeMasterSelect1_dt
                {
                    claim_code = newcode,
                });

                return Ok(qury);

            }
            catch (Exception ex)
            {
                string exMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = exMessage }));
            }
        }
        /// <summary>
        /// Body of the Insert endpoint. Its claim_code is a long, while the other DTOs in this
        /// controller type claim_code as a string or an int; conversions between them need care
        /// when values move between endpoints.
        /// </summary>
        public class InsuranceClaimCode_dt
        {
            public int prefix { get; set; }
            public long claim_code { get; set; }
            public int hospid { get; set; }
            public DateTime ddate { get; set; }
            public string inv_no { get; set; }
            public int userid { get; set; }
            public decimal insurance_balance { get; set; }
            public bool ipd { get; set; }
            public bool emergency { get; set; }
            public int ageday { get; set; }
            public string exp_date { get; set; }
            public string last_visit { get; set; }
            public int scheme_id { get; set; }
            public string schemeName { get; set; }
            public bool ssf { get; set; }
            public Decimal ssf_pc { get; set; }
            public int scheme_product_id { get; set; }
            public int servid { get; set; }
            public int grpid { get; set; }
            public int refid { get; set; }
        }
        /// <summary>
        /// Body of TEMP_INSURANCE_CLAIM_POST. It carries the date range, policy, flags and search
        /// text that sp_SSFPatientSalesList1 uses to fill the per-user list.
        /// </summary>
        public class TEMP_INSURANCE_CLAIM_POST_dt
        {
            public DateTime init { get; set; }
            public DateTime final { get; set; }
            public string policyid { get; set; }
            public bool ipd { get; set; }
            public bool ssf { get; set; }
            public bool posted { get; set; }
            public string claim_code { get; set; }
            public string search { get; set; }
            public int userid { get; set; }            
        }
        /// <summary>
        /// Row shape returned by sp_SSFPatientSalesListSelect. Column names must match these
        /// property names for the values to be mapped.
        /// </summary>
        public class TEMP_INSURANCE_CLAIM_SELECT_dt
        {
            public int ipdno { get; set; }
            public string pname { get; set; }
            public string ADDRESS { get; set; }
            public Decimal net { get; set; }
            public int service_bill { get; set; }
            public Boolean ssf { get; set; }
            public int pharmacy_bill { get; set; }
            public int claim_code { get; set; }
            public string uuid { get; set; }
            public string EmployerId { get; set; }
            public string Admitted { get; set; }
            public string WoundCondition { get; set; }
            public string InjuredBodyPart { get; set; }
            public string IsDisable { get; set; }
            public string IsDead { get; set; }
            public string AccidentDescription { get; set; }
            public string ReasonOfSickness { get; set; }
            public int scheme_id { get; set; }
            public string ssf_claim_id { get; set; }
            public int scheme_product_id { get; set; }

            public string DischargeType { get; set; }
            public string DischargeSummary { get; set; }
            public DateTime DischargeDate { get; set; }
            public string Cancer { get; set; }
            public string HIV { get; set; }
            public string HeartAttack { get; set; }
            public string HighBp { get; set; }
            public string Diabetes { get; set; }
            public int userid { get; set; }
            public DateTime ddate { get; set; }
            public string icdcode { get; set; }
            public string ssf_claim_code { get; set; }
            public Boolean ssf_post { get; set; }
            public Boolean ssf_claim_post { get; set; }
            public string outcome { get; set; }
            public DateTime min_date { get; set; }
            public DateTime max_date { get; set; }
            public string policyid { get; set; }
            public int hospid { get; set; }
        }
        /// <summary>
        /// Line shape shared by both service-list procedures, so both must return columns with
        /// these names. The property quanitity is spelled as shown and must match the column name.
        /// </summary>
        public class SSF_SalesServiceList_dt
        {
            public int sequence { get; set; }
            public string category { get; set; }
            public string particular { get; set; }
            public int quanitity { get; set; }
            public string ssf_code { get; set; }
            public string service { get; set; }
            public decimal unitPrice { get; set; }
        }
        public class InsuranceIcdCodeUpdate_dt
        {
            public string icdcode { get; set; }
            public string claim_code { get; set; }
            public int hospid { get; set; }
        }
        /// <summary>
        /// First row of sp_ClaimCodeMasterSelect: the numeric range start, end and prefix used by
        /// InsuranceClaimCodeMax.
        /// </summary>
        public class sp_ClaimCodeMasterSelect_dt
        {
            public int code_start { get; set; }
            public int code_end { get; set; }
            public int prefix { get; set; }
        }
        /// <summary>
        /// Reply shape of both ...Max endpoints: the suggested claim_code plus the range and prefix
        /// it was taken from.
        /// </summary>
        public class sp_ClaimCodeMasterSelect1_dt
        {
            public int claim_min { get; set; }
            public int claim_max { get; set; }
            public int claim_prefix { get; set; }
            public int claim_code { get; set; }
        }
        /// <summary>
        /// Single value from the maximum-lookup procedures; 0 is read as no claim stored yet.
        /// </summary>
        public class InsuranceClaimCodeMax_dt
        {
            public int newcode { get; set; }
        }
    }
}
