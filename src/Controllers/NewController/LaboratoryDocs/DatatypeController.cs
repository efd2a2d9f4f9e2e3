/*
 * Writes catalogue data-type records through four POST actions in two pairs, one for the datatype
 * procedures and one for the datatype1 procedures. Each action passes the body-bound model with a
 * fixed procedure name to the execute helper. It returns an empty 200 on success, or a 500 with
 * success false and the exception text on failure. Within each pair, insert and update take the
 * same model type, so one payload shape serves both. Nothing is read back here.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.LaboratoryDocs.Catalogue;
using System.Data.SqlClient;

namespace belmedor.api.Belmedor.Controllers.NewController.LaboratoryDocs
{
    public class DatatypeController : ApiController
    {
        [HttpPost]
        [Route("api/DatatypeInsert")]
        public IHttpActionResult Insert(DataTypeInsert_dt model)
        {
            try
            {
                // The posted model is the parameter object as a whole. No field is checked before
                // the call.
                DapperHelper.ExecuteStoredProcedure("sp_DatatypeInsert", model);

                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }
        /// <summary>
        /// Update reuses DataTypeInsert_dt. Any field the update procedure needs must therefore be
        /// present in that insert model.
        /// </summary>
        [HttpPost]
        [Route("api/DatatypeUpdate")]
        public IHttpActionResult Update(DataTypeInsert_dt model)
        {
            try
            {
                // This sends the same object shape as Insert, with only the procedure name
                // changed.
                DapperHelper.ExecuteStoredProcedure("sp_DatatypeUpdate", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }

        }
        /// <summary>
        /// The second pair uses DataType1Insert_dt and the datatype1 procedures in place of the
        /// first.
        /// </summary>
        [HttpPost]
        [Route("api/Datatype1Insert")]
        public IHttpActionResult Insert1(DataType1Insert_dt model)
        {
            try
            {
                // As with the first pair, success yields an empty 200.
                DapperHelper.ExecuteStoredProcedure("sp_Datatype1Insert", model);

                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }
        [HttpPost]
        [Route("api/Datatype1Update")]
        public IHttpActionResult Update1(DataType1Insert_dt model)
        {
            try
            {
                // The update shares its model with Insert1, so both routes accept the same JSON.
                DapperHelper.ExecuteStoredProcedure("sp_Datatype1Update", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }

        }
    }
}
