/*
 * Exposes a GET endpoint that creates the ocular investigation stored procedures. It calls each of
 * the six creators of OcularInvModify once, in a fixed order.
 */
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Web.UI;
using belmedor.api.Belmedor.Helpers;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.TELSAVIAModify_Structure
{
    public class OcularInvModifyController : ApiController
    {
        #region To Create Procedure to DataBase
        [HttpGet]
        [Route("api/ModifyStructure/telsavia/OcularInvestigation")]
        public IHttpActionResult Get()
        {
          OcularInvModify ocularInvM = new OcularInvModify();
          
            #region OcularInvestigation
            // Each creator catches its own exceptions, so one failing create does not stop the
            // calls that follow it.
            ocularInvM.OcularInvDetailInsert();
            ocularInvM.OcularInvDetailSelect();
            ocularInvM.OcularInvDetailDelete();
            ocularInvM.TempOcularInvDetailInsert();
            ocularInvM.TempOcularInvDetailBulkInsert();
            ocularInvM.TempOcularInvDetailDelete();
            #endregion
            // Returns 200 OK as soon as the six calls finish. Failures are only written to the
            // console, so a success response does not prove that any procedure was created.
            return Ok();
        }
        #endregion It Should Create Procedure

    }
}
