/*
 * Lists report templates, fetches one by sn, and inserts or updates a template through one
 * procedure.
 */
using Dapper;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.opd;
using System.Linq;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Opd
{
    public class ReportTemplatesController : ApiController
    {
        [HttpGet]
        public IHttpActionResult Get()
        {
            var list = DapperHelper.QueryStoredProcedure<ReportTemplate>("sp_ReportTemplateSelect").ToList();
            return Ok(list);
        }
        /// <summary>
        /// The full list is fetched, then filtered in memory on sn. An unknown id gives an empty
        /// list, not a 404.
        /// </summary>
        public IHttpActionResult Get(int id)
        {
            var list = DapperHelper.QueryStoredProcedure<ReportTemplate>("sp_ReportTemplateSelect").Where(o => o.sn == id).ToList();
            return Ok(list);
        }

        [HttpPost]
        public IHttpActionResult Post(ReportTemplate model)
        {
            // One procedure serves both insert and update. The model's values, sn included, decide
            // which happens inside it.
            DapperHelper.ExecuteStoredProcedure("sp_ReportTemplateInsertUpdate", model);
            return Ok();
        }
    }
}
