/*
 * Serves sb codes in four ways: a grouped tree of sb codes with their account codes, a searchable
 * list, a lookup by id, and an insert-or-update. Get loads every account code and every sb code
 * and joins them in memory. The other actions each call a single stored procedure and turn an
 * exception into a 500 response with the message.
 */
using Dapper;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.Acc;
using belmedor.api.Belmedor.Models.NewModels.AccountDocs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Acc
{
    public class sbcodeController : ApiController
    {
        // GET api/<controller>
        [HttpGet]
        [Route("api/sbcode")]
        public IHttpActionResult Get()
        {
          
          // Both procedures are called with no parameters. Every row they return is held in memory
          // for the grouping below.
          List<accode> list = DapperHelper.QueryStoredProcedure<accode>("sp_ac_codeselect", null).ToList();
            List<sbcode> list1 = DapperHelper.QueryStoredProcedure<sbcode>("sp_sbcodeselect", null).ToList();
            // For each sb code, this picks the account codes whose sb_code matches and keeps only
            // ac_code and particular. An sb code with no accounts still appears, with an empty
            // products list, while an account whose sb_code matches no sb code is left out. For
            // example, sb 5 with accounts 101 and 102 gives { sb_code 5, sbname, products [101,
            // 102] }.
            var products = list1
                               .Select(emp => new { emp.sb_code, emp.sbname,
                                   products = list.Where(p => p.sb_code == emp.sb_code)
                                                   .Select(e => new { e.ac_code, e.particular }) })
                               .ToList();
            // The list is wrapped under a products property, so the JSON is { products: [...] }
            // and each item carries its own nested products.
            return Ok(new { products });
        }

        [HttpGet]
        [Route("api/sbcode/sb_codeselect")]
        public IHttpActionResult Select(string search="")
        {
            try
            {
                // search defaults to an empty string when the query string omits it.
                var batchList = DapperHelper.QueryStoredProcedure<sbcode>("sp_SbCodeSelect", 
                    new { search = search })
                    .ToList();

                return Ok(batchList);
            }
            catch (Exception e)
            {
                string message = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, data = message }));
            }
        }

        [HttpGet]
        [Route("api/sbcode/SelectById/{sb_code}")]
        public IHttpActionResult SelectById(int sb_code)
        {
            try
            {
                // Returns a list even for a single id, so an unknown sb_code yields an empty array
                // with status 200.
                var list = DapperHelper.QueryStoredProcedure<sbcode>("sp_sbcodeselectById",
                    new { sb_code = sb_code })
                    .ToList();

                return Ok(list);
            }
            catch (Exception e)
            {
                string message = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, data = message }));
            }
        }

        [HttpPost]
        [Route("api/sbcode")]
        public IHttpActionResult Post(sbcode1_dt model)
        {
            try
            {
                // The whole model is sent as parameters. Whether a row is inserted or updated is
                // decided inside sp_SbCodeInsertUpdate.
                DapperHelper.ExecuteStoredProcedure("sp_SbCodeInsertUpdate", model);
                return Ok();
            }
            catch (Exception e)
            {
                string message = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, data = message }));
            }
        }

    }
}
