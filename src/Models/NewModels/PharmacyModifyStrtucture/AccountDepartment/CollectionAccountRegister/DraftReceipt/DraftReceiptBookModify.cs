/*
 * Builds a per-session draft receipt book. tDraftsBook holds a working copy of draft rows together
 * with their party, bank, user and company names, and each copy is keyed by userid, login_id and
 * session_id. sp_DraftReceiptBookInsert clears and refills one session's rows, and
 * sp_DraftReceiptBookSummary and sp_DraftReceiptBookSum read back only that session's rows. The
 * table has to exist before the insert procedure runs, the insert has to run before the summary or
 * sum for the same three keys, and DropProc has to run before the create methods so that CREATE
 * PROC does not fail on an existing name.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.CollectionAccountRegister.DraftReceipt
{
    public class DraftReceiptBookModify
    {
        /// <summary>
        /// Drops the three procedures one after another, each in its own try, so an error in one is
        /// printed and the next drop still runs.
        /// </summary>
        public void DropProc()
        {
            var sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_DraftReceiptBookInsert%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DraftReceiptBookInsert   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

            // The builder is cleared before each new drop statement so the batches don't run
            // together.
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_DraftReceiptBookSummary%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DraftReceiptBookSummary   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_DraftReceiptBookSum%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DraftReceiptBookSum   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }
        }

        /// <summary>
        /// Creates the session work table. Unlike the procedure creates, this method writes no
        /// PostModifyLog entry, and an error such as the table already existing is only printed to
        /// the console.
        /// </summary>
        public void tDraftsBookCreate()
        {
            var sb = new StringBuilder();
            // Column order matters here, because sp_DraftReceiptBookInsert inserts without a
            // column list and fills these 25 columns by position.
            sb.Append(" CREATE TABLE [dbo].[tDraftsBook]( ");
            sb.Append(" \t[div_id] [int] NULL, ");
            sb.Append(" \t[comp_code] [int] NULL, ");
            sb.Append(" \t[fy] [varchar](1) NULL, ");
            sb.Append(" \t[df_no] [varchar](11) NOT NULL, ");
            sb.Append(" \t[ddate] [datetime] NULL, ");
            sb.Append(" \t[pt_code] [int] NULL, ");
            sb.Append(" \t[naration] [varchar](50) NULL, ");
            sb.Append(" \t[amount] [numeric](16,2) NULL, ");
            sb.Append(" \t[bank_code] [int] NULL, ");
            sb.Append(" \t[commission] [numeric](16,2) NULL, ");
            sb.Append(" \t[vr_no] [varchar](9) NULL, ");
            sb.Append(" \t[user] [int] NULL, ");
            sb.Append(" \t[firm] [int] NULL, ");
            sb.Append(" \t[vr_type] [varchar](2) NULL, ");
            sb.Append(" \t[billtime] [varchar](15) NULL, ");
            sb.Append(" \t[docno] [varchar](15) NULL, ");
            sb.Append(" \t[particular] [varchar](50) NULL, ");
            sb.Append(" \t[bs_date] [varchar](10) NULL, ");
            sb.Append(" \t[bank] [varchar](50) NULL, ");
            sb.Append(" \t[username] [varchar](50) NULL, ");
            sb.Append(" \t[rep_code] [int] NULL, ");
            sb.Append(" \t[compname] [varchar](50) NULL, ");
            // userid, login_id and session_id tag each row with the session that produced it, and
            // every procedure in this class filters on all three.
            sb.Append(" \tuserid int, ");
            sb.Append(" \tlogin_id int, ");
            sb.Append(" \tsession_id int ");
            sb.Append(" ) ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception e)
            {
                Console.Write(" Error info:" + e.Message);
            }
        }

        public void DraftReceiptBookInsert()
        {
            var sb = new StringBuilder();
            sb.Append(" CREATE proc sp_DraftReceiptBookInsert @init datetime, @final datetime, @firm int ,@ic bit, @pt_code int,  @userid int, @login_id int, @session_id int   ");
            sb.Append(" as begin   ");
            // The delete and the insert run in one transaction, so a session's old rows are
            // removed only if the new rows are written too.
            sb.Append("     begin try    ");
            sb.Append("             begin transaction   ");
            // Deletes only the calling session's earlier rows; rows that belong to other sessions
            // are left untouched.
            sb.Append(" delete from tDraftsBook where userid = @userid and login_id = @login_id and session_id = @session_id   ");
            // The insert has no column list, so the select below must keep the same order and
            // count as the CREATE TABLE in tDraftsBookCreate.
            sb.Append(" insert into tDraftsBook   ");
            sb.Append("  select a.div_id, a.comp_code, a.fy, a.df_no, a.ddate, a.pt_code, a.naration, a.amount/(case when @ic = 0 then 1 else 1.6 end) as amount, a.bank_code, a.commission/(case when @ic = 0 then 1 else 1.6 end) as commission, a.vr_no, a.[user], a.firm,    ");
            // b.particular becomes the party name and d.particular the bank name, because ac_code
            // is joined twice: once on pt_code and once on bank_code.
            sb.Append("  a.vr_type, a.billtime, a.docno, b.particular, c.bs_date, d.particular as bank, e.username, a.rep_code, f.compname, @userid as userid, @login_id as login_id, @session_id as session_id    ");
            // All joins are left joins, so a draft stays in the book even when its party, calendar
            // date, bank, user or company has no matching row; those name columns are then null.
            sb.Append("  from drafts a left join ac_code b on a.pt_code = b.ac_code    ");
            sb.Append("  left join calendar c on a.ddate=c.ad_date    ");
            sb.Append("  left join ac_code d on a.bank_code=d.ac_code    ");
            sb.Append("  left join userlist e on a.[user]=e.userid    ");
            sb.Append("  left join cmplist f on a.comp_code=f.compcode    ");
            sb.Append("  where a.firm=case when @firm = 0 then a.firm else @firm end   ");
            sb.Append("  and a.ddate between @init and @final   ");
            sb.Append("    ");
            // A @pt_code of 0 takes every party, and the same holds for @firm above.
            sb.Append("  and a.pt_code = case when @pt_code = 0 then a.pt_code else @pt_code end   ");
            sb.Append("    ");
            sb.Append(" commit transaction   ");
            sb.Append("      end try    ");
            // On any error the catch block re-raises the captured message at severity 16 and then
            // rolls back the transaction, so the caller sees the failure and the session's earlier
            // rows stay as they were.
            sb.Append("     begin catch    ");
            sb.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            sb.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            sb.Append("    ");
            sb.Append("     raiserror(@err_msg,16,1)   ");
            sb.Append("         rollback transaction   ");
            sb.Append("        ");
            sb.Append("             end catch   ");
            sb.Append(" end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_DraftReceiptBookInsert", 1, "Success", "api/DraftReceiptBookInsert", 904);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DraftReceiptBookInsert", 0, e.Message, "api/DraftReceiptBookInsert", 904);
            }
        }

        /// <summary>
        /// Reads back only the rows the insert procedure stored for the same userid, login_id and
        /// session_id, and returns nothing if the insert has not run for that session.
        /// </summary>
        public void DraftReceiptBookSummary()
        {
            var sb = new StringBuilder();
            sb.Append("    ");
            sb.Append(" create proc sp_DraftReceiptBookSummary @userid int, @login_id int, @session_id int   ");
            sb.Append(" as begin   ");
            // sn is always 1 and age is always 0, so ordering by sn has no effect and the rows
            // come back ordered by date and then by df_no.
            sb.Append("  select 1 as sn, a.comp_code, a.fy, a.df_no, a.ddate, 0 as age, a.pt_code, a.naration, a.amount as amount, a.bank_code, a.commission, a.vr_no, a.[user], a.firm,    ");
            sb.Append("  a.vr_type, a.billtime, a.docno, a.particular, a.bs_date, a.bank, a.username    ");
            sb.Append("  from tDraftsBook a where  userid = @userid and login_id = @login_id and session_id = @session_id   ");
            sb.Append(" order by ddate, df_no, sn   ");
            sb.Append(" end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_DraftReceiptBookSummary", 1, "Success", "api/DraftReceiptBookSummary", 904);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DraftReceiptBookSummary", 0, e.Message, "api/DraftReceiptBookSummary", 904);
            }
        }

        public void DraftReceiptBookSum()
        {
            var sb = new StringBuilder();
            sb.Append("    ");
            sb.Append(" create proc sp_DraftReceiptBookSum @userid int, @login_id int, @session_id int   ");
            sb.Append(" as begin   ");
            // The sums are neither cast nor wrapped in isnull, so a session without rows gets one
            // row with both values null.
            sb.Append("  select sum(a.amount) as amount, sum(a.commission) as commission from tDraftsBook a where userid = @userid and login_id = @login_id and session_id = @session_id   ");
            sb.Append(" end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_DraftReceiptBookSum", 1, "Success", "api/DraftReceiptBookSum", 904);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DraftReceiptBookSum", 0, e.Message, "api/DraftReceiptBookSum", 904);
            }
        }
    }
}
