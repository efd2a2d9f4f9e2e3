/*
 * Creates the four stored procedures behind the PARTDISC1 table (insert, update, select by SN,
 * delete) by building each CREATE statement as text and running it through
 * DapperHelper.ExecuteSqlStatement. DropProc removes any existing copies and is meant to run
 * before the four create methods, because SQL Server's CREATE PROCEDURE fails when a procedure of
 * that name already exists. Each create method reports its outcome through
 * SharedModify.PostModifyLog: status 1 with "Success", or status 0 with the exception message.
 * DropProc only writes its failures to the console. The methods share no state, and each one
 * builds and discards its own StringBuilder.
 */
using Dapper;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.Catalogue
{
    /// <summary>
    /// Holds no fields, so instances carry no state and the methods can be called on any instance
    /// in the order described above.
    /// </summary>
    public class CompanywisePartyDiscountModify
    {
        /// <summary>
        /// Runs four separate guarded DROP PROC batches, each in its own try block, so a failure on
        /// one still lets the remaining drops run; errors are only printed and never reach the
        /// modify log.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            // The existence test uses LIKE with wildcards on both sides, so it matches any
            // procedure whose name contains this text, while the DROP itself names the procedure
            // exactly.
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_PARTDISC1_Insert%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_PARTDISC1_Insert   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }

            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            // The same builder is cleared and reused so that each batch sent to the server
            // contains exactly one IF EXISTS ... DROP.
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_PARTDISC1_Update%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_PARTDISC1_Update   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }

            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_PARTDISC1_Select%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_PARTDISC1_Select   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }

            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_PARTDISC1_Delete%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_PARTDISC1_Delete   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }

            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }
        /// <summary>
        /// Creates sp_PARTDISC1_Insert; executing this text only defines the procedure, and no
        /// PARTDISC1 row is written until the procedure itself is called later.
        /// </summary>
        public void PartyDiscountInsert()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE procedure sp_PARTDISC1_Insert(     ");
            sb.Append("  @SN int  ,     ");
            sb.Append("  @MD_CODE int ,     ");
            sb.Append("  @DISCOUNT numeric(16, 4) ,     ");
            sb.Append("  @PT_CODE int ,     ");
            sb.Append("  @sales varchar(6)      ");
            sb.Append(" )     ");
            sb.Append(" as     ");
            sb.Append(" begin      ");
            sb.Append("   begin try    ");
            sb.Append("    begin transaction    ");
            sb.Append(" declare @x int      ");
            // The new SN is one more than the current maximum, read under UPDLOCK and HOLDLOCK so
            // the read range stays locked until the transaction ends; with SNs 1 to 7 present, @x
            // becomes 8.
            sb.Append(" select @x = max((SN)+1 )from PARTDISC1 with (updlock, holdlock)     ");
            // On an empty table MAX returns NULL, so NULL+1 is NULL and ISNULL turns it into 1 for
            // the first row.
            sb.Append(" SET @x=ISNULL(@x,1)     ");
            sb.Append(" insert into PARTDISC1 (     ");
            sb.Append("  SN ,     ");
            sb.Append("  MD_CODE ,     ");
            sb.Append("  DISCOUNT ,     ");
            sb.Append("  PT_CODE,     ");
            sb.Append("  sales     ");
            sb.Append(" )     ");
            sb.Append(" values(     ");
            // The row is keyed by the computed @x, not by the @SN value the caller passes.
            sb.Append("  @x,     ");
            sb.Append("  @MD_CODE,     ");
            sb.Append("  @DISCOUNT ,     ");
            sb.Append("  @PT_CODE,     ");
            sb.Append("  @sales     ");
            sb.Append(" )     ");
            sb.Append(" commit transaction   ");
            sb.Append(" end try    ");
            // Any error in the try block is re-raised at severity 16 with the original message, so
            // the caller's execute call sees a failure, and the open transaction is then rolled
            // back.
            sb.Append("  begin catch    ");
            sb.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            sb.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            sb.Append("     raiserror(@err_msg,16,1)   ");
            sb.Append("     ");
            sb.Append("  rollback transaction   ");
            sb.Append("     ");
            sb.Append(" end catch   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                // The success entry is posted only after the CREATE ran without error; the catch
                // below posts status 0 with the SQL error text instead, for example when the
                // procedure already exists because DropProc was not run first.
                SharedModify.PostModifyLog("sp_PARTDISC1_Insert", 1, "Success", "api/PartDisc1", 1020);
            }

            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PARTDISC1_Insert", 0, ex.Message, "api/PartDisc1", 1020);
            }
        }
        public void PartyDiscountUpdate()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("    ");
            sb.Append(" create procedure sp_PARTDISC1_Update(     ");
            sb.Append("  @SN int  ,     ");
            sb.Append("  @MD_CODE int ,     ");
            sb.Append("  @DISCOUNT numeric(16, 4) ,     ");
            sb.Append("  @PT_CODE int ,     ");
            sb.Append("  @sales varchar(6)      ");
            sb.Append(" )     ");
            sb.Append(" as     ");
            sb.Append(" begin    ");
            sb.Append("   begin try    ");
            sb.Append("    begin transaction    ");
            sb.Append("      ");
            sb.Append(" update PARTDISC1     ");
            sb.Append(" set      ");
            sb.Append("  MD_CODE =@MD_CODE ,     ");
            sb.Append("  DISCOUNT =@DISCOUNT ,     ");
            sb.Append("  PT_CODE =@PT_CODE,     ");
            sb.Append("  sales =@sales     ");
            sb.Append(" where      ");
            sb.Append("  sn=@sn     ");
            sb.Append("  commit transaction   ");
            sb.Append(" end try    ");
            sb.Append("  begin catch    ");
            sb.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            sb.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            sb.Append("     raiserror(@err_msg,16,1)   ");
            sb.Append("     ");
            sb.Append("  rollback transaction   ");
            sb.Append("     ");
            sb.Append(" end catch   ");
            sb.Append(" end     ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_PARTDISC1_Update", 1, "Success", "api/PartDisc1/Update", 1020);
            }

            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PARTDISC1_Update", 0, ex.Message, "api/PartDisc1/Update", 1020);
            }
        }
        /// <summary>
        /// Creates sp_PARTDISC1_Select, which only reads and so opens no transaction.
        /// </summary>
        public void PartyDiscountSelect()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("    ");
            sb.Append(" CREATE procedure sp_PARTDISC1_Select(@SN int)     ");
            sb.Append(" as     ");
            sb.Append(" begin      ");
            sb.Append("    ");
            sb.Append(" select * from PARTDISC1     ");
            sb.Append(" where      ");
            // An @SN of 0 means all rows, because the CASE then yields sn itself, which equals
            // itself on every row with a non-null sn; any other value, such as 5, returns only the
            // row with SN 5.
            sb.Append(" sn=case when @sn  =0 then sn else @sn end    ");
            sb.Append(" end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_PARTDISC1_Select", 1, "Success", "api/PartDisc1", 1020);
            }

            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PARTDISC1_Select", 0, ex.Message, "api/PartDisc1", 1020);
            }
        }
        /// <summary>
        /// Creates sp_PARTDISC1_Delete, which removes the row with the given SN inside a
        /// transaction and re-raises any error before rolling back.
        /// </summary>
        public void PartyDiscountDelete()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("    ");
            sb.Append(" create procedure sp_PARTDISC1_Delete(@SN int)     ");
            sb.Append(" as     ");
            sb.Append(" begin      ");
            sb.Append("   begin try    ");
            sb.Append("    begin transaction    ");
            sb.Append(" delete from PARTDISC1     ");
            sb.Append(" where sn=@sn    ");
            sb.Append(" commit transaction   ");
            sb.Append(" end try    ");
            sb.Append("  begin catch    ");
            sb.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            sb.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            sb.Append("     raiserror(@err_msg,16,1)   ");
            sb.Append("     ");
            sb.Append("  rollback transaction   ");
            sb.Append("     ");
            sb.Append(" end catch   ");
            sb.Append(" end     ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_PARTDISC1_Delete", 1, "Success", "api/PartDisc1/Delete", 1020);
            }

            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PARTDISC1_Delete", 0, ex.Message, "api/PartDisc1/Delete", 1020);
            }
        }
    }
}
