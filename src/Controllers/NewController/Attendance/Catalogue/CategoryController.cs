/*
 * Serves category records over HTTP by calling stored procedures through DapperHelper: a GET route
 * reads rows filtered by search text, and two POST routes pass a Category_dt body to the insert
 * and update procedures. Each action catches any exception and answers 500 with a JSON object
 * holding success false and the exception message, while a success answer is a bare 200 or a 200
 * carrying the list, so callers must go by status code.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue;

namespace belmedor.api.Belmedor.Controllers.NewController.Attendance.Catalogue
{
    public class CategoryController : ApiController
    {
        [HttpGet, Route("api/CategorySelect")]
        public IHttpActionResult Select(string search = "")
        {
            try
            {
                // ToList reads all rows inside the try, so an error raised while enumerating the
                // result is still turned into the 500 answer below.
                var Data = DapperHelper.QueryStoredProcedure<Category_dt>("sp_CategorySelect", new { search }).ToList();
                return Ok(Data);
            }
            catch (Exception ex)
            {
                var e = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = e }));
            }
        }

        [HttpPost, Route("api/CategoryInsert")]
        public IHttpActionResult Insert(Category_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_CategoryInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var e = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = e }));
            }
        }

        [HttpPost, Route("api/CategoryUpdate")]
        public IHttpActionResult Update(Category_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_CategoryUpdate", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var e = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = e }));
            }
        }
    }
}
