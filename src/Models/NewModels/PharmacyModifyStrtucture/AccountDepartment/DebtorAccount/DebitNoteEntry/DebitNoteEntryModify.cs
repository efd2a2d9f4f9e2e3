/*
 * Recreates two SQL Server procedures. sp_JmasterInsert numbers and stores one journal master row
 * per voucher type and date; sp_DebitNoteEntry stores a debit note and posts its ledger voucher
 * through it. The receipt and credit note procedures in the other files also call
 * sp_JmasterInsert, so those entries fail while it is dropped. DropProc must run before both
 * create methods, and JmasterInsert before any entry is saved. Create failures are caught, printed
 * and logged with status 0.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Data.SqlClient;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.DebtorAccount.DebitNoteEntry
{
    public class DebitNoteEntryModify
    {
        /// <summary>
        /// Each drop has its own try block, so a failure on one still lets the other run. Drop
        /// errors are only printed.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sqlQuery = new StringBuilder();
            sqlQuery.Append(" if exists (select name from sys.procedures ");
            // The LIKE test matches any name containing this text, while the drop names the
            // procedure exactly.
            sqlQuery.Append(" where (name like '%sp_JmasterInsert%' ) ");
            sqlQuery.Append(" ) ");
            sqlQuery.Append(" begin ");
            sqlQuery.Append(" drop proc sp_JmasterInsert   ");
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
            sqlQuery.Append(" where (name like '%sp_DebitNoteEntry%' ) ");
            sqlQuery.Append(" ) ");
            sqlQuery.Append(" begin ");
            sqlQuery.Append(" drop proc sp_DebitNoteEntry   ");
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
        public void JmasterInsert()
        {
            StringBuilder sqlQuery = new StringBuilder();
            sqlQuery.Append(" CREATE proc  sp_JmasterInsert @ddate datetime,@firm int,@fy varchar(1),@firmType varchar(1),@vr_type varchar(2),@naration varchar(50),@userid int,         ");
            sqlQuery.Append("  @posted bit         ");
            sqlQuery.Append("  as         ");
            sqlQuery.Append("  begin         ");
            sqlQuery.Append("    begin try        ");
            sqlQuery.Append("     begin transaction        ");
            // @br holds the highest existing voucher number, @mr the next 7-digit counter, and
            // @vr_no the new voucher number.
            sqlQuery.Append("  declare @br varchar(11),@mr varchar(7),@vr_no varchar(11)         ");
            sqlQuery.Append("           ");
            // The max is taken over every row of the voucher type, across all years and firms, so
            // they all share one counter.
            sqlQuery.Append(" SELECT @br = MAX(vr_no) FROM jmaster WHERE vr_type =@vr_type   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" IF @br IS NULL   ");
            sqlQuery.Append(" BEGIN   ");
            // The first voucher of a type starts at counter 0000001. With @fy 'A', @firmType 'B'
            // and @vr_type 'AT', this gives 'ABAT0000001', 11 characters, which fits varchar(11).
            sqlQuery.Append("     SET @br =@fy+ @firmType+@vr_type+'0000001'   ");
            sqlQuery.Append("   select @vr_no =  @br   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" END     ");
            sqlQuery.Append(" else   ");
            sqlQuery.Append("    begin       ");
            // Takes the last 7 characters as an integer, adds 1 and left-pads with zeros back to 7
            // digits. For example, 'ABAT0000041' gives 41+1=42, so @mr is '0000042'.
            sqlQuery.Append("  SELECT @mr = RIGHT('0000000' + CAST(CAST(RIGHT(@br, 7) AS INT) + 1 AS VARCHAR(7)), 7);         ");
            sqlQuery.Append("  select @vr_no =  @fy+ @firmType+@vr_type+@mr      ");
            sqlQuery.Append("    ");
            sqlQuery.Append("  end         ");
            sqlQuery.Append("           ");
            sqlQuery.Append("  declare @id varchar(max),@bs_date varchar(max)         ");
            // The id is built from the bs_date that the calendar table holds for @ddate. With no
            // calendar row, @bs_date stays null, and so does @id under default null concatenation.
            sqlQuery.Append("  select @bs_date=  bs_date from calendar where ad_date=@ddate         ");
            sqlQuery.Append("  select @id=@fy+@firmType+@vr_type+@bs_date         ");
            sqlQuery.Append("           ");
            // Only one jmaster row is kept per voucher type and date. If the row already exists,
            // its id is returned; otherwise a new row is inserted and its id returned. Callers
            // then read vr_no back by date and type.
            sqlQuery.Append("  if exists       ");
            sqlQuery.Append("  (  select *,right(id,10) as demo from jmaster where vr_type=@vr_type and ddate=@ddate )         ");
            sqlQuery.Append("  select id as demo from jmaster where vr_type=@vr_type and ddate=@ddate          ");
            sqlQuery.Append("  else         ");
            sqlQuery.Append("  begin       ");
            sqlQuery.Append("  insert into jmaster(vr_type,firm,ddate,id,naration,posted,vr_no,fy,userid)         ");
            sqlQuery.Append("  values(@vr_type,@firm,@ddate,@id,@naration,@posted,@vr_no,@fy,@userid)         ");
            sqlQuery.Append("  select id as demo from jmaster where vr_type=@vr_type and ddate=@ddate          ");
            sqlQuery.Append("  end        ");
            sqlQuery.Append("  commit transaction       ");
            sqlQuery.Append("  end try        ");
            sqlQuery.Append("   begin catch        ");
            sqlQuery.Append("   declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            sqlQuery.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()        ");
            // The error is re-raised at severity 16 so it reaches the calling procedure or client,
            // and the transaction is then rolled back.
            sqlQuery.Append("      raiserror(@err_msg,16,1)       ");
            sqlQuery.Append("          ");
            sqlQuery.Append("   rollback transaction       ");
            sqlQuery.Append("          ");
            sqlQuery.Append("  end catch       ");
            sqlQuery.Append("  end       ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlQuery.ToString(), null);
                SharedModify.PostModifyLog("sp_JmasterInsert", 1, "Success", " ", 883);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_JmasterInsert", 0, e.Message, " ", 883);
            }
        }
        public void DebitNoteEntry()
        {
            StringBuilder sqlQuery = new StringBuilder();
            // @amount is float here, while the other entry procedures use numeric amounts.
            // @vr_type and @vr_no are stored only in drnote.
            sqlQuery.Append(" CREATE procedure  sp_DebitNoteEntry( @DDATE datetime, @FY varchar(1), @dr_no varchar(11), @vr_type varchar(2), @pt_code int,   ");
            sqlQuery.Append(" @amount float, @vr_no varchar(9), @ac_code int, @naration varchar(50) , @user int, @firm int, @billtime varchar(15), @paid numeric(16,2) ,    ");
            sqlQuery.Append(" @comp_code int, @rep_code int , @opening bit , @ref_no varchar(20), @div_id int   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" )    ");
            sqlQuery.Append(" as begin   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" begin try begin tran   ");
            sqlQuery.Append("    ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" declare @jmaster_vrtype varchar(2)   ");
            // The ledger and jmaster rows for a debit note use voucher type 'AN'.
            sqlQuery.Append(" set @jmaster_vrtype='AN'   ");
            sqlQuery.Append(" insert into drnote(   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" DDATE, FY, dr_NO, vr_type, pt_code, amount, vr_no, ac_code, naration, [user], firm, billtime, paid , comp_code, rep_code, opening, ref_no, div_id   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" )   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" values(   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" @DDATE, @FY, @dr_NO, @vr_type, @pt_code, @amount, @vr_no, @ac_code, @naration, @user, @firm, @billtime, @paid , @comp_code, @rep_code, @opening, @ref_no, @div_id   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" )   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" declare @firmType varchar(1)   ");
            sqlQuery.Append(" select @firmType= firmtype from firms where firm=@firm   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" declare @posted bit   ");
            sqlQuery.Append(" set @posted=1   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" exec  sp_JmasterInsert @ddate ,@firm ,@fy ,@firmType ,@jmaster_vrtype ,@naration ,@user ,   ");
            sqlQuery.Append(" @posted      ");
            sqlQuery.Append("    ");
            sqlQuery.Append("    ");
            sqlQuery.Append("    ");
            sqlQuery.Append("    ");
            // Locks the ledger read until commit so concurrent entries cannot take the same @sn.
            // Both legs of this note share it.
            sqlQuery.Append(" declare @sn int select @sn= isnull(max(sn), 0)+1 from ledger with (updlock, holdlock)   ");
            sqlQuery.Append(" declare @jmaster_vrno varchar(11)   ");
            sqlQuery.Append(" select @jmaster_vrno= vr_no from jmaster where ddate=@ddate and vr_type=@jmaster_vrtype   ");
            sqlQuery.Append("    ");
            // @pt_code takes the amount in the first amount position and @ac_code in the second,
            // the reverse of the receipt's order.
            sqlQuery.Append(" exec  sp_LEDGER_Insert @sn, @firm, @pt_code, @DDATE, @DDATE, @jmaster_vrtype, @NARATION, @amount, 0, @jmaster_vrno, @dr_no, 0, 0, 0, '', 0   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" exec sp_LEDGER_Insert @sn, @firm, @ac_code, @DDATE, @DDATE, @jmaster_vrtype, @NARATION,0, @amount,  @jmaster_vrno, @dr_no, 0, 0, 0, '', 0   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" commit tran   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" end try   ");
            sqlQuery.Append("    ");
            // Errors are returned rather than raised: after rollback, the caller receives err_msg,
            // errnunber and errstate as a result set.
            sqlQuery.Append(" begin catch rollback transaction select ERROR_MESSAGE() as err_msg, ERROR_NUMBER() as errnunber, ERROR_STATE() as errstate   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" end catch   ");
            sqlQuery.Append("    ");
            sqlQuery.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlQuery.ToString(), null);
                SharedModify.PostModifyLog("sp_DebitNoteEntry", 1, "Success", "api/DebitNoteEntry", 883);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DebitNoteEntry", 0, e.Message, "api/DebitNoteEntry", 883);
            }
        }
    }
}
