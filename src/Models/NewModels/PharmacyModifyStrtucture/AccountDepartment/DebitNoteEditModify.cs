/*
 * Installs three SQL Server stored procedures for debit notes by sending CREATE PROC text through
 * DapperHelper.ExecuteSqlStatement. The first reads a note with party names and a running balance,
 * the second rewrites a note and reposts its ledger rows, and the third voids a note. DropProc has
 * to run first, because CREATE PROC fails when a procedure of that name already exists. Each
 * create method then records success or failure with SharedModify.PostModifyLog, and SQL errors
 * are caught and written to the console rather than thrown to the caller.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment
{
    public class DebitNoteEditModify
    {
        public void DropProc()
        {
            // Each drop is guarded by a sys.procedures check, so DropProc does nothing on a
            // database that lacks the procedures. The wildcard LIKE also matches any name
            // containing the text, but only the exact name is dropped.
            var builder = new StringBuilder();
            builder.Append(" if exists (select name from sys.procedures ");
            builder.Append(" where (name like '%sp_DebitNoteEditDisplay%' ) ");
            builder.Append(" ) ");
            builder.Append(" begin ");
            builder.Append(" drop proc sp_DebitNoteEditDisplay   ");
            builder.Append(" end ");
            try
            {
                // The error is swallowed here so a failed drop does not stop the next two drops
                // from running.
                DapperHelper.ExecuteSqlStatement(builder.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            // Clear reuses the builder; without it the second batch would carry the first
            // statement in front of it.
            builder.Clear();
            builder.Append(" if exists (select name from sys.procedures ");
            builder.Append(" where (name like '%sp_DebitNoteUpdate%' ) ");
            builder.Append(" ) ");
            builder.Append(" begin ");
            builder.Append(" drop proc sp_DebitNoteUpdate   ");
            builder.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

            builder.Clear();
            builder.Append(" if exists (select name from sys.procedures ");
            builder.Append(" where (name like '%sp_DebitNoteDelete%' ) ");
            builder.Append(" ) ");
            builder.Append(" begin ");
            builder.Append(" drop proc sp_DebitNoteDelete   ");
            builder.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }
        }

        public void DebitNoteEditDisplay()
        {
            // The procedure looks up the note's firm and account by @dr_no, then sums ledger debit
            // minus credit up to @ddate and adds the OP_bal total, which has no date filter. For
            // example, ledger rows netting 500 and an opening of 200 give 700; with no rows either
            // sum is null, and COALESCE turns it into 0.
            var builder = new StringBuilder();
            builder.Append(" CREATE proc sp_DebitNoteEditDisplay @ddate datetime, @dr_no varchar(11)   ");
            builder.Append(" as   ");
            builder.Append(" begin   ");
            builder.Append(" declare @balance numeric(16, 2), @tbal numeric(16, 2), @firm int, @ac_code int   ");
            builder.Append(" select @firm = firm from DRNOTE where dr_no = @dr_no   ");
            builder.Append(" select @ac_code = ac_code from drnote where dr_no= @dr_no   ");
            builder.Append(" set @balance = (select sum(debit-credit)as Balance from Ledger with (nolock) where ac_code=@ac_code and ddate<=@ddate and firm=@firm);   ");
            builder.Append(" set @tbal = (select sum(balance) as tBalance from OP_bal WITH (NOLOCK) where ac_code=@ac_code and firm=@firm );   ");
            // All joins are left joins, so the note row comes back even when the calendar, account
            // or fiscal year lookup finds nothing; those columns are then null.
            builder.Append(" select a.*, b.bs_date, c.particular, c.address, d.particular as particular2, e.fiscalyear, COALESCE(@balance, 0) + COALESCE(@tbal,0) as balance     ");
            builder.Append("  from drnote a left join calendar b on a.ddate=b.ad_date    ");
            builder.Append("  left join ac_code c on a.pt_code=c.ac_code    ");
            builder.Append("  left join ac_code d on a.ac_code=d.ac_code left join fiscalyr e on a.fy=e.prefix where a.dr_no=@dr_no   ");
            builder.Append("  end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());
                SharedModify.PostModifyLog("sp_DebitNoteEditDisplay", 1, "Success", "api/DebitNoteEditDisplay", 888);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DebitNoteEditDisplay", 0, e.Message, "api/DebitNoteEditDisplay", 888);
            }
        }

        public void DebitNoteUpdate()
        {
            // The update rewrites every column of the drnote row, then replaces its ledger
            // postings instead of adjusting them, all in one transaction so a failure undoes both
            // the row change and the deletes.
            var builder = new StringBuilder();
            builder.Append("    ");
            builder.Append(" create  proc sp_DebitNoteUpdate @DDATE datetime,@FY varchar(1),@vr_type varchar(2),@pt_code int,@amount float,@vr_no varchar(8000),@ac_code int,@naration varchar(34),   ");
            builder.Append(" @user int,@firm int,@billtime varchar(11),@paid float,@comp_code int,@rep_code int,@opening bit,@ref_no varchar(8000),@div_id int,@dr_no varchar(11)   ");
            builder.Append(" as   ");
            builder.Append(" begin   ");
            builder.Append(" begin try    ");
            builder.Append(" begin transaction   ");
            builder.Append("    ");
            builder.Append("    ");
            builder.Append(" declare @jmaster_vrtype varchar(2)   ");
            builder.Append(" set @jmaster_vrtype='AN'   ");
            builder.Append("    ");
            builder.Append("    ");
            builder.Append(" update drnote set DDATE = @DDATE,FY = @FY,vr_type = @vr_type,pt_code = @pt_code,amount = @amount,vr_no = @vr_no,ac_code = @ac_code,naration = @naration,[user] = @user,firm = @firm,   ");
            builder.Append(" billtime = @billtime,paid = @paid,comp_code = @comp_code,rep_code = @rep_code,opening = @opening,ref_no = @ref_no,div_id = @div_id where dr_no=@dr_no    ");
            builder.Append("    ");
            builder.Append(" declare @jmaster_vrno varchar(11)   ");
            // The voucher number is read from the existing ledger rows before they are deleted, so
            // the new postings keep it; if the note had no ledger rows, the variable stays null.
            builder.Append(" select @jmaster_vrno= vr_no from ledger where  inv_no=@dr_no    ");
            builder.Append("    ");
            builder.Append(" delete from ledger where  inv_no=@dr_no   ");
            builder.Append(" delete from DIVISION_ledger where  inv_no=@dr_no   ");
            builder.Append("    ");
            // updlock with holdlock keeps the ledger rows read here locked until the transaction
            // ends, so two concurrent updates cannot take the same max. An empty ledger gives 1,
            // and a max of 41 gives 42. Both postings below share this one sn.
            builder.Append(" declare @sn int select @sn= isnull(max(sn), 0)+1 from ledger with (updlock, holdlock)   ");
            builder.Append("    ");
            // The two calls pass @amount in swapped positions with zero in the other, so the party
            // account and the ac_code account get opposite entries of equal size under voucher
            // type 'AN'.
            builder.Append(" exec  sp_LEDGER_Insert @sn, @firm, @pt_code, @DDATE, @DDATE, @jmaster_vrtype, @NARATION, @amount, 0, @jmaster_vrno, @dr_no, 0, 0, 0, '', 0   ");
            builder.Append("    ");
            builder.Append(" exec sp_LEDGER_Insert @sn, @firm, @ac_code, @DDATE, @DDATE, @jmaster_vrtype, @NARATION,0, @amount,  @jmaster_vrno, @dr_no, 0, 0, 0, '', 0   ");
            builder.Append("    ");
            builder.Append("   commit transaction   ");
            builder.Append(" end try    ");
            // The catch re-raises the original message at severity 16 so the caller gets an
            // exception, then rolls back.
            builder.Append(" begin catch    ");
            builder.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            builder.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            builder.Append("     raiserror(@err_msg,16,1)   ");
            builder.Append("         rollback transaction   ");
            builder.Append(" end catch   ");
            builder.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());
                SharedModify.PostModifyLog("sp_DebitNoteUpdate", 1, "Success", "api/DebitNoteUpdate", 888);


            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DebitNoteUpdate", 0, e.Message, "api/DebitNoteUpdate", 888);
            }

        }
        public void DebitNoteDelete()
        {
            // Voiding keeps the drnote row but sets its amount to 0 and removes its ledger and
            // division ledger rows, so the note drops out of ledger-based balances.
            var builder = new StringBuilder();
            builder.Append("  ");
            builder.Append(" create  proc sp_DebitNoteDelete @dr_no varchar(11) ");
            builder.Append(" as ");
            builder.Append(" begin ");
            builder.Append(" begin try  ");
            builder.Append(" begin transaction ");
            builder.Append("  ");
            // Existence is checked against ledger rather than drnote, so a note whose ledger rows
            // were already removed by an earlier delete fails here with severity 16.
            builder.Append(" if not exists (select 1 from ledger where inv_no = @dr_no) ");
            builder.Append(" begin ");
            builder.Append(" raiserror('Receipt number %s not found!!',16,1,@dr_no) ");
            builder.Append(" return ");
            builder.Append(" end ");
            builder.Append("  ");
            builder.Append(" update drnote set amount=0 where dr_no=@dr_no ");
            builder.Append(" delete from ledger where  inv_no=@dr_no ");
            builder.Append(" delete from division_ledger where  inv_no=@dr_no ");
            builder.Append("  ");
            builder.Append("   commit transaction ");
            builder.Append(" end try  ");
            builder.Append(" begin catch  ");
            builder.Append(" \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            builder.Append(" \tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            builder.Append("     raiserror(@err_msg,16,1) ");
            builder.Append("         rollback transaction ");
            builder.Append(" end catch ");
            builder.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());
                SharedModify.PostModifyLog("sp_DebitNoteDelete", 1, "Success", "api/DebitNoteDelete", 888);

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DebitNoteDelete", 0, e.Message, "api/DebitNoteDelete", 888);
            }
        }
    }
}
