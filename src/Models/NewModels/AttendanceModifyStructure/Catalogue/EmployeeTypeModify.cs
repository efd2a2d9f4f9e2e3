/*
 * Puts the employee-type catalogue procedures into SQL Server for the emptypedet table: search,
 * insert and update. DropProc has to run first, since each create method issues a plain CREATE
 * PROC, which fails when a procedure of that name already exists. Each create method sends its SQL
 * to DapperHelper.ExecuteSqlStatement and then calls SharedModify.PostModifyLog, with status 1 on
 * success or status 0 and the exception message on failure. Drop failures only go to the console.
 */
using System;
using System.Text;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;

namespace belmedor.api.Belmedor.Models.NewModels.AttendanceModifyStructure.Catalogue
{
    public class EmployeeTypeModify
    {
        /// <summary>
        /// Removes the three procedures that the create methods below make. Each drop runs in its
        /// own try, so one failure does not stop the others.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sqlCommand = new StringBuilder();
            sqlCommand.Append("  if exists (select name from sys.procedures  ");
            sqlCommand.Append("  where (name like '%sp_EmployeeTypeSelect%' )  ");
            sqlCommand.Append("  )  ");
            sqlCommand.Append("  begin  ");
            sqlCommand.Append("  drop proc sp_EmployeeTypeSelect   ");
            sqlCommand.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand.ToString());
            }
            catch (Exception ex)
            {
                System.Console.Write(" Error info:" + ex.Message);
            }
            sqlCommand.Clear();
            sqlCommand.Append("  if exists (select name from sys.procedures  ");
            sqlCommand.Append("  where (name like '%sp_EmployeeTypeInsert%' )  ");
            sqlCommand.Append("  )  ");
            sqlCommand.Append("  begin  ");
            sqlCommand.Append("  drop proc sp_EmployeeTypeInsert   ");
            sqlCommand.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand.ToString());
            }
            catch (Exception ex)
            {
                System.Console.Write(" Error info:" + ex.Message);
            }
            sqlCommand.Clear();
            sqlCommand.Append("  if exists (select name from sys.procedures  ");
            sqlCommand.Append("  where (name like '%sp_EmployeeTypeUpdate%' )  ");
            sqlCommand.Append("  )  ");
            sqlCommand.Append("  begin  ");
            sqlCommand.Append("  drop proc sp_EmployeeTypeUpdate   ");
            sqlCommand.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand.ToString());
            }
            catch (Exception ex)
            {
                System.Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates a search procedure that returns the emptypedet rows whose typedetail contains
        /// the search text.
        /// </summary>
        public void EmployeeTypeSelect()
        {
            StringBuilder sqlCommand = new StringBuilder();
            sqlCommand.Append(" \r\n");
            sqlCommand.Append("                        create proc sp_EmployeeTypeSelect   @search varchar(50)\r\n");
            sqlCommand.Append("                        as\r\n");
            sqlCommand.Append("                        begin\r\n");
            sqlCommand.Append("                        select * from emptypedet \r\n");
            // The pattern is the search text with a wildcard on each side. An empty search becomes
            // '%%' and matches every row with a non-NULL typedetail. A NULL search makes the whole
            // pattern NULL under default settings, and then no row matches.
            sqlCommand.Append("                        where typedetail like '%'+@search+'%'\r\n");
            sqlCommand.Append("                        end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand.ToString());
                SharedModify.PostModifyLog("sp_EmployeeTypeSelect", 1, "Success", "api/EmployeeTypeSelect", 306);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_EmployeeTypeSelect", 0, ex.Message, "api/EmployeeTypeSelect", 306);
            }
        }

        /// <summary>
        /// Creates the insert procedure, which numbers the new employee type itself and stores its
        /// description.
        /// </summary>
        public void EmployeeTypeInsert()
        {
            StringBuilder sqlCommand = new StringBuilder();
            sqlCommand.Append(" \r\n");
            sqlCommand.Append("                        create proc sp_EmployeeTypeInsert @emptype int, @typedetail varchar(50)\r\n");
            sqlCommand.Append("                        as\r\n");
            sqlCommand.Append("                        begin\r\n");
            sqlCommand.Append("                        begin try \r\n");
            sqlCommand.Append("                        \t\t\tbegin transaction \r\n");
            sqlCommand.Append("                        \r\n");
            sqlCommand.Append("                        declare @max_emptype int\r\n");
            // The new emptype is the current maximum plus one. If the existing types are 1, 2 and
            // 3, the new one is 4. On an empty table, isnull turns the NULL maximum into 0, so the
            // first type is 1.
            sqlCommand.Append("                        select @max_emptype = isnull(max(emptype),0)+1 from emptypedet\r\n");
            sqlCommand.Append("                        insert into emptypedet (emptype , typedetail ) values (@max_emptype , @typedetail )\r\n");
            sqlCommand.Append("                        \r\n");
            sqlCommand.Append("                        \r\n");
            sqlCommand.Append("                        commit transaction\r\n");
            sqlCommand.Append("                        end try \r\n");
            sqlCommand.Append("                        \tbegin catch \r\n");
            sqlCommand.Append("                        \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n");
            sqlCommand.Append("                        \tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n");
            // Raises the caught message again at severity 16 so the caller sees the original error
            // text. That severity does not end the catch block, so the rollback below still runs.
            sqlCommand.Append("                            raiserror(@err_msg,16,1)\r\n");
            sqlCommand.Append("                        \trollback transaction\r\n");
            sqlCommand.Append("                        end catch\r\n");
            sqlCommand.Append("                        end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand.ToString());
                SharedModify.PostModifyLog("sp_EmployeeTypeInsert", 1, "Success", "api/EmployeeTypeInsert", 306);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_EmployeeTypeInsert", 0, ex.Message, "api/EmployeeTypeInsert", 306);
            }
        }

        /// <summary>
        /// Creates the update procedure for an existing employee type, which is found by its
        /// emptype.
        /// </summary>
        public void EmployeeTypeUpdate()
        {
            StringBuilder sqlCommand = new StringBuilder();
            sqlCommand.Append(" \r\n");
            sqlCommand.Append("                        create proc sp_EmployeeTypeUpdate @emptype int, @typedetail varchar(50)\r\n");
            sqlCommand.Append("                        as\r\n");
            sqlCommand.Append("                        begin\r\n");
            sqlCommand.Append("                        begin try \r\n");
            sqlCommand.Append("                        \t\t\tbegin transaction \r\n");
            sqlCommand.Append("                        \r\n");
            // Only the description changes; the emptype key stays the same. An emptype that is not
            // in the table updates no rows, and the procedure raises no error for it.
            sqlCommand.Append("                        update emptypedet set typedetail=@typedetail where emptype=@emptype\r\n");
            sqlCommand.Append("                        \r\n");
            sqlCommand.Append("                        commit transaction\r\n");
            sqlCommand.Append("                        end try \r\n");
            sqlCommand.Append("                        \tbegin catch \r\n");
            sqlCommand.Append("                        \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n");
            sqlCommand.Append("                        \tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n");
            sqlCommand.Append("                            raiserror(@err_msg,16,1)\r\n");
            sqlCommand.Append("                        \trollback transaction\r\n");
            sqlCommand.Append("                        end catch\r\n");
            sqlCommand.Append("                        end\r\n");
            sqlCommand.Append("                         ");
            try
            {
                // The modify log records the procedure name, a status of 1 or 0, a message and a
                // fixed route-style string. The same trailing number is passed in every call in
                // these files.
                DapperHelper.ExecuteSqlStatement(sqlCommand.ToString());
                SharedModify.PostModifyLog("sp_EmployeeTypeUpdate", 1, "Success", "api/EmployeeTypeUpdate", 306);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_EmployeeTypeUpdate", 0, ex.Message, "api/EmployeeTypeUpdate", 306);
            }
        }
    }
}
