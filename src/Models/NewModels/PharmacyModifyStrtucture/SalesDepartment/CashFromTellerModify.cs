/*
 * Installs sp_CashFromTeller, which records a teller's cash movement in teller_ledger under a
 * freshly numbered voucher. DropProc must run before CashFromTeller, whose CREATE PROC batch is
 * rejected while the procedure exists; each creation outcome goes to SharedModify.PostModifyLog.
 * Inside the procedure, the numbering and one or two inserts share a single transaction, so a
 * failure rolls back every row it wrote.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment
{
    public class CashFromTellerModify
    {
        public void DropProc()
        {
            StringBuilder _Sql = new StringBuilder();
            _Sql.Append(@" if exists (select name from sys.procedures ");
            _Sql.Append(@" where (name like '%sp_CashFromTeller%' ) ");
            _Sql.Append(@" ) ");
            _Sql.Append(@" begin ");
            _Sql.Append(@" drop proc sp_CashFromTeller   ");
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

        public void CashFromTeller()
        {
            StringBuilder _Sql = new StringBuilder();
            _Sql.Append(@" create proc sp_CashFromTeller @firm int, @ddate datetime, @teller_id int, @amount float, @billtime varchar(11), @userid int, @bank_deposit bit ");
            _Sql.Append(@" as ");
            _Sql.Append(@" begin ");
            _Sql.Append(@"  begin try  ");
            _Sql.Append(@" begin transaction ");
            _Sql.Append(@" ");
            _Sql.Append(@" declare @br varchar(11),@mr varchar(7),@vr_no varchar(11), @fy varchar(1),  @firmType varchar(1), @vr_type varchar(2), @ac_code int ");
            // TABLOCKX with HOLDLOCK keeps an exclusive lock on teller_ledger until the
            // transaction ends, so two concurrent calls cannot read the same maximum and build the
            // same voucher number. The maximum is taken over the whole table, not per firm or
            // prefix.
            _Sql.Append(@" SELECT @br = MAX(vr_no) FROM teller_ledger WITH (TABLOCKX, HOLDLOCK) ");
            _Sql.Append(@" select @fy = value from config where item = 'PREFIX' ");
            _Sql.Append(@" SELECT @firmType = FirmType from FIRMS where firm = @firm");
            _Sql.Append(@" select @ac_code = value from config where item = 'CASHONHAND' ");
            _Sql.Append(@" set @vr_type = 'TC' ");
            _Sql.Append(@" ");
            _Sql.Append(@" IF @br IS NULL     ");
            _Sql.Append(@" BEGIN     ");
            // The first voucher is prefix, firm type and 'TC' followed by 0000001, and its 1+1+2+7
            // characters fill varchar(11) exactly. If the PREFIX config row or the firm is
            // missing, that NULL part makes the whole number NULL under default settings.
            _Sql.Append(@"    SET @br =@fy+ @firmType+@vr_type+'0000001'     ");
            _Sql.Append(@"    select @vr_no =  @br     ");
            _Sql.Append(@" END       ");
            _Sql.Append(@"  else     ");
            _Sql.Append(@"     begin         ");
            // Takes the last seven characters of the current maximum as a number, adds one and
            // left-pads the result to seven digits. For example, a maximum ending in 0000041 gives
            // 0000042.
            _Sql.Append(@"   SELECT @mr = RIGHT('0000000' + CAST(CAST(RIGHT(@br, 7) AS INT) + 1 AS VARCHAR(7)), 7);           ");
            _Sql.Append(@"   select @vr_no =  @fy+ @firmType+@vr_type+@mr   ");
            _Sql.Append(@"   end ");
            _Sql.Append(@" ");
            _Sql.Append(@" insert into teller_ledger (vr_no, ddate, teller_id, debit, credit, billtime, userid, vr_type, fy , firm, ac_code, cashier )  ");
            // The first row always credits @amount. The cashier column is 1 only when
            // @bank_deposit is 1, and 0 when it is 0 or NULL.
            _Sql.Append(@" values (@vr_no, @ddate, @teller_id, 0, @amount, @billtime, @userid, @vr_type, @fy , @firm, @ac_code, case when @bank_deposit = 1 then 1 else 0 end ) ");
            _Sql.Append(@" ");
            _Sql.Append(@" ");
            _Sql.Append(@" ");
            // When the money is not a bank deposit, a matching debit row is added. Its number
            // comes from a fresh MAX that now includes the row just inserted, so the pair gets
            // consecutive numbers, e.g. 0000042 and 0000043. A NULL @bank_deposit skips this
            // block.
            _Sql.Append(@"  if @bank_deposit = 0 ");
            _Sql.Append(@"  begin ");
            _Sql.Append(@" ");
            _Sql.Append(@" SELECT @br = MAX(vr_no) FROM teller_ledger    ");
            _Sql.Append(@" SELECT @mr = RIGHT('0000000' + CAST(CAST(RIGHT(@br, 7) AS INT) + 1 AS VARCHAR(7)), 7);           ");
            _Sql.Append(@" select @vr_no =  @fy+ @firmType+@vr_type+@mr   ");
            _Sql.Append(@" ");
            _Sql.Append(@" insert into teller_ledger (vr_no, ddate, teller_id, debit, credit, billtime, userid, vr_type, fy , firm, ac_code, cashier )  ");
            _Sql.Append(@" values (@vr_no, @ddate, @teller_id, @amount, 0, @billtime, @userid, @vr_type, @fy , @firm, @ac_code, 0 ) ");
            _Sql.Append(@"  end ");
            _Sql.Append(@" commit transaction ");
            _Sql.Append(@"      end try  ");
            _Sql.Append(@"     begin catch  ");
            _Sql.Append(@"     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            _Sql.Append(@"   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            _Sql.Append(@"     raiserror(@err_msg,16,1) ");
            _Sql.Append(@"         rollback transaction ");
            _Sql.Append(@"             end catch ");
            _Sql.Append(@" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(_Sql.ToString());
                SharedModify.PostModifyLog("sp_CashFromTeller", 1, "Success", "api/CashFromTeller", 765);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_CashFromTeller", 0, ex.Message, "api/CashFromTeller", 765);
            }
        }
    }
}
