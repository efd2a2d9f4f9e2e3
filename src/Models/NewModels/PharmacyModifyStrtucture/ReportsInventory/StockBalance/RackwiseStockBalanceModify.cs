/*
 * Installs the SQL Server objects for stock balance reports. These are a work table that holds
 * stock rows per caller session, a procedure that lists stock by rack, a procedure that fills the
 * work table from stbal, and two procedures that read the table back as detail rows and as totals.
 * DropProc removes all four procedures first, since each CREATE PROC fails when the name already
 * exists. At run time sp_StockBalanceInsert must run before sp_StockBalanceSummary or
 * sp_StockBalanceSum with the same userid, login_id and session_id, because the readers see only
 * rows stored under that triple. Each step catches its own exceptions and prints them instead of
 * throwing.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.ReportsInventory.StockBalance
{
    public class RackwiseStockBalanceModify
    {
        /// <summary>
        /// Runs four separate drop batches, each in its own try block, so one failure does not stop
        /// the rest. Nothing is reported back to the caller.
        /// </summary>
        public void DropProc()
        {
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.Append(" if exists (select name from sys.procedures ");
            stringBuilder.Append(" where (name like '%sp_StockListByRackId%' ) ");
            stringBuilder.Append(" ) ");
            stringBuilder.Append(" begin ");
            stringBuilder.Append(" drop proc sp_StockListByRackId   ");
            stringBuilder.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            // Clear empties the builder so that each batch holds only its own statement.
            stringBuilder.Clear();
            stringBuilder.Append(" if exists (select name from sys.procedures ");
            stringBuilder.Append(" where (name like '%sp_StockBalanceInsert%' ) ");
            stringBuilder.Append(" ) ");
            stringBuilder.Append(" begin ");
            stringBuilder.Append(" drop proc sp_StockBalanceInsert   ");
            stringBuilder.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            stringBuilder.Clear();
            stringBuilder.Append(" if exists (select name from sys.procedures ");
            stringBuilder.Append(" where (name like '%sp_StockBalanceSummary%' ) ");
            stringBuilder.Append(" ) ");
            stringBuilder.Append(" begin ");
            stringBuilder.Append(" drop proc sp_StockBalanceSummary   ");
            stringBuilder.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            stringBuilder.Clear();
            stringBuilder.Append(" if exists (select name from sys.procedures ");
            stringBuilder.Append(" where (name like '%sp_StockBalanceSum%' ) ");
            stringBuilder.Append(" ) ");
            stringBuilder.Append(" begin ");
            stringBuilder.Append(" drop proc sp_StockBalanceSum   ");
            stringBuilder.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }
        /// <summary>
        /// A plain CREATE TABLE with no existence check, so a repeat run fails in SQL Server and
        /// only the message is printed. The columns follow the select list of
        /// sp_StockBalanceInsert, which inserts without a column list, so their order and their
        /// count of twenty must stay matched.
        /// </summary>
        public void tStbalReportCreate()
        {
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.Append(" CREATE TABLE [dbo].[tStbalReport]( ");
            stringBuilder.Append(" \t[store] [int] NULL, ");
            stringBuilder.Append(" \t[md_code] [int] NULL, ");
            stringBuilder.Append(" \t[batch] [varchar](100) NULL, ");
            stringBuilder.Append(" \t[mrp] numeric(16,2) NULL, ");
            stringBuilder.Append(" \t[Exp_date] [datetime] NULL, ");
            stringBuilder.Append(" \t[nqty] [int] NULL, ");
            stringBuilder.Append(" \t[RATE] [numeric](16,2) NULL, ");
            stringBuilder.Append(" \t[Prodname] [varchar](200) NULL, ");
            stringBuilder.Append(" \t[pack] [varchar](10) NULL, ");
            stringBuilder.Append(" \t[nvalue] [numeric](16,2) NULL, ");
            stringBuilder.Append(" \t[cost_price] [numeric](16, 2) NULL, ");
            stringBuilder.Append(" \t[cost_amount] [numeric](16, 2) NULL, ");
            stringBuilder.Append(" \t[age] [int] NULL, ");
            stringBuilder.Append(" \t[purdate] [datetime] NULL, ");
            stringBuilder.Append(" \t[mrnno] [varchar](11) NULL, ");
            stringBuilder.Append(" \t[ac_code] [int] NULL, ");
            stringBuilder.Append(" \t[vat] [varchar](1) NULL, ");
            // These three columns scope the rows to one caller session, so concurrent users can
            // share the table.
            stringBuilder.Append(" \tuserid int, ");
            stringBuilder.Append(" \tlogin_id int, ");
            stringBuilder.Append(" \tsession_id int ");
            stringBuilder.Append(" ); ");

            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }
        /// <summary>
        /// Unlike the other procedures, this one reads stbal directly and stores no work rows, so
        /// it needs no session keys and no transaction.
        /// </summary>
        public void StockListByRackId()
        {
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.Append("  CREATE procedure sp_StockListByRackId @rackid int, @rack_group int, @search varchar(100)    ");
            stringBuilder.Append("  as    ");
            // qty is summed over all stbal rows for the drug, with no firm filter and no
            // positive-quantity filter.
            stringBuilder.Append("  select d.detail, c.rackno, a.md_code, b.prodname, SUM(a.qty) as qty    ");
            stringBuilder.Append("  from STBAL a    ");
            stringBuilder.Append("  left join drug b on a.md_code=b.md_code    ");
            stringBuilder.Append("  LEFT JOIN drugrack c on b.rackid=c.sn    ");
            stringBuilder.Append("  left join drugrackgroup d on c.rack_group=d.sn    ");
            stringBuilder.Append("  where    ");
            // Passing 0 for @rackid or @rack_group disables that filter, because the column is
            // then compared with itself. These tests sit in the where clause, so rows whose drug
            // has no rack or no group compare against null and are dropped, which makes the left
            // joins behave as inner joins.
            stringBuilder.Append("      b.RACKID=case when @rackid=0 then b.rackid else @rackid end    ");
            stringBuilder.Append("  and c.rack_group=case when @rack_group=0 then c.rack_group else @rack_group end    ");
            // Matches @search anywhere in the product name.
            stringBuilder.Append("  and b.prodname  like '%'+@search+'%'     ");
            stringBuilder.Append("  group by d.detail, c.rackno, a.md_code, b.prodname    ");
            // Sorts the output by rack group detail, then rack number, then product name.
            stringBuilder.Append("  order by d.detail, c.rackno, b.prodname    ");

            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);
                // Logs status 1 with "Success", or status 0 with the exception message in the
                // catch.
                SharedModify.PostModifyLog("sp_StockListByRackId",1, "Success", "api/StockListByRackId",943);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_StockListByRackId", 0, ex.Message, "api/StockListByRackId", 943);
            }
        }
        public void StockBalanceInsert()
        {
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.Append("    ");
            // @firm, @store, @compcode and @div_id each take 0 to mean all. @vat takes 'ALL', 'Y'
            // or 'N'; any other value makes the CASE null, so no row passes.
            stringBuilder.Append("  create proc sp_StockBalanceInsert @firm int, @vat varchar(3), @store int, @compcode int, @div_id int, @userid int, @login_id int, @session_id int   ");
            stringBuilder.Append("  as   ");
            stringBuilder.Append(" begin   ");
            stringBuilder.Append(" begin try    ");
            stringBuilder.Append(" begin transaction   ");
            // Deletes the caller's previous rows inside the transaction, so a failed refill puts
            // them back on rollback.
            stringBuilder.Append("  delete from tStbalReport where userid = @userid and login_id = @login_id and session_id = @session_id   ");
            stringBuilder.Append("  insert into tStbalReport   ");
            // The grouping covers batch, both prices, mrp, purchase date, mrnno and ac_code, so
            // each purchase lot stays a separate row. For example, two rows of one lot with qty 4
            // and 6 at s_price 2.50 give nqty 10 and nvalue 25.00. cost_amount is built the same
            // way from c_price.
            stringBuilder.Append("  select a.store, A.md_code,a.batch,a.mrp,a.Exp_date,sum(a.qty) as nqty,a.s_price AS RATE,b.Prodname,   ");
            // age counts whole days from the purchase date to the server's current date.
            stringBuilder.Append("  b.unit as pack, sum(a.qty*a.s_price) as nvalue, a.c_price as cost_price, SUM( a.qty*a.c_price) as cost_amount, datediff(day, a.purdate, GETDATE()) as age,a.purdate,a.mrnno,a.ac_code, b.vat, @userid, @login_id, @session_id   ");
            stringBuilder.Append("  from stbal a left join drug b on a.md_code=b.md_code left join drugrack c on b.rackid=c.sn    ");
            // Only positive stock quantities are counted.
            stringBuilder.Append("  where a.qty>0 and a.firm=case when @firm = 0 then a.firm else @firm end and b.vat=case when @vat = 'ALL' then b.vat when @vat =  'Y' then 'Y' when @vat =  'N' then 'N' end    ");
            stringBuilder.Append("  and a.store = case when @store = 0 then a.store else @store end   ");
            stringBuilder.Append("  and b.compcode = case when @compcode =  0 then  b.compcode else @compcode end   ");
            stringBuilder.Append("  and b.div_id = case when @div_id = 0 then b.div_id else @div_id end   ");
            stringBuilder.Append("  group by a.store, a.md_code,a.batch,a.exp_date,a.s_price, a.c_price, a.mrp,b.prodname,b.unit,a.purdate,a.mrnno,a.ac_code, b.vat   ");

            stringBuilder.Append("   commit transaction   ");
            stringBuilder.Append(" end try    ");
            // raiserror at severity 16 does not end the catch block, so the rollback after it
            // still runs and the error still reaches the caller of the procedure.
            stringBuilder.Append(" begin catch    ");
            stringBuilder.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            stringBuilder.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            stringBuilder.Append("     raiserror(@err_msg,16,1)   ");
            stringBuilder.Append("         rollback transaction   ");
            stringBuilder.Append(" end catch   ");
            stringBuilder.Append(" end   ");

            try
            {
                // Records the outcome of creating the procedure through PostModifyLog: 1 with
                // "Success" here, or 0 with the exception message in the catch.
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);
                SharedModify.PostModifyLog("sp_StockBalanceInsert", 1, "Success", "api/StockBalanceInsert",943);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_StockBalanceInsert", 0, ex.Message, "api/StockBalanceInsert", 943);
            }
        }
        /// <summary>
        /// Returns every stored column of the caller's rows, with no ordering, as detail for the
        /// report.
        /// </summary>
        public void StockBalanceSummary()
        {
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.Append("    ");
            stringBuilder.Append("  create  proc sp_StockBalanceSummary @userid int, @login_id int, @session_id int   ");
            stringBuilder.Append("  as   ");
            stringBuilder.Append("  begin   ");
            stringBuilder.Append("  select * from tStbalReport where userid = @userid and login_id = @login_id and session_id = @session_id   ");
            stringBuilder.Append("  end   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);
                SharedModify.PostModifyLog("sp_StockBalanceSummary", 1, "Success", "api/StockBalanceSummary",943);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_StockBalanceSummary", 0, ex.Message, "api/StockBalanceSummary", 943);
            }
        }
        /// <summary>
        /// Totals the quantity and the selling value over the caller's rows. SUM over no rows gives
        /// null, so an empty session returns one row of nulls.
        /// </summary>
        public void StockBalanceSum()
        {
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.Append("    ");
            stringBuilder.Append("  create proc sp_StockBalanceSum @userid int, @login_id int, @session_id int   ");
            stringBuilder.Append("  as   ");
            stringBuilder.Append("  begin   ");
            stringBuilder.Append("  select sum(nqty) as total_qty, sum(nvalue) as total_value from tStbalReport where userid = @userid and login_id = @login_id and session_id = @session_id   ");
            stringBuilder.Append("  end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);
                SharedModify.PostModifyLog("sp_StockBalanceSum", 1, "Success", "api/StockBalanceSum",943);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_StockBalanceSum", 0, ex.Message, "api/StockBalanceSum", 943);
            }
        }
    }
}
