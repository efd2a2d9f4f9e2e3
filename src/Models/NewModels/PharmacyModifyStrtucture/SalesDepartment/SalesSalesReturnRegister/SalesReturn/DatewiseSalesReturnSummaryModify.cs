/*
 * Installs two stored procedures over tCrNotebookReport, both filtered on one user, login and
 * session. sp_DateWiseSummaryCrnote returns per-date totals and sp_DateWiseSummaryCrnoteSum
 * returns the totals across all those rows. DropProc removes both, each in its own try block, so a
 * failure on the first still lets the second run. It must precede the two create methods because
 * CREATE PROCEDURE fails on an existing name. Each create method reports through
 * SharedModify.PostModifyLog, passing 1 with Success or 0 with the exception message, and nothing
 * is rethrown.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment.SalesSalesReturnRegister.SalesReturn
{
    public class DatewiseSalesReturnSummaryModify
    {
        #region "Date wise sales return summary"

        public void DropProc()
        {
            StringBuilder query = new StringBuilder();
            query.Append(" if exists (select name from sys.procedures ");
            query.Append(" where (name like '%sp_DateWiseSummaryCrnote%' ) ");
            query.Append(" ) ");
            query.Append(" begin ");
            query.Append(" drop proc sp_DateWiseSummaryCrnote   ");
            query.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString());                
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            // The builder is reused, so it must be emptied before the second script. Without Clear
            // the two drop scripts would be joined into one batch.
            query.Clear();
            query.Append(" if exists (select name from sys.procedures ");
            query.Append(" where (name like '%sp_DateWiseSummaryCrnoteSum%' ) ");
            query.Append(" ) ");
            query.Append(" begin ");
            query.Append(" drop proc sp_DateWiseSummaryCrnoteSum   ");
            query.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        public void DateWiseSummaryCrnote()
        {
            StringBuilder query = new StringBuilder();
            query.Append("  CREATE PROCEDURE sp_DateWiseSummaryCrnote @userid int,@login_id int,@session_id int   ");
            query.Append(" as   ");
            query.Append(" begin   ");
            query.Append(" SELECT DDATE, BS_DATE,    ");
            query.Append(" cast(SUM(AMOUNT) as numeric(16,2)) AS nAMOUNT,    ");
            query.Append(" cast(SUM(DISCOUNT) as numeric(16,2))  AS nDISCOUNT,    ");
            query.Append(" cast(SUM(CC_CHARGE)as numeric(16,2))  AS CC_CHARGE,    ");
            query.Append(" cast(SUM(CC_FREE)as numeric(16,2))   AS CC_FREE,    ");
            query.Append(" cast(SUM(VAT) as numeric(16,2)) AS nVAT,    ");
            // Each column is summed over its group and cast to numeric(16,2), rounding to two
            // decimals. A group whose values in a column are all NULL gives NULL for that column.
            query.Append(" cast(SUM(NET)as numeric(16,2))   AS NET    ");
            query.Append("  FROM tCrNotebookReport  where  login_id=@login_id   ");
            query.Append(" and session_id=@session_id   ");
            // Rows come back ordered by DDATE. BS_DATE is in the GROUP BY so it can be selected
            // alongside DDATE, and a user with no matching rows gets an empty result.
            query.Append(" and userid=@userid GROUP BY BS_DATE, DDATE ORDER BY DDATE   ");
            query.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString());
                SharedModify.PostModifyLog("sp_DateWiseSummaryCrnote", 1, "Success", "api/DateWiseSummaryCrnote", 722);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DateWiseSummaryCrnote", 0, ex.Message, "api/DateWiseSummaryCrnote", 722);
            }
        }
        public void DateWiseSummaryCrnoteSum()
        {
            StringBuilder query = new StringBuilder();
            // Takes @userid and filters on user, login and session.
            query.Append("  CREATE PROCEDURE sp_DateWiseSummaryCrnoteSum @userid int,@login_id int,@session_id int   ");
            query.Append("    ");
            query.Append("  as    ");
            query.Append("  begin   ");
            // With no GROUP BY this SELECT always returns exactly one row. When no rows match,
            // every total in it is NULL rather than zero.
            query.Append(" SELECT    ");
            query.Append(" cast(SUM(AMOUNT)as numeric(16,2))   AS nAMOUNT,    ");
            query.Append(" cast(SUM(DISCOUNT) as numeric(16,2))  AS nDISCOUNT,    ");
            query.Append(" cast(SUM(CC_CHARGE) as numeric(16,2))  AS CC_CHARGE,    ");
            query.Append(" cast(SUM(CC_FREE)as numeric(16,2))  AS CC_FREE,    ");
            query.Append(" cast(SUM(VAT)as numeric(16,2))  AS nVAT,    ");
            query.Append(" cast(SUM(NET)as numeric(16,2))  AS NET    ");
            query.Append("  FROM tCrNotebookReport   where  login_id=@login_id   ");
            query.Append(" and session_id=@session_id   ");
            // The filter is the same as in sp_DateWiseSummaryCrnote, so these totals equal the sum
            // of that procedure's per-date rows, apart from the two-decimal rounding applied to
            // each of those rows.
            query.Append(" and userid=@userid   ");
            query.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString());
                SharedModify.PostModifyLog("sp_DateWiseSummaryCrnoteSum", 1, "Success", "api/DateWiseSummaryCrnoteSum", 722);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DateWiseSummaryCrnoteSum", 0, ex.Message, "api/DateWiseSummaryCrnoteSum", 722);
            }
        }
        #endregion

    }
}
