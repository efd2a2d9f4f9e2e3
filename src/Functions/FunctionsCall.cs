using System;
using System.Linq;
using System.Text.RegularExpressions;
using belmedor.api.Belmedor.Helpers;

namespace belmedor.api.Belmedor.Functions
{
    public class FunctionsCall
    {
        public class newcode1_dt
        {
            public int newcode { get; set; }


        }

        /// <summary>
        /// Accepts a letter or underscore first, then letters, digits, underscores, dots and
        /// brackets. "dbo.[Orders]" passes; "1abc" and "a b" fail.
        /// </summary>
        private static readonly Regex IdentifierPattern = new Regex(@"^[A-Za-z_][A-Za-z0-9_\.\[\]]*$");

        public static bool IsIdentifier(string name)
        {
            // Null is never an identifier.
            return name != null && IdentifierPattern.IsMatch(name);
        }

        /// <summary>
        /// Returns the next number for a field. The where text is appended verbatim after " where
        /// ", and a null where throws.
        /// </summary>
        public static int MaxNum(string tablename, string filedname, string  where)
        {
            if (!IsIdentifier(tablename) || !IsIdentifier(filedname))
                throw new ArgumentException("Invalid table or field name.");

            // COALESCE makes an empty table yield 1; otherwise max 17 yields 18.
            string sqlstatement = "select coalesce(max(" + filedname + "),0)+1 as newcode from " + tablename;
            if (where.Length > 0)
            {
                sqlstatement = sqlstatement + " where " + where;
            }
          

            // An aggregate query always returns exactly one row.
            var docRow =  DapperHelper.QuerySqlStatment<newcode1_dt>(sqlstatement,  null)
                .FirstOrDefault();
            int returnvalues ;
            var num_data = docRow.newcode;
            try
            {
                returnvalues = num_data;
            }
            catch {
                returnvalues = 1;
            }
            return returnvalues;
        }

 
    }
}
