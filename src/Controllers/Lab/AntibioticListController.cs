/*
 * GET runs sp_antibioticsSelect with a search string and returns the rows as a list of
 * Antibiotics_dt. POST passes an AntibioticsInsert_dt to sp_ANTIBIOTICSInsert. Both turn any
 * exception into a 500 whose body has result false and the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.Lab;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;



namespace belmedor.api.Belmedor.Controllers.Lab
{
    public class AntibioticListController : ApiController
    {
        [HttpGet]
        [Route("api/AntibioticList")]
        public IHttpActionResult Get(string search = "")
        {
            try
            {
                // Without a search value in the query string, the empty string is passed on.
                // ToList forces every row to be read inside the try, so a failure while reading is
                // caught too.
                var data = DapperHelper.QueryStoredProcedure<Antibiotics_dt>("sp_antibioticsSelect", new { search = search }).ToList();
                return Ok(data);
            }

            catch (Exception e)
            {
                var msg = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { result = false, msg = msg }));
            }
        }

        [HttpPost]
        [Route("api/AntibioticList")]
        public IHttpActionResult Post(AntibioticsInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_ANTIBIOTICSInsert", model);
                return Ok();

            }
            catch (Exception e)
            {
                var msg = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { result = false, msg = msg }));
            }




        }
    }
    }
