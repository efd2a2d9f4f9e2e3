/*
 * Offers one GET endpoint that makes a fresh DashboardModify, calls DropProc and then DashBoard,
 * and replies 200 with an empty body if both return.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.DashboardModifyStructure
{
    public class DashboardModifyController : ApiController
    {
        [HttpGet]
        [Route("api/ModifyStructure/Dashboard")]
        public IHttpActionResult Dashboard()
        {
            try
            {
                Models.NewModels.DashboardModifyStructure.DashboardModify dm = new Models.NewModels.DashboardModifyStructure.DashboardModify();
                // DropProc runs first, and if it throws, DashBoard never runs.
                dm.DropProc();
                dm.DashBoard();
                return Ok();
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                // Any exception becomes a 500 whose JSON has status false and the exception
                // message.
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = errorMessage }));
            }
        }
    }
}
