/*
 * Recreates three SQL Server procedures for cash receipts. They are a narration lookup, a party
 * balance query, and the receipt entry that writes rbook and posts the matching ledger rows.
 * DropProc must run first, because each CREATE fails when the name already exists; create failures
 * are caught, printed and logged with status 0. The receipt procedure calls sp_JmasterInsert,
 * created in DebitNoteEntryModify, and sp_LEDGER_Insert, so both must exist by the time a receipt
 * is saved. Every statement goes through DapperHelper.ExecuteSqlStatement with no parameters.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Data.SqlClient;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.DebtorAccount.CashReceiptEntry
{
    public class CashReceiptEntryModify
    {
        /// <summary>
        /// Drops the three procedures one by one, each in its own try block, so one failure does
        /// not stop the rest. Drop errors are printed to the console only.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sqlQuery = new StringBuilder();
            sqlQuery.Append(" if exists (select name from sys.procedures ");
            // The LIKE test matches any name containing this text, while the drop statement names
            // the procedure exactly.
            sqlQuery.Append(" where (name like '%sp_NARATION_Select%' ) ");
            sqlQuery.Append(" ) ");
            sqlQuery.Append(" begin ");
            sqlQuery.Append(" drop proc sp_NARATION_Select   ");
            sqlQuery.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlQuery.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }
            sqlQuery.Clear();
            sqlQuery.Append(" if exists (select name from sys.procedures ");
            sqlQuery.Append(" where (name like '%sp_PartyBalance%' ) ");
            sqlQuery.Append(" ) ");
            sqlQuery.Append(" begin ");
            sqlQuery.Append(" drop proc sp_PartyBalance   ");
            sqlQuery.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlQuery.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }
            sqlQuery.Clear();
            sqlQuery.Append(" if exists (select name from sys.procedures ");
            sqlQuery.Append(" where (name like '%sp_ReceiptEntryInsert%' ) ");
            sqlQuery.Append(" ) ");
            sqlQuery.Append(" begin ");
            sqlQuery.Append(" drop proc sp_ReceiptEntryInsert   ");
            sqlQuery.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlQuery.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }
        }
        /// <summary>
        /// The procedure has no begin/end, so its body is everything after AS in the batch, here
        /// the single select.
        /// </summary>
        public void NarationSelect()
        {
            StringBuilder sqlQuery = new StringBuilder();
            sqlQuery.Append("    ");
            sqlQuery.Append(" CREATE procedure sp_NARATION_Select     ");
            sqlQuery.Append(" (@sn int ,@search varchar(50))     ");
            sqlQuery.Append(" as     ");
            sqlQuery.Append("      ");
            sqlQuery.Append(" select * from NARATION a     ");
            sqlQuery.Append(" where      ");
            // An @sn of 0 makes the SN test compare a.sn with itself, which returns every
            // narration whose text contains @search. Any other value selects only that SN. An
            // empty @search matches every non-null narration.
            sqlQuery.Append(" a.SN=case when @sn=0 then a.sn else @sn end and narations like '%'+@search+'%'  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlQuery.ToString(), null);
                SharedModify.PostModifyLog("sp_NARATION_Select", 1, "Success", "api/Naration", 881);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_NARATION_Select", 0, e.Message, "api/Naration", 881);
            }
        }
        public void PartyBalance()
        {
            StringBuilder sqlQuery = new StringBuilder();
            sqlQuery.Append("    ");
            // Always returns exactly one row, even for an account with no ledger rows, because the
            // aggregate has no group by.
            sqlQuery.Append(" create proc sp_PartyBalance @ac_code int,@firm int, @ddate datetime   ");
            sqlQuery.Append(" as   ");
            sqlQuery.Append(" begin   ");
            // When the account has no ledger rows up to @ddate, the ledger sum is taken as zero so
            // the opening amount from OP_bal is still returned. For example, ledger 500 debit
            // and 200 credit with an opening of 100 gives 400.00.
            sqlQuery.Append(" select cast(isnull(sum(a.debit-a.credit), 0)+ ( SELECT ISNULL(SUM(balance), 0)    ");
            // The opening part sums every OP_bal row for the account and firm with no date test.
            // The ledger part only counts rows up to and including @ddate.
            sqlQuery.Append(" FROM OP_bal    ");
            sqlQuery.Append(" WHERE ac_code = @ac_code   ");
            sqlQuery.Append("   AND firm = @firm )as numeric(16,2))as balance from    ");
            sqlQuery.Append("  Ledger a    ");
            sqlQuery.Append("  where a.ac_code=@ac_code and a.ddate<=@ddate and a.firm=@firm   ");
            sqlQuery.Append("  end    ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlQuery.ToString(), null);
                SharedModify.PostModifyLog("sp_PartyBalance", 1, "Success", "api/PartyBalanceSelect", 881);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_PartyBalance", 0, e.Message, "api/PartyBalanceSelect", 881);
            }
        }
        public void CashReceiptEntry()
        {
            StringBuilder sqlQuery = new StringBuilder();
            // Inserts the receipt and posts its voucher inside one transaction. Errors are not
            // raised to the caller: the catch rolls back and returns a result set with err_msg,
            // errnunber and errstate. Callers must therefore read the result sets to tell success
            // from failure.
            sqlQuery.Append(" CREATE procedure sp_ReceiptEntryInsert( @DDATE datetime, @FY varchar(1), @R_NO varchar(11), @PT_CODE int, @AMOUNT numeric(16,2), @VR_NO varchar(9), @NARATION varchar(100),    ");
            sqlQuery.Append(" @USER int, @FIRM int, @VR_TYPE varchar(2), @BILLTIME varchar(15), @ipd bit, @ipdno int, @hospid int, @opd bit, @r_type varchar(15), @discount numeric(16,2), @disc_naration varchar(100),    ");
            sqlQuery.Append(" @ac_code int, @paid numeric(16,2), @comp_code int, @sm_code int, @rep_code int, @bank_date datetime, @p_type varchar(6), @card_code int , @ledger_posting bit, @tds numeric(12,2),   ");
            sqlQuery.Append(" @insurance bit, @bank_name varchar(50), @cheque_no varchar(20), @paytype int   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" )   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" as begin   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" begin try   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" begin tran   ");
            sqlQuery.Append("    ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" declare @jmaster_vrtype varchar(2)   ");
            // Every receipt ledger row is posted under voucher type 'AT', whatever @VR_TYPE holds.
            // @VR_TYPE and @VR_NO are stored only in rbook.
            sqlQuery.Append(" set @jmaster_vrtype='AT'   ");
            sqlQuery.Append("    ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" insert into rbook ( DDATE, FY, R_NO, PT_CODE, AMOUNT, VR_NO, NARATION, [USER], FIRM, VR_TYPE, BILLTIME, ipd, ipdno, hospid, opd, r_type, discount, disc_naration, ac_code, paid,    ");
            sqlQuery.Append(" comp_code, sm_code, rep_code, bank_date, p_type , card_code, ledger_posting, tds, insurance, bank_name, cheque_no, paytype,ssf )   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" values( @DDATE, @FY, @R_NO, @PT_CODE, @AMOUNT, @VR_NO, @NARATION, @USER, @FIRM, @VR_TYPE, @BILLTIME, @ipd, @ipdno, @hospid, @opd, @r_type, @discount, @disc_naration, @ac_code,   ");
            // The trailing 0 fills the ssf column for every new receipt.
            sqlQuery.Append(" @paid, @comp_code, @sm_code, @rep_code, @bank_date, @p_type , @card_code, @ledger_posting, @tds, @insurance, @bank_name, @cheque_no, @paytype ,0  ");
            sqlQuery.Append(" )   ");
            sqlQuery.Append("    ");
            sqlQuery.Append("    ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" declare @firmType varchar(1)   ");
            sqlQuery.Append(" select @firmType= firmtype from firms where firm=@firm   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" declare @posted bit   ");
            // Receipts always pass 1 as the posted flag to sp_JmasterInsert.
            sqlQuery.Append(" set @posted=1   ");
            sqlQuery.Append("    ");
            // sp_JmasterInsert either inserts the day's 'AT' jmaster row or keeps the existing
            // one, and in both cases selects its id. On success, that id is the first result set
            // the caller receives.
            sqlQuery.Append(" exec  sp_JmasterInsert @ddate ,@firm ,@fy ,@firmType ,@jmaster_vrtype ,@naration ,@user ,   ");
            sqlQuery.Append(" @posted      ");
            sqlQuery.Append("    ");
            sqlQuery.Append("    ");
            sqlQuery.Append("    ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" declare @sn int   ");
            sqlQuery.Append("    ");
            // updlock and holdlock keep the read locked until commit, so two receipts saved at the
            // same time cannot take the same number. Every leg of this receipt shares this @sn;
            // with a current max of 120, each row below gets 121.
            sqlQuery.Append(" select @sn= isnull(max(sn), 0)+1 from ledger with (updlock, holdlock)   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" declare @jmaster_vrno varchar(11)   ");
            // Reads the voucher number by date and type. This relies on sp_JmasterInsert keeping
            // at most one jmaster row per voucher type and date.
            sqlQuery.Append(" select @jmaster_vrno= vr_no from jmaster where ddate=@ddate and vr_type=@jmaster_vrtype   ");
            sqlQuery.Append("    ");
            // The receipt amount goes in the first amount position for @ac_code and in the second
            // for @PT_CODE, so the two rows mirror each other.
            sqlQuery.Append(" exec sp_LEDGER_Insert @sn, @firm, @ac_code, @DDATE, @DDATE, @jmaster_vrtype, @NARATION, @amount, 0, @jmaster_vrno, @R_NO, 0, 0, 0, '0', 0   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" exec sp_LEDGER_Insert @sn, @firm, @PT_CODE, @DDATE, @DDATE, @jmaster_vrtype, @NARATION, 0,  @amount,  @jmaster_vrno, @R_NO, 0, 0, 0, '0', 0   ");
            sqlQuery.Append("    ");
            // The discount account code is read from CONFIG as text and passed in the same
            // position where the other legs pass an account code.
            sqlQuery.Append(" declare @value1 varchar(max) select @value1=value From CONFIG where item='DISCOUNT'   ");
            sqlQuery.Append("    ");
            // The discount and tds legs are added only when their value is positive. For example,
            // amount 1000 with discount 50 and tds 0 gives four ledger rows: two of 1000 and two
            // of 50.
            sqlQuery.Append(" if @discount>0   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" begin    ");
            sqlQuery.Append(" exec sp_LEDGER_Insert @sn, @firm, @value1, @DDATE, @DDATE, @jmaster_vrtype, @NARATION, @discount, 0, @jmaster_vrno, @R_NO, 0, 0, 0, '0', 0   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" exec sp_LEDGER_Insert @sn, @firm, @PT_CODE, @DDATE, @DDATE, @jmaster_vrtype, @NARATION,0, @discount, @jmaster_vrno, @R_NO, 0, 0, 0, '0', 0   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" end   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" declare @value2 varchar(max) select @value2=value From CONFIG where item='PHARMACY_DIV'   ");
            sqlQuery.Append("    ");
            sqlQuery.Append("    ");
            // The tds amount is posted against the account code that CONFIG holds under
            // 'PHARMACY_DIV', mirrored on the party account.
            sqlQuery.Append(" if @tds>0 begin    ");
            sqlQuery.Append(" exec sp_LEDGER_Insert @sn, @firm, @value2, @DDATE, @DDATE, @jmaster_vrtype, @NARATION, @tds, 0, @jmaster_vrno, @R_NO, 0, 0, 0, '0', 0    ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" exec sp_LEDGER_Insert @sn, @firm, @PT_CODE, @DDATE, @DDATE, @jmaster_vrtype, @NARATION, 0, @tds,  @jmaster_vrno, @R_NO, 0, 0, 0, '0', 0 end   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" commit tran   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" end try   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" begin catch rollback transaction select ERROR_MESSAGE() as err_msg, ERROR_NUMBER() as errnunber, ERROR_STATE() as errstate   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" end catch   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlQuery.ToString(), null);
                SharedModify.PostModifyLog("sp_ReceiptEntryInsert", 1, "Success", "api/CashReceiptEntryNew", 881);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_ReceiptEntryInsert", 0, e.Message, "api/CashReceiptEntryNew", 881);
            }
        }

    }
}
