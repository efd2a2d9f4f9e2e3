/*
 * Installs the SQL Server stored procedures that load a credit note for editing, rewrite it and
 * cancel it. Each CREATE PROC text is built in a StringBuilder and executed through
 * DapperHelper.ExecuteSqlStatement. DropProc must run before the create methods, because CREATE
 * PROC fails when the name already exists. The update and cancel procedures both clear the ledger
 * and DIVISION_ledger rows keyed by the credit note number, and the update then reposts a balanced
 * pair. The create methods log their outcomes through SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment
{
    /// <summary>
    /// Stateless. Each method builds and executes its own SQL, and the only ordering rule is that
    /// DropProc runs before the create methods.
    /// </summary>
    public class CreditNoteEditModify
    {
        /// <summary>
        /// Each of the three drops runs in its own try/catch. A failure is written to the console
        /// and the remaining drops still run; nothing is sent to PostModifyLog here.
        /// </summary>
        public void DropProc()
        {
            StringBuilder procSPBalance = new StringBuilder();
            procSPBalance.Append(" if exists (select name from sys.procedures ");
            procSPBalance.Append(" where (name like '%sp_CreditNoteEditDisplay%' ) ");
            procSPBalance.Append(" ) ");
            procSPBalance.Append(" begin ");
            procSPBalance.Append(" drop proc sp_CreditNoteEditDisplay   ");
            procSPBalance.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(procSPBalance.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

            // The builder is cleared so the next drop statement does not carry the previous one's
            // text.
            procSPBalance.Clear();
            procSPBalance.Append(" if exists (select name from sys.procedures ");
            procSPBalance.Append(" where (name like '%sp_CreditNoteUpdate%' ) ");
            procSPBalance.Append(" ) ");
            procSPBalance.Append(" begin ");
            procSPBalance.Append(" drop proc sp_CreditNoteUpdate   ");
            procSPBalance.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(procSPBalance.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

            procSPBalance.Clear();
            procSPBalance.Append(" if exists (select name from sys.procedures ");
            procSPBalance.Append(" where (name like '%sp_CreditNoteDelete%' ) ");
            procSPBalance.Append(" ) ");
            procSPBalance.Append(" begin ");
            procSPBalance.Append(" drop proc sp_CreditNoteDelete   ");
            procSPBalance.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(procSPBalance.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }
        }
        public void CreditNoteEditDisplay()
        {
            StringBuilder procSPBalance = new StringBuilder();
            procSPBalance.Append(" CREATE proc sp_CreditNoteEditDisplay @ddate datetime, @cr_no varchar(11)   ");
            procSPBalance.Append(" as   ");
            procSPBalance.Append(" begin   ");
            procSPBalance.Append(" declare @balance numeric(16, 2), @tbal numeric(16, 2), @firm int, @pt_code int   ");
            procSPBalance.Append(" select @firm = firm from creditnote where cr_no = @cr_no   ");
            procSPBalance.Append(" select @pt_code = pt_code from creditnote where cr_no= @cr_no   ");
            // Each sum is NULL when no rows match, and the COALESCE calls below turn each NULL
            // into 0 separately. With no ledger rows and an opening balance of 250, the balance
            // column is 250.
            procSPBalance.Append(" set @balance = (select sum(debit-credit)as Balance from Ledger with (nolock) where ac_code=@pt_code and ddate<=@ddate and firm=@firm);   ");
            procSPBalance.Append(" set @tbal = (select sum(balance) as tBalance from OP_bal WITH (NOLOCK) where ac_code=@pt_code and firm=@firm );   ");
            // The LEFT JOINs keep the credit note row even when the calendar, account or fiscal
            // year lookups find nothing, leaving those columns NULL. The ac_code table is joined
            // twice: once for the party and once for the account.
            procSPBalance.Append(" select a.*, b.bs_date, c.particular, c.address, d.particular as particular2, e.fiscalyear,COALESCE(@balance, 0) + COALESCE(@tbal,0) as balance      ");
            procSPBalance.Append("  from creditnote a left join calendar b on a.ddate=b.ad_date    ");
            procSPBalance.Append("  left join ac_code c on a.pt_code=c.ac_code    ");
            procSPBalance.Append("  left join ac_code d on a.ac_code=d.ac_code left join fiscalyr e on a.fy=e.prefix where a.cr_no=@cr_no   ");

            procSPBalance.Append("  end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(procSPBalance.ToString(), null);
                SharedModify.PostModifyLog("sp_CreditNoteEditDisplay", 1, "Success", "api/CreditNoteEditDisplay", 889);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_CreditNoteEditDisplay", 0, e.Message, "api/CreditNoteEditDisplay", 889);
            }
        }
        public void CreditNoteUpdate()
        {
            StringBuilder procSPBalance = new StringBuilder();
            procSPBalance.Append("    ");
            procSPBalance.Append(" CREATE proc sp_CreditNoteUpdate  @DDATE datetime, @FY varchar(1), @HOSPID int, @PT_CODE int, @amount float, @vat float, @discount float, @cc_charge float, @cc_free float, @ac_code int, @naration   ");
            procSPBalance.Append(" varchar(27), @rep_code int, @user int, @note varchar(8000), @firm int, @billtime varchar(11), @salestype varchar(2), @comp_code int, @series varchar(8000), @member bit, @posted bit, @ipd bit, @ipdno int,   ");
            procSPBalance.Append(" @scheme float, @vat_type int, @sm_code int, @opd bit, @paid float, @rd float, @claim float, @extra float, @dp_id int, @dm_code int, @department bit, @taxable_amount float, @roundoff float,   ");
            procSPBalance.Append(" @bedno varchar(8000), @prev_no varchar(8000), @new_ bit, @div_id int, @PREV_AMOUNT float, @FREIGHT float, @vat_free float, @insurance bit, @ref_invoice_number varchar(8000), @cr_no varchar(11)   ");
            procSPBalance.Append(" as   ");
            procSPBalance.Append(" begin   ");
            procSPBalance.Append(" begin try    ");
            procSPBalance.Append(" begin transaction   ");
            procSPBalance.Append("    ");
            procSPBalance.Append(" declare @jmaster_vrtype varchar(2)   ");
            // Reposted rows carry voucher type AC, whereas receipt updates use AT.
            procSPBalance.Append(" set @jmaster_vrtype='AC'   ");
            procSPBalance.Append("    ");
            procSPBalance.Append(" UPDATE creditnote SET DDATE = @DDATE, FY = @FY, HOSPID = @HOSPID, PT_CODE = @PT_CODE, amount = @amount, vat = @vat, discount = @discount, cc_charge = @cc_charge, cc_free = @cc_free, ac_code = @ac_code,   ");
            procSPBalance.Append(" naration = @naration, rep_code = @rep_code, [user] = @user, note = @note, firm = @firm, billtime = @billtime, salestype = @salestype, comp_code = @comp_code, series = @series, member = @member,    ");
            procSPBalance.Append(" posted =@posted, ipd = @ipd, ipdno = @ipdno, scheme = @scheme, vat_type = @vat_type, sm_code = @sm_code, opd = @opd, paid = @paid, rd = @rd, claim = @claim, extra = @extra, dp_id = @dp_id, dm_code = @dm_code,   ");
            procSPBalance.Append(" department = @department, taxable_amount = @taxable_amount, roundoff = @roundoff, bedno = @bedno, prev_no = @prev_no, [new] = @new_, div_id = @div_id, PREV_AMOUNT = @PREV_AMOUNT, FREIGHT = @FREIGHT,   ");
            procSPBalance.Append(" vat_free = @vat_free, insurance = @insurance, ref_invoice_number = @ref_invoice_number WHERE cr_no = @cr_no;   ");
            procSPBalance.Append("    ");
            // The voucher number is captured from the old ledger rows before they are deleted, so
            // the new pair keeps it. When there are no prior rows, it is NULL.
            procSPBalance.Append(" declare @jmaster_vrno varchar(11)   ");
            procSPBalance.Append(" select @jmaster_vrno= vr_no from ledger where  inv_no=@cr_no    ");
            procSPBalance.Append("    ");
            procSPBalance.Append(" delete from ledger where  inv_no=@cr_no   ");
            procSPBalance.Append(" delete from DIVISION_ledger where  inv_no=@cr_no   ");
            procSPBalance.Append("    ");
            procSPBalance.Append("    ");
            // The next serial is max sn plus one, or 1 on an empty ledger. It is read under
            // UPDLOCK and HOLDLOCK, so concurrent postings in other transactions wait instead of
            // taking the same number.
            procSPBalance.Append(" declare @sn int select @sn= isnull(max(sn), 0)+1 from ledger with (updlock, holdlock)   ");
            procSPBalance.Append("    ");
            // The credit note posts one balanced pair sharing the same serial: @ac_code is debited
            // and the party credited with @amount. Only this pair is posted.
            procSPBalance.Append(" exec  sp_LEDGER_Insert @sn, @firm, @ac_code, @DDATE, @DDATE, @jmaster_vrtype, @NARATION, @amount, 0, @jmaster_vrno, @cr_no, 0, 0, 0, '', 0   ");
            procSPBalance.Append("    ");
            procSPBalance.Append(" exec sp_LEDGER_Insert @sn, @firm, @pt_code, @DDATE, @DDATE, @jmaster_vrtype, @NARATION,0, @amount,  @jmaster_vrno, @cr_no, 0, 0, 0, '', 0   ");
            procSPBalance.Append("    ");
            procSPBalance.Append("   commit transaction   ");
            procSPBalance.Append(" end try    ");
            procSPBalance.Append(" begin catch    ");
            procSPBalance.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            procSPBalance.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            // RAISERROR at severity 16 in the CATCH block does not end execution, so the rollback
            // below still runs after the message reaches the caller.
            procSPBalance.Append("     raiserror(@err_msg,16,1)   ");
            procSPBalance.Append("         rollback transaction   ");
            procSPBalance.Append(" end catch   ");
            procSPBalance.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(procSPBalance.ToString(), null);
                // This fails if sp_CreditNoteUpdate already exists. Either outcome goes to
                // PostModifyLog with status 1 or 0 and is never thrown to the caller.
                SharedModify.PostModifyLog("sp_CreditNoteUpdate", 1, "Success", "api/CreditNoteUpdate", 889);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_CreditNoteUpdate", 0, e.Message, "api/CreditNoteUpdate", 889);
            }
        }
        /// <summary>
        /// Creates sp_CreditNoteDelete, which cancels the credit note rather than removing it. The
        /// row stays, with its amounts zeroed, a cancellation remark, the current date and
        /// cancel_id set to 1.
        /// </summary>
        public void CreditNoteDelete()
        {
            StringBuilder procSPBalance = new StringBuilder();
            procSPBalance.Append("  ");
            procSPBalance.Append(" create proc sp_CreditNoteDelete @cr_no varchar(11) ");
            procSPBalance.Append(" as ");
            procSPBalance.Append(" begin ");
            procSPBalance.Append(" begin try  ");
            procSPBalance.Append(" begin transaction ");
            procSPBalance.Append("  ");
            // Existence is judged by ledger rows for @cr_no, not by the creditnote row. Because
            // the cancel deletes those rows, a second cancel of the same note raises the not-found
            // error and rolls back.
            procSPBalance.Append(" if not exists (select 1 from ledger where inv_no = @cr_no) ");
            procSPBalance.Append(" begin ");
            procSPBalance.Append(" raiserror('Receipt number %s not found!!',16,1,@cr_no) ");
            procSPBalance.Append(" return ");
            procSPBalance.Append(" end ");
            procSPBalance.Append("  ");
            procSPBalance.Append(" update creditnote set  amount=0, discount=0, vat=0, cc_charge=0, cc_free=0, remarks='Cancelled CrNote',  Cancel_date=getdate(), cancel_id=1  where cr_no=@cr_no ");
            // The ledger and division-ledger rows are deleted after the header is zeroed, in the
            // same transaction, so a failure leaves both unchanged.
            procSPBalance.Append(" delete from ledger where  inv_no=@cr_no ");
            procSPBalance.Append(" delete from DIVISION_ledger where  inv_no=@cr_no ");
            procSPBalance.Append("  ");
            procSPBalance.Append("   commit transaction ");
            procSPBalance.Append(" end try  ");
            procSPBalance.Append(" begin catch  ");
            procSPBalance.Append(" 	declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            procSPBalance.Append(" 	select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            procSPBalance.Append("   	raiserror(@err_msg,16,1) ");
            procSPBalance.Append("       	rollback transaction ");
            procSPBalance.Append(" end catch ");
            procSPBalance.Append(" end ");
            procSPBalance.Append("  ");
            try
            {
                // Logs status 1 with "Success", or status 0 with the exception message, together
                // with the procedure name, route text and the constant shared by this class's
                // create methods.
                DapperHelper.ExecuteSqlStatement(procSPBalance.ToString(), null);
                SharedModify.PostModifyLog("sp_CreditNoteDelete", 1, "Success", "api/CreditNoteDelete", 889);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_CreditNoteDelete", 0, e.Message, "api/CreditNoteDelete", 889);
            }
        }

    }
}
