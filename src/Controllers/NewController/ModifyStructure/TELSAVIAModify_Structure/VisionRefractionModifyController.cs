/*
 * Exposes one GET endpoint that runs a fixed sequence of VisionRefractionModify calls in three
 * groups: four for the main record, four for its details and three for the temporary details.
 */
using belmedor.api.Belmedor.Models.TELSAVIAModel;
using System.Web.Http;
using belmedor.api.Belmedor.Helpers;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.TELSAVIAModify_Structure
{
  public  class VisionRefractionModifyController:ApiController
    {
        #region Vision refraction 

        [HttpGet]
        [Route("api/ModifyStructure/telsavia/VisionAndRefraction")]

        public IHttpActionResult Get()
        {


            VisionRefractionModify vm = new VisionRefractionModify();
            vm.VisionRefrationInsert();
            vm.VisionRefractionUpdate();
            vm.VisionRefractionSelect();
            vm.VisionRefractionDelete();

            vm.VisionRefractionDetailInsert();
            vm.VisionRefractionDetailUpdate();
            vm.VisionRefractionDetailSelect();
            vm.VisionRefractionDetailDelete();

            vm.TempVisionRefractionDetailInsert();
            vm.TempVisionRefractionDetailBulkInsert();
            vm.TempVisionRefractionDetailDelete();






            // Ok is returned only after every call returns; an exception escaping any call ends
            // the request before this line.
            return Ok();
        }












        #endregion

    }
}
