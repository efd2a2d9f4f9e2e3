/*
 * Installs three stored procedures for the Designation table: a substring search, an insert that
 * assigns the next designation code, and an update keyed on desi_code. DropProc removes existing
 * copies and must run before the create methods, since create proc fails while a procedure of that
 * name already exists. Each create method runs its script through DapperHelper.ExecuteSqlStatement
 * and then calls PostModifyLog with 1 and "Success", or with 0 and the exception message when the
 * script throws. DropProc only writes failures to the console.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;
using static belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify;

namespace belmedor.api.Belmedor.Models.NewModels.AttendanceModifyStructure.Catalogue
{
    public class DesignationModify
    {
        /// <summary>
        /// Each of the three drops has its own try block, so one failed drop is printed and the
        /// other two are still attempted.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            // The existence check on sys.procedures lets this run against a database where the
            // procedure was never created.
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_DesignationSelect%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_DesignationSelect   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null,null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }


            // Clear empties the builder before the next script so the scripts are not joined
            // together.
            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_DesignationInsert%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_DesignationInsert   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null,null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_DesignationUpdate%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_DesignationUpdate   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null,null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }


        public void DesignationSelect()
        {
            StringBuilder sb = new StringBuilder();
            // For example, @search 'MAN' matches 'Manager' because upper gives 'MANAGER'; the
            // search term itself is not upper-cased here. An empty @search builds the pattern
            // '%%', which matches every row with a non-null designation.
            sb.Append(" \r\n                            create proc sp_DesignationSelect   @search varchar(50)\r\n                            as\r\n                            begin\r\n                            select * from Designation \r\n                             where upper(Designation) like '%'+@search+'%'\r\n                            end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null,null);
                PostModifyLog("sp_DesignationSelect", 1, "Success", "api/DesignationSelect", 306);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                PostModifyLog("sp_DesignationSelect", 0, ex.Message, "api/DesignationSelect", 306);
            }
        }

        /// <summary>
        /// Creates a procedure that inserts one designation row with its night, ot and late values.
        /// </summary>
        public void DesignationInsert()
        {
            StringBuilder sb = new StringBuilder();
            // The stored desi_code is computed inside the transaction as the current maximum plus
            // one. With existing codes 1 to 7 the new row gets 8, and on an empty table isnull
            // turns the missing maximum into 0, which gives 1. On error the message is re-raised
            // at severity 16 and the transaction is rolled back.
            sb.Append(" \r\n                        create proc sp_DesignationInsert @desi_code int, @designation varchar(40), @night numeric(12,2), @ot numeric(12,2), @late numeric(12,2)\r\n                        as\r\n                        begin\r\n                        begin try \r\n                        \t\t\tbegin transaction \r\n                        \r\n                        declare @max_desi_code int\r\n                        select @max_desi_code  = isnull(max(desi_code),0)+1 from designation\r\n                        insert into   designation (desi_code, designation, night, ot, late) values (@max_desi_code, @designation, @night, @ot, @late )\r\n                        \r\n                        \r\n                        commit transaction\r\n                        end try \r\n                        \tbegin catch \r\n                        \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n                        \tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n                            raiserror(@err_msg,16,1)\r\n                        \trollback transaction\r\n                        end catch\r\n                        end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null,null);
                // Logged as success only when the create script did not throw; otherwise the catch
                // block logs status 0 with the exception text.
                PostModifyLog("sp_DesignationInsert", 1, "Success", "api/DesignationInsert", 306);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                PostModifyLog("sp_DesignationInsert", 0, ex.Message, "api/DesignationInsert", 306);
            }
        }

        public void DesignationUpdate()
        {
            StringBuilder sb = new StringBuilder();
            // Errors inside the update are re-raised at severity 16 and then rolled back, in the
            // same way as the insert procedure.
            sb.Append(" \r\n                        create proc sp_DesignationUpdate @desi_code int, @designation varchar(40), @night numeric(12,2), @ot numeric(12,2), @late numeric(12,2)\r\n                        as\r\n                        begin\r\n                        begin try \r\n                        \t\t\tbegin transaction \r\n                        update designation set designation=@designation, night=@night, ot=@ot, late=@late where desi_code=@desi_code \r\n                        \r\n                        \r\n                        commit transaction\r\n                        end try \r\n                        \tbegin catch \r\n                        \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n                        \tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n                            raiserror(@err_msg,16,1)\r\n                        \trollback transaction\r\n                        end catch\r\n                        end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null,null);
                PostModifyLog("sp_DesignationUpdate", 1, "Success", "api/DesignationUpdate", 306);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                PostModifyLog("sp_DesignationUpdate", 0, ex.Message, "api/DesignationUpdate", 306);
            }
        }
    }
}
