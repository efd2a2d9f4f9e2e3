/*
 * Installs the SQL Server stored procedures that read a cash receipt's balance, edit a receipt and
 * delete a receipt. Each method builds its CREATE PROC text in a StringBuilder and runs it through
 * DapperHelper.ExecuteSqlStatement. DropProc removes the three procedures and must run before the
 * create methods, because CREATE PROC fails when a procedure of that name already exists. Each
 * create method reports its outcome to SharedModify.PostModifyLog: status 1 with "Success", or
 * status 0 with the exception message. DropProc only writes its failures to the console.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment
{
    /// <summary>
    /// Holds no fields. Apart from running DropProc before the create methods, the methods do not
    /// depend on each other, since each one builds and runs its own SQL.
    /// </summary>
    public class CashReceiptEditModify
    {
        /// <summary>
        /// Each drop checks sys.procedures first, so running this on a database without the
        /// procedures does nothing. Each statement has its own try/catch, so a failure on one drop
        /// still lets the next one run.
        /// </summary>
        public void DropProc()
        {
            StringBuilder procSPBalance = new StringBuilder();
            procSPBalance.Append(" if exists (select name from sys.procedures ");
            procSPBalance.Append(" where (name like '%sp_CashReceiptBal%' ) ");
            procSPBalance.Append(" ) ");
            procSPBalance.Append(" begin ");
            procSPBalance.Append(" drop proc sp_CashReceiptBal   ");
            procSPBalance.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(procSPBalance.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            // The builder is cleared before reuse. Without Clear, the next drop would be appended
            // to the previous statement's text.
            procSPBalance.Clear();
            procSPBalance.Append(" if exists (select name from sys.procedures ");
            procSPBalance.Append(" where (name like '%sp_CashReceiptUpdate%' ) ");
            procSPBalance.Append(" ) ");
            procSPBalance.Append(" begin ");
            procSPBalance.Append(" drop proc sp_CashReceiptUpdate   ");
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
            procSPBalance.Append(" where (name like '%sp_CashReceiptDelete%' ) ");
            procSPBalance.Append(" ) ");
            procSPBalance.Append(" begin ");
            procSPBalance.Append(" drop proc sp_CashReceiptDelete   ");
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

        public void CashReceiptBalance()
        {
            StringBuilder procSPBalance = new StringBuilder();
            procSPBalance.Append("  create  proc sp_CashReceiptBal @ddate datetime, @r_no varchar(11)   ");
            procSPBalance.Append("  as       ");
            procSPBalance.Append("  begin   ");
            procSPBalance.Append("  declare @firm int, @pt_code int   ");
            // The party and firm come from the receipt row itself. If @r_no is not in rbook, both
            // stay NULL, no Ledger or OP_bal row matches, and the ISNULLs make the result 0.00.
            procSPBalance.Append("  select @firm = firm from rbook where r_no = @r_no   ");
            procSPBalance.Append("  select @pt_code = pt_code from rbook where r_no = @r_no   ");
            // The balance is ledger debits minus credits up to and including @ddate, plus the
            // opening balance from OP_bal, cast to two decimals. For example, debits 500 and
            // credits 200 with an opening balance of 100 give 400.00.
            procSPBalance.Append("  select cast((isnull(sum(a.debit-a.credit), 0))+ ( SELECT ISNULL(SUM(balance), 0)        ");
            procSPBalance.Append("  FROM OP_bal        ");
            procSPBalance.Append("  WHERE ac_code = @pt_code       ");
            procSPBalance.Append("    AND firm = @firm )as numeric(16,2))as balance from        ");
            procSPBalance.Append("   Ledger a        ");
            procSPBalance.Append("   where a.ac_code=@pt_code and a.ddate<=@ddate and a.firm=@firm       ");

            procSPBalance.Append("   end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(procSPBalance.ToString(), null);
                SharedModify.PostModifyLog("sp_CashReceiptBal", 1, "Success", "api/CashReceiptBalance", 886);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_CashReceiptBal", 0, e.Message, "api/CashReceiptBalance", 886);
            }

        }
        public void CashReceiptUpdate()
        {
            StringBuilder procSPBalance = new StringBuilder();
            procSPBalance.Append("    ");
            procSPBalance.Append(" create proc sp_CashReceiptUpdate  @DDATE datetime,@FY varchar(1),@PT_CODE int,@AMOUNT float,@VR_NO varchar(11),@NARATION varchar(12),@USER int,@FIRM int,@VR_TYPE varchar(2),   ");
            procSPBalance.Append(" @BILLTIME varchar(11),@ipd bit,@ipdno int,@hospid int,@opd bit,@r_type varchar(8000),@discount float,@disc_naration varchar(8000),@ac_code int,@paid float,@comp_code int,@sm_code int,@rep_code int,   ");
            procSPBalance.Append(" @bank_date datetime,@p_type varchar(4),@card_code int,@ledger_posting bit,@tds float,@insurance bit,@bank_name varchar(8000),@cheque_no varchar(8000),@paytype int,@ssf bit,@R_NO varchar(11)   ");
            procSPBalance.Append(" as   ");
            procSPBalance.Append(" begin   ");
            procSPBalance.Append(" begin try    ");
            procSPBalance.Append(" begin transaction   ");
            procSPBalance.Append("    ");
            procSPBalance.Append(" declare @jmaster_vrtype varchar(2)   ");
            procSPBalance.Append(" set @jmaster_vrtype='AT'   ");
            procSPBalance.Append("    ");
            procSPBalance.Append(" UPDATE rbook SET DDATE = @DDATE,FY = @FY,PT_CODE = @PT_CODE,AMOUNT = @AMOUNT,VR_NO = @VR_NO,NARATION = @NARATION,[USER] = @USER,FIRM = @FIRM,VR_TYPE = @VR_TYPE,BILLTIME = @BILLTIME,ipd = @ipd,   ");
            procSPBalance.Append(" ipdno = @ipdno,hospid = @hospid,opd = @opd,r_type = @r_type,discount = @discount,disc_naration = @disc_naration,ac_code = @ac_code,paid = @paid,comp_code = @comp_code,sm_code = @sm_code,rep_code = @rep_code,   ");
            procSPBalance.Append(" bank_date = @bank_date,p_type = @p_type,card_code = @card_code,ledger_posting = @ledger_posting,tds = @tds,insurance = @insurance,bank_name = @bank_name,cheque_no = @cheque_no,paytype = @paytype,ssf = @ssf   ");
            procSPBalance.Append(" WHERE R_NO = @R_NO;   ");
            procSPBalance.Append("    ");
            // The voucher number is read from the existing ledger rows before they are deleted,
            // then reused on the new rows. If several rows match, one of their values is kept; if
            // none exist, it stays NULL.
            procSPBalance.Append(" declare @jmaster_vrno varchar(11)   ");
            procSPBalance.Append(" select @jmaster_vrno= vr_no from ledger where  inv_no=@r_no    ");
            procSPBalance.Append("    ");
            // Old entries for this receipt are removed from both ledgers before reposting, so
            // repeated updates do not pile up duplicate postings.
            procSPBalance.Append(" delete from ledger where  inv_no=@R_NO   ");
            procSPBalance.Append(" delete from DIVISION_ledger where  inv_no=@R_NO   ");
            procSPBalance.Append("    ");
            procSPBalance.Append(" declare @firmType varchar(1)   ");
            procSPBalance.Append(" select @firmType= firmtype from firms where firm=@firm   ");
            procSPBalance.Append("    ");
            procSPBalance.Append(" declare @posted bit   ");
            procSPBalance.Append(" set @posted=1   ");
            procSPBalance.Append("    ");
            procSPBalance.Append(" declare @sn int   ");
            // The next serial is the highest sn plus one, or 1 on an empty ledger. UPDLOCK and
            // HOLDLOCK keep the read range locked until commit, so a concurrent posting waits
            // rather than taking the same number. Every row posted below shares this one sn.
            procSPBalance.Append(" select @sn= isnull(max(sn), 0)+1 from ledger with (updlock, holdlock)   ");
            procSPBalance.Append("    ");
            // The receipt posts as a balanced pair: @ac_code is debited and the party @PT_CODE is
            // credited with @amount.
            procSPBalance.Append(" exec sp_LEDGER_Insert @sn, @firm, @ac_code, @DDATE, @DDATE, @jmaster_vrtype, @NARATION, @amount, 0, @jmaster_vrno, @R_NO, 0, 0, 0, '0', 0   ");
            procSPBalance.Append(" exec sp_LEDGER_Insert @sn, @firm, @PT_CODE, @DDATE, @DDATE, @jmaster_vrtype, @NARATION, 0,  @amount,  @jmaster_vrno, @R_NO, 0, 0, 0, '0', 0   ");
            procSPBalance.Append("    ");
            // The discount account code is held as text in CONFIG under item DISCOUNT and is
            // passed to sp_LEDGER_Insert as the account.
            procSPBalance.Append(" declare @value1 varchar(max) select @value1=value From CONFIG where item='DISCOUNT'   ");
            procSPBalance.Append("    ");
            // A positive discount adds a second balanced pair, debiting the discount account and
            // crediting the party. For amount 1000 and discount 50, the receipt gets four rows:
            // ac_code Dr 1000, party Cr 1000, discount account Dr 50, party Cr 50.
            procSPBalance.Append(" if @discount>0   ");
            procSPBalance.Append(" begin    ");
            procSPBalance.Append(" exec sp_LEDGER_Insert @sn, @firm, @value1, @DDATE, @DDATE, @jmaster_vrtype, @NARATION, @discount, 0, @jmaster_vrno, @R_NO, 0, 0, 0, '0', 0   ");
            procSPBalance.Append(" exec sp_LEDGER_Insert @sn, @firm, @PT_CODE, @DDATE, @DDATE, @jmaster_vrtype, @NARATION,0, @discount, @jmaster_vrno, @R_NO, 0, 0, 0, '0', 0   ");
            procSPBalance.Append(" end   ");
            procSPBalance.Append("    ");
            procSPBalance.Append(" declare @value2 varchar(max) select @value2=value From CONFIG where item='PHARMACY_DIV'   ");
            procSPBalance.Append("    ");
            // A positive @tds adds another pair in the same way, debiting the account held in
            // CONFIG item PHARMACY_DIV. Zero or negative values post nothing.
            procSPBalance.Append(" if @tds>0 begin    ");
            procSPBalance.Append(" exec sp_LEDGER_Insert @sn, @firm, @value2, @DDATE, @DDATE, @jmaster_vrtype, @NARATION, @tds, 0, @jmaster_vrno, @R_NO, 0, 0, 0, '0', 0    ");
            procSPBalance.Append(" exec sp_LEDGER_Insert @sn, @firm, @PT_CODE, @DDATE, @DDATE, @jmaster_vrtype, @NARATION, 0, @tds,  @jmaster_vrno, @R_NO, 0, 0, 0, '0', 0   ");
            procSPBalance.Append(" end   ");
            procSPBalance.Append("    ");
            procSPBalance.Append("    ");
            procSPBalance.Append("    ");
            procSPBalance.Append("   commit transaction   ");
            procSPBalance.Append(" end try    ");
            procSPBalance.Append(" begin catch    ");
            procSPBalance.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            procSPBalance.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            // RAISERROR at severity 16 inside the CATCH block does not stop execution, so the
            // rollback still runs after the error is sent to the caller.
            procSPBalance.Append("     raiserror(@err_msg,16,1)   ");
            procSPBalance.Append("         rollback transaction   ");
            procSPBalance.Append(" end catch   ");
            procSPBalance.Append(" end ");

            try
            {
                // This fails if sp_CashReceiptUpdate already exists, which is why DropProc comes
                // first. The failure is logged with status 0 rather than thrown to the caller.
                DapperHelper.ExecuteSqlStatement(procSPBalance.ToString(), null);
                SharedModify.PostModifyLog("sp_CashReceiptUpdate", 1, "Success", "api/CashReceiptUpdate", 886);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_CashReceiptUpdate", 0, e.Message, "api/CashReceiptUpdate", 886);
            }
        }
        public void CashReceiptDelete()
        {
            StringBuilder procSPBalance = new StringBuilder();
            // Creates sp_CashReceiptDelete, which removes receipt @r_no and every ledger and
            // division-ledger row posted under it, in one transaction.
            procSPBalance.Append(" create  proc sp_CashReceiptDelete @r_no varchar(11) ");
            procSPBalance.Append(" as ");
            procSPBalance.Append(" begin ");
            procSPBalance.Append(" begin try  ");
            procSPBalance.Append(" begin transaction ");
            procSPBalance.Append("  ");
            // An unknown receipt number raises a severity 16 error inside the TRY block, which
            // jumps to the CATCH block. The error is then re-raised and the open transaction
            // rolled back, so the RETURN is not reached.
            procSPBalance.Append(" if not exists (select 1 from rbook where r_no = @r_no) ");
            procSPBalance.Append(" begin ");
            procSPBalance.Append(" raiserror('Receipt number %s not found!!',16,1,@r_no) ");
            procSPBalance.Append(" return ");
            procSPBalance.Append(" end ");
            procSPBalance.Append("  ");
            // Rows are deleted by key alone, so a receipt that has no ledger rows still has its
            // rbook row removed.
            procSPBalance.Append(" delete from rbook where  r_no=@r_no ");
            procSPBalance.Append(" delete from ledger where  inv_no=@r_no ");
            procSPBalance.Append(" delete from DIVISION_ledger where  inv_no=@r_no ");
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

            try
            {
                // Success and failure are both recorded through PostModifyLog with the procedure
                // name, route text and the same constant as the other create methods. The caller
                // gets no return value or exception to show the outcome.
                DapperHelper.ExecuteSqlStatement(procSPBalance.ToString(), null);
                SharedModify.PostModifyLog("sp_CashReceiptDelete", 1, "Success", "api/CashReceiptDelete", 886);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_CashReceiptDelete", 0, e.Message, "api/CashReceiptDelete", 886);
            }
        }
    }
}
