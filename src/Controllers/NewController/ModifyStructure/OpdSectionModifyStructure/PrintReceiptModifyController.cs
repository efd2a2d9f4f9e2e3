/*
 * Runs DropProc, PrintReceiptSelect and SerivceSelect on one PrintReceiptModify object on a GET
 * request. Any exception stops the remaining calls and returns 500 with a Message of false and the
 * exception text. Otherwise it answers 200 OK.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Dapper;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure
{
    public class PrintReceiptModifyController : ApiController
    {
        [HttpGet]
        [Route("api/ModifyStructure/PrintReceiptModify")]
        public IHttpActionResult Get()
        {
            try
            {
                PrintReceiptModify PRM = new PrintReceiptModify();
                PRM.DropProc();
                PRM.PrintReceiptSelect();
                PRM.SerivceSelect();
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new Message<bool, string>(false, message)));
            }
        }
    }
}
