/*
 * Exposes two GET routes that run the sp_cmplistselect stored procedure for a company code and
 * return the result rows as a list. One route also takes a search term, and the other always sends
 * an empty one.
 */
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using System.Web.Http;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.Belmedor;
using Newtonsoft.Json;

namespace Belmedor.Api.Belmedor.Controllers.Belmedor
{
    public class CmplistController : ApiController
    {
        [HttpGet]
        [Route("api/cmplist1/")]
        public IHttpActionResult Get(int comp_code, string search)
        {
            CmplistInPut obj = new CmplistInPut();
            obj.comp_code = comp_code;
            // A null search becomes an empty string, so the procedure never gets a null search
            // parameter from this route.
            obj.search = search == null ? "" : search;

            // ToList runs the query here, before Ok serializes the rows.
            var Collapse = DapperHelper.QueryStoredProcedure<CmplistOutPut>("sp_cmplistselect", obj).ToList();

            return Ok(Collapse);
        }


        [HttpGet]
        [Route("api/cmplist")]
        public IHttpActionResult Get(int comp_code)
        {
            CmplistInPut obj = new CmplistInPut();
            obj.comp_code = comp_code;
            obj.search = "";

            var Collapse = DapperHelper.QueryStoredProcedure<CmplistOutPut>("sp_cmplistselect", obj).ToList();
            return Ok(Collapse);
        }

      
    }
}  
