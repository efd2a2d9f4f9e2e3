/*
 * Installs a stored procedure that records a draft receipt and posts it to the ledger in one
 * transaction. DropProc removes any existing copy first, since CREATE PROCEDURE fails on a name
 * already in use. DraftsReceiptEntry then creates the procedure and logs the outcome through
 * SharedModify.PostModifyLog. Errors from either step are caught and written to the console.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.DebtorAccount.DraftReceiptEntry
{
    public class DraftReceiptEntryModify
    {
        public void DropProc()
        {
            // The guarded drop does nothing when the procedure is absent, so DropProc can run on a
            // database that has never had it.
            var builder = new StringBuilder();
            builder.Append(" if exists (select name from sys.procedures ");
            builder.Append(" where (name like '%sp_DraftRecieptEntry%' ) ");
            builder.Append(" ) ");
            builder.Append(" begin ");
            builder.Append(" drop proc sp_DraftRecieptEntry   ");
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

        public void DraftsReceiptEntry()
        {
            var builder = new StringBuilder();
            // The procedure inserts the drafts row and creates a journal master entry through
            // sp_JmasterInsert. It then writes ledger rows under the voucher number found in
            // jmaster for the same date and type 'AB'.
            builder.Append("  CREATE procedure sp_DraftRecieptEntry( @PT_CODE int, @ddate datetime, @firm int, @FY  varchar(1), @DF_NO varchar(11), @NARATION varchar(50), @AMOUNT float, @BANK_CODE int, @COMMISSION numeric(16,2),   ");
            builder.Append(" @VR_NO varchar(11), @USER int, @VR_TYPE varchar(2), @BILLTIME varchar(15), @docno varchar(15), @paid numeric(16,2), @comp_code int, @rep_code int, @div_id int, @sn int   ");
            builder.Append("    ");
            builder.Append(" )   ");
            builder.Append("    ");
            builder.Append(" as begin   ");
            builder.Append("    ");
            builder.Append(" begin try   ");
            builder.Append("    ");
            builder.Append(" begin tran   ");
            builder.Append("    ");
            builder.Append(" declare @jmaster_vrtype varchar(2)   ");
            builder.Append(" set @jmaster_vrtype='AB'   ");
            builder.Append("    ");
            builder.Append("    ");
            builder.Append(" insert into drafts ( FY, DF_NO, DDATE, PT_CODE, NARATION, AMOUNT, BANK_CODE, COMMISSION, VR_NO, [USER], FIRM, VR_TYPE, BILLTIME, docno, paid, comp_code, rep_code, div_id ) values( @FY, @df_no,    ");
            builder.Append(" @DDATE, @PT_CODE, @NARATION, @AMOUNT, @BANK_CODE, @COMMISSION, @VR_NO, @USER, @FIRM, @VR_TYPE, @BILLTIME, @docno, @paid, @comp_code, @rep_code, @div_id   ");
            builder.Append("    ");
            builder.Append(" )   ");
            builder.Append("    ");
            builder.Append("    ");
            builder.Append(" declare @firmType varchar(1)   ");
            builder.Append(" select @firmType= firmtype from firms where firm=@firm   ");
            builder.Append("    ");
            builder.Append(" declare @posted bit   ");
            builder.Append(" set @posted=1   ");
            builder.Append("    ");
            builder.Append(" exec  sp_JmasterInsert @ddate ,@firm ,@fy ,@firmType ,@jmaster_vrtype ,@naration ,@user ,   ");
            builder.Append(" @posted      ");
            builder.Append("    ");
            builder.Append("    ");
            builder.Append("    ");
            builder.Append("    ");
            // The incoming @sn parameter is overwritten here. The next number is taken from ledger
            // under updlock and holdlock, held until commit, so concurrent entries do not get the
            // same value; with an empty ledger it is 1.
            builder.Append(" select @sn = isnull(max(sn), 0)+1 from ledger with (updlock, holdlock)   ");
            builder.Append("    ");
            builder.Append("    ");
            builder.Append(" declare @jmaster_vrno varchar(11)   ");
            builder.Append(" select @jmaster_vrno= vr_no from jmaster where ddate=@ddate and vr_type=@jmaster_vrtype   ");
            builder.Append("    ");
            // With a commission the bank side is split: for amount 1000 and commission 25, the
            // bank account gets 975 and the account code read from CONFIG item 'COMMISSION' gets
            // 25. The party row below gets the full 1000 in the opposite position, so both sides
            // total 1000.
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
            // A commission of zero or less takes this branch, and the bank account receives the
            // whole amount.
            builder.Append(" else   ");
            builder.Append(" begin   ");
            builder.Append(" exec  sp_LEDGER_Insert @sn, @firm, @BANK_CODE, @DDATE, @DDATE, @jmaster_vrtype, @NARATION, @amount, 0, @jmaster_vrno, @DF_NO, 0, 0, 0, '', 0   ");
            builder.Append(" end    ");
            builder.Append(" exec sp_LEDGER_Insert @sn, @firm, @PT_CODE, @DDATE, @DDATE, @jmaster_vrtype, @NARATION,0, @amount,  @jmaster_vrno, @df_no, 0, 0, 0, '', 0   ");
            builder.Append("    ");
            builder.Append("    ");
            builder.Append(" commit tran   ");
            builder.Append("    ");
            builder.Append(" end try   ");
            builder.Append("    ");
            // Unlike the update and delete procedures, this catch rolls back and returns the error
            // as a one-row result set instead of raising it. A caller has to inspect the returned
            // columns to see the failure.
            builder.Append(" begin catch rollback transaction select ERROR_MESSAGE() as err_msg, ERROR_NUMBER() as errnunber, ERROR_STATE() as errstate   ");
            builder.Append("    ");
            builder.Append(" end catch   ");
            builder.Append("    ");
            builder.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());
                // Both outcomes are logged against the same procedure name and route, with status
                // 1 or 0.
                SharedModify.PostModifyLog("sp_DraftRecieptEntry", 1, "Success", "api/DraftsReceiptEntry", 882);

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DraftRecieptEntry", 0, e.Message, "api/DraftsReceiptEntry", 882);
            }
        }

    }
}
