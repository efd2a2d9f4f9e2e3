/*
 * Installs the sp_CashFromCashier stored procedure in the connected database. DropProc removes any
 * existing copy, then CashFromCashier sends the CREATE PROC batch and records the result through
 * SharedModify.PostModifyLog. DropProc has to run first, because CREATE PROC fails while a
 * procedure of that name exists. That failure would only be logged with status 0.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment
{
    public class CashFromCashierModify
    {
        /// <summary>
        /// The LIKE test matches any procedure whose name contains this text, not only the exact
        /// name. Any error from the batch is caught and written to the console, so the caller sees
        /// no exception.
        /// </summary>
        public void DropProc()
        {
            StringBuilder _Sql = new StringBuilder();
            _Sql.Append(@" if exists (select name from sys.procedures ");
            _Sql.Append(@" where (name like '%sp_CashFromCashier%' ) ");
            _Sql.Append(@" ) ");
            _Sql.Append(@" begin ");
            _Sql.Append(@" drop proc sp_CashFromCashier   ");
            _Sql.Append(@" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(_Sql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        public void CashFromCashier()
        {
            StringBuilder _Sql = new StringBuilder();
            _Sql.Append(@" create proc sp_CashFromCashier @vr_no varchar(11), @ddate datetime, @teller_id int, @debit float, @credit float, @billtime varchar(11), @userid int, @vr_type varchar(2), ");
            _Sql.Append(@" @fy varchar(2), @firm int, @ac_code int, @cashier bit ");
            _Sql.Append(@" as ");
            _Sql.Append(@" begin ");
            _Sql.Append(@"  begin try  ");
            _Sql.Append(@"             begin transaction  ");
            // Only @debit is stored as an amount; the credit column is always written as 0,
            // whatever @credit holds. This single insert is the only work inside the transaction.
            _Sql.Append(@" insert into teller_ledger (vr_no, ddate, teller_id, debit, credit, billtime, userid, vr_type, fy , firm, ac_code, cashier )  ");
            _Sql.Append(@"  values (@vr_no, @ddate, @teller_id, @debit, 0, @billtime, @userid, @vr_type, @fy , @firm, @ac_code, @cashier ) ");
            _Sql.Append(@" commit transaction ");
            _Sql.Append(@"      end try  ");
            _Sql.Append(@"     begin catch  ");
            _Sql.Append(@"     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            _Sql.Append(@"   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            _Sql.Append(@" ");
            _Sql.Append(@"     raiserror(@err_msg,16,1) ");
            _Sql.Append(@"         rollback transaction ");
            _Sql.Append(@"             end catch ");
            _Sql.Append(@" end ");
            _Sql.Append(@" ");
            try
            {
                DapperHelper.ExecuteSqlStatement(_Sql.ToString());
                // The log call gets status 1 with "Success" after creation, or 0 with the
                // exception text on failure. The other arguments are the same in both calls.
                SharedModify.PostModifyLog("sp_CashFromCashier", 1, "Success", "api/CashFromCashierInsert", 764);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_CashFromCashier", 0, ex.Message, "api/CashFromCashierInsert", 764);
            }
        }
    }
}
