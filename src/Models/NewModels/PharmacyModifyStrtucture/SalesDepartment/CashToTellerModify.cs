/*
 * Creates, through DapperHelper, the SQL Server procedures that record a cash handover to a teller
 * and read one back. DropProc removes any earlier copies, so it has to run before the three create
 * methods, because a CREATE on an existing name fails. sp_CashToTellerInsert builds the voucher
 * number and calls sp_CASHHANDOVERInsert to store the cashhandover row. It then writes two
 * balancing Ledger rows, all inside one transaction, and sp_CashToTellerSelect reads a row back by
 * voucher number. Each create method reports through SharedModify.PostModifyLog, while DropProc
 * only prints its errors to the console.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment
{
    public class CashToTellerModify
    {
        /// <summary>
        /// Drops the three procedures one at a time, each in its own try block, so a failure on one
        /// still lets the others be dropped. The existence test uses LIKE with wildcards, so it
        /// matches any procedure whose name contains the text; the DROP then names the exact
        /// procedure.
        /// </summary>
        public void DropProc()
        {
            StringBuilder build = new StringBuilder();
            build.Append(" if exists (select name from sys.procedures ");
            build.Append(" where (name like '%sp_CASHHANDOVERInsert%' ) ");
            build.Append(" ) ");
            build.Append(" begin ");
            build.Append(" drop proc sp_CASHHANDOVERInsert   ");
            build.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(build.ToString());
            }
            catch (Exception ex)
            {
                // Errors are printed and swallowed, never logged or rethrown, so a caller cannot
                // tell that a drop failed.
                Console.Write("Error info:" + ex.Message);
            }

            // Clear empties the builder so the next statement does not carry the previous text
            // with it.
            build.Clear();
            build.Append(" if exists (select name from sys.procedures ");
            build.Append(" where (name like '%sp_CashToTellerInsert%' ) ");
            build.Append(" ) ");
            build.Append(" begin ");
            build.Append(" drop proc sp_CashToTellerInsert   ");
            build.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(build.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            build.Clear();
            build.Append(" if exists (select name from sys.procedures ");
            build.Append(" where (name like '%sp_CashToTellerSelect%' ) ");
            build.Append(" ) ");
            build.Append(" begin ");
            build.Append(" drop proc sp_CashToTellerSelect   ");
            build.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(build.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }


        /// <summary>
        /// Creates the procedure that inserts one cashhandover row from its parameters, column for
        /// column in the same order as the value list. It computes nothing itself; the caller
        /// supplies the voucher number and every amount.
        /// </summary>
        public void CashHandOverInsert()
        {
            StringBuilder build = new StringBuilder();
            build.Append("  CREATE procedure sp_CASHHANDOVERInsert      ");
            build.Append("  @vr_no char(11)  ,      ");
            build.Append("  @firm tinyint,      ");
            build.Append("  @fy char(1),      ");
            build.Append("  @ddate datetime,      ");
            build.Append("  @entry_date datetime,      ");
            build.Append("  @entry_userid int,      ");
            build.Append("  @cash_received numeric(16,2),      ");
            build.Append("  @counter_cash numeric(16,2),      ");
            build.Append("  @sales numeric(16,2),      ");
            build.Append("  @card numeric(16,2),      ");
            build.Append("  @receipt numeric(16,2),      ");
            build.Append("  @drnote numeric(16,2),      ");
            build.Append("  @cashin numeric(16,2),      ");
            build.Append("  @salesreturn numeric(16,2),      ");
            build.Append("  @cashout numeric(16,2),      ");
            build.Append("  @crnote numeric(16,2),      ");
            build.Append("  @purch numeric(16,2),      ");
            build.Append("  @previous_handover numeric(16,2),      ");
            build.Append("  @netcash numeric(16,2),      ");
            build.Append("  @cash numeric(16,2),      ");
            build.Append("  @adjust numeric(16,2) ,      ");
            build.Append("  @userid int,      ");
            build.Append("  @billtime varchar(15)      ");
            build.Append("  as      ");
            build.Append("         begin try     ");
            build.Append("             begin transaction     ");
            build.Append("    ");
            build.Append("  insert into cashhandover      ");
            build.Append("  (vr_no, firm, fy, ddate, entry_date, entry_userid, cash_received , counter_cash, sales, card, receipt, drnote, cashin, salesreturn,      ");
            build.Append("  cashout, crnote, purch, previous_handover, netcash, cash, adjust, userid, billtime )      ");
            build.Append("  values      ");
            build.Append("  (@vr_no, @firm, @fy, @ddate, @entry_date, @entry_userid, @cash_received , @counter_cash, @sales, @card, @receipt, @drnote, @cashin, @salesreturn,      ");
            build.Append("  @cashout, @crnote, @purch, @previous_handover, @netcash, @cash, @adjust, @userid, @billtime )      ");
            build.Append("     commit transaction     ");
            build.Append("             end try     ");
            // Any insert error lands here, and the original message is raised again at severity 16
            // before the rollback, so the caller sees the real error text.
            build.Append("             begin catch     ");
            build.Append("             declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)     ");
            build.Append("             select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()     ");
            build.Append("             raiserror(@err_msg,16,1)     ");
            build.Append("             rollback transaction     ");
            build.Append("             end catch  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(build.ToString());
                // Status 1 and "Success" are logged only after ExecuteSqlStatement returns without
                // throwing.
                SharedModify.PostModifyLog("sp_CASHHANDOVERInsert", 1, "Success", " ", 759);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                // On failure, for example when the procedure still exists because DropProc did not
                // run first, the exception message is logged with status 0.
                SharedModify.PostModifyLog("sp_CASHHANDOVERInsert", 0, ex.Message, " ", 759);
            }
        }

        /// <summary>
        /// Creates the teller handover entry point. Unlike sp_CASHHANDOVERInsert it takes no
        /// voucher number but builds one, and it takes a narration that goes only to the ledger
        /// rows.
        /// </summary>
        public void CashToTellerInsert()
        {
            StringBuilder build = new StringBuilder();
            build.Append("    ");
            build.Append(" create proc sp_CashToTellerInsert   ");
            build.Append(" @firm tinyint,   ");
            build.Append(" @ddate datetime,   ");
            build.Append(" @entry_date datetime,   ");
            build.Append(" @entry_userid int,   ");
            build.Append(" @cash_received numeric(16,2),   ");
            build.Append(" @counter_cash numeric(16,2),   ");
            build.Append(" @sales numeric(16,2),   ");
            build.Append(" @card numeric(16,2),   ");
            build.Append(" @receipt numeric(16,2),   ");
            build.Append(" @drnote numeric(16,2),   ");
            build.Append(" @cashin numeric(16,2),   ");
            build.Append(" @salesreturn numeric(16,2),   ");
            build.Append(" @cashout numeric(16,2),   ");
            build.Append(" @crnote numeric(16,2),   ");
            build.Append(" @purch numeric(16,2),   ");
            build.Append(" @previous_handover numeric(16,2),   ");
            build.Append(" @netcash numeric(16,2),   ");
            build.Append(" @cash numeric(16,2),   ");
            build.Append(" @adjust numeric(16,2),   ");
            build.Append(" @userid int,   ");
            build.Append(" @billtime varchar(11),   ");
            build.Append(" @naration varchar(30)   ");
            build.Append(" as   ");
            build.Append(" begin   ");
            build.Append(" begin try    ");
            build.Append(" begin transaction   ");
            build.Append("    ");
            build.Append(" declare @br varchar(11),@mr varchar(7),@vr_no varchar(11), @fy varchar(1),  @firmType varchar(1), @vr_type varchar(2), @ac_code int   ");
            // The highest existing seven-digit counter across all of cashhandover is taken. It is not filtered
            // by firm or prefix, so one counter runs for every firm.
            build.Append(" SELECT @br = MAX(RIGHT(vr_no, 7)) FROM cashhandover WITH (UPDLOCK, HOLDLOCK)   ");
            // The prefix and the cash account come from config rows, and the firm type comes from
            // FIRMS. If a lookup finds no row, that variable stays NULL, and under the default
            // null concatenation setting the built voucher number is NULL as well.
            build.Append(" select @fy = value from config where item = 'PREFIX'   ");
            build.Append(" SELECT @firmType = FirmType from FIRMS where firm = @firm   ");
            build.Append(" select @ac_code = value from config where item = 'CASHONHAND'   ");
            build.Append(" set @vr_type = 'CC'   ");
            build.Append("    ");
            // An empty cashhandover table gives a NULL maximum, so numbering starts at suffix
            // 0000001.
            build.Append(" IF @br IS NULL       ");
            build.Append(" BEGIN       ");
            build.Append("    SET @br =@fy+ @firmType+@vr_type+'0000001'       ");
            build.Append("    select @vr_no =  @br       ");
            build.Append(" END         ");
            build.Append("  else       ");
            build.Append("     begin           ");
            // Example: a highest suffix of '0000041' casts to 41 and becomes 42. Padding with
            // zeros and keeping the right seven characters gives '0000042', so the voucher is
            // prefix + firm type + 'CC' + '0000042', eleven characters when prefix and firm type
            // are one character each. The lock hints on the maximum read last until the
            // transaction ends, so another caller taking the same locks waits instead of reading
            // the same maximum.
            build.Append("   SELECT @mr = RIGHT('0000000' + CAST(CAST(RIGHT(@br, 7) AS INT) + 1 AS VARCHAR(7)), 7);             ");
            build.Append("   select @vr_no =  @fy+ @firmType+@vr_type+@mr     ");
            build.Append("   end   ");
            build.Append("    ");
            // The nested call runs inside this procedure's open transaction. Its own commit only
            // lowers the transaction count, so the handover row becomes permanent only when the
            // outer commit runs.
            build.Append(" exec sp_CASHHANDOVERInsert @vr_no, @firm, @fy, @ddate, @entry_date, @entry_userid, @cash_received, @counter_cash, @sales, @card, @receipt, @drnote, @cashin, @salesreturn, @cashout, @crnote,   ");
            build.Append(" @purch, @previous_handover, @netcash, @cash, @adjust, @userid, @billtime   ");
            build.Append("    ");
            build.Append(" declare @sn int   ");
            // isnull turns the maximum of an empty ledger into 0, so the first row gets sn 1. The
            // lock hints keep the range held until commit.
            build.Append(" set @sn = isnull((select max(sn) from ledger WITH (UPDLOCK, HOLDLOCK)),0)+1   ");
            build.Append("    ");
            // Two rows form a balanced pair under the same voucher number: the cash-on-hand
            // account from config is debited and account code 0 is credited, each for
            // @cash_received. @vr_no also fills inv_no, and @ddate fills both date columns.
            build.Append(" insert into Ledger (sn, firm, vr_no, ddate, ddate1, ac_code, inv_no, naration, debit, credit, vr_type  )   ");
            build.Append(" values (@sn, @firm, @vr_no, @ddate, @ddate, @ac_code, @vr_no, @naration, @cash_received, 0, @vr_type)   ");
            build.Append("    ");
            // sn is read again after the first insert, so the second row gets the next number,
            // e.g. 500 then 501. No isnull is needed here because the ledger now holds at least
            // one row.
            build.Append(" set @sn = (select max(sn) from ledger) + 1   ");
            build.Append(" insert into Ledger (sn, firm, vr_no, ddate, ddate1, ac_code, inv_no, naration, debit, credit, vr_type  )   ");
            build.Append(" values (@sn, @firm, @vr_no, @ddate, @ddate, 0, @vr_no, @naration, 0, @cash_received, @vr_type)   ");
            build.Append("    ");
            build.Append(" commit transaction   ");
            build.Append(" end try    ");
            build.Append(" begin catch    ");
            build.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            build.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            build.Append("     raiserror(@err_msg,16,1)   ");
            build.Append("         rollback transaction   ");
            build.Append(" end catch   ");
            build.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(build.ToString());
                SharedModify.PostModifyLog("sp_CashToTellerInsert", 1, "Success", "api/CashToTellerInsert", 759);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_CashToTellerInsert", 0, ex.Message, "api/CashToTellerInsert", 759);
            }
        }
        /// <summary>
        /// Creates the reader that returns every cashhandover column for one voucher. It adds
        /// calendar dates for the document and entry dates, and user names for the handling and
        /// entering users.
        /// </summary>
        public void CashToTellerSelect()
        {
            StringBuilder build = new StringBuilder();
            build.Append("    ");
            build.Append(" create  proc sp_CashToTellerSelect @vr_no varchar(11)   ");
            build.Append(" as   ");
            build.Append(" begin   ");
            build.Append("  select a.*, b.bs_date , c.bs_date as bs_entry_date,     ");
            // balance is what is left of the net cash after the cash handed over and the
            // adjustment: netcash 5000, cash 4800 and adjust 150 give 50.
            build.Append("  netcash-cash-adjust as balance,    ");
            build.Append("  d.username, e.username as entry_username    ");
            build.Append("  from cashhandover a    ");
            // Left joins keep the handover row when a date has no calendar entry or a user id has
            // no userlist row; those extra columns are then NULL.
            build.Append("  left join calendar b on a.ddate=b.ad_date     ");
            build.Append("  left join calendar c on a.entry_date=c.ad_date    ");
            build.Append("  left join userlist d on a.userid=d.userid    ");
            build.Append("  left join userlist e on a.entry_userid=e.userid    ");
            build.Append("   where vr_no=@vr_no   ");
            build.Append(" end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(build.ToString());
                SharedModify.PostModifyLog("sp_CashToTellerSelect", 1, "Success", "api/CashToTellerSelect", 759);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_CashToTellerSelect", 0, ex.Message, "api/CashToTellerSelect", 759);
            }
        }
    }
}
