/*
 * Creates, through raw SQL text run by DapperHelper.ExecuteSqlStatement, the stored procedures
 * that insert, update, list, search, total and delete rows of the OP_BAL opening-balance table.
 * DropProc removes any existing copies first, and each other method then issues one CREATE
 * PROCEDURE statement. The methods must run in that order, because a CREATE fails when a procedure
 * of that name already exists. No state is shared: every method builds its own StringBuilder. Each
 * create method reports its outcome through SharedModify.PostModifyLog, with status 1 and
 * "Success", or status 0 and the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.AccountModifyStructure.Catalogue.AccountSetup.OpeningBalanceEntry {

    /// <summary>
    /// Has no fields, so its methods can be called on any instance in any order. The only order
    /// that matters is DropProc before the create methods.
    /// </summary>
    public class OpeningBalanceEntryModify {

        /// <summary>
        /// Drops the seven procedures that the create methods below define, one statement per
        /// procedure. Each statement is guarded by an existence check against sys.procedures, so a
        /// procedure that is already gone is skipped rather than raising an error. Nothing is
        /// logged through PostModifyLog here; failures only reach the console.
        /// </summary>
        public void DropProc() {
            // A single builder is reused for all seven statements and is cleared between them.
            StringBuilder Sql = new StringBuilder();
            Sql.Append(" if exists (select name from sys.procedures ");
            Sql.Append(" where (name like '%sp_OP_BALInsert%' ) ");
            Sql.Append(" ) ");
            Sql.Append(" begin ");
            Sql.Append(" drop proc sp_OP_BALInsert   ");
            Sql.Append(" end ");

            // Each statement runs in its own try block, so a failure on one procedure is printed
            // and the remaining drops still run.
            try {
                DapperHelper.ExecuteSqlStatement(Sql.ToString(), null);
            }
            catch (Exception Ex) {
                Console.Write("Error info:" + Ex.Message);
            }

            // Without this Clear the next statement would be appended to the previous text and
            // sent as one combined batch.
            Sql.Clear();
            Sql.Append(" if exists (select name from sys.procedures ");
            Sql.Append(" where (name like '%sp_OP_BALUpdate%' ) ");
            Sql.Append(" ) ");
            Sql.Append(" begin ");
            Sql.Append(" drop proc sp_OP_BALUpdate   ");
            Sql.Append(" end ");

            try {
                DapperHelper.ExecuteSqlStatement(Sql.ToString(), null);
            }
            catch (Exception Ex) {
                Console.Write("Error info:" + Ex.Message);
            }

            Sql.Clear();
            Sql.Append(" if exists (select name from sys.procedures ");
            Sql.Append(" where (name like '%sp_OP_BALSelect%' ) ");
            Sql.Append(" ) ");
            Sql.Append(" begin ");
            Sql.Append(" drop proc sp_OP_BALSelect   ");
            Sql.Append(" end ");

            try {
                DapperHelper.ExecuteSqlStatement(Sql.ToString(), null);
            }
            catch (Exception Ex) {
                Console.Write("Error info:" + Ex.Message);
            }

            Sql.Clear();
            Sql.Append(" if exists (select name from sys.procedures ");
            Sql.Append(" where (name like '%sp_OP_BAL_InsertSelectbyBalanceandFirm%' ) ");
            Sql.Append(" ) ");
            Sql.Append(" begin ");
            Sql.Append(" drop proc sp_OP_BAL_InsertSelectbyBalanceandFirm   ");
            Sql.Append(" end ");

            try {
                DapperHelper.ExecuteSqlStatement(Sql.ToString(), null);
            }
            catch (Exception Ex) {
                Console.Write("Error info:" + Ex.Message);
            }

            Sql.Clear();
            Sql.Append(" if exists (select name from sys.procedures ");
            Sql.Append(" where (name like '%sp_TotalDebitbyFirm%' ) ");
            Sql.Append(" ) ");
            Sql.Append(" begin ");
            Sql.Append(" drop proc sp_TotalDebitbyFirm   ");
            Sql.Append(" end ");

            try {
                DapperHelper.ExecuteSqlStatement(Sql.ToString(), null);
            }
            catch (Exception Ex) {
                Console.Write("Error info:" + Ex.Message);
            }

            Sql.Clear();
            Sql.Append(" if exists (select name from sys.procedures ");
            Sql.Append(" where (name like '%sp_TotalCreditByFirm%' ) ");
            Sql.Append(" ) ");
            Sql.Append(" begin ");
            Sql.Append(" drop proc sp_TotalCreditByFirm   ");
            Sql.Append(" end ");

            try {
                DapperHelper.ExecuteSqlStatement(Sql.ToString(), null);
            }
            catch (Exception Ex) {
                Console.Write("Error info:" + Ex.Message);
            }

            Sql.Clear();
            Sql.Append(" if exists (select name from sys.procedures ");
            Sql.Append(" where (name like '%sp_OP_BALDelete%' ) ");
            Sql.Append(" ) ");
            Sql.Append(" begin ");
            Sql.Append(" drop proc sp_OP_BALDelete   ");
            Sql.Append(" end ");

            try {
                DapperHelper.ExecuteSqlStatement(Sql.ToString(), null);
            }
            catch (Exception Ex) {
                Console.Write("Error info:" + Ex.Message);
            }
        }

        /// <summary>
        /// Defines sp_OP_BALInsert, which adds one OP_BAL row for the given date, account, firm,
        /// balance, last balance, budget and fy values. The key is generated inside the procedure
        /// rather than taken from the caller.
        /// </summary>
        public void OpbalInsert() {
            StringBuilder Sql = new StringBuilder();

            Sql.Append("    ");
            // CREATE PROCEDURE raises an error if sp_OP_BALInsert still exists, which is why
            // DropProc has to run first. That error is caught below and logged with status 0.
            Sql.Append(" CREATE procedure sp_OP_BALInsert(   ");
            Sql.Append("  @sn int  ,   ");
            Sql.Append("  @dDATE smalldatetime ,   ");
            Sql.Append("  @AC_CODE smallint ,   ");
            Sql.Append("  @FIRM smallint ,   ");
            Sql.Append("  @BALANCE numeric(16, 4) ,   ");
            Sql.Append("  @LASTBAL numeric(16, 4) ,   ");
            Sql.Append("  @BUDGET numeric(16, 4) ,   ");
            Sql.Append("  @fy varchar(1)    ");
            Sql.Append("  ");
            Sql.Append(" )   ");
            Sql.Append(" as   ");
            Sql.Append(" begin    ");
            // The key lookup and the insert share one transaction, and the catch block further
            // down rolls it back.
            Sql.Append("    begin try        ");
            Sql.Append("     begin transaction        ");
            Sql.Append("    ");
            Sql.Append("    ");
            // The next key is the current highest sn plus one. For example, with existing sn
            // values 1 to 7 the new row gets 8. On an empty table max(sn) is null, so isnull turns
            // it into 1.
            Sql.Append(" declare @max_sn int   ");
            Sql.Append(" select @max_sn =  max(sn)+1 from OP_BAL   ");
            Sql.Append(" set @max_sn=isnull(@max_sn,1)   ");
            Sql.Append("    ");
            Sql.Append(" insert into OP_BAL (   ");
            Sql.Append("  sn  ,   ");
            Sql.Append("  dDATE  ,   ");
            Sql.Append("  AC_CODE  ,   ");
            Sql.Append("  FIRM ,   ");
            Sql.Append("  BALANCE ,   ");
            Sql.Append("  LASTBAL ,   ");
            Sql.Append("  BUDGET ,   ");
            Sql.Append("  fy     ");
            Sql.Append("   ");
            Sql.Append(" )   ");
            Sql.Append("    ");
            Sql.Append(" values(   ");
            // The stored key is the computed @max_sn.
            Sql.Append("  @max_sn  ,   ");
            Sql.Append("  @dDATE  ,   ");
            Sql.Append("  @AC_CODE  ,   ");
            Sql.Append("  @FIRM ,   ");
            Sql.Append("  @BALANCE ,   ");
            Sql.Append("  @LASTBAL ,   ");
            Sql.Append("  @BUDGET ,   ");
            Sql.Append("  @fy     ");
            Sql.Append("   ");
            Sql.Append(" )   ");
            Sql.Append("  commit transaction       ");
            Sql.Append("  end try        ");
            // On any error the message is read with ERROR_MESSAGE and re-raised at severity 16,
            // which the caller receives as an error. The transaction is then rolled back.
            Sql.Append("   begin catch        ");
            Sql.Append("   declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            Sql.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()        ");
            Sql.Append("      raiserror(@err_msg,16,1)       ");
            Sql.Append("          ");
            Sql.Append("   rollback transaction       ");
            Sql.Append("          ");
            Sql.Append("  end catch       ");
            Sql.Append(" end ");

            // A successful CREATE is logged with status 1 and "Success". An exception is printed
            // to the console and logged with status 0 and its message, using the same procedure
            // name and route text in both cases.
            try {
                DapperHelper.ExecuteSqlStatement(Sql.ToString(), null);

                SharedModifyStructure.SharedModify.PostModifyLog("sp_OP_BALInsert", 1, "Success", "api/OpbalInsert", 466);
            }
            catch (Exception Ex) {
                Console.Write("Error info:" + Ex.Message);

                SharedModifyStructure.SharedModify.PostModifyLog("sp_OP_BALInsert", 0, Ex.Message, "api/OpbalInsert", 466);
            }
        }

        public void OpbalUpdate() {
            StringBuilder Sql = new StringBuilder();

            Sql.Append(" create procedure sp_OP_BALUpdate(   ");
            Sql.Append("  @sn int  ,   ");
            Sql.Append("  @dDATE smalldatetime ,   ");
            Sql.Append("  @AC_CODE smallint ,   ");
            Sql.Append("  @FIRM smallint ,   ");
            Sql.Append("  @BALANCE numeric(16, 4) ,   ");
            Sql.Append("  @LASTBAL numeric(16, 4) ,   ");
            Sql.Append("  @BUDGET numeric(16, 4) ,   ");
            Sql.Append("  @fy varchar(1)    ");
            Sql.Append("  ");
            Sql.Append("    ");
            Sql.Append(" )   ");
            Sql.Append("    ");
            Sql.Append(" as   ");
            Sql.Append(" begin   ");
            Sql.Append("    begin try        ");
            Sql.Append("     begin transaction        ");
            Sql.Append("    ");
            // All seven columns are set from the parameters, so a caller has to pass the current
            // values even for fields it does not mean to change. When no row has the given sn,
            // nothing changes and no error is raised.
            Sql.Append(" update op_bal    ");
            Sql.Append(" set firm=@FIRM,    ");
            Sql.Append("  ac_code=@AC_CODE,    ");
            Sql.Append("  ddate=@dDATE,   ");
            Sql.Append("  lastbal=@LASTBAL,    ");
            Sql.Append("  budget=@BUDGET,    ");
            Sql.Append("  balance=@BALANCE,    ");
            Sql.Append("  fy=@fy    ");
            Sql.Append("  where sn=@sn   ");
            Sql.Append("    ");
            Sql.Append("  commit transaction       ");
            Sql.Append("  end try        ");
            Sql.Append("   begin catch        ");
            Sql.Append("   declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            Sql.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()        ");
            Sql.Append("      raiserror(@err_msg,16,1)       ");
            Sql.Append("          ");
            Sql.Append("   rollback transaction       ");
            Sql.Append("          ");
            Sql.Append("  end catch       ");
            Sql.Append(" end    ");
            Sql.Append("    ");

            try {
                DapperHelper.ExecuteSqlStatement(Sql.ToString(), null);

                SharedModifyStructure.SharedModify.PostModifyLog("sp_OP_BALUpdate", 1, "Success", "api/Opbal1/Update", 466);
            }
            catch (Exception Ex) {
                Console.Write("Error info:" + Ex.Message);

                SharedModifyStructure.SharedModify.PostModifyLog("sp_OP_BALUpdate", 0, Ex.Message, "api/Opbal1/Update", 466);
            }
        }

        /// <summary>
        /// Defines sp_OP_BALSelect, which lists the OP_BAL rows of one firm. For each account it
        /// shows the account name, debit and credit totals, last balance and budget.
        /// </summary>
        public void OpbalSelect() {
            StringBuilder Sql = new StringBuilder();

            Sql.Append("     ");
            Sql.Append(" CREATE procedure sp_OP_BALSelect   ");
            Sql.Append(" @firm int   ");
            Sql.Append(" as   ");
            Sql.Append("    ");
            Sql.Append("  select a.ac_code,  b.particular,     ");
            // Debit is the sum of that account's positive balances for the firm, and Credit is the
            // negated sum of its negative ones. Both fall back to 0 when there are none. For
            // example, if account 12 has balances 100 and -40 in firm 2, each of its rows shows
            // Debit 100 and Credit 40, because the subqueries total the whole account rather than
            // the current row.
            Sql.Append("  ISNULL((select sum(balance) from op_bal where balance>0 and a.ac_code=ac_code AND firm=@firm group by ac_code ),0) as Debit,    ");
            Sql.Append("  ISNULL((select -sum(balance) from op_bal where balance<0 and a.ac_code=ac_code and firm=@firm group by ac_code ),0) as Credit,    ");
            Sql.Append("  lastbal, budget    ");
            // A left join keeps OP_BAL rows whose account code has no ac_code entry; their
            // particular comes back null.
            Sql.Append("  from op_bal a left join ac_code b on a.ac_code=b.ac_code    ");
            Sql.Append("  where a.firm=@firm ");

            try {
                DapperHelper.ExecuteSqlStatement(Sql.ToString(), null);

                SharedModifyStructure.SharedModify.PostModifyLog("sp_OP_BALSelect", 1, "Success", "api/Opbal/Select", 466);
            }
            catch (Exception Ex) {
                Console.Write("Error info:" + Ex.Message);

                SharedModifyStructure.SharedModify.PostModifyLog("sp_OP_BALSelect", 0, Ex.Message, "api/Opbal/Select", 466);
            }
        }

        /// <summary>
        /// Defines sp_OP_BAL_InsertSelectbyBalanceandFirm, which returns one firm's opening-balance
        /// rows matching a search text. Each row is split into debit and credit columns according
        /// to the sign of its balance.
        /// </summary>
        public void OpbalSelectbyfirmandbalance() {
            StringBuilder Sql = new StringBuilder();

            Sql.Append(" CREATE procedure sp_OP_BAL_InsertSelectbyBalanceandFirm    ");
            Sql.Append(" @firm int,@search varchar(50)   ");
            Sql.Append(" as   ");
            Sql.Append(" begin   ");
            Sql.Append("    ");
            // Multiplying sn, ac_code and firm by 1.00 returns them as decimal values rather than
            // integers. Positive balances go in the debit column, and credit is fixed at 0.
            Sql.Append(" select b.sb_code, b.debtor, b.supplier, a.sn *1.00 as sn, a.ddate, b.ref_code, b.ac_type, a.ac_code*1.00 as ac_code, b.particular,  a.firm*1.00 as firm , a.balance as debit, 0 as credit, lastbal, a.budget, a.fy, a.balance    ");
            Sql.Append("  from op_bal a    ");
            Sql.Append("  left join    ");
            Sql.Append("  ac_code_view b on a.ac_code=b.ac_code    ");
            // Only rows with a balance above zero belong to this half of the union. Rows with
            // exactly zero balance match neither half and are not returned.
            Sql.Append("  where a.balance>0 and a.firm=@firm   ");
            // A row matches when the search text appears anywhere in the account code or in the
            // upper-cased account name. If @search is null, the concatenated pattern is null and
            // no row matches.
            Sql.Append("  and ( a.ac_code like '%'+@search+'%' or upper(b.particular) like '%'+@search+'%')   ");
            Sql.Append("  union all    ");
            // The second half takes negative balances and reports their absolute value as credit,
            // so a balance of -250 shows debit 0 and credit 250. The signed value is still
            // returned in the balance column.
            Sql.Append(" select b.sb_code, b.debtor, b.supplier,  a.sn *1.00 as sn, a.ddate, b.ref_code, b.ac_type, a.ac_code*1.00 as ac_code, b.particular,  a.firm*1.00 as firm , 0 as debit, abs(a.balance) as credit, lastbal, a.budget, a.fy, a.balance    ");
            Sql.Append(" from op_bal a    ");
            Sql.Append("  left join    ");
            Sql.Append("  ac_code_view b on a.ac_code=b.ac_code    ");
            Sql.Append("  where a.balance<0 and a.firm=@firm   ");
            Sql.Append("  and ( a.ac_code like '%'+@search+'%' or upper(b.particular) like '%'+@search+'%')   ");
            // This ORDER BY sorts the combined result of both halves, by account type and then by
            // account name.
            Sql.Append("  order by ac_type, particular    ");
            Sql.Append(" end ");

            try {
                DapperHelper.ExecuteSqlStatement(Sql.ToString(), null);

                SharedModifyStructure.SharedModify.PostModifyLog("sp_OP_BAL_InsertSelectbyBalanceandFirm", 1, "Success", "api/OpbalSelectbyfirmandbalance", 466);
            }
            catch (Exception Ex) {
                Console.Write("Error info:" + Ex.Message);

                SharedModifyStructure.SharedModify.PostModifyLog("sp_OP_BAL_InsertSelectbyBalanceandFirm", 0, Ex.Message, "api/OpbalSelectbyfirmandbalance", 466);
            }
        }

        /// <summary>
        /// Defines sp_TotalDebitbyFirm, which sums the positive balances of one firm, restricted by
        /// the same search rule as the search procedure above. The debit total therefore agrees
        /// with the debit column that procedure lists.
        /// </summary>
        public void OpbalDebit() {
            StringBuilder Sql = new StringBuilder();

            Sql.Append("    ");
            Sql.Append(" CREATE procedure sp_TotalDebitbyFirm    ");
            Sql.Append(" (@firm int,@search varchar(50))   ");
            Sql.Append(" as   ");
            Sql.Append(" begin   ");
            // Unlike sp_OP_BALSelect, this sum has no isnull. When no row matches it returns a
            // single row whose debit is null, not 0.
            Sql.Append(" select sum(a.balance) as debit    ");
            Sql.Append("  from op_bal a    ");
            Sql.Append("  left join    ");
            Sql.Append("  ac_code_view b on a.ac_code=b.ac_code    ");
            Sql.Append("  where a.balance>0 and a.firm=@firm    ");
            Sql.Append("  and ( a.ac_code like '%'+@search+'%' or upper(b.particular) like '%'+@search+'%')   ");
            Sql.Append(" end ");

            try {
                DapperHelper.ExecuteSqlStatement(Sql.ToString(), null);

                SharedModifyStructure.SharedModify.PostModifyLog("sp_TotalDebitbyFirm", 1, "Success", "api/OpbalDebit", 466);
            }
            catch (Exception Ex) {
                Console.Write("Error info:" + Ex.Message);

                SharedModifyStructure.SharedModify.PostModifyLog("sp_TotalDebitbyFirm", 0, Ex.Message, "api/OpbalDebit", 466);
            }
        }

        /// <summary>
        /// Defines sp_TotalCreditByFirm, the credit counterpart of sp_TotalDebitbyFirm, with the
        /// same firm and search filters.
        /// </summary>
        public void OpbalCredit() {
            StringBuilder Sql = new StringBuilder();

            Sql.Append("    ");
            Sql.Append(" CREATE procedure sp_TotalCreditByFirm (@firm int,@search varchar(50))   ");
            Sql.Append(" as   ");
            Sql.Append(" begin   ");
            // Summing abs(balance) over negative rows gives a positive credit total; for balances
            // of -40 and -60 it returns 100. When no row matches the result is null.
            Sql.Append("  select sum( abs(a.balance) ) as credit    ");
            Sql.Append("  from op_bal a    ");
            Sql.Append("  left join    ");
            Sql.Append("  ac_code_view b on a.ac_code=b.ac_code    ");
            Sql.Append("  where a.balance<0 and a.firm=@firm    ");
            Sql.Append("  and ( a.ac_code like '%'+@search+'%' or upper(b.particular) like '%'+@search+'%')   ");
            Sql.Append("  end ");

            try {
                DapperHelper.ExecuteSqlStatement(Sql.ToString(), null);

                SharedModifyStructure.SharedModify.PostModifyLog("sp_TotalCreditByFirm", 1, "Success", "api/OpbalCredit", 466);
            }
            catch (Exception Ex) {
                Console.Write("Error info:" + Ex.Message);

                SharedModifyStructure.SharedModify.PostModifyLog("sp_TotalCreditByFirm", 0, Ex.Message, "api/OpbalCredit", 466);
            }
        }

        /// <summary>
        /// Defines sp_OP_BALDelete, which removes the OP_BAL row with the given sn inside a
        /// transaction. Errors are re-raised and rolled back as in the insert procedure.
        /// </summary>
        public void OpbalDelete() {
            StringBuilder Sql = new StringBuilder();

            Sql.Append(" create procedure sp_OP_BALDelete   ");
            Sql.Append(" (@sn int)   ");
            Sql.Append(" as   ");
            Sql.Append(" begin    ");
            Sql.Append("    begin try        ");
            Sql.Append("     begin transaction        ");
            // Deleting an sn that does not exist affects no rows and raises no error.
            Sql.Append(" delete from OP_BAL   ");
            Sql.Append(" where    ");
            Sql.Append(" sn=@sn   ");
            Sql.Append("  commit transaction       ");
            Sql.Append("  end try        ");
            Sql.Append("   begin catch        ");
            Sql.Append("   declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            Sql.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()        ");
            Sql.Append("      raiserror(@err_msg,16,1)       ");
            Sql.Append("          ");
            Sql.Append("   rollback transaction       ");
            Sql.Append("          ");
            Sql.Append("  end catch       ");
            Sql.Append(" end   ");
            Sql.Append("    ");

            try {
                DapperHelper.ExecuteSqlStatement(Sql.ToString(), null);

                SharedModifyStructure.SharedModify.PostModifyLog("sp_OP_BALDelete", 1, "Success", "api/Opbal/Delete", 466);
            }
            catch (Exception Ex) {
                Console.Write("Error info:" + Ex.Message);

                SharedModifyStructure.SharedModify.PostModifyLog("sp_OP_BALDelete", 0, Ex.Message, "api/Opbal/Delete", 466);
            }
        }
    }
}
