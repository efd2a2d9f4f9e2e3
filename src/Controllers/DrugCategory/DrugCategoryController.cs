/*
 * Creates, updates and reads drug categories through stored procedures. Insert and update pass the
 * posted drugcategory_dt straight through as parameters. Both reads use sp_drug_categoryselect:
 * the list route passes catid 0 and the single lookup passes the id from the path.
 */
using Dapper;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.DrugCategory;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.DrugCategory
{
    public class DrugCategoryController : ApiController
    {
        // POST api/<controller>
        [HttpPost]
        [Route("api/DrugCategory")]
        public IHttpActionResult Post(drugcategory_dt model)
        {

            // Property names of drugcategory_dt must match the parameters of
            // sp_drugCategoryInsert.
            DapperHelper.ExecuteStoredProcedure("sp_drugCategoryInsert", model);
            return Ok();
        }

        // POST api/<controller>
        [HttpPost]
        [Route("api/DrugCategory/Update")]
        public IHttpActionResult Update(drugcategory_dt model)
        {

            // Update is a POST on its own route and sends the whole model to
            // sp_drugCategoryUpdate.
            DapperHelper.ExecuteStoredProcedure("sp_drugCategoryUpdate", model);
            return Ok();
        }
        [HttpGet]
        [Route("api/DrugCategory")]
        public IHttpActionResult Get()
        {
            // The list route sends catid 0. How 0 selects the full list is decided inside
            // sp_drug_categoryselect.
            var drug_catlist = DapperHelper.QueryStoredProcedure<drugcategoryget_dt>("sp_drug_categoryselect", new { catid = 0 }).ToList();
            return Ok(drug_catlist);
        }
        [HttpGet]
        [Route("api/DrugCategory/{catid}")]
        public IHttpActionResult Get(int catid)
        {
            // Returns a list, so a missing category gives an empty array with status 200.
            var catlist = DapperHelper.QueryStoredProcedure<drugcategoryget_dt>("sp_drug_categoryselect", new { catid = catid }).ToList();
            return Ok(catlist);
        }
    }
}
