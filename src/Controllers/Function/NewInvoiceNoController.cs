/*
 * Two GET endpoints. One builds the next invoice number from the largest value in a table and
 * column that the caller names, with an optional filter. Both names must pass an identifier check
 * before they are concatenated into the SQL, and the filter is turned into a parameterized
 * condition. The other endpoint sends an invoice number to the sp_Invoice2Num stored procedure and
 * returns the rows it gives back.
 */
using Dapper;
using belmedor.api.Belmedor.Functions;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.Function;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Function
{
    public class NewInvoiceNoController : ApiController
    {
        /// <summary>
        /// The property name must match the "newcode" alias in the max query so the result maps
        /// onto it.
        /// </summary>
        public class NewInvoiceCode
        {
            public string newcode { get; set; }
        }

        public class Invoice2Num_dt
        {
            public string num { get; set; }
        }


        [HttpGet]
        [Route("api/NewInvoiceNo")]
        public IHttpActionResult Get(string gfypref, string gfirmtype, string Salestype, string tablename, string fieldname,string cWhere="")
        {
            if (!FunctionsCall.IsIdentifier(tablename) || !FunctionsCall.IsIdentifier(fieldname))
                return BadRequest("Invalid table or field name.");

            string sqlst = "select max(" + fieldname + ") as newcode from " + tablename;
            var parameters = new DynamicParameters();

            if (cWhere.Length > 0)
            {
                // Fills parameters as a side effect; a null result means the filter was rejected.
                var condition = FunctionsCall.ParameterizedWhere(cWhere, parameters);
                if (condition == null)
                    return BadRequest("Invalid filter.");
                sqlst = sqlst + " where " + condition;
            }

            IEnumerable<NewInvoiceCode> result = DapperHelper.QuerySqlStatment<NewInvoiceCode>(sqlst, parameters);


            string maax_no = result.FirstOrDefault().newcode;
            // MAX over no matching rows yields null, which becomes empty and so takes the
            // first-number branch.
            maax_no = (maax_no == null ? "" : maax_no);

            string newinv = "";

            if (maax_no.Length == 0)
            {
                // For example, "24", "A" and "S" give "24AS0000001".
                newinv = gfypref + gfirmtype + Salestype +  "0000001";
            }
            else
            {
                // The prefix arguments are not used here; the result comes from the existing
                // maximum alone.
                newinv = newnum.MaxNumber(maax_no);
            }

            return Ok(newinv);
        }

        [HttpGet]
        [Route("api/NewInvoiceNo/Invoice2Num")]
        public IHttpActionResult Invoice2Num(string inv_no)
        {

            // The invoice number is passed as an anonymous object whose one property is named
            // inv_no.
            var result = DapperHelper.QueryStoredProcedure<Invoice2Num_dt>("sp_Invoice2Num", new
            {
                
                inv_no

            }).ToList();

            return Ok(result);
        }

        
    }
}
