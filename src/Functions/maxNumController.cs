/*
 * Web API GET returning a column's next value, max plus one, as a list of newnum_dt rows,
 * optionally filtered. Names must pass IsIdentifier and the filter must parse through
 * ParameterizedWhere, otherwise the request gets 400 Bad Request.
 */
using Dapper;
using belmedor.api.Belmedor.Functions;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.Function;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

namespace belmedor.api.Belmedor.Functions
{
    public class maxNumController : ApiController
    {
        public IHttpActionResult Get(string tablename, string fieldname,string where="")
        {
            if (!FunctionsCall.IsIdentifier(tablename) || !FunctionsCall.IsIdentifier(fieldname))
                return BadRequest("Invalid table or field name.");

            var line = "";
            var parameters = new DynamicParameters();
            // Without coalesce, an empty table or a filter matching no rows yields a null newcode
            // rather than 1.
            line = "select  max("+fieldname+")+1 as newcode from "+ tablename;
            if (where.Length>0)
            {
                var condition = FunctionsCall.ParameterizedWhere(where, parameters);
                if (condition == null)
                    return BadRequest("Invalid filter.");
                line = line + " where " + condition;
            }

            var qry_data = DapperHelper.QuerySqlStatment<newnum_dt>(line,
                parameters).ToList();

            return Ok(qry_data);
        }
    }
}
