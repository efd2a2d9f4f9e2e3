/*
 * Installs the cash receipt report procedures in the database. Each class has a DropProc that
 * removes its procedures by name and create methods that rebuild them from SQL text, and all of
 * them run that text through DapperHelper.ExecuteSqlStatement. A create fails if its procedure
 * already exists, so the matching DropProc has to run first. Create methods report their outcome
 * through SharedModify.PostModifyLog, with 1 and "Success" or 0 and the exception message, while
 * drop failures go only to the console. In every procedure a zero @firm means all firms.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.CollectionAccountRegister.CashReceipt
{
    /// <summary>
    /// Builds a receipt total per day and a single grand total; both use the same date range and
    /// firm filter.
    /// </summary>
    public class DatewiseCashReceiptSummaryModify
    {
        /// <summary>
        /// Each drop sits in its own try, so a failure on the first does not stop the second.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            // sys.procedures lists the procedures of the current database, so the drop runs only
            // when a name matching the LIKE pattern is found there.
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_DatewiseCashReceiptSummary%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DatewiseCashReceiptSummary   ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);

            }
            catch (Exception ex)
            {
                // A failed drop is only logged to the console, and the create that follows will
                // then fail if the procedure is still present.
                Console.Write("Error info:" + ex.Message);
            }

            // Clearing lets the builder be reused; without it the second script would be appended
            // to the first.
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_DatewiseCashReceiptSum%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DatewiseCashReceiptSum   ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        public void DatewiseCashReceiptSummary()
        {
            StringBuilder sb = new StringBuilder();
           

            // The parameters are only declared here; callers supply them each time they execute
            // the procedure.
            sb.Append(" create  proc sp_DatewiseCashReceiptSummary @init datetime, @final datetime, @firm int   ");
            sb.Append(" as   ");
            sb.Append(" begin   ");
            // Amounts are summed per day and then cast, so rounding applies to the daily total:
            // for example, 100.005 and 50 on one date give 150.005, which becomes 150.01.
            sb.Append(" select a.ddate,b.bs_date, cast(sum(a.amount) as numeric(16, 2)) as amount    ");
            // The left join keeps days with no calendar row, and their bs_date comes back null.
            sb.Append("  from rbook a left join calendar b on a.ddate=b.ad_date    ");
            // When @firm is 0, the case yields a.firm itself, so every row with a non-null firm
            // passes; any other value keeps only that firm.
            sb.Append("  where a.ddate between @init and @final and a.firm=case when @firm = 0 then a.firm else @firm end    ");
            sb.Append("  group by a.ddate, b.bs_date order by a.ddate    ");
            sb.Append("  end   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);
                // Success is logged only when the create did not throw; the catch logs status 0
                // under the same name and route.
                SharedModify.PostModifyLog("sp_DatewiseCashReceiptSummary", 1, "Success", "api/DatewiseCashReceiptSummary", 897);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DatewiseCashReceiptSummary", 0, ex.Message, "api/DatewiseCashReceiptSummary", 897);
            }

        }

        public void DatewiseCashReceiptSum()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create  proc sp_DatewiseCashReceiptSum @init datetime, @final datetime, @firm int   ");
            sb.Append(" as   ");
            sb.Append(" begin   ");
            // This returns one row, and with no receipts in range sum yields null rather than 0,
            // because there is no isnull.
            sb.Append(" select cast(sum(amount) as numeric(16, 2)) as amount from rbook where ddate between @init and @final and firm=case when @firm = 0 then firm else @firm end    ");
            sb.Append(" end   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);
                SharedModify.PostModifyLog("sp_DatewiseCashReceiptSum", 1, "Success", "api/DatewiseCashReceiptSum", 897);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DatewiseCashReceiptSum", 0, ex.Message, "api/DatewiseCashReceiptSum", 897);
            }
        }
    }

    /// <summary>
    /// Builds a per-receipt listing filtered by date, firm and party, together with its one-row
    /// total.
    /// </summary>
    public class PartywiseCashReceiptDetailModify
    {


        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_PartywiseCashReceiptDetails%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_PartywiseCashReceiptDetails   ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            // The builder is emptied so the second drop script does not carry the first one with
            // it.
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_PartywiseCashReceiptDetailsSum%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_PartywiseCashReceiptDetailsSum   ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        public void PartywiseCashReceiptDetails()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(" create proc sp_PartywiseCashReceiptDetails @init datetime, @final datetime, @firm int, @pt_code int   ");
            sb.Append(" as begin   ");
            // r_no is aliased as inv_no, and SQL Server lets order by use that alias.
            sb.Append(" select a.ddate, b.bs_date, a.r_no as inv_no, a.naration, cast(a.amount as numeric(16,2))  as amount  ");
            sb.Append("  from rbook a left join calendar b on a.ddate = b.ad_date where a.ddate between @init and @final    ");
            sb.Append("  and a.firm= case when @firm = 0 then a.firm else @firm end    ");
            // A @pt_code of 0 means every party, using the same case pattern as @firm.
            sb.Append("  and a.pt_code= case when @pt_code = 0 then a.pt_code else @pt_code end    ");
            sb.Append("  order by a.ddate, inv_no   ");
            sb.Append("  end   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);
                // The outcome is logged under this procedure's name, so each create shows up on
                // its own in the modify log.
                SharedModify.PostModifyLog("sp_PartywiseCashReceiptDetails", 1, "Success", "api/PartywiseCashReceiptDetails", 901);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PartywiseCashReceiptDetails", 0, ex.Message, "api/PartywiseCashReceiptDetails", 901);
            }
        }

        public void PartywiseCashReceiptDetailsSum()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("    ");
            sb.Append("  create proc sp_PartywiseCashReceiptDetailsSum @init datetime, @final datetime, @firm int, @pt_code int   ");
            sb.Append("  as begin   ");
            // These are the same filters as the details procedure but without the calendar join,
            // so the result is a single total row, or null when nothing matches.
            sb.Append("  select cast(sum(a.amount) as numeric(16, 2)) as amount    ");
            sb.Append("  from rbook a where a.ddate between @init and @final    ");
            sb.Append("  and a.firm= case when @firm = 0 then a.firm else @firm end    ");
            sb.Append("  and a.pt_code= case when @pt_code = 0 then a.pt_code else @pt_code end    ");
            sb.Append("  end   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);
                SharedModify.PostModifyLog("sp_PartywiseCashReceiptDetailsSum", 1, "Success", "api/PartywiseCashReceiptDetailsSum", 901);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PartywiseCashReceiptDetailsSum", 0, ex.Message, "api/PartywiseCashReceiptDetailsSum", 901);
            }
        }
    }

    /// <summary>
    /// Builds a receipt total per party code, with the party name looked up from ac_code.
    /// </summary>
    public class PartywiseCashReceiptSummaryModify
    {
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_PartwiseCashReceiptSummary%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_PartwiseCashReceiptSummary   ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        public void PartwiseCashReceiptSummary()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create proc sp_PartwiseCashReceiptSummary @init datetime, @final datetime, @firm int   ");
            sb.Append(" as   ");
            sb.Append(" begin   ");
            // Grouping uses both the code and the name, and a pt_code with no ac_code row still
            // appears with a null Particular.
            sb.Append(" select a.pt_code, b.Particular, cast(sum(a.amount) as numeric(16, 2)) as amount    ");
            sb.Append("  from rbook a left join ac_code b on a.pt_code=b.ac_code    ");
            sb.Append("  where a.ddate between @init and @final and a.firm=case when @firm = 0 then a.firm else @firm end    ");
            // An ascending order in SQL Server puts null names first, so parties with no ac_code
            // entry come at the top.
            sb.Append("  group by a.pt_code, b.particular order by b.particular    ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);
                SharedModify.PostModifyLog("sp_PartwiseCashReceiptSummary", 1, "Success", "api/PartwiseCashReceiptSummary", 899);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PartwiseCashReceiptSummary", 0, ex.Message, "api/PartwiseCashReceiptSummary", 899);
            }
        }
    }

    /// <summary>
    /// Builds a per-salesman cash position from sales, credit notes and receipts.
    /// </summary>
    public class SalesmanCashReportModify
    {
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_SalesmanCashReport%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_SalesmanCashReport   ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }
        public void SalesmanCashReport()
        {
            StringBuilder sb = new StringBuilder();
            // The outer query reads salesman without a filter, so every salesman gets a row even
            // with no activity, and isnull turns the empty sums into 0.
            sb.Append("  create  proc sp_SalesmanCashReport @init datetime, @final datetime, @firm int   ");
            sb.Append("  as   ");
            sb.Append("  begin   ");
            sb.Append("  select a.sm_code, a.salesman,    ");
            // Cash_Sales counts only salestype SC, valued per row as amount minus discount minus
            // scheme plus vat.
            sb.Append("  cast(isnull( (select sum(amount-discount-scheme+vat) from sales where ddate between @init and @final and a.sm_code=sm_code and firm=case when @firm = 0 then firm else @firm end and salestype in ('SC') ),0)  as numeric(16, 2)) as Cash_Sales,    ");
            // Returns count only the VR and YD types and use the same net value formula.
            sb.Append("  cast(isnull( (select sum(amount-discount-scheme+vat) from crnote where  ddate between @init and @final and a.sm_code=sm_code and firm=case when @firm = 0 then firm else @firm end and salestype in ('VR', 'YD' ) ),0)  as numeric(16, 2)) as Cash_Sales_Return, ");
            sb.Append("     ");
            // Receipts are matched by sm_code and firm over the same date range, without any type
            // filter.
            sb.Append("  cast(isnull( (select sum(amount) from rbook where  ddate between @init and @final and a.sm_code=sm_code and firm=case when @firm = 0 then firm else @firm end  ),0)  as numeric(16, 2)) as receipt ,    ");
            // TotalCash repeats the three subqueries as sales minus returns plus receipts and
            // casts once at the end: for example, 1000 - 150 + 400 gives 1250.00.
            sb.Append("  cast(isnull( (select sum(amount-discount-scheme+vat) from sales where ddate between @init and @final and a.sm_code=sm_code and firm=case when @firm = 0 then firm else @firm end and salestype in ('SC') ),0) -    ");
            sb.Append("  isnull( (select sum(amount-discount-scheme+vat) from crnote where  ddate between @init and @final and a.sm_code=sm_code and firm=case when @firm = 0 then firm else @firm end and salestype in ('VR', 'YD' ) ),0) +    ");
            sb.Append("  isnull( (select sum(amount) from rbook where  ddate between @init and @final and a.sm_code=sm_code and firm=case when @firm = 0 then firm else @firm end  ),0) as numeric(16, 2)) as TotalCash    ");
            sb.Append("  from salesman a   ");
            sb.Append("  end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);
                SharedModify.PostModifyLog("sp_SalesmanCashReport", 1, "Success", "api/SalesmanCashReport", 902);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SalesmanCashReport", 0, ex.Message, "api/SalesmanCashReport", 902);
            }
        }
    }

    /// <summary>
    /// Builds a receipt total per entering user, with the name looked up from userlist.
    /// </summary>
    public class UserwiseCashReceiptSummaryModify
    {
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_UserwiseCashReceiptSummary%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_UserwiseCashReceiptSummary   ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        public void UserwiseCashReceiptSummary()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create  proc sp_UserwiseCashReceiptSummary @init datetime, @final datetime, @firm int   ");
            sb.Append(" as   ");
            sb.Append(" begin   ");
            // user is a reserved word in T-SQL, so the column has to be bracketed.
            sb.Append(" select a.[user],b.Username, cast(sum(a.amount) as numeric(16, 2)) as amount    ");
            // The left join keeps receipts whose user has no userlist entry, and those rows group
            // under a null Username.
            sb.Append("  from rbook a left join userlist b on a.[user]=b.userid    ");
            sb.Append("  where a.ddate between @init and @final and a.firm=case when @firm = 0 then a.firm else @firm end    ");
            sb.Append("  group by a.[user], b.username order by b.username   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);
                // Like the other create methods, this logs 1 on success and 0 with the exception
                // message on failure.
                SharedModify.PostModifyLog("sp_UserwiseCashReceiptSummary", 1, "Success", "api/UserwiseCashReceiptSummary", 898);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_UserwiseCashReceiptSummary", 0, ex.Message, "api/UserwiseCashReceiptSummary", 898);
            }
        }
    }
}
