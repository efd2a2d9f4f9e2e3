/*
 * Handles GET api/ModifyStructure/WebMenu by creating one WebMenuModify instance and calling
 * sixteen of its methods in a fixed sequence. The sequence begins with DropProc, CreateTable and
 * CreateWebusermenu and ends with AdministratorMenuGrant. A bodiless 200 means every call
 * returned. The first exception ends the sequence and comes back as a 500 whose body holds success
 * false and the exception message.
 */
using belmedor.api.Belmedor.Models.NewModels.WebMenuModifyStructure;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.WebModifyStrtucture
{
    public class WebMenuModifyController : ApiController
    {
        [HttpGet]
        [Route("api/ModifyStructure/WebMenu")]
        public IHttpActionResult WebMenu()
        {
            try
            {
                WebMenuModify obj = new WebMenuModify();
                obj.DropProc();
                obj.CreateTable();
                obj.CreateWebusermenu();
                obj.MenuControlByUserid();
                obj.GetByModule();
                obj.InsertByFormGroup();
                obj.InsertByModule();
                obj.InsertBySubModule();
                obj.InsertByForm();
                obj.DeleteByForm();
                obj.DeleteBySubModule();
                obj.DeleteByModule();
                obj.DeleteByFormGroup();
                obj.CountByUserID();
                obj.InsertModuleData();
                obj.AdministratorMenuGrant();
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = message }));
            }
        }
    }
}
