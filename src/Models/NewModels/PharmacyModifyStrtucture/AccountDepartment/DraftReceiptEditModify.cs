/*
 * Installs three stored procedures that read, rewrite and delete draft receipts, the rows that
 * sp_DraftRecieptEntry inserts into drafts. DropProc clears any existing copies first, because
 * CREATE PROC fails on an existing name. Each create method then sends its text through
 * DapperHelper.ExecuteSqlStatement and logs the result with SharedModify.PostModifyLog. The update
 * procedure deletes a receipt's ledger rows and posts the same bank, commission and party rows as
 * the entry procedure, so an edited receipt ends up with the same ledger shape as a new one.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment
{
    public class DraftReceiptEditModify
    {
        /// <summary>
        /// Same pattern as the debit note drops: failures go only to the console.
        /// </summary>
        public void DropProc()
        {
            // Each of the three drops is independent: if one fails, the error is printed and the
            // next one still runs.
            var builder = new StringBuilder();
            builder.Append(" if exists (select name from sys.procedures ");
            builder.Append(" where (name like '%sp_DraftReceiptEditDisplay%' ) ");
            builder.Append(" ) ");
            builder.Append(" begin ");
            builder.Append(" drop proc sp_DraftReceiptEditDisplay   ");
            builder.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            // Clearing the builder keeps each batch to a single guarded drop.
            builder.Clear();
            builder.Append(" if exists (select name from sys.procedures ");
            builder.Append(" where (name like '%sp_DraftReceiptUpdate%' ) ");
            builder.Append(" ) ");
            builder.Append(" begin ");
            builder.Append(" drop proc sp_DraftReceiptUpdate   ");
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
            builder.Append(" where (name like '%sp_DraftReceiptDelete%' ) ");
            builder.Append(" ) ");
            builder.Append(" begin ");
            builder.Append(" drop proc sp_DraftReceiptDelete   ");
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

        public void DraftReceiptEditDisplay()
        {
            // Firm and party code come from the drafts row. The balance is ledger debit minus
            // credit for that party up to @ddate, plus the undated OP_bal total, with each sum
            // defaulting to 0. For example, a ledger sum of 300 with no opening row returns 300.
            var builder = new StringBuilder();
            builder.Append(" create  proc sp_DraftReceiptEditDisplay @ddate datetime,@df_no varchar(11)   ");
            builder.Append(" as   ");
            builder.Append(" begin   ");
            builder.Append(" declare @balance numeric(16, 2), @tbal numeric(16, 2), @firm int, @pt_code int   ");
            builder.Append(" SELECT @firm = firm from drafts where df_no = @df_no   ");
            builder.Append(" select @pt_code = pt_code from drafts where df_no = @df_no   ");
            builder.Append(" set @balance = (select sum(debit-credit)as Balance from Ledger with (nolock) where ac_code=@pt_code and ddate<=@ddate and firm=@firm);   ");
            builder.Append(" set @tbal = (select sum(balance) as tBalance from OP_bal WITH (NOLOCK) where ac_code=@pt_code and firm=@firm );   ");
            builder.Append(" select a.*, b.bs_date, c.particular, c.address, d.particular as bank, e.fiscalyear, COALESCE(@balance, 0) + COALESCE(@tbal,0) as balance    ");
            builder.Append("  from drafts a left join calendar b on a.ddate=b.ad_date    ");
            builder.Append("  left join ac_code c on a.pt_code=c.ac_code    ");
            // The bank name comes from a second join to ac_code on bank_code; left joins keep the
            // receipt row when any lookup misses.
            builder.Append("  left join ac_code d on a.bank_code=d.ac_code left join fiscalyr e on a.fy=e.prefix where a.df_no=@df_no   ");
            builder.Append("  end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());
                SharedModify.PostModifyLog("sp_DraftReceiptEditDisplay", 1, "Success", "api/DraftReceiptEditDisplay", 887);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DraftReceiptEditDisplay", 0, e.Message, "api/DraftReceiptEditDisplay", 887);
            }
        }

        public void DraftReceiptUpdate()
        {
            // The drafts row is updated in place, then its ledger and division ledger rows are
            // deleted and rebuilt under voucher type 'AB', all in one transaction that the catch
            // rolls back.
            var builder = new StringBuilder();
            builder.Append("    ");
            builder.Append(" create proc sp_DraftReceiptUpdate @fy varchar(1), @ddate datetime, @pt_code int, @naration varchar(50), @amount numeric(16, 2), @bank_code int, @commission numeric(16, 2), @vr_no varchar(11), @user int, @firm int, @vr_type varchar(2), @billtime varchar(15 ");
            builder.Append(" ), @docno varchar(15), @paid numeric(16, 2), @comp_code int, @rep_code int, @div_id int, @df_no varchar(11)   ");
            builder.Append("  as   ");
            builder.Append(" begin   ");
            builder.Append(" begin try    ");
            builder.Append("   begin transaction   ");
            builder.Append("    ");
            builder.Append("   declare @jmaster_vrtype varchar(2)   ");
            builder.Append("  set @jmaster_vrtype='AB'   ");
            builder.Append("    ");
            builder.Append("   update drafts set FY=@fy, DDATE=@ddate, PT_CODE=@pt_code, NARATION=@naration, AMOUNT=@amount, BANK_CODE=@bank_code,COMMISSION=@commission, VR_NO=@vr_no, [USER]=@user, FIRM=@firm, VR_TYPE=@vr_type, BILLTIME=@billtime, docno=@docno, paid=@paid, comp_code= ");
            builder.Append(" @comp_code, rep_code=@rep_code, div_id=@div_id where df_no=@df_no   ");
            builder.Append("      ");
            builder.Append(" declare @jmaster_vrno varchar(11)   ");
            // The old voucher number is captured before the delete so the rebuilt rows keep it;
            // with no prior ledger rows it stays null.
            builder.Append(" select @jmaster_vrno= vr_no from ledger where inv_no=@df_no   ");
            builder.Append("      ");
            builder.Append(" delete from ledger where  inv_no=@df_no   ");
            builder.Append(" delete from DIVISION_ledger where  inv_no=@df_no   ");
            builder.Append("    ");
            builder.Append(" declare @firmType varchar(1)   ");
            builder.Append(" select @firmType= firmtype from firms where firm=@firm   ");
            builder.Append("    ");
            builder.Append(" declare @posted bit   ");
            builder.Append(" set @posted=1   ");
            builder.Append("    ");
            // The shared sn is read under updlock and holdlock, held until commit, so a concurrent
            // posting waits rather than reusing the number; a max of 99 gives 100.
            builder.Append(" declare @sn int select @sn= isnull(max(sn), 0)+1 from ledger with (updlock, holdlock)   ");
            builder.Append("    ");
            builder.Append("    ");
            // Commission splits the bank side: amount 500 with commission 20 posts 480 to the bank
            // and 20 to the account code stored in CONFIG item 'COMMISSION'. The party gets 500 in
            // the other position.
            builder.Append(" if @COMMISSION>0   ");
            builder.Append(" begin   ");
            builder.Append("    ");
            builder.Append(" declare @amount1 numeric(16,2)   ");
            builder.Append(" set @amount1=@AMOUNT-@COMMISSION     ");
            builder.Append("    ");
            builder.Append(" declare @value1 varchar(max) select @value1=value From CONFIG where item='COMMISSION'   ");
            builder.Append("    ");
            builder.Append(" exec  sp_LEDGER_Insert @sn, @firm, @BANK_CODE, @DDATE, @DDATE, @jmaster_vrtype, @NARATION, @amount1, 0, @jmaster_vrno, @DF_NO, 0, 0, 0, '', 0   ");
            builder.Append("    ");
            builder.Append(" exec  sp_LEDGER_Insert @sn, @firm, @value1, @DDATE, @DDATE, @jmaster_vrtype, @NARATION, @COMMISSION, 0, @jmaster_vrno, @DF_NO, 0, 0, 0, '', 0   ");
            builder.Append("    ");
            builder.Append(" end   ");
            // A zero commission takes this branch, and the full amount goes to the bank.
            builder.Append(" else   ");
            builder.Append(" begin   ");
            builder.Append(" exec  sp_LEDGER_Insert @sn, @firm, @BANK_CODE, @DDATE, @DDATE, @jmaster_vrtype, @NARATION, @amount, 0, @jmaster_vrno, @DF_NO, 0, 0, 0, '', 0   ");
            builder.Append(" end    ");
            builder.Append(" exec sp_LEDGER_Insert @sn, @firm, @PT_CODE, @DDATE, @DDATE, @jmaster_vrtype, @NARATION,0, @amount,  @jmaster_vrno, @df_no, 0, 0, 0, '', 0   ");
            builder.Append("    ");
            builder.Append("   commit transaction   ");
            builder.Append(" end try    ");
            // The error is re-raised at severity 16 with the original message before the rollback,
            // so the caller sees the failure as an exception.
            builder.Append(" begin catch    ");
            builder.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            builder.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            builder.Append("     raiserror(@err_msg,16,1)   ");
            builder.Append("         rollback transaction   ");
            builder.Append(" end catch   ");
            builder.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());
                SharedModify.PostModifyLog("sp_DraftReceiptUpdate", 1, "Success", "api/DraftReceiptUpdate", 887);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DraftReceiptUpdate", 0, e.Message, "api/DraftReceiptUpdate", 887);
            }

        }
        public void DraftReceiptDelete()
        {
            // Unlike the debit note delete, this removes the drafts row itself along with its
            // ledger and division ledger rows. A deleted receipt can then no longer be displayed
            // or edited.
            var builder = new StringBuilder();
            builder.Append("  ");
            builder.Append(" create  proc sp_DraftReceiptDelete @df_no varchar(11) ");
            builder.Append(" as ");
            builder.Append(" begin ");
            builder.Append(" begin try  ");
            builder.Append(" begin transaction ");
            builder.Append("  ");
            // The existence check is on drafts, so a number that was never entered, or was already
            // deleted, raises the not-found error with the number put in place of %s.
            builder.Append(" if not exists (select 1 from drafts where df_no = @df_no) ");
            builder.Append(" begin ");
            builder.Append(" raiserror('Receipt number %s not found!!',16,1,@df_no) ");
            builder.Append(" return ");
            builder.Append(" end ");
            builder.Append("  ");
            builder.Append(" delete from drafts where  df_no=@df_no ");
            builder.Append(" delete from ledger where  inv_no=@df_no ");
            builder.Append(" delete from DIVISION_ledger where  inv_no=@df_no ");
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
                // Status 1 or 0 and the same route are logged for both outcomes, as in the other
                // create methods.
                SharedModify.PostModifyLog("sp_DraftReceiptDelete", 1, "Success", "api/DraftReceiptDelete", 887);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DraftReceiptDelete", 0, e.Message, "api/DraftReceiptDelete", 887);
            }

        }

    }
}
