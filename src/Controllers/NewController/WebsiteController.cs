/*
 * Exposes HTTP endpoints that each call one named stored procedure through DapperHelper and do
 * nothing else. POST actions run a procedure for its side effect and answer with an empty 200. GET
 * actions read rows into a typed list and return it with 200. Query-string values or the posted
 * model are handed on as the procedure's parameter object. The actions share no state and need no
 * call order, and each one turns any exception into a 500 whose body holds code false and the
 * exception message.
 */
using Dapper;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController
{
    /// <summary>
    /// Has no fields or constructor, so each request is served only from its own arguments and the
    /// database, and the actions are independent of one another.
    /// </summary>
    public class WebsiteController : ApiController
    {
        /// <summary>
        /// Takes no body or query values and always runs the same procedure, so calling it again
        /// repeats the same work.
        /// </summary>
        [HttpPost]
        [Route("api/userrolesinitial")]
        public IHttpActionResult UserRoles()
        {
            try
            {
                  // An empty anonymous object is passed because the procedure is called without
                  // parameters.
                  DapperHelper.ExecuteStoredProcedure("sp_UsersRoles", new { });

                return Ok();
            }
            catch (Exception ex)
            {
                // The raw exception message becomes the msg field, so database error text reaches
                // the HTTP client as is.
                var err = ex.Message;
                // Clients can test code == false, as well as the 500 status, to detect failure;
                // success responses never carry this field.
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { code = false, msg = err }));
            }
        }

        /// <summary>
        /// A GET that filters specialities by the optional search text.
        /// </summary>
        [HttpGet]
        [Route("api/GetWebSpeciality")]
        public IHttpActionResult SelectWeb(string search = "")
        {
            try
            {
                // The anonymous object's property name becomes the parameter name, so renaming the
                // local variable changes what the procedure is sent. ToList forces the rows to be
                // read inside the try, so a failure while reading is also turned into a 500.
                var result = DapperHelper.QueryStoredProcedure<SpecialityWebGet_dt>("sp_GetWebSpeciality", new { search}).ToList();
                return Ok(result);
            }
            catch (Exception ex)
            {
                var err = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { code = false, msg = err }));
            }
        }

        [HttpGet]
        [Route("api/GetWebReferer")]
        public IHttpActionResult SelectWebReferer(string search = "")
        {
            try
            {
                // Same shape as the speciality search. It returns RefererWebGet_dt rows for the
                // search text.
                var result = DapperHelper.QueryStoredProcedure<RefererWebGet_dt>("sp_GetWebreferer", new { search }).ToList();
                return Ok(result);
            }
            catch (Exception ex)
            {
                var err = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { code = false, msg = err }));
            }
        }

        [HttpGet]
        [Route("api/GetRefererBySpid")]
        public IHttpActionResult SelectRefererBySpid(int sp_id)
        {
            try
            {
                // Returns the referers linked to the given speciality id. An empty list still
                // comes back as 200.
                var result = DapperHelper.QueryStoredProcedure<RefererWebGet_dt>("sp_SelectRefererBySpid", new { sp_id }).ToList();
                return Ok(result);
            }
            catch (Exception ex)
            {
                var err = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { code = false, msg = err }));
            }
        }

        [HttpPost]
        [Route("api/SpecialityWebPublished")]
        public IHttpActionResult Update(PublishedUpdate_dt model)
        {
            try
            {
          
                    DapperHelper.ExecuteStoredProcedure("sp_SpecialityPublished", model);

                return Ok();
            }
            catch (Exception ex)
            {
                var err = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { code = false, msg = err }));
            }
        }

        [HttpPost]
        [Route("api/RefererWebPublished")]
        public IHttpActionResult UpdatePublished(PublishedUpdateReferer_dt model)
        {
            try
            {

                // Mirrors the speciality publish action but runs the referer procedure with the
                // referer model.
                DapperHelper.ExecuteStoredProcedure("sp_RefererPublished", model);

                return Ok();
            }
            catch (Exception ex)
            {
                var err = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { code = false, msg = err }));
            }
        }

        [HttpPost]
        [Route("api/DeletePageContent")]
        public IHttpActionResult DeletepageContent(PageContentDelete_dt model)
        {
            try
            {

                // The delete runs entirely in the procedure. Whether a row matched is not checked,
                // so a missing id still gets 200.
                DapperHelper.ExecuteStoredProcedure("sp_DeletePageContent", model);

                return Ok();
            }
            catch (Exception ex)
            {
                var err = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { code = false, msg = err }));
            }
        }

        [HttpPost]
        [Route("api/DeletePhoto")]
        public IHttpActionResult DeletePhoto(PhotoDelete_dt model)
        {
            try
            {

                // Same pattern as the page content delete. Success means only that the procedure
                // did not throw.
                DapperHelper.ExecuteStoredProcedure("sp_PhotoDelete", model);

                return Ok();
            }
            catch (Exception ex)
            {
                var err = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { code = false, msg = err }));
            }
        }

        [HttpGet]
        [Route("api/GetSettingsDetailByName")]
        public IHttpActionResult SelectSettingsByname(string name = "")
        {
            try
            {
                // Returns a list even though it looks up by one name, so callers get an empty
                // array when nothing matches.
                var result = DapperHelper.QueryStoredProcedure<Settings_dt>("sp_SettingsGetByName", new { name }).ToList();
                return Ok(result);
            }
            catch (Exception ex)
            {
                var err = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { code = false, msg = err }));
            }
        }

        [HttpPost]
        [Route("api/SettingsInsert")]
        public IHttpActionResult SettingsInsert(Settings_dt model)
        {
            try
            {
                // Insert and update take the same Settings_dt model. They differ only in the
                // procedure run, so the model must satisfy both.
                DapperHelper.ExecuteStoredProcedure("sp_SettingsInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var err = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { code = false, msg = err }));
            }
        }

        [HttpPost]
        [Route("api/SettingsUpdate")]
        public IHttpActionResult SettingsUpdate(Settings_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_SettingsUpdate", model);

                return Ok();
            }
            catch (Exception ex)
            {
                var err = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { code = false, msg = err }));
            }
        }

        [HttpPost]
        [Route("api/UpdateSettingsPublished")]
        public IHttpActionResult SettingsPublished(SettingsPublished_dt model)
        {
            try
            {

                // Uses a narrower SettingsPublished_dt model, so only its properties reach the
                // procedure.
                DapperHelper.ExecuteStoredProcedure("sp_SettingsPublished", model);

                return Ok();
            }
            catch (Exception ex)
            {
                var err = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { code = false, msg = err }));
            }
        }

        [HttpPost]
        [Route("api/InsertDonationInfo")]
        public IHttpActionResult DonationInfoInsert(InsertDonationInfo_dt model)
        {
            try
            {
                // The donation model is passed through unchanged, and no validation happens here
                // before the insert.
                DapperHelper.ExecuteStoredProcedure("sp_insert_donation_info", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var err = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { code = false, msg = err }));
            }
        }

        [HttpGet]
        [Route("api/DonationInfoSelect")]
        public IHttpActionResult SelectDonationInfo()
        {
            try
            {
             
                // Null is passed as the parameter object because the procedure takes no input.
                // ToList keeps the read inside the try.
                var result = DapperHelper.QueryStoredProcedure< SelectDonationInfo_dt>("sp_select_donation_info", null).ToList();
                return Ok(result);
            }
            catch (Exception ex)
            {
                var err = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { code = false, msg = err }));
            }
        }
        }
}
