/*
 * Maintains the mapping between a drug, identified by md_code, and racks. A GET lists the mappings
 * for one md_code, and two POSTs add or remove a mapping through stored procedures. Because the
 * writes return an empty body, the updated state is seen only by calling the select again.
 * Failures in any action become a 500 with success false and the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.Catalogue
{
    public class DrugRackMappingController : ApiController
    {
        //Get
        [HttpGet, Route("api/DrugRackSelect")]
        public IHttpActionResult GetData(int md_code)
        {
            try
            {
                // For example, GET api/DrugRackSelect?md_code=5 runs sp_drug2rackSelect with
                // md_code 5 and returns its rows as a JSON array, or [] when the procedure returns
                // no rows.
                var users = DapperHelper.QueryStoredProcedure<DrugrackSelect_dt>("sp_drug2rackSelect", new
                {
                    md_code = md_code
                }).ToList();

                return Ok(users);
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = strMessage }));
            }
        }

        //Insert
        [HttpPost, Route("api/DrugRackInsert")]
        public IHttpActionResult Insert(DrugrackInsert_dt model)
        {
            try
            {
                // The DrugrackInsert_dt body is forwarded whole, and the discarded result means a
                // 200 says only that the procedure ran without throwing.
                var post = DapperHelper.ExecuteStoredProcedure("sp_drug2rackInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = strMessage }));
            }
        }

        //Delete
        [HttpPost, Route("api/DeleteDrugRack")]
        public IHttpActionResult Delete(DeleteDrugRack_dt model)
        {
            try
            {
                // Removal goes through POST with its keys in DeleteDrugRack_dt, and it uses a
                // different procedure from the insert above.
                var post = DapperHelper.ExecuteStoredProcedure("sp_deleteDrugRack", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { success = false, message = strMessage }));
            }
        }
    }
}
