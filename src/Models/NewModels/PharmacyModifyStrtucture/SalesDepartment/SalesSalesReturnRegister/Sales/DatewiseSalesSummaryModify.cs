/*
 * Installs two reporting stored procedures that read the tsalesbookReport rows belonging to one
 * user, login and session. One returns a row per day and the other a single totals row. DropProc
 * removes earlier copies and has to run before DatewiseSalesSummarySelect and
 * UserWiseSalesSummarySum, because their CREATE PROC batches fail when the procedure already
 * exists. Each create step reports its success or error message through
 * SharedModify.PostModifyLog, while drop failures are only written to the console. Every exception
 * is caught, so nothing reaches the caller.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment.SalesSalesReturnRegister.Sales
{
    public class DatewiseSalesSummaryModify
    {
        /// <summary>
        /// Runs two independent guarded DROP batches, each in its own try block, so a failure in
        /// the first is written to the console and the second still runs.
        /// </summary>
        public void DropProc()
        {
            StringBuilder builder = new StringBuilder();
            // The existence test uses LIKE with wildcards, so it is true for any procedure whose
            // name contains this text; the DROP statement then names the exact procedure.
            builder.Append(" if exists (select name from sys.procedures ");
            builder.Append(" where (name like '%sp_DatewiseSalesSummarySelect%' ) ");
            builder.Append(" ) ");
            builder.Append(" begin ");
            builder.Append(" drop proc sp_DatewiseSalesSummarySelect   ");
            builder.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            // Clearing lets the builder be reused; without it the second batch would be appended
            // to the first and both would be sent as one statement.
            builder.Clear();
            builder.Append(" if exists (select name from sys.procedures ");
            builder.Append(" where (name like '%sp_UserWiseSalesSummarySum%' ) ");
            builder.Append(" ) ");
            builder.Append(" begin ");
            builder.Append(" drop proc sp_UserWiseSalesSummarySum   ");
            builder.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        public void DatewiseSalesSummarySelect()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(" create  proc sp_DatewiseSalesSummarySelect @ic bit,@userid int,@login_id int,@session_id int   ");
            builder.Append(" as   ");
            builder.Append(" begin   ");
            // When @ic is 0 each sum is divided by 1, otherwise by 1.6, and the result is cast to
            // numeric(16,2); for example a SUM(AMOUNT) of 160 gives 160.00 with @ic=0 and 100.00
            // with @ic=1.
            builder.Append(" SELECT DDATE, BS_DATE, cast(SUM(AMOUNT)/case when @ic=0 then 1 else 1.6 end as numeric(16,2))  AS nAMOUNT,    ");
            builder.Append(" cast(SUM(DISCOUNT)/case when @ic=0 then 1 else 1.6 end  as numeric(16,2)) AS nDISCOUNT,    ");
            builder.Append(" cast(SUM(CC_CHARGE)/case when @ic=0 then 1 else 1.6 end as numeric(16,2)) AS CC_CHARGE,    ");
            builder.Append(" cast(SUM(CC_FREE)/case when @ic=0 then 1 else 1.6 end as numeric(16,2))  AS CC_FREE,    ");
            builder.Append(" cast(SUM(VAT)/case when @ic=0 then 1 else 1.6 end   as numeric(16,2)) AS nVAT,    ");
            builder.Append(" cast(SUM(NET)/case when @ic=0 then 1 else 1.6 end  as numeric(16,2))  AS NET    ");
            builder.Append("  FROM tsalesbookReport a where  a.login_id=@login_id   ");
            builder.Append(" and a.session_id=@session_id   ");
            // Grouping on both BS_DATE and DDATE yields one row per date pair, sorted by DDATE.
            builder.Append(" and a.userid=@userid GROUP BY BS_DATE, DDATE ORDER BY DDATE   ");
            builder.Append("  end   ");
            builder.Append("    ");
            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());
                // The log call records the procedure name, a 1 or 0 success flag, the message and
                // an API path; both branches pass the same trailing number.
                SharedModify.PostModifyLog("sp_DatewiseSalesSummarySelect", 1, "Success", "api/DatewiseSalesSummarySelect", 707);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DatewiseSalesSummarySelect", 0, ex.Message, "api/DatewiseSalesSummarySelect", 707);

            }
        }

        /// <summary>
        /// Builds the same six scaled totals as the per-day procedure but without GROUP BY, so it
        /// returns exactly one row; when no rows match the filters, every SUM in it is NULL.
        /// </summary>
        public void UserWiseSalesSummarySum()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("    ");
            builder.Append("  create proc sp_UserWiseSalesSummarySum @ic varchar(10), @userid int,@login_id int,@session_id int   ");
            builder.Append("  as   ");
            builder.Append("  begin   ");
            builder.Append("  SELECT    ");
            builder.Append("  cast(SUM(AMOUNT)/case when @ic=0 then 1 else 1.6 end as numeric(16,2)) AS nAMOUNT,    ");
            builder.Append("  cast(SUM(DISCOUNT)/case when @ic=0 then 1 else 1.6 end as numeric(16,2))  AS nDISCOUNT,    ");
            builder.Append("  cast(SUM(CC_CHARGE)/case when @ic=0 then 1 else 1.6 end as numeric(16,2))  AS CC_CHARGE,    ");
            builder.Append("  cast(SUM(CC_FREE)/case when @ic=0 then 1 else 1.6 end   as numeric(16,2))AS CC_FREE,    ");
            builder.Append("  cast(SUM(VAT)/case when @ic=0 then 1 else 1.6 end as numeric(16,2))  AS nVAT,    ");
            builder.Append("  cast(SUM(NET)/case when @ic=0 then 1 else 1.6 end as numeric(16,2))   AS NET    ");
            builder.Append("  FROM tsalesbookReport a where   a.userid=@userid and a.login_id=@login_id   ");
            builder.Append(" and a.session_id=@session_id   ");
            builder.Append(" end    ");
            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());
                SharedModify.PostModifyLog("sp_UserWiseSalesSummarySum", 1, "Success", "api/UserWiseSalesSummarySum", 707);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_UserWiseSalesSummarySum", 0, ex.Message, "api/UserWiseSalesSummarySum", 707);
            }
        }

    }
}
