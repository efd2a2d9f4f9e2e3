/*
 * Returns the company rows that sp_companylistSelect yields for the company id passed as id.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.opd;
using belmedor.api.Belmedor.Models.Usersystem;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Web.Http.Description;

namespace belmedor.api.Belmedor.Controllers.Usersystem
{
    public class CompanyListController : ApiController
    {
        // GET: api/CompanyList
        //to show the number of company list in userlist selection
        public IHttpActionResult Get(int id)
        {
            // id is a simple type, so it is bound from the URI. If the procedure yields no rows,
            // the response is an empty list with status 200.
            List<CompanyList> records = DapperHelper.QueryStoredProcedure<CompanyList>("sp_companylistSelect", new { company_id = id }).ToList();
            return Ok(records);
        }
    }
}
