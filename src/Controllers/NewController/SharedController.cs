/*
 * Provides shared lookups that produce a new code or barcode for a caller-named table and field,
 * plus an endpoint that records client-reported errors. Each action forwards its inputs to one
 * stored procedure through DapperHelper. On any exception it returns a 500 with success=false and
 * the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.NewModels;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController
{
    public class SharedController : ApiController
    {
        [HttpGet]
        [Route("api/dynamicmaxcode")]
        public IHttpActionResult getMaxCode(string fieldName, string tableName)
        {
            try
            {
                // fieldName and tableName are passed as plain procedure parameters; the rows come
                // back as a JSON array of MaxCode_dt, even when only one row is returned.
                var node = DapperHelper.QueryStoredProcedure<MaxCode_dt>("sp_GetNewCode", new
                {
                    fieldName =
                     fieldName,
                    tableName =
                    tableName
                }).ToList();
                //return - if successfull
                return this.Ok(node);
            }

            catch (Exception ex)
            {
                string Message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = Message }));
            }
        }



        [HttpGet]
        [Route("api/GetNewBarcode")]
        public IHttpActionResult GetNewBarcode(string fieldName, string tableName)
        {
            try
            {
                // Takes the same inputs and returns the same result type as getMaxCode; only the
                // procedure differs, so both endpoints answer in the same shape.
                var node = DapperHelper.QueryStoredProcedure<MaxCode_dt>("sp_GetNewBarcode", new
                {
                    fieldName =
                     fieldName,
                    tableName =
                    tableName
                }).ToList();
                //return - if successfull
                return this.Ok(node);
            }

            catch (Exception ex)
            {
                string Message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = Message }));
            }
        }




        [HttpPost]
        [Route("api/ErrorLogInsert")]
        public IHttpActionResult ErrorLogInsert(ErrorLogInsert_dt model)
        {
            try
            {
                // If writing the log entry itself fails, the caller gets the 500 body with that
                // failure's message instead of an empty success.
                DapperHelper.ExecuteStoredProcedure("sp_ErrorLogInsert", model);
                return Ok();
            }

            catch (Exception ex)
            {
                string Message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = Message }));
            }
        }

    }
}
