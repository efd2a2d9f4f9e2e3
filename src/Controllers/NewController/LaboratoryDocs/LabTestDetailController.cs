/*
 * Serves laboratory test detail data. Several GET actions read services, lab details and data
 * types through stored procedures, and two POST actions insert or update a lab detail from the
 * request body. Each read passes its query-string values as the procedure parameters and returns
 * the rows as a list. Each write returns an empty 200. Every failure turns into a 500 with success
 * false and the exception message. No state is shared between actions.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.LaboratoryDocs.Catalogue;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Configuration;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.LaboratoryDocs
{
    public class LabTestDetailController : ApiController
    {
        /// <summary>
        /// search is optional. When the query string omits it, an empty string, not null, is sent
        /// to the procedure.
        /// </summary>
        [HttpGet]
        [Route("api/ServiceForLabSelect")]
        public IHttpActionResult ServiceSelect(string search = "")
        {
            try
            {
                // The search text goes to the procedure unchanged, so any matching rules live
                // there.
                IEnumerable<ServiceListSelect_dt> ds = DapperHelper.QueryStoredProcedure<ServiceListSelect_dt>("sp_ServiceSelectForLab", new { search });
                // ToList forces the read inside the try, so row-reading errors reach the catch.
                var respose = ds.ToList();
                return Ok(respose);

            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));

            }
        }

        [HttpGet]
        [Route("api/GetLabDetail")]
        public IHttpActionResult GetLabDetail(int servid)
        {
            try
            {
                // servid from the query string selects which service's lab details are read.
                IEnumerable< GetLabDetail_dt> ds = DapperHelper.QueryStoredProcedure<GetLabDetail_dt>("sp_LabDetailGet", new { servid });
                // The result is always a list, so a servid with no details gives an empty array,
                // not a 404.
                var respose = ds.ToList();
                return Ok(respose);
           }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
           
        }
        [HttpGet]
        [Route("api/GetDataType")]
        public IHttpActionResult GetDataType()
        {
            try
            {
                // null is passed as the parameter object, so the procedure receives no request
                // values.
                IEnumerable<DataType_dt> ds = DapperHelper.QueryStoredProcedure<DataType_dt>("sp_datatypeSelect", null);
                var respose = ds.ToList();
                return Ok(respose);
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }

        }
        [HttpGet]
        [Route("api/GetDataTypeById")]
        public IHttpActionResult GetDataTypeById(int id)
        {
            try
            {
                // id is the single parameter. The procedure name here differs from the one
                // GetDataType uses.
                IEnumerable<DataTypeById_dt> ds = DapperHelper.QueryStoredProcedure<DataTypeById_dt>("sp_datatype1SelectById", new { id } );
                // Matching several rows is possible, so the response is a list even for a lookup
                // by id.
                var respose = ds.ToList();
                return Ok(respose);
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }

        }
        [HttpPost]
        [Route("api/LabDetailInsert")]
        public IHttpActionResult Insert(LabDetail_dt model)
        {
            try
            {               

                // The posted lab detail is handed over whole as the insert procedure's parameters.
                DapperHelper.ExecuteStoredProcedure("sp_LabDetailInsert", model);
               
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;

                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }
        /// <summary>
        /// Update binds the same LabDetail_dt as Insert, so one payload shape serves both routes.
        /// </summary>
        [HttpPost]
        [Route("api/LabDetailUpdate")]
        public IHttpActionResult Update(LabDetail_dt model)
        {
            try
            {
                // Only the procedure name differs from Insert, and success again returns an empty
                // 200.
                DapperHelper.ExecuteStoredProcedure("sp_LabDetailUpdate",model);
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
