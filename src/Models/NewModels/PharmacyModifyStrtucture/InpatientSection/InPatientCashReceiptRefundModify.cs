/*
 * Installs sp_InPatientCashReceiptRefundInsert, a procedure that records an inpatient cash receipt
 * refund and posts its journal and ledger rows in one transaction. DropProc removes any procedure
 * whose name contains that text, and InPatientCashReceiptRefundInsert then sends the CREATE PROC
 * batch, so the drop comes first when reinstalling. Inside the procedure the receipt row goes into
 * rbook, sp_JmasterInsert writes a journal header of type AT, and sp_LEDGER_Insert runs twice with
 * consecutive serial numbers. The two ledger rows carry @AMOUNT in opposite amount positions, one
 * for @ac_code and one for @PT_CODE. Only the create step reports to SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.InpatientSection
{
    public class InPatientCashReceiptRefundModify
    {
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_InPatientCashReceiptRefundInsert%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_InPatientCashReceiptRefundInsert   ");
            sb.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                // Drop errors go only to the console; the create that follows then fails if the
                // old procedure is still there.
                Console.Write("Error info:" + ex.Message);
            }
        }


        public void InPatientCashReceiptRefundInsert()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  ");
            sb.Append(" create  proc sp_InPatientCashReceiptRefundInsert @DDATE datetime, @FY varchar(1), @R_NO varchar(11), @PT_CODE int, @AMOUNT numeric(16,2), @VR_NO varchar(9), @NARATION varchar(100),  ");
            sb.Append(" @USER int, @FIRM int, @VR_TYPE varchar(2), @BILLTIME varchar(15), @ipd bit, @ipdno int, @hospid int, @opd bit, @r_type varchar(15), @discount numeric(16,2), @disc_naration varchar(100),  ");
            sb.Append(" @ac_code int, @paid numeric(16,2), @comp_code int, @sm_code int, @rep_code int, @bank_date datetime, @p_type varchar(6), @card_code int , @ledger_posting bit, @tds numeric(12,2), ");
            sb.Append(" @insurance bit, @bank_name varchar(50), @cheque_no varchar(20), @paytype int, @ssf bit ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(" begin try  ");
            sb.Append(" begin transaction ");
            sb.Append("  ");
            sb.Append(" declare @jmaster_vrtype varchar(2) ");
            // The journal voucher type is fixed to AT and reused for the jmaster insert, the
            // voucher lookup and both ledger rows, so all four must keep the same value.
            sb.Append(" set @jmaster_vrtype='AT' ");
            sb.Append("  ");
            sb.Append(" insert into rbook ( DDATE, FY, R_NO, PT_CODE, AMOUNT, VR_NO, NARATION, [USER], FIRM, VR_TYPE, BILLTIME, ipd, ipdno, hospid, opd, r_type, discount, disc_naration, ac_code, paid,  ");
            sb.Append(" comp_code, sm_code, rep_code, bank_date, p_type , card_code, ledger_posting, tds, insurance, bank_name, cheque_no, paytype, ssf) ");
            sb.Append(" values( @DDATE, @FY, @R_NO, @PT_CODE, @AMOUNT, @VR_NO, @NARATION, @USER, @FIRM, @VR_TYPE, @BILLTIME, @ipd, @ipdno, @hospid, @opd, @r_type, @discount, @disc_naration, @ac_code, ");
            sb.Append(" @paid, @comp_code, @sm_code, @rep_code, @bank_date, @p_type , @card_code, @ledger_posting, @tds, @insurance, @bank_name, @cheque_no, @paytype, @ssf) ");
            sb.Append("  ");
            sb.Append("  ");
            sb.Append(" declare @firmType varchar(1) ");
            // If @firm has no row in firms, @firmType stays NULL and is passed on to
            // sp_JmasterInsert as NULL.
            sb.Append(" select @firmType= firmtype from firms where firm=@firm ");
            sb.Append("  ");
            sb.Append(" declare @posted bit ");
            sb.Append(" set @posted=1 ");
            sb.Append("  ");
            sb.Append(" exec  sp_JmasterInsert @ddate ,@firm ,@fy ,@firmType ,@jmaster_vrtype ,@naration ,@user ,@posted    ");
            sb.Append("  ");
            sb.Append("  ");
            sb.Append(" declare @sn int ");
            sb.Append("  ");
            // Takes the next ledger serial as the current maximum plus one, giving 1 on an empty
            // ledger. UPDLOCK with HOLDLOCK keeps the lock until commit, so another caller running
            // in its own transaction waits instead of reading the same maximum. Example: a maximum
            // sn of 41 gives 42 for the first row and 43 for the second.
            sb.Append(" select @sn= isnull(max(sn), 0)+1 from ledger with (updlock, holdlock) ");
            sb.Append("  ");
            sb.Append(" declare @jmaster_vrno varchar(11) ");
            // Reads back the voucher number by this date and type AT, tying both ledger rows to
            // the journal header written just above.
            sb.Append(" select @jmaster_vrno= vr_no from jmaster where ddate=@ddate and vr_type=@jmaster_vrtype ");
            sb.Append("  ");
            sb.Append(" exec sp_LEDGER_Insert @sn, @firm, @ac_code, @DDATE, @DDATE, @jmaster_vrtype, @NARATION, @amount, 0, @jmaster_vrno, @R_NO, 0, 0, 0, '0', 0 ");
            sb.Append("  ");
            // The second ledger row takes the next serial, so the pair never shares an sn.
            sb.Append(" select @sn= @sn + 1 ");
            sb.Append("  ");
            sb.Append(" exec sp_LEDGER_Insert @sn, @firm, @PT_CODE, @DDATE, @DDATE, @jmaster_vrtype, @NARATION, 0,  @amount,  @jmaster_vrno, @R_NO, 0, 0, 0, '0', 0 ");
            sb.Append("  ");
            sb.Append(" commit transaction ");
            sb.Append(" end try  ");
            // Any error in the inserts or the nested procedures lands here. The message is
            // re-raised at severity 16 and the transaction is then rolled back, so the rbook,
            // jmaster and ledger changes are undone together.
            sb.Append(" begin catch  ");
            sb.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sb.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            sb.Append("     raiserror(@err_msg,16,1) ");
            sb.Append("         rollback transaction ");
            sb.Append(" end catch ");
            sb.Append(" end ");
            sb.Append("  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_InPatientCashReceiptRefundInsert", 1, "Success", "api/InPatientCashReceiptRefundInsert", 861);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

                // A failed create is logged with status 0 and the exception message instead of
                // being rethrown.
                SharedModify.PostModifyLog("sp_InPatientCashReceiptRefundInsert", 0, ex.Message, "api/InPatientCashReceiptRefundInsert", 861);
            }
        }
    }
}
