/*
 * Exposes a GET endpoint that calls the OpdRegistrationModify steps in a fixed order, with
 * DropProc first. An exception that escapes any step stops the steps after it and is returned as a
 * 500 response.
 */
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure
{
    public class OpdRegistrationModifyController : ApiController
    {
        [HttpGet]
        [Route("api/ModifyStructure/OpdRegistrationModify")]
        public IHttpActionResult Get()
        {
            try
            {
                OpdRegistrationModify md = new OpdRegistrationModify();
                md.DropProc();
                md.AlterRegistration();
                md.RegistrationAlter();
                md.RegistrationTableAlter();
                md.ServiceSelect();
                md.OpdRegServiceSelect();
                md.OpdRegHospidGeneralSelect();
                md.MemberSearch();
                md.OpdRegMemberSelect();
                md.MemberSelectLatest();
                md.MemberSelectLatestFromIpd();
                md.OpdRegDepartmentSelect();
                md.OpdRegConsultantSelect();
                md.OdRegReferedBySelect();
                md.RegistrationInsert();
                md.OpdRecInsert();
                md.ReceiptInsert();
                md.OpdRegInsert();
                return Ok();
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                // Returns 500 with a Message that wraps false and the exception text. Steps that
                // finished before the failure are not undone here.
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new Message<bool, string>(false, err)));
            }
        }
    }
}
