/*
 * Computes a column's next number as its maximum plus one, and guards the SQL built for it.
 * IsIdentifier checks table and column names before they are spliced into query text, and
 * ParameterizedWhere turns restricted filter text into SQL whose values travel as Dapper
 * parameters.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Dapper;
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
        /// Needs a leading letter or underscore, then letters, digits, underscores, dots or square
        /// brackets, so "dbo.[Orders]" passes while spaces, quotes, semicolons and parentheses
        /// fail.
        /// </summary>
        private static readonly Regex IdentifierPattern = new Regex(@"^[A-Za-z_][A-Za-z0-9_\.\[\]]*$");

        public static bool IsIdentifier(string name)
        {
            return name != null && IdentifierPattern.IsMatch(name);
        }

        /// <summary>
        /// \G makes each match start where the last ended; the groups are the optional "and", the
        /// column, the operator, quoted text with '' for a quote, and a number.
        /// </summary>
        private static readonly Regex ConditionPattern = new Regex(@"\G\s*(and\s+)?([A-Za-z_][A-Za-z0-9_\.]*)\s*(=|<>|<=|>=|<|>|like\b)\s*(?:'((?:[^']|'')*)'|(-?\d+(?:\.\d+)?))\s*", RegexOptions.IgnoreCase);

        /// <summary>
        /// A caller's filter text, conditions "column op 'text' or number" joined by and, as SQL
        /// whose values are the parameters @w0, @w1, ... added to parameters; null for any other text.
        /// </summary>
        public static string ParameterizedWhere(string where, DynamicParameters parameters)
        {
            var sql = new StringBuilder();
            int end = 0, n = 0;
            foreach (Match m in ConditionPattern.Matches(where))
            {
                // The first condition must lack "and" and every later one must have it.
                if (m.Groups[1].Success != (n > 0)) return null;
                sql.Append((n > 0 ? " and " : "") + m.Groups[2].Value + " " + m.Groups[3].Value + " @w" + n);
                // "qty > 5 and name like 'O''Neil'" yields "qty > @w0 and name like @w1" with w0 =
                // 5 and w1 = "O'Neil".
                parameters.Add("w" + n++, m.Groups[4].Success ? (object)m.Groups[4].Value.Replace("''", "'") : decimal.Parse(m.Groups[5].Value, CultureInfo.InvariantCulture));
                end = m.Index + m.Length;
            }
            // Trailing unparsed text or an empty filter gives null.
            return n > 0 && end == where.Length ? sql.ToString() : null;
        }

        public static int MaxNum(string tablename, string filedname, string  where)
        {
            if (!IsIdentifier(tablename) || !IsIdentifier(filedname))
                throw new ArgumentException("Invalid table or field name.");

            // coalesce makes a table with no rows give 1.
            string sqlstatement = "select coalesce(max(" + filedname + "),0)+1 as newcode from " + tablename;
            if (where.Length > 0)
            {
                sqlstatement = sqlstatement + " where " + where;
            }
          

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
