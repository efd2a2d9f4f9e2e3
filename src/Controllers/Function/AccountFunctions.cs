/*
 * Finds the next document code or record number for a table by reading the current maximum of a
 * column and incrementing it. NewInvoice handles text codes made of a four-character prefix and a
 * seven-digit counter, and passes the maximum to newnum, which zero-pads the new counter with
 * stringofchar. MaxNum does the increment for numeric columns inside the SQL itself.
 */
using System;
using System.Linq;
using System.Transactions;
using System.Web;
using Dapper;
using belmedor.api.Belmedor.Helpers;


namespace belmedor.api.Belmedor.Controllers.Function
{
    public class AccountFunctions
    {

        /// <summary>
        /// cWhere may be empty, and then the maximum is taken over the whole table. If no code
        /// exists yet, the three prefix parts are joined and followed by 0000001.
        /// </summary>
        public string NewInvoice(string gfypref, string gfirmtype, string Salestype, string tablename, string fieldname, string cWhere)
        {
            //GET NEW INVOICE OR DOCUMENT
            string lsql;
            string maxnum = "";

            lsql = "select isnull(max(" + fieldname + "),'') as newcode from " + tablename;
            if (cWhere.Length > 0)
            {
                lsql = lsql + " where " + cWhere;
            }

            newcode_dt newcode = DapperHelper.QuerySqlStatment<newcode_dt>(lsql).FirstOrDefault();
            maxnum = newcode.newcode;

            if (maxnum.Trim().Length == 0)
            {
                maxnum = gfypref + gfirmtype + Salestype + "0000001";
            }
            else
            {
                maxnum = newnum(maxnum);
            }
            return maxnum;
        }

        /// <summary>
        /// Reads characters 4 to 10 as the counter. For 'ABCD0000041' it takes 0000041, adds 1 to
        /// get 42, pads it with five zeros and returns 'ABCD0000042'. At 9999999 the pad count goes
        /// negative, stringofchar returns an empty string, and the counter grows to eight digits.
        /// </summary>
        public string newnum(string maxdoc)
        {
            int nlen;
            string result = (Convert.ToInt32(maxdoc.Substring(4, 7)) + 1).ToString();
            nlen = result.Length;
            result = maxdoc.Substring(0, 4) + stringofchar("0", 7 - nlen) + result;
            return result;
        }
        public string stringofchar(string maxdoc, int nLen)
        {
            string result = "";

            for (int i = 0; i < nLen; i++)
            {
                result = result + maxdoc;
            }
            return result;
        }
        /// <summary>
        /// The SQL returns max+1, or 1 when no row matches, because the maximum is coalesced to 0
        /// first.
        /// </summary>
        public int MaxNum(string tablename, string filedname, string where)
        {
            //RECNO NO
            string lsql;
            int result;

            lsql = "select coalesce(max(" + filedname + "),0)+1 as newcode from " + tablename;
            if (where.Length > 0)
            {
                lsql = lsql + " where " + where;
            }
            newcode1_dt newcode = DapperHelper.QuerySqlStatment<newcode1_dt>(lsql).FirstOrDefault();
            int maxnum = newcode.newcode;

            try
            {
                result = maxnum;
            }
            catch
            {
                result = 1;
            }
            return result;
        }
        public class newcode_dt
        {
            public string newcode { get; set; }
        }
        public class newcode1_dt
        {
            public int newcode { get; set; }
        }

    }


}
