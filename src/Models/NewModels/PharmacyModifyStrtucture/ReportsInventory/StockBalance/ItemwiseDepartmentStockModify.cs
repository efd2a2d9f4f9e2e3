/*
 * Installs the SQL Server objects behind an item-wise department sales report: a work table that
 * holds rows per caller session, a procedure that fills it, and a procedure that reads it back as
 * one line per drug. DropProc removes both procedures so that ItemwiseDepartmentStockInsert and
 * ItemwiseDepartmentStockSummary can run their CREATE PROC statements again, because CREATE fails
 * when a procedure of that name already exists. At run time the insert procedure must be called
 * before the summary with the same userid, login_id and session_id, since the summary only reads
 * rows stored under that triple. Each step catches its own exceptions and writes them to the
 * console instead of throwing.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.ReportsInventory.StockBalance
{
    public class ItemwiseDepartmentStockModify
    {
        /// <summary>
        /// Each procedure is dropped in its own try block, so a failure on the first still lets the
        /// second drop run. No error reaches the caller.
        /// </summary>
        public void DropProc()
        {
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.Append(" if exists (select name from sys.procedures ");
            stringBuilder.Append(" where (name like '%sp_ItemwiseDepartmentStockInsert%' ) ");
            stringBuilder.Append(" ) ");
            stringBuilder.Append(" begin ");
            stringBuilder.Append(" drop proc sp_ItemwiseDepartmentStockInsert   ");
            stringBuilder.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            // Clear empties the builder so it can be reused. Without it, the second batch would
            // still begin with the first statement.
            stringBuilder.Clear();
            stringBuilder.Append(" if exists (select name from sys.procedures ");
            stringBuilder.Append(" where (name like '%sp_ItemwiseDepartmentStockSummary%' ) ");
            stringBuilder.Append(" ) ");
            stringBuilder.Append(" begin ");
            stringBuilder.Append(" drop proc sp_ItemwiseDepartmentStockSummary   ");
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
        /// Creates the work table with no existence check, so a second run fails inside SQL Server
        /// and only prints the error. The userid, login_id and session_id columns let several
        /// callers share the table, each seeing only its own rows.
        /// </summary>
        public void tDepartItemReportCreate()
        {
            StringBuilder stringBuilder = new StringBuilder();

            // sp_ItemwiseDepartmentStockInsert inserts without a column list, so these ten columns
            // must stay in this order to match its select lists.
            stringBuilder.Append(" CREATE TABLE [dbo].[tDepartItemReport]( ");
            stringBuilder.Append(" \t[sn] [int] NOT NULL, ");
            stringBuilder.Append(" \t[pt_code] [int] NULL, ");
            stringBuilder.Append(" \t[md_code] [int] NULL, ");
            stringBuilder.Append(" \t[qty] [int] NULL, ");
            stringBuilder.Append(" \t[amount] [numeric](16, 2) NULL, ");
            stringBuilder.Append(" \t[rqty] [int] NULL, ");
            stringBuilder.Append(" \t[ramount] [numeric](16, 2) NULL, ");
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
        public void ItemwiseDepartmentStockInsert()
        {
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.Append("    ");

            stringBuilder.Append("    ");
            // @init and @final bound the main period, whose rows are stored with sn 1.
            // @init_compare and @final_compare bound the comparison period, stored with sn 2.
            stringBuilder.Append(" create  proc sp_ItemwiseDepartmentStockInsert @firm int, @init datetime, @final datetime, @init_compare datetime, @final_compare datetime, @userid int, @login_id int, @session_id int   ");
            stringBuilder.Append(" as   ");
            stringBuilder.Append(" begin   ");
            stringBuilder.Append(" begin try    ");
            stringBuilder.Append(" begin transaction   ");
            // Clears this caller's earlier rows inside the transaction, so a re-run replaces them
            // rather than adding to them, and a failed run restores them on rollback.
            stringBuilder.Append(" delete from tDepartItemReport where userid = @userid and login_id = @login_id and session_id = @session_id   ");
            stringBuilder.Append(" insert into tDepartItemReport   ");
            // Sales rows carry qty and amount with zero return columns, and return rows do the
            // reverse, so the summary can subtract one from the other. Amount is gross value less
            // the discount percent. For example, qty 10, free 2, rate 5 and disco 10 give 12*5 =
            // 60, less 60*10/100 = 6, which is 54.
            stringBuilder.Append("  select 1 as sn, b.dp_id as pt_code, a.md_code, SUM(a.qty+a.free) as qty , SUM( ((a.QTY+a.FREE )*a.rate)- ((a.QTY+a.FREE )*a.rate*disco/100)  ) as amount, 0 as rqty, 0 as ramount, @userid, @login_id, @session_id    ");
            stringBuilder.Append("  from salrec a    ");
            stringBuilder.Append("  left join SALES b on a.INV_NO=b.inv_no    ");
            // Although this is a left join, b.dp_id > 0 is not true for unmatched rows whose dp_id
            // is null, so only lines whose invoice has a department above zero are kept. With
            // @firm 0 the CASE compares a.firm with itself, which admits every firm.
            stringBuilder.Append("  where b.dp_id>0 and a.firm=case when @firm = 0 then a.firm else @firm end   ");
            // between includes both end points.
            stringBuilder.Append("  and a.ddate between @init and @final   ");
            stringBuilder.Append("  group by b.dp_id , a.md_code    ");
            stringBuilder.Append("  union all   ");
            stringBuilder.Append("     ");
            // The alias amt has no effect, because a union takes its column names from the first
            // select.
            stringBuilder.Append("  select 1 as sn, b.dp_id as pt_code, a.md_code, 0 as qty, 0 as amt, SUM(a.qty+a.free) as rqty , SUM( ((a.QTY+a.FREE )*a.rate)- ((a.QTY+a.FREE )*a.rate*disc/100)  ) as ramount,@userid,@login_id,@session_id    ");
            stringBuilder.Append("  from salretu a    ");
            stringBuilder.Append("  left join crnote b on a.INV_NO=b.Cr_no    ");
            stringBuilder.Append("  where b.dp_id>0 and a.firm=case when @firm = 0 then a.firm else @firm end   ");
            stringBuilder.Append("  and a.ddate between @init and @final   ");
            stringBuilder.Append("  group by b.dp_id,a.md_code    ");
            stringBuilder.Append("  union all   ");
            stringBuilder.Append("     ");
            // Repeats the sales block over the comparison dates and tags the rows sn 2.
            stringBuilder.Append("  select 2 as sn, b.dp_id as pt_code, a.md_code, SUM(a.qty+a.free) as qty , SUM(((a.QTY+a.FREE )*a.rate)- ((a.QTY+a.FREE )*a.rate*disco/100)  ) as amount, 0 as rqty, 0 as ramount,@userid,@login_id, @session_id   ");
            stringBuilder.Append("  from salrec a    ");
            stringBuilder.Append("  left join SALES b on a.INV_NO=b.inv_no    ");
            stringBuilder.Append("  where b.dp_id>0 and a.firm=case when @firm = 0 then a.firm else @firm end   ");
            stringBuilder.Append("  and a.ddate between @init_compare and @final_compare   ");
            stringBuilder.Append("  group by b.dp_id , a.md_code    ");
            stringBuilder.Append("  union all   ");
            stringBuilder.Append("     ");
            stringBuilder.Append("  select 2 as sn, b.dp_id as pt_code, a.md_code, 0 as qty, 0 as amt, SUM(a.qty+a.free) as rqty , SUM( ((a.QTY+a.FREE )*a.rate)- ((a.QTY+a.FREE )*a.rate*disc/100)  ) as ramount ,@userid, @login_id, @session_id    ");
            stringBuilder.Append("  from salretu a    ");
            stringBuilder.Append("  left join crnote b on a.INV_NO=b.Cr_no    ");
            stringBuilder.Append("  where b.dp_id>0 and a.firm=case when @firm = 0 then a.firm else @firm end   ");
            stringBuilder.Append("  and a.ddate between @init_compare and @final_compare   ");
            stringBuilder.Append("  group by b.dp_id , a.md_code    ");
            stringBuilder.Append("    ");
            stringBuilder.Append(" commit transaction   ");
            stringBuilder.Append(" end try    ");
            // An error in any insert lands here. raiserror at severity 16 does not leave the catch
            // block, so the rollback after it still runs.
            stringBuilder.Append(" begin catch    ");
            stringBuilder.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            stringBuilder.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            stringBuilder.Append("     raiserror(@err_msg,16,1)   ");
            stringBuilder.Append("         rollback transaction   ");
            stringBuilder.Append(" end catch   ");
            stringBuilder.Append(" end ");

            try
            {
                // Both outcomes are recorded through PostModifyLog: status 1 with "Success", or
                // status 0 with the exception message.
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);
                SharedModify.PostModifyLog("sp_ItemwiseDepartmentStockInsert",1,"Success", "api/ItemwiseDepartmentStockInsert",945);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ItemwiseDepartmentStockInsert", 0, ex.Message, "api/ItemwiseDepartmentStockInsert", 945);
            }
        }
        public void ItemwiseDepartmentStockSummary()
        {
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.Append("    ");
            stringBuilder.Append(" create  proc sp_ItemwiseDepartmentStockSummary @userid int, @login_id int, @session_id int   ");
            stringBuilder.Append(" as   ");
            stringBuilder.Append(" begin   ");
            // Returns one row per drug from the drug table. It joins cmplist for the company code
            // and name, which stay null when no company matches.
            stringBuilder.Append(" select b.compcode, b.compname, a.md_code, a.prodname,   ");
            // This is the net quantity for the main period. Each stored row has either qty or rqty
            // at zero, so the sum is sales less returns: 12 sold and 3 returned give 9. Rows from
            // every department are added together, and isnull turns a period with no rows into 0.
            stringBuilder.Append(" isnull((select sum( qty-rqty ) from tDepartItemReport where sn=1 and a.md_code=md_code and userid = @userid and login_id = @login_id and session_id = @session_id ),0) as [Qty],   ");
            stringBuilder.Append(" isnull((select sum( amount-ramount ) from tDepartItemReport where  sn=1 and a.md_code=md_code and userid = @userid and login_id = @login_id and session_id = @session_id),0) as [Amount],   ");
            // Qty1 and Amount1 repeat the same sums for the comparison period (sn 2).
            stringBuilder.Append(" isnull((select sum( qty-rqty ) from tDepartItemReport where sn=2 and a.md_code=md_code and userid = @userid and login_id = @login_id and session_id = @session_id ),0) as [Qty1],    ");
            stringBuilder.Append(" isnull((select sum( amount-ramount ) from tDepartItemReport where  sn=2 and a.md_code=md_code and userid = @userid and login_id = @login_id and session_id = @session_id),0) as [Amount1]   ");
            stringBuilder.Append(" from drug a left join cmplist b on a.compcode=b.compcode where a.md_code   ");
            // Only drugs with at least one stored row for this caller appear.
            stringBuilder.Append(" in (select md_code from tDepartItemReport where userid = @userid and login_id = @login_id and session_id = @session_id)   ");
            stringBuilder.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);

                SharedModify.PostModifyLog("sp_ItemwiseDepartmentStockSummary", 1, "Success", "api/ItemwiseDepartmentStockSummary", 945);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ItemwiseDepartmentStockSummary", 0, ex.Message, "api/ItemwiseDepartmentStockSummary", 945);
            }
        }
    }
}
