/*
 * Exposes a GET endpoint that rebuilds the insurance registration database objects by calling
 * InsuranceRegistrationModify's methods in a fixed order, with DropProc first and then each create
 * method.
 */
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;


namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure
{
    public class InsuranceRegistrationModifyController : ApiController
    {
        [HttpGet, Route("api/ModifyStructure/InsuranceRegistration")]
        public IHttpActionResult Get()
        {
            // Every step runs inside one try, so an exception from any of them skips the remaining
            // steps and becomes an HTTP 500 whose body carries Success false and the exception
            // message.
            try
            {
                InsuranceRegistrationModify oinsuranceRegistrationModify = new InsuranceRegistrationModify();
                oinsuranceRegistrationModify.DropProc();
                oinsuranceRegistrationModify.ClaimCodeMax();
                oinsuranceRegistrationModify.ClaimCodeInsert();
                oinsuranceRegistrationModify.ClaimCodeInsertNew();
                oinsuranceRegistrationModify.InsuranceRegistration();
                oinsuranceRegistrationModify.InsuranceRegistrationNew();
                oinsuranceRegistrationModify.InsuranceClaimCodeSelect();
                oinsuranceRegistrationModify.ClaimCodeMasterselect();
                oinsuranceRegistrationModify.SsfInsuranceSchemeSelect();
                oinsuranceRegistrationModify.SsfInsuranceSchemeProductSelect();
                // Ok returns an empty response, and it is reached only when no step threw.
                return Ok();
            }
            catch (Exception e)
            {
                var message = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, message }));
            }
        }
    }
}
