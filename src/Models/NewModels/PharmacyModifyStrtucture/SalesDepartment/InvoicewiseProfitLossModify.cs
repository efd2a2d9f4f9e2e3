/*
 * Builds a per-session invoice profit report in SQL Server. tInvoiceProfit is a shared scratch
 * table keyed by userid, login_id and session_id. sp_InvoicewiseProfitLossInsert clears and
 * refills the caller's rows for a date range and firm, and sp_InvoicewiseProfitLossSummary and
 * sp_InvoicewiseProfitLossSum read them back as detail lines and as one totals line. The insert
 * procedure therefore has to run first in a session, with the same three key values the readers
 * receive. DropProc removes old procedure copies before the create methods run, while the table
 * method has no drop step and only prints its errors.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment
{
    public class InvoicewiseProfitLossModify
    {
        /// <summary>
        /// Same pattern as the other drop step: three independent drop attempts, each error printed
        /// and ignored so the later drops still run.
        /// </summary>
        public void DropProc()
        {
            StringBuilder build = new StringBuilder();
            build.Append(" if exists (select name from sys.procedures ");
            build.Append(" where (name like '%sp_InvoicewiseProfitLossInsert%' ) ");
            build.Append(" ) ");
            build.Append(" begin ");
            build.Append(" drop proc sp_InvoicewiseProfitLossInsert   ");
            build.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(build.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            build.Clear();
            build.Append(" if exists (select name from sys.procedures ");
            build.Append(" where (name like '%sp_InvoicewiseProfitLossSummary%' ) ");
            build.Append(" ) ");
            build.Append(" begin ");
            build.Append(" drop proc sp_InvoicewiseProfitLossSummary   ");
            build.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(build.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            build.Clear();
            build.Append(" if exists (select name from sys.procedures ");
            build.Append(" where (name like '%sp_InvoicewiseProfitLossSum%' ) ");
            build.Append(" ) ");
            build.Append(" begin ");
            build.Append(" drop proc sp_InvoicewiseProfitLossSum   ");
            build.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(build.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates the scratch table. The column names that contain spaces and a percent sign need
        /// square brackets, here and in every procedure that reads or writes them. A failure, such
        /// as the table already existing, is only printed, not logged.
        /// </summary>
        public void tInvoiceProfit()
        {
            StringBuilder build = new StringBuilder();
            build.Append(" CREATE TABLE [dbo].[tInvoiceProfit]( ");
            build.Append(" \t[ddate] [datetime] NULL, ");
            build.Append(" \t[inv_no] [varchar](11) NOT NULL, ");
            build.Append(" \t[particular] [varchar](50) NULL, ");
            build.Append(" \t[amount] [float] NULL, ");
            build.Append(" \t[discount] [float] NULL, ");
            build.Append(" \t[vat] [float] NULL, ");
            build.Append(" \t[Net] [float] NULL, ");
            build.Append(" \t[cost] [numeric](38, 4) NULL, ");
            build.Append(" \t[Diff] [float] NULL, ");
            build.Append(" \t[% On Sales] [float] NULL, ");
            build.Append(" \t[% On Cost] [float] NULL, ");
            build.Append(" \tuserid int, ");
            build.Append(" \tlogin_id int, ");
            build.Append(" \tsession_id int  ");
            build.Append(" ); ");
            try
            {
                DapperHelper.ExecuteSqlStatement(build.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }
        public void InvoicewiseProfitLossInsert()
        {
            StringBuilder build = new StringBuilder();
            build.Append("    ");
            build.Append("    ");
            build.Append("  create proc sp_InvoicewiseProfitLossInsert @init datetime, @final datetime, @firm int,@type varchar(10),  @userid int,@login_id int,@session_id int   ");
            build.Append("  as   ");
            build.Append("  begin   ");
            build.Append("  begin try   ");
            build.Append("  begin transaction   ");
            // Copies the four source tables into temp tables under the date and firm filter,
            // leaving out sales type IS for sales and IR for returns. Local temp tables created
            // inside a procedure are dropped when it ends.
            build.Append("  select * into #temp_sales from sales a    ");
            build.Append("  where a.salestype NOT IN ('IS') and a.ddate between @init and @final and a.firm=case when @firm=0 then a.firm else @firm end     ");
            build.Append("  select * into #temp_salrec from salrec a    ");
            build.Append("  where a.salestype NOT IN ('IS') and a.ddate between @init and @final and a.firm=case when @firm=0 then a.firm else @firm end     ");
            build.Append("  select * into #temp_crnote from crnote a    ");
            build.Append("  where a.salestype NOT IN ('IR') and a.ddate between @init and @final and a.firm=case when @firm=0 then a.firm else @firm end   ");
            build.Append("  select * into #temp_salretu from salretu a    ");
            build.Append("  where a.salestype NOT IN ('IR') and a.ddate between @init and @final and a.firm=case when @firm=0 then a.firm else @firm end   ");
            build.Append("    ");
            build.Append("     ");
            // Removes only this caller's earlier rows, so other users and sessions keep their
            // reports while this one is rebuilt.
            build.Append(" delete from tInvoiceProfit where userid=@userid and login_id=@login_id and session_id=@session_id   ");
            build.Append("    ");
            build.Append("  insert into tInvoiceProfit   ");
            // Branch one covers cash sales (salestype SC), with names taken from csparty. Amount
            // adds freight, discount sums the five reduction columns, and Net is amount less
            // reductions plus VAT plus freight. Example: amount 1000, reductions 50, VAT 130 and
            // freight 0 give Net 1080.
            build.Append("   select a.ddate, a.inv_no, c.particular, a.amount+a.freight as amount, (a.discount+a.claim+a.rd+a.scheme+a.extra) as discount , a.vat, (a.amount-a.discount-a.claim-a.rd-a.scheme-a.extra+a.vat+a.freight) as Net ,     ");
            // Cost sums (qty + free) × c_price over the invoice's detail lines, so free goods
            // count at cost: 10+2 at 5 and 3+0 at 20 give 120. With no detail lines the left join
            // yields NULL and isnull makes it 0. Diff here is provisional and is replaced by the
            // update further down.
            build.Append("  isnull( sum( (b.qty+b.free) *b.c_price ),0) as cost, isnull( a.amount-sum( (b.qty+b.free) *b.c_price ),0)  as Diff,     ");
            build.Append("  cast(0 as float) as [% On Sales], cast(0 as float) as [% On Cost] ,@userid ,@login_id , @session_id   ");
            build.Append("  from #temp_sales a     ");
            build.Append("  left join #temp_salrec b on a.inv_no=b.inv_no     ");
            build.Append("  left join csparty c on a.pt_code=c.code     ");
            build.Append("  where a.salestype='SC' and a.ddate between @init and @final and a.firm=case when @firm=0 then a.firm else @firm end    ");
            // @type picks the branches: 'All' keeps all four, 'Cash' the first two, 'Credit' the
            // last two, and any other value inserts nothing.
            build.Append("  and (@type='All' or @type= 'Cash')   ");
            build.Append("  group by a.ddate, a.inv_no, a.amount, a.discount,a.claim,a.rd,a.scheme,a.extra,a.vat , c.particular, a.freight    ");
            build.Append("    ");
            build.Append("  union all    ");
            // Branch two covers cash returns from crnote (VR, YD), matched to salretu lines by
            // cr_no. Every figure is negated so returns subtract when rows are summed, and freight
            // is not added.
            build.Append("  select a.ddate, a.cr_no as inv_no, c.particular, -a.amount as amount, -(a.discount+a.claim+a.rd+a.scheme+a.extra) as discount , -a.vat as vat, -(a.amount-a.discount-a.claim-a.rd-a.scheme-a.extra+a.vat) as Net ,     ");
            build.Append("  -isnull( sum( (b.qty+b.free) *b.c_price ),0) as cost, -isnull( a.amount-sum( (b.qty+b.free) *b.c_price ),0)  as Diff,     ");
            build.Append("  cast(0 as float) as [% On Sales], cast(0 as float) as [% On Cost] ,@userid ,@login_id , @session_id   ");
            build.Append("  from #temp_crnote a     ");
            build.Append("  left join #temp_salretu b on a.Cr_no=b.inv_no     ");
            build.Append("  left join csparty c on a.pt_code=c.code     ");
            build.Append("  where a.salestype in ('VR', 'YD' ) and a.ddate between @init and @final and a.firm=case when @firm=0 then a.firm else @firm end    ");
            build.Append("  and (@type='All' or @type= 'Cash')   ");
            build.Append("  group by a.ddate, a.cr_no, a.amount, a.discount,a.claim,a.rd,a.scheme,a.extra,a.vat , c.particular    ");
            build.Append("  union all     ");
            // Branches three and four repeat the sale and return shapes for credit documents,
            // taking the party name from ac_code instead of csparty.
            build.Append("  select a.ddate, a.inv_no, c.particular, a.amount+a.freight as amount, (a.discount+a.claim+a.rd+a.scheme+a.extra) as discount , a.vat, (a.amount-a.discount-a.claim-a.rd-a.scheme-a.extra+a.vat+a.freight) as Net ,     ");
            build.Append("  isnull( sum( (b.qty+b.free)*b.c_price ),0) as cost, isnull( a.amount-sum( (b.qty+b.free)*b.c_price ),0)  as Diff,     ");
            build.Append("  cast(0 as float) as [% On Sales], cast(0 as float) as [% On Cost] ,@userid ,@login_id , @session_id   ");
            build.Append("  from #temp_sales a     ");
            build.Append("  left join #temp_salrec b on a.inv_no=b.inv_no     ");
            build.Append("  left join ac_code c on a.pt_code=c.ac_code     ");
            build.Append("  where a.salestype not in ('SC', 'IS')  and a.ddate between @init and @final and a.firm=case when @firm=0 then a.firm else @firm end   ");
            build.Append("   and (@type='All' or @type= 'Credit')   ");
            build.Append("  group by a.ddate, a.inv_no, a.amount, a.discount,a.claim,a.rd,a.scheme,a.extra,a.vat , c.particular, a.freight   ");
            build.Append("     ");
            build.Append("  union all    ");
            build.Append("  select a.ddate, a.cr_no as inv_no, c.particular, -a.amount as amount, -(a.discount+a.claim+a.rd+a.scheme+a.extra) as discount , -a.vat as vat, -(a.amount-a.discount-a.claim-a.rd-a.scheme-a.extra+a.vat) as Net ,     ");
            build.Append("  -isnull( sum( (b.qty+b.free)*b.c_price ),0) as cost, -isnull( a.amount-sum( (b.qty+b.free)*b.c_price ),0)  as Diff,     ");
            build.Append("  cast(0 as float) as [% On Sales], cast(0 as float) as [% On Cost] ,@userid ,@login_id , @session_id   ");
            build.Append("  from #temp_crnote a     ");
            build.Append("  left join #temp_salretu b on a.cr_no=b.inv_no     ");
            build.Append("  left join ac_code c on a.pt_code=c.ac_code     ");
            // Credit returns leave out the cash return types VR and YD as well as IR.
            build.Append("  where a.salestype not in ('VR', 'YD', 'IR' )  and a.ddate between @init and @final and a.firm=case when @firm=0 then a.firm else @firm end   ");
            build.Append("    and (@type='All' or @type= 'Credit')   ");
            build.Append("  group by a.ddate, a.cr_no, a.amount, a.discount,a.claim,a.rd,a.scheme,a.extra,a.vat , c.particular     ");
            build.Append("    ");
            build.Append("    ");
            // Diff becomes net less VAT less cost: Net 1080, VAT 130 and cost 120 give Diff 830.
            build.Append(" update tInvoiceProfit set diff=net-VAT-cost  where @userid = @userid and login_id = @login_id and session_id = @session_id   ");
            build.Append("    ");
            build.Append("    ");
            // Percent on sales divides Diff by net less VAT and multiplies by 100: 830/950 gives
            // 87.37. The sign factor follows amount. A return with amount -100, VAT -13, Net -113
            // and cost -70 has Diff -30 and gives -1 × (-30/-100) × 100 = -30, so returns stay
            // negative. Rows with zero net keep the 0 inserted above.
            build.Append(" update tInvoiceProfit set [% On Sales]=(  (case when amount>0 then 1 else -1 end  )*  (dbo.safeDivide(  (net-VAT-cost), (net-VAT) ) )  )*100 where net<>0    ");
            build.Append("   and userid = @userid and login_id = @login_id and session_id = @session_id   ");
            build.Append("    ");
            build.Append("    ");
            // Percent on cost divides Diff by cost with the same sign factor: 830/120 gives 691.67
            // for the sale and -42.86 for the return. Rows with zero cost, including those without
            // detail lines, keep 0.
            build.Append(" update tInvoiceProfit set [% On Cost]=( (case when amount>0 then 1 else -1 end  )*  dbo.safeDivide( (net-VAT-cost), cost ) )*100 where cost<>0    ");
            build.Append("   and userid = @userid and login_id = @login_id and session_id = @session_id   ");
            build.Append("  commit transaction   ");
            build.Append(" end try    ");
            build.Append("  begin catch    ");
            // Any error is raised again with its message at severity 16 and then rolled back, so
            // the caller's rows deleted above are restored.
            build.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            build.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            build.Append("     raiserror(@err_msg,16,1)   ");
            build.Append("  rollback transaction   ");
            build.Append(" end catch   ");
            build.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(build.ToString());
                // The creation is logged with status 1 only when ExecuteSqlStatement returns
                // without throwing; otherwise the message is logged with status 0.
                SharedModify.PostModifyLog("sp_InvoicewiseProfitLossInsert", 1, "Success", "api/InvoicewiseProfitLossInsert", 756);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_InvoicewiseProfitLossInsert", 0, ex.Message, "api/InvoicewiseProfitLossInsert", 756);
            }
        }
        /// <summary>
        /// Creates the detail reader. It returns the rows for one user, login and session key,
        /// rounds values to two decimals, pairs each date with its calendar bs_date, and orders by
        /// date, then invoice.
        /// </summary>
        public void InvoicewiseProfitLossSummary()
        {
            StringBuilder build = new StringBuilder();
            build.Append(" CREATE proc sp_InvoicewiseProfitLossSummary @search varchar(50), @userid int, @login_id int, @session_id int   ");
            build.Append(" as   ");
            build.Append(" begin   ");
            build.Append("  select b.bs_date, ddate, inv_no, particular, cast(amount as numeric(16, 2)) as amount, cast(discount as numeric(16, 2)) as discount, cast(vat as numeric(16, 2)) as vat, cast(net as numeric(16, 2)) as net,    ");
            build.Append("  cast(cost as numeric(16,2)) as cost, cast(diff as numeric(16, 2)) as diff,cast([% On Sales]as numeric(16, 2))  as 'OnSales',cast( [% On Cost]as numeric(16, 2))  as 'OnCost' from tInvoiceProfit a left join calendar b on a.ddate=b.ad_date    ");
            // @search matches any part of particular, and an empty string matches every non-null
            // name. Rows whose party lookup found nothing have a NULL particular and are left out
            // by LIKE.
            build.Append("  where a.particular like '%'+@search+'%' and userid = @userid and login_id = @login_id and session_id = @session_id   ");
            build.Append("  order by a.ddate, a.inv_no   ");
            build.Append("  end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(build.ToString());
                SharedModify.PostModifyLog("sp_InvoicewiseProfitLossSummary", 1, "Success", "api/InvoicewiseProfitLossSummary", 756);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_InvoicewiseProfitLossSummary", 0, ex.Message, "api/InvoicewiseProfitLossSummary", 756);
            }
        }
        /// <summary>
        /// Creates the totals reader with the same key and search filter as the detail reader, so
        /// its totals cover the same rows.
        /// </summary>
        public void InvoicewiseProfitLossSum()
        {
            StringBuilder build = new StringBuilder();
            build.Append("    ");
            build.Append(" CREATE proc sp_InvoicewiseProfitLossSum @search varchar(50), @userid int, @login_id int, @session_id int   ");
            build.Append(" as   ");
            build.Append(" begin   ");
            // The percentages are ratios of totals, not sums of row percentages, and OnSales
            // divides by summed net rather than net less VAT. The sale and return above give Diff
            // 800 over Net 967, about 82.73.
            build.Append("  select cast(sum(amount) as numeric(16, 2)) as amount, cast(sum(discount) as numeric(16, 2)) as discount, cast(sum(vat) as numeric(16, 2)) as vat, cast(sum(net) as numeric(16, 2)) as net,    ");
            // A zero summed net or cost is handled by dbo.safeDivide, as in the per-row updates.
            build.Append("  cast(sum(cost) as numeric(16,2)) as cost, cast(sum(diff) as numeric(16, 2)) as diff,cast((dbo.safeDivide(sum(diff), sum(net))*100) as numeric(16, 2)) as 'OnSales',   ");
            // OnCost divides summed Diff by summed cost: with the sale and return above, 800 over
            // 50 gives 1600.00.
            build.Append("  cast((dbo.safeDivide(sum(diff), sum(cost))*100) as numeric(16, 2)) as 'OnCost'   ");
            build.Append("  from  tInvoiceProfit a   ");
            build.Append("  where particular like '%'+@search+'%' and userid = @userid and login_id = @login_id and session_id = @session_id   ");
            build.Append("  end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(build.ToString());
                SharedModify.PostModifyLog("sp_InvoicewiseProfitLossSum", 1, "Success", "api/InvoicewiseProfitLossSum", 756);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_InvoicewiseProfitLossSum", 0, ex.Message, "api/InvoicewiseProfitLossSum", 756);
            }
        }
    }
}
