/*
 * The Division action answers GET api/ModifyStructure/Web by running fourteen WebModify methods in
 * a fixed order on one new instance, starting with DropProc and ending with UserRoles. Success is
 * a bodiless 200. An exception from any call aborts the rest, and calls that already ran are not
 * reversed here.
 */
using Dapper;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.WebModifyStructure;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.WebModifyStrtucture
{
    public class WebModifyController : ApiController
    {
        [HttpGet]
        [Route("api/ModifyStructure/Web")]
        public IHttpActionResult Division()
        {
            try
            {
                WebModify obj = new WebModify();
                obj.DropProc();
                obj.SelectRefererBySpid();
                obj.GetWebReferer();
                obj.GetWebSpeciality();
                obj.SpecialityPublished();
                obj.RefererPublished();
                obj.DeletePageContent();
                obj.DeletePhoto();
                obj.Settings();
                obj.SettingsGet();
                obj.SettingInsert();
                obj.SettingUpdate();
                obj.SettingPublishedToggle();
                obj.UserRoles();
                return Ok();
            }
            catch (Exception ex)
            {
                // Only the exception message goes back to the caller, not its type or stack trace.
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = message }));
            }
        }
    }
}
