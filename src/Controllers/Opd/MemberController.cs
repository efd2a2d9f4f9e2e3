/*
 * Handles member records for a hospital: reading one by id, listing by hospid, inserting, updating
 * and deleting, each through a stored procedure. PushMember sends one member row on to another
 * API. Every action runs its database or HTTP work inside try, and any exception becomes a 500
 * response whose body carries success = false and the exception message.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.opd;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System.Linq;
namespace belmedor.api.Belmedor.Controllers.Opd {
    public class MemberController : ApiController {
        [HttpGet]
        [Route("api/Member")]
        public IHttpActionResult get(int id) {
            try {
                // Returns the procedure's rows directly, not wrapped in success fields, so the
                // caller gets whatever rows come back and there is no 404 for an unknown id.
                var p = DapperHelper.QueryStoredProcedure<Member>("sp_MemberById", new {
                    @id = id
                });
                return Ok(p);
            } catch (Exception e) {
                var err = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new {
                    success = false,
                    Message = err
                }));
            }
        }
        [HttpPost]
        [Route("api/MemberAll")]
        public IHttpActionResult Post(Member_dt model) {
            try {
                // Member_dt is passed whole as the parameter object; on success the response is an
                // empty 200, and Update below follows the same pattern.
                DapperHelper.ExecuteStoredProcedure("sp_Member_Insert", model);
                return Ok();
            } catch (Exception e) {
                var err = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new {
                    success = false,
                    Message = err
                }));
            }
        }
        [HttpPost]
        [Route("api/MemberAll/Update")]
        public IHttpActionResult Update(Member_dt model) {
            try {
                DapperHelper.ExecuteStoredProcedure("sp_Member_Update", model);
                return Ok();
            } catch (Exception e) {
                var err = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new {
                    success = false,
                    Message = err
                }));
            }
        }
        [HttpGet]
        [Route("api/MemberById")]
        public IHttpActionResult GetById(int hospid) {
            try {
                var valueresult = new MemberList_dt();
                // Rows from sp_Member_Select are materialised with ToList and wrapped in
                // MemberList_dt.Member, so the body is an object rather than a bare array.
                var holiday = DapperHelper.QueryStoredProcedure<Member_dt>("sp_Member_Select", new {
                    @hospid = hospid
                }).ToList();
                valueresult.Member= holiday;
                return Ok(valueresult);
            } catch (Exception e) {
                var err = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new {
                    success = false,
                    Message = err
                }));
            }
        }
        [HttpPost]
        [Route("api/MemberAll/Delete")]
        public IHttpActionResult Delete(MemberDelete_dt model) {
            try {
                // MemberDelete_dt, not Member_dt, is the parameter object, so only its properties
                // reach sp_Member_Delete.
                DapperHelper.ExecuteStoredProcedure("sp_Member_Delete", model);
                return Ok();
            } catch (Exception e) {
                var err = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new {
                    success = false,
                    Message = err
                }));
            }
        }
        [HttpPost]
        [Route("api/PushMemberData")]
        public IHttpActionResult PushMember(int hospid) {
            // This setting is read before the try block. Its value is prefixed directly to
            // "api/MemberAll", so it needs a trailing slash to form a valid path.
            string baseurl = System.Configuration.ConfigurationManager.AppSettings["OtherDataApi"];
            try {
                // Only the first row that sp_Member_Select returns for hospid is pushed. If there
                // is none, FirstOrDefault yields null and the JSON sent is null.
                var p = DapperHelper.QueryStoredProcedure<Member_dt>("sp_Member_Select", new { @hospid=hospid }).FirstOrDefault();
                var client = new HttpClient();
                string json = Newtonsoft.Json.JsonConvert.SerializeObject(p);
                var httpContent = new StringContent(json, Encoding.UTF8, "application/json");
                // The call blocks on the post via Result. EnsureSuccessStatusCode turns a
                // non-success status into an HttpRequestException, which the catch reports as a
                // 500.
                HttpResponseMessage response = client.PostAsync(baseurl + "api/MemberAll", httpContent).Result;
                response.EnsureSuccessStatusCode();
                return Ok();
            } catch (Exception e) {
                var err = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new {
                    success = false,
                    Message = err
                }));
            }
        }
    }
}
