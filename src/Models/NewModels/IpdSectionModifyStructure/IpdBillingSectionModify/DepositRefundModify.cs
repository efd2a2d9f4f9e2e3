/*
 * Installs two SQL Server stored procedures for inpatient deposit refunds by sending their T-SQL
 * text through DapperHelper. DropProc removes any existing copies and must run before
 * DepositRefundInsert and DepositRefundBalance, because a create procedure statement fails when
 * the name already exists. Both procedures compute the same available balance: deposits minus
 * refunds minus credit bills for one inpatient number and firm. Each create call reports its
 * outcome through SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.IpdSectionModifyStructure.IpdBillingSectionModify
{
    public class DepositRefundModify
    {
        /// <summary>
        /// Each drop runs in its own try block, so a failure on the first still lets the second
        /// run; errors are only written to the console and are not logged.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sbSql = new StringBuilder();

            sbSql.Append(" if exists (select name from sys.procedures ");
            sbSql.Append(" where (name like '%sp_DepositRefundInsert%' ) ");
            sbSql.Append(" ) ");
            sbSql.Append(" begin ");
            sbSql.Append(" drop proc sp_DepositRefundInsert  ");
            sbSql.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sbSql.Clear();
            sbSql.Append(" if exists (select name from sys.procedures ");
            sbSql.Append(" where (name like '%sp_DepositRefundBalance%' ) ");
            sbSql.Append(" ) ");
            sbSql.Append(" begin ");
            sbSql.Append(" drop proc sp_DepositRefundBalance  ");
            sbSql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        public void DepositRefundInsert()
        {
            StringBuilder sbSql = new StringBuilder();

            sbSql.Append("  ");
            // The created procedure takes a refund record's fields and inserts it only when the
            // amount fits within the patient's remaining deposit.
            sbSql.Append(" create procedure sp_DepositRefundInsert (@fy varchar(2), @inv_no varchar(11), @ipdno int, @amount float, @userid int, ");
            sbSql.Append("  @billtime varchar(15), @posted bit, @firm int, @ddate datetime) ");
            sbSql.Append(" as ");
            sbSql.Append(" begin ");
            sbSql.Append(" \tbegin try  ");
            sbSql.Append(" \t\t\tbegin transaction ");
            sbSql.Append(" declare @depositamt numeric(16,2), @refundamt numeric(16,2), @remaining numeric(16,2), @totalexpenses numeric(16,2) ");
            // isnull(sum(...),0) turns a patient with no rows into 0; without it the sum is NULL,
            // @remaining becomes NULL, and the @amount > @remaining test is never true, so any
            // refund would pass.
            sbSql.Append(" set @depositamt = (select isnull(sum(amount),0) from deposit where ipdno = @ipdno and firm = @firm) ");
            // updlock with holdlock keeps the matching refund rows and their key range locked
            // until the transaction ends, so two concurrent refunds for the same patient cannot
            // both read the same old total and then insert.
            sbSql.Append(" set @refundamt = (select isnull(sum(amount),0) from refund with (updlock, holdlock) where ipdno = @ipdno and firm = @firm) ");
            // Only credit bills flagged ipd=1 count against the deposit; each contributes amount
            // minus discount plus vat minus roundoff, with a NULL roundoff treated as 0, and
            // nolock reads these rows without waiting on other writers.
            sbSql.Append(" set @totalexpenses = (Select isnull(sum(amount-discount+vat- isnull(roundoff,0)),0) from opdbill  with (nolock) where ipd=1 and ipdno=@ipdno and firm=@firm and  p_type='Credit') ");
            sbSql.Append(" set @remaining = @depositamt - @refundamt - @totalexpenses ");
            sbSql.Append("  ");
            // Example: deposits 5000, refunds 1000 and credit bills 3000 give @remaining 1000, so
            // a refund of 1200 raises the error while one of 800 is inserted.
            sbSql.Append(" if @amount > @remaining ");
            sbSql.Append(" begin ");
            // Severity 16 makes the error reach the caller as an exception, with %d filled from
            // @ipdno.
            sbSql.Append(" raiserror('Refund amount is more than deposited amount for IPD No. %d', 16, 1,@ipdno) with nowait ");
            sbSql.Append(" return ");
            sbSql.Append(" end ");
            sbSql.Append("  ");
            sbSql.Append(" Insert Into refund (fy, inv_no, ipdno, amount, userid, billtime, posted, firm, ddate ) ");
            sbSql.Append(" Values (@fy, @inv_no, @ipdno, @amount, @userid, @billtime, @posted, @firm, @ddate) ");
            sbSql.Append("  commit transaction ");
            sbSql.Append(" \t end try  ");
            sbSql.Append(" \tbegin catch  ");
            sbSql.Append(" \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sbSql.Append(" \tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            sbSql.Append("     raiserror(@err_msg,16,1) ");
            sbSql.Append(" \trollback transaction ");
            sbSql.Append(" end catch ");
            sbSql.Append(" end ");
            sbSql.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString());
                // Status 1 with Success records the creation; the catch branch logs status 0 with
                // the database message instead.
                SharedModify.PostModifyLog("sp_DepositRefundInsert", 1, "Success", "api/DepositRefund/Insert", 154);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DepositRefundInsert", 0, ex.Message, "api/DepositRefund/Insert", 154);
            }
        }

        /// <summary>
        /// Creates a read-only procedure that repeats the insert procedure's balance formula and
        /// returns it as a single row with one column, remainingdeposit; it runs without a
        /// transaction or locks, so the value can change before a later refund is inserted.
        /// </summary>
        public void DepositRefundBalance()
        {
            StringBuilder sbSql = new StringBuilder();

            sbSql.Append("  ");
            sbSql.Append(" create  procedure sp_DepositRefundBalance @ipdno int, @firm int ");
            sbSql.Append(" as ");
            sbSql.Append(" begin ");
            sbSql.Append(" declare @depositamt numeric(16,2), @refundamt numeric(16,2), @remaining numeric(16,2), @totalexpenses numeric(16,2) ");
            sbSql.Append(" set @depositamt = (select isnull(sum(amount),0) from deposit where ipdno = @ipdno and firm = @firm) ");
            sbSql.Append(" set @refundamt = (select isnull(sum(amount),0) from refund where ipdno = @ipdno and firm = @firm) ");
            sbSql.Append(" set @totalexpenses = (Select isnull(sum(amount-discount+vat- isnull(roundoff,0)),0) from opdbill  with (nolock) where ipd=1 and ipdno=@ipdno and firm=@firm and  p_type='Credit') ");
            sbSql.Append(" set @remaining = @depositamt - @refundamt - @totalexpenses ");
            sbSql.Append(" select @remaining as remainingdeposit ");
            sbSql.Append(" end ");
            sbSql.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString());
                SharedModify.PostModifyLog("sp_DepositRefundBalance", 1, "Success", "api/DepositRefundBalance", 154);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DepositRefundBalance", 0, ex.Message, "api/DepositRefundBalance", 154);
            }
        }
    }
}
