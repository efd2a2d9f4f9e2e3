/*
 * Sets up a per-session monthly sales report in SQL Server by sending DDL text through
 * DapperHelper. It creates the scratch table tSalesAnalysis and three stored procedures: one fills
 * the table for a twelve-month window, one pivots it into twelve month columns per service group
 * plus a Total row, and one returns overall totals. DropProc has to run before the three
 * procedure-creating methods, because a CREATE PROC fails when the procedure already exists. Every
 * method catches its own exceptions and writes them to the console instead of throwing, and the
 * procedure-creating methods also record success (1) or failure (0) through
 * SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure
{
    /// <summary>
    /// Holds no fields. Each method builds and sends its own statement, so the caller alone decides
    /// the order: drop the procedures, create the table, then create the procedures.
    /// </summary>
    public class MonthlySalesAnalysisModify
    {

        /// <summary>
        /// Removes the three report procedures if they exist. Each drop sits in its own try block,
        /// so a failure on one still lets the remaining drops run.
        /// </summary>
        public void DropProc()
        {
            StringBuilder strsql = new StringBuilder();
            strsql.Append(" if exists (select name from sys.procedures ");
            // The % wildcards make the existence check match any procedure whose name contains
            // this text, while the drop statement names only the exact procedure.
            strsql.Append(" where (name like '%sp_MonthlywiseSalesSummaryInsert%' ) ");
            strsql.Append(" ) ");
            strsql.Append(" begin ");
            strsql.Append(" drop proc sp_MonthlywiseSalesSummaryInsert  ");
            strsql.Append(" end ");
            try
            {
                // The statement has no parameters, so both extra arguments are null.
                DapperHelper.ExecuteSqlStatement(strsql.ToString(), null, null);
            }
            catch (Exception ee)
            {
                // The exception is swallowed, so the caller cannot tell whether the drop happened.
                // Console.Write adds no newline, so consecutive messages run together.
                Console.Write("Error info:" + ee.Message);
            }

            // Clear is needed because the builder is reused. Without it the next drop would be
            // appended to the previous batch and sent again.
            strsql.Clear();
            strsql.Append(" if exists (select name from sys.procedures ");
            strsql.Append(" where (name like '%sp_MonthlywiseSalesSummaryDisplay%' ) ");
            strsql.Append(" ) ");
            strsql.Append(" begin ");
            strsql.Append(" drop proc sp_MonthlywiseSalesSummaryDisplay  ");
            strsql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strsql.ToString(), null, null);
            }
            catch (Exception ee)
            {
                Console.Write("Error info:" + ee.Message);
            }

            strsql.Clear();
            strsql.Append(" if exists (select name from sys.procedures ");
            strsql.Append(" where (name like '%sp_MonthlywiseSalesSummarySum%' ) ");
            strsql.Append(" ) ");
            strsql.Append(" begin ");
            strsql.Append(" drop proc sp_MonthlywiseSalesSummarySum  ");
            strsql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strsql.ToString(), null, null);
            }
            catch (Exception ee)
            {
                Console.Write("Error info:" + ee.Message);
            }
        }


        /// <summary>
        /// Creates the scratch table without an existence check. On a second call CREATE TABLE
        /// raises an error, which is caught and printed, and the existing rows are kept.
        /// </summary>
        public void tSalesAnalysisCreate()
        {
            StringBuilder strsql = new StringBuilder();

            strsql.Append("  CREATE TABLE tSalesAnalysis( ");
            // Holds the YYYY/MM prefix, the first seven characters of the calendar's bs_date, as
            // written by sp_MonthlywiseSalesSummaryInsert and matched by the Display procedure.
            strsql.Append(" 	[bs_date] [varchar](7) NULL, ");
            strsql.Append(" 	[grpid] [int] NULL, ");
            strsql.Append(" 	[qty] [int] NULL, ");
            strsql.Append(" 	[rate] [float] NULL, ");
            strsql.Append(" 	[amt] [float] NULL, ");
            strsql.Append(" 	[vatamt] [numeric](38, 4) NULL, ");
            strsql.Append(" 	[disc_amt] [numeric](38, 4) NULL, ");
            // These three columns identify whose report a row belongs to. Every procedure filters
            // or deletes on all three, so concurrent callers with different values do not see each
            // other's rows.
            strsql.Append(" 	userid int, ");
            strsql.Append(" 	login_id int, ");
            strsql.Append(" 	session_id int ");
            strsql.Append(" ) ");

            try
            {
                DapperHelper.ExecuteSqlStatement(strsql.ToString(), null, null);
            }
            catch (Exception ee)
            {
                Console.Write(" Error info:" + ee.Message);
            }



        }


        /// <summary>
        /// Installs the procedure that rebuilds the caller's rows in tSalesAnalysis. It must run
        /// before the Display and Sum procedures, which only read the table.
        /// </summary>
        public void MonthlywiseSalesSummaryInsert()
        {
            StringBuilder strsql = new StringBuilder();

            // @month should be two digits, such as '05', because it is spliced into a YYYY/MM/DD
            // pattern compared against CALENDAR.BS_DATE.
            strsql.Append(" CREATE proc sp_MonthlywiseSalesSummaryInsert @year varchar(4), @month varchar(2), @userid int, @login_id int, @session_id int   ");
            strsql.Append(" as   ");
            strsql.Append(" begin   ");
            strsql.Append(" declare @init datetime   ");
            // If no calendar row matches, @init is NULL, the BETWEEN below matches nothing, and
            // the caller's table rows are simply cleared. If more than one row matches, the scalar
            // subquery raises an error.
            strsql.Append(" set @init = (select ad_date from CALENDAR where BS_DATE like @year+'/'+@month+'/'+'01')   ");
            // Deleting the caller's previous rows first makes a rerun replace the report rather
            // than doubling its sums.
            strsql.Append(" delete from tSalesAnalysis where userid = @userid and login_id = @login_id and session_id = @session_id   ");
            strsql.Append(" insert into tSalesAnalysis   ");
            // Groups by month prefix and group id. amt is the sum of qty*rate per record, while
            // the rate column is a plain sum of rates, not an average. Because the joins are left
            // joins, a record with no service row gets a NULL grpid, and one with no calendar row
            // gets a NULL bs_date.
            strsql.Append("  select substring(c.bs_date,1,7) as bs_date, b.grpid,  sum(qty) as qty, sum(rate) as rate, sum(qty*rate) as amt, sum(vatamt) as vatamt, sum(disc_amt) as disc_amt,@userid, @login_id , @session_id   ");
            strsql.Append("  from opdrec a    ");
            strsql.Append("  left join service b on a.servid=b.servid    ");
            strsql.Append("  left join calendar c on a.ddate=c.ad_date    ");
            // BETWEEN is inclusive, so the window runs from @init through @init plus 364 days,
            // which is 365 days in total.
            strsql.Append("  where a.ddate between @init and DATEADD(day, 364, @init)   ");
            strsql.Append("  group by substring(c.bs_date,1,7) , b.grpid    ");
            strsql.Append(" end ");
            // CREATE PROC must be the first statement in its batch, which it is here apart from
            // leading spaces. If the procedure already exists, the catch block logs status 0 with
            // the server's message.
            try
            {
                DapperHelper.ExecuteSqlStatement(strsql.ToString(), null, null);
                // Arguments are the procedure name, a status of 1, a message, a route string and
                // the number 264, passed unchanged to SharedModify.
                SharedModify.PostModifyLog("sp_MonthlywiseSalesSummaryInsert", 1, "Success", "api/MonthlywiseSalesSummaryInsert", 264);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_MonthlywiseSalesSummaryInsert", 0, ex.Message, "api/MonthlywiseSalesSummaryInsert", 264);
            }
        }


        /// <summary>
        /// Installs the procedure that pivots the caller's tSalesAnalysis rows into one row per
        /// service group, with twelve month columns and a closing total, followed by a Total row.
        /// </summary>
        public void MonthlywiseSalesSummaryDisplay()
        {
            StringBuilder strsql = new StringBuilder();

            strsql.Append(" CREATE proc sp_MonthlywiseSalesSummaryDisplay @year varchar(4), @month varchar(2), @userid int, @login_id int, @session_id int   ");
            strsql.Append(" as   ");
            strsql.Append(" begin   ");
            // The start date is built as a Gregorian date from @Year-@Month-01. A year/month pair
            // that is not a valid date makes the conversion fail when the procedure runs.
            strsql.Append("     DECLARE @StartDate DATE = CONVERT(DATE, @Year + '-' + @Month + '-01');   ");
            strsql.Append("     DECLARE @YearMonthSequence TABLE (   ");
            strsql.Append("         ID INT,   ");
            strsql.Append("         YearMonth NVARCHAR(7)   ");
            strsql.Append("     );   ");
            strsql.Append("    ");
            // A recursive CTE yields exactly twelve rows: ID 1 is the start month, and each step
            // adds one month until ID reaches 12, well under the default recursion limit. For
            // example, year '2023' and month '11' give 2023/11, 2023/12, 2024/01 and so on through
            // 2024/10.
            strsql.Append("     WITH DateSequence AS (   ");
            strsql.Append("         SELECT    ");
            strsql.Append("             @StartDate AS DateValue,   ");
            // RIGHT with zero padding keeps the format YYYY/MM (month 3 becomes '03'), so it
            // compares exactly with substring(bs_date,1,7) in the subqueries below.
            strsql.Append("             RIGHT('0000' + CAST(YEAR(@StartDate) AS NVARCHAR(4)), 4) + '/' + RIGHT('00' + CAST(MONTH(@StartDate) AS NVARCHAR(2)), 2) AS YearMonth,   ");
            strsql.Append("             1 AS ID   ");
            strsql.Append("         UNION ALL   ");
            strsql.Append("         SELECT    ");
            strsql.Append("             DATEADD(MONTH, 1, DateValue),   ");
            strsql.Append("             RIGHT('0000' + CAST(YEAR(DATEADD(MONTH, 1, DateValue)) AS NVARCHAR(4)), 4) + '/' + RIGHT('00' + CAST(MONTH(DATEADD(MONTH, 1, DateValue)) AS NVARCHAR(2)), 2),   ");
            strsql.Append("             ID + 1   ");
            strsql.Append("         FROM DateSequence   ");
            strsql.Append("         WHERE ID < 12   ");
            strsql.Append("     )   ");
            strsql.Append("     INSERT INTO @YearMonthSequence (ID, YearMonth)   ");
            strsql.Append("     SELECT ID, YearMonth   ");
            strsql.Append("     FROM DateSequence;   ");
            strsql.Append("    ");
            // Each month column sums amt+vatamt-disc_amt for one group, one generated month and
            // the caller's keys, and ISNULL turns an empty sum into 0. Groups with no sales
            // therefore still appear, showing zeros. CAST to varchar without a length yields
            // varchar(30), so longer group names are truncated. Rows with a NULL grpid match no
            // group here.
            strsql.Append("  select a.grpid , cast( a.groupname as varchar) as groupname,    ");
            strsql.Append("  ( select isnull( sum(amt+vatamt-disc_amt),0) from tSalesAnalysis b where a.grpid=b.grpid and b.userid = @userid and b.login_id = @login_id and b.session_id = @session_id and substring(b.bs_date,1,7)=(select yearmonth from @yearmonthsequence where id = 1)  ) as month_1 ,     ");
            strsql.Append("  ( select isnull( sum(amt+vatamt-disc_amt),0) from tSalesAnalysis b where a.grpid=b.grpid and b.userid = @userid and b.login_id = @login_id and b.session_id = @session_id and substring(b.bs_date,1,7)=(select yearmonth from @yearmonthsequence where id = 2)  ) as month_2 ,     ");
            strsql.Append("  ( select isnull( sum(amt+vatamt-disc_amt),0) from tSalesAnalysis b where a.grpid=b.grpid and b.userid = @userid and b.login_id = @login_id and b.session_id = @session_id and substring(b.bs_date,1,7)=(select yearmonth from @yearmonthsequence where id = 3)  ) as month_3 ,     ");
            strsql.Append("  ( select isnull( sum(amt+vatamt-disc_amt),0) from tSalesAnalysis b where a.grpid=b.grpid and b.userid = @userid and b.login_id = @login_id and b.session_id = @session_id and substring(b.bs_date,1,7)=(select yearmonth from @yearmonthsequence where id = 4)  ) as month_4 ,     ");
            strsql.Append("  ( select isnull( sum(amt+vatamt-disc_amt),0) from tSalesAnalysis b where a.grpid=b.grpid and b.userid = @userid and b.login_id = @login_id and b.session_id = @session_id and substring(b.bs_date,1,7)=(select yearmonth from @yearmonthsequence where id = 5)  ) as month_5 ,     ");
            strsql.Append("  ( select isnull( sum(amt+vatamt-disc_amt),0) from tSalesAnalysis b where a.grpid=b.grpid and b.userid = @userid and b.login_id = @login_id and b.session_id = @session_id and substring(b.bs_date,1,7)=(select yearmonth from @yearmonthsequence where id = 6)  ) as month_6 ,     ");
            strsql.Append("  ( select isnull( sum(amt+vatamt-disc_amt),0) from tSalesAnalysis b where a.grpid=b.grpid and b.userid = @userid and b.login_id = @login_id and b.session_id = @session_id and substring(b.bs_date,1,7)=(select yearmonth from @yearmonthsequence where id = 7)  ) as month_7 ,     ");
            strsql.Append("  ( select isnull( sum(amt+vatamt-disc_amt),0) from tSalesAnalysis b where a.grpid=b.grpid and b.userid = @userid and b.login_id = @login_id and b.session_id = @session_id and substring(b.bs_date,1,7)=(select yearmonth from @yearmonthsequence where id = 8)  ) as month_8 ,     ");
            strsql.Append("  ( select isnull( sum(amt+vatamt-disc_amt),0) from tSalesAnalysis b where a.grpid=b.grpid and b.userid = @userid and b.login_id = @login_id and b.session_id = @session_id and substring(b.bs_date,1,7)=(select yearmonth from @yearmonthsequence where id = 9)  ) as month_9 ,     ");
            strsql.Append("  ( select isnull( sum(amt+vatamt-disc_amt),0) from tSalesAnalysis b where a.grpid=b.grpid and b.userid = @userid and b.login_id = @login_id and b.session_id = @session_id and substring(b.bs_date,1,7)=(select yearmonth from @yearmonthsequence where id = 10)  ) as month_10 ,     ");
            strsql.Append("  ( select isnull( sum(amt+vatamt-disc_amt),0) from tSalesAnalysis b where a.grpid=b.grpid and b.userid = @userid and b.login_id = @login_id and b.session_id = @session_id and substring(b.bs_date,1,7)=(select yearmonth from @yearmonthsequence where id = 11)  ) as month_11 ,     ");
            strsql.Append("  ( select isnull( sum(amt+vatamt-disc_amt),0) from tSalesAnalysis b where a.grpid=b.grpid and b.userid = @userid and b.login_id = @login_id and b.session_id = @session_id and substring(b.bs_date,1,7)=(select yearmonth from @yearmonthsequence where id = 12)  ) as month_12,    ");
            // closing drops the month filter and sums all of the group's rows for the caller,
            // including any whose month prefix matches none of the twelve generated strings.
            strsql.Append("  ( select isnull( sum(amt+vatamt-disc_amt),0) from tSalesAnalysis b where a.grpid=b.grpid and b.userid = @userid and b.login_id = @login_id and b.session_id = @session_id  ) as closing    ");
            strsql.Append("  from servgroup a       ");
            // UNION ALL appends a single Total row with a NULL grpid. Its subqueries leave out the
            // grpid filter, so it also counts rows with a NULL grpid that no group row shows.
            strsql.Append("  union all    ");
            strsql.Append("  select null as grpid  , 'Total' as groupname,    ");
            strsql.Append("  ( select isnull( sum(amt+vatamt-disc_amt),0) from tSalesAnalysis b where b.userid = @userid and b.login_id = @login_id and b.session_id = @session_id and substring(b.bs_date,1,7)=(select yearmonth from @yearmonthsequence where id = 1)   ) as month_1 ,     ");
            strsql.Append("  ( select isnull( sum(amt+vatamt-disc_amt),0) from tSalesAnalysis b where b.userid = @userid and b.login_id = @login_id and b.session_id = @session_id and substring(b.bs_date,1,7)=(select yearmonth from @yearmonthsequence where id = 2)   ) as month_2 ,     ");
            strsql.Append("  ( select isnull( sum(amt+vatamt-disc_amt),0) from tSalesAnalysis b where b.userid = @userid and b.login_id = @login_id and b.session_id = @session_id and substring(b.bs_date,1,7)=(select yearmonth from @yearmonthsequence where id = 3)   ) as month_3 ,     ");
            strsql.Append("  ( select isnull( sum(amt+vatamt-disc_amt),0) from tSalesAnalysis b where b.userid = @userid and b.login_id = @login_id and b.session_id = @session_id and substring(b.bs_date,1,7)=(select yearmonth from @yearmonthsequence where id = 4)   ) as month_4 ,     ");
            strsql.Append("  ( select isnull( sum(amt+vatamt-disc_amt),0) from tSalesAnalysis b where b.userid = @userid and b.login_id = @login_id and b.session_id = @session_id and substring(b.bs_date,1,7)=(select yearmonth from @yearmonthsequence where id = 5)   ) as month_5 ,     ");
            strsql.Append("  ( select isnull( sum(amt+vatamt-disc_amt),0) from tSalesAnalysis b where b.userid = @userid and b.login_id = @login_id and b.session_id = @session_id and substring(b.bs_date,1,7)=(select yearmonth from @yearmonthsequence where id = 6)   ) as month_6 ,     ");
            strsql.Append("  ( select isnull( sum(amt+vatamt-disc_amt),0) from tSalesAnalysis b where b.userid = @userid and b.login_id = @login_id and b.session_id = @session_id and substring(b.bs_date,1,7)=(select yearmonth from @yearmonthsequence where id = 7)   ) as month_7 ,     ");
            strsql.Append("  ( select isnull( sum(amt+vatamt-disc_amt),0) from tSalesAnalysis b where b.userid = @userid and b.login_id = @login_id and b.session_id = @session_id and substring(b.bs_date,1,7)=(select yearmonth from @yearmonthsequence where id = 8)   ) as month_8 ,     ");
            strsql.Append("  ( select isnull( sum(amt+vatamt-disc_amt),0) from tSalesAnalysis b where b.userid = @userid and b.login_id = @login_id and b.session_id = @session_id and substring(b.bs_date,1,7)=(select yearmonth from @yearmonthsequence where id = 9)   ) as month_9 ,     ");
            strsql.Append("  ( select isnull( sum(amt+vatamt-disc_amt),0) from tSalesAnalysis b where b.userid = @userid and b.login_id = @login_id and b.session_id = @session_id and substring(b.bs_date,1,7)=(select yearmonth from @yearmonthsequence where id = 10)  ) as month_10 ,     ");
            strsql.Append("  ( select isnull( sum(amt+vatamt-disc_amt),0) from tSalesAnalysis b where b.userid = @userid and b.login_id = @login_id and b.session_id = @session_id and substring(b.bs_date,1,7)=(select yearmonth from @yearmonthsequence where id = 11)  ) as month_11 ,     ");
            strsql.Append("  ( select isnull( sum(amt+vatamt-disc_amt),0) from tSalesAnalysis b where b.userid = @userid and b.login_id = @login_id and b.session_id = @session_id and substring(b.bs_date,1,7)=(select yearmonth from @yearmonthsequence where id = 12)  ) as month_12,    ");
            strsql.Append("  ( select isnull( sum(amt+vatamt-disc_amt),0) from tSalesAnalysis b where b.userid = @userid and b.login_id = @login_id and b.session_id = @session_id  ) as closing    ");
            strsql.Append("  end   ");
            try
            {
                // Creates the procedure and logs the outcome the same way as the Insert procedure.
                DapperHelper.ExecuteSqlStatement(strsql.ToString(), null, null);
                SharedModify.PostModifyLog("sp_MonthlywiseSalesSummaryDisplay", 1, "Success", "api/MonthlywiseSalesSummaryDisplay", 264);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_MonthlywiseSalesSummaryDisplay", 0, ex.Message, "api/MonthlywiseSalesSummaryDisplay", 264);
            }

        }


        /// <summary>
        /// Installs the procedure that returns one row of overall totals for the caller's
        /// tSalesAnalysis rows.
        /// </summary>
        public void MonthlywiseSalesSummarySum()
        {
            StringBuilder strsql = new StringBuilder();

            strsql.Append("    ");
            strsql.Append("  create  proc sp_MonthlywiseSalesSummarySum @userid int, @login_id int, @session_id int   ");
            strsql.Append("  as   ");
            strsql.Append("  begin   ");
            // net uses the same formula as the Display columns. For example, amt 1000, vatamt 130
            // and disc_amt 50 give a net of 1080. There is no ISNULL here, so a caller with no
            // rows gets NULL in every column rather than 0.
            strsql.Append("  select sum(amt) as amt , sum(vatamt) as vatamt, sum(disc_amt) as disc_amt, sum(amt-disc_amt+vatamt) as net from  tSalesAnalysis where userid = @userid and login_id = @login_id and session_id = @session_id   ");
            strsql.Append(" end ");

            try
            {
                // A failure is printed and logged with status 0, just like the other two
                // procedure-creating methods.
                DapperHelper.ExecuteSqlStatement(strsql.ToString(), null, null);
                SharedModify.PostModifyLog("sp_MonthlywiseSalesSummarySum", 1, "Success", "api/MonthlywiseSalesSummarySum", 264);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_MonthlywiseSalesSummarySum", 0, ex.Message, "api/MonthlywiseSalesSummarySum", 264);
            }
        }

    }


}
