/*
 * Recreates sp_CreditNoteEntry, which stores a credit note in creditnote and posts a two-row
 * ledger voucher of type 'AC' in one transaction. DropProc must run before CreditNoteEntry,
 * because CREATE fails when the procedure already exists; that failure is caught, printed and
 * logged with status 0. The procedure calls sp_JmasterInsert from DebitNoteEntryModify and
 * sp_LEDGER_Insert, so both must be present when a credit note is saved.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Data.SqlClient;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.DebtorAccount.CreditNoteEntry
{
    public class CreditNoteEntryModify
    {
        /// <summary>
        /// Drop errors are only printed, not logged. The LIKE test matches any name containing the
        /// text, while the drop names the procedure exactly.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sqlQuery = new StringBuilder();
            sqlQuery.Append(" if exists (select name from sys.procedures ");
            sqlQuery.Append(" where (name like '%sp_CreditNoteEntry%' ) ");
            sqlQuery.Append(" ) ");
            sqlQuery.Append(" begin ");
            sqlQuery.Append(" drop proc sp_CreditNoteEntry   ");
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
        public void CreditNoteEntry()
        {
            StringBuilder sqlQuery = new StringBuilder();
            sqlQuery.Append("    ");
            // Amount parameters here are numeric(16,4), keeping four decimal places.
            sqlQuery.Append(" CREATE procedure  sp_CreditNoteEntry( @DDATE datetime, @FY varchar(1), @CR_NO varchar(11), @HOSPID int, @PT_CODE int, @AMOUNT numeric(16, 4),    ");
            sqlQuery.Append(" @VAT numeric(16, 4), @DISCOUNT numeric(16, 4), @CC_CHARGE numeric(16, 4), @CC_FREE numeric(16, 4), @AC_CODE int, @NARATION varchar(100), @REP_CODE int,    ");
            sqlQuery.Append(" @USER int, @NOTE varchar(50), @FIRM int, @BILLTIME varchar(11), @SALESTYPE varchar(2), @COMP_CODE int, @SERIES varchar(2), @MEMBER bit, @POSTED bit, @ipd bit,    ");
            sqlQuery.Append(" @ipdno int , @scheme numeric(12, 2), @vat_type int, @sm_code int, @opd bit, @paid numeric(16, 4), @rd numeric(16, 4), @claim numeric(16, 4), @extra numeric(16, 4),   ");
            sqlQuery.Append(" @dp_id int, @dm_code int, @department bit, @taxable_amount numeric(16, 4) , @roundoff numeric(16, 4), @bedno varchar(20), @PREV_NO varchar(11) , @new bit, @div_id int, @PREV_AMOUNT  numeric(12, 2)   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" )    ");
            sqlQuery.Append(" as   ");
            sqlQuery.Append(" begin   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" begin try   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" begin tran   ");
            sqlQuery.Append(" declare @jmaster_vrtype varchar(2)   ");
            // The voucher type for jmaster and the ledger is fixed at 'AC'. @SERIES and @SALESTYPE
            // are only stored in creditnote.
            sqlQuery.Append(" set @jmaster_vrtype='AC'   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" insert into creditnote(   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" DDATE, FY, CR_NO, HOSPID, PT_CODE, AMOUNT, VAT, DISCOUNT, CC_CHARGE, CC_FREE, AC_CODE, NARATION, REP_CODE, [USER], NOTE, FIRM, BILLTIME, SALESTYPE, COMP_CODE, SERIES,    ");
            sqlQuery.Append(" MEMBER, POSTED, ipd, ipdno, scheme, vat_type, sm_code, opd, paid, rd, claim, extra, dp_id, dm_code, department, taxable_amount, roundoff, bedno , PREV_NO, new, div_id, PREV_AMOUNT   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" )   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" values(   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" @DDATE, @FY, @CR_NO, @HOSPID, @PT_CODE, @AMOUNT, @VAT, @DISCOUNT, @CC_CHARGE, @CC_FREE, @AC_CODE, @NARATION, @REP_CODE, @USER, @NOTE, @FIRM, @BILLTIME, @SALESTYPE, @COMP_CODE,    ");
            sqlQuery.Append(" @SERIES, @MEMBER, @POSTED, @ipd, @ipdno, @scheme, @vat_type, @sm_code, @opd, @paid, @rd, @claim, @extra, @dp_id, @dm_code, @department, @taxable_amount, @roundoff, @bedno ,    ");
            sqlQuery.Append(" @PREV_NO, @new, @div_id, @PREV_AMOUNT )   ");
            sqlQuery.Append("    ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" declare @firmType varchar(1)   ");
            sqlQuery.Append(" select @firmType= firmtype from firms where firm=@firm   ");
            sqlQuery.Append("    ");
            sqlQuery.Append("    ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" exec  sp_JmasterInsert @ddate ,@firm ,@fy ,@firmType ,@jmaster_vrtype ,@naration ,@user ,   ");
            sqlQuery.Append(" @posted      ");
            sqlQuery.Append("    ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" declare @sn int   ");
            sqlQuery.Append("    ");
            // updlock and holdlock hold the ledger read until commit, so concurrent entries cannot
            // take the same @sn. Both legs of this note share it.
            sqlQuery.Append(" select @sn= isnull(max(sn), 0)+1 from ledger with (updlock, holdlock)   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" declare @jmaster_vrno varchar(11)   ");
            // Reads the voucher number of the day's 'AC' jmaster row, whether it was just inserted
            // or already existed.
            sqlQuery.Append(" select @jmaster_vrno= vr_no from jmaster where ddate=@ddate and vr_type=@jmaster_vrtype   ");
            sqlQuery.Append("    ");
            // Unlike the receipt and debit note legs, @DP_ID and @new are passed through to
            // sp_LEDGER_Insert. @AC_CODE takes @amount in the first amount position and @PT_CODE
            // in the second.
            sqlQuery.Append(" exec  sp_LEDGER_Insert @sn, @firm, @AC_CODE, @DDATE, @DDATE, @jmaster_vrtype, @NARATION, @amount, 0, @jmaster_vrno, @cr_no, 0, @DP_ID, 0, @new, 0   ");
            sqlQuery.Append("    ");
            // The party leg passes the same voucher type 'AC' as the account leg.
            sqlQuery.Append(" exec sp_LEDGER_Insert @sn, @firm, @PT_CODE, @DDATE, @DDATE, @jmaster_vrtype, @NARATION, 0 , @amount,  @jmaster_vrno, @cr_no, 0, @DP_ID, 0, @new, 0   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" commit tran   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" end try   ");
            sqlQuery.Append("    ");
            // Failures are returned rather than raised: after rollback, the caller gets a result
            // set with err_msg, errnunber and errstate.
            sqlQuery.Append(" begin catch rollback transaction select ERROR_MESSAGE() as err_msg, ERROR_NUMBER() as errnunber, ERROR_STATE() as errstate   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" end catch   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlQuery.ToString(), null);
                SharedModify.PostModifyLog("sp_CreditNoteEntry", 1, "Success", "api/CreditNoteEntry", 884);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_CreditNoteEntry", 0, e.Message, "api/CreditNoteEntry", 884);
            }
        }
    }
}
