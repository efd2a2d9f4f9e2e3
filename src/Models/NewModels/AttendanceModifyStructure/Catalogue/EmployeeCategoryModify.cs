/*
 * Recreates three stored procedures over the employee_category table by sending T-SQL batches to
 * the database through DapperHelper.ExecuteSqlStatement. DropProc removes any existing copies.
 * EmployeeCategoryList, EmployeeCategoryInsert and EmployeeCategoryUpdate each issue one plain
 * CREATE statement, so DropProc has to run first or a create fails because the procedure already
 * exists. The three create methods report their outcome through SharedModify.PostModifyLog,
 * passing flag 1 with "Success" or flag 0 with the exception message, while DropProc only writes
 * failures to the console. The methods share no state, and each builds its own StringBuilder.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.AttendanceModifyStructure.Catalogue
{
    /// <summary>
    /// Has no fields, so each method is self-contained and makes its own database round trip; only
    /// the drop-before-create order matters between calls.
    /// </summary>
    public class EmployeeCategoryModify
    {
        /// <summary>
        /// Drops the list, insert and update procedures as three separate batches, each in its own
        /// try block, so a failure on one still lets the next drops run. Errors are only printed to
        /// the console and never reach the caller or the modify log.
        /// </summary>
        public void DropProc()
        {
            StringBuilder strBuild = new StringBuilder();

            //---------------------------------DropProc sp_employee_category-----------------------
            strBuild.Append("  if exists (select name from sys.procedures  ");
            // The existence test on sys.procedures makes the drop a no-op when the procedure is
            // absent, so this method also runs on a database that never had it.
            strBuild.Append("  where (name like '%sp_EmployeeCategoryList%' )  ");
            strBuild.Append("  )  ");
            strBuild.Append("  begin  ");
            strBuild.Append("  drop proc sp_EmployeeCategoryList   ");
            strBuild.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strBuild.ToString());
            }

            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }


            // Clear empties the reused builder; without it the insert drop would be sent appended
            // to the text of the list drop.
            strBuild.Clear();
            strBuild.Append("  if exists (select name from sys.procedures  ");
            strBuild.Append("  where (name like '%sp_EmployeeCategoryInsert%' )  ");
            strBuild.Append("  )  ");
            strBuild.Append("  begin  ");
            strBuild.Append("  drop proc sp_EmployeeCategoryInsert   ");
            strBuild.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strBuild.ToString());
            }

            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }


            strBuild.Clear();
            strBuild.Append("  if exists (select name from sys.procedures  ");
            strBuild.Append("  where (name like '%sp_EmployeeCategoryUpdate%' )  ");
            strBuild.Append("  )  ");
            strBuild.Append("  begin  ");
            strBuild.Append("  drop proc sp_EmployeeCategoryUpdate   ");
            strBuild.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strBuild.ToString());
            }

            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }
        public void EmployeeCategoryList()
        {
            StringBuilder strBuild = new StringBuilder();

            //create procedure sp_EmployeeCategoryList----------------------------
            strBuild.Append(" create procedure sp_EmployeeCategoryList @emptype_id int, @emptype int\r\n                            as\r\n                            begin\r\n                            select a.*, b.emptype as Category, typedetail as Employee_Type , d.designation \r\n                             from employee_category a \r\n                             left join emptype b on a.emptype_id=b.emptype_id \r\n                             left join emptypedet c on a.emptype=c.emptype\r\n                             LEFT JOIN designation d on a.desi_code=d.desi_code \r\n                             where a.emptype_id=@emptype_id and a.emptype=@emptype order by d.designation\r\n                            end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(strBuild.ToString());
                // Reached only when the CREATE succeeded. The log call carries the procedure name,
                // flag 1, the route string and the same 306 that every create method here passes.
                SharedModify.PostModifyLog("sp_EmployeeCategoryList", 1, "Success", "api/EmployeeCategoryList", 306);
            }
            catch (Exception ex)
            {
                // The exception is swallowed after printing and logging with flag 0, so the caller
                // gets no signal that the procedure was not created.
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_EmployeeCategoryList", 0, ex.Message, "api/EmployeeCategoryList", 306);
            }
        }

        /// <summary>
        /// Creates sp_EmployeeCategoryInsert, which refuses a second row with the same emptype_id,
        /// emptype and desi_code by raising 'This combination already exist' at severity 16.
        /// Otherwise it assigns the next category_id itself as the table maximum plus one. For
        /// example, with existing ids 1, 2 and 5 the new row gets 6, and on an empty table isnull
        /// turns the null maximum into 0, giving 1.
        /// </summary>
        public void EmployeeCategoryInsert()
        {
            //create proc sp_EmployeeCategoryInsert----------------------------
            StringBuilder strBuild = new StringBuilder();

            // The catch block re-raises the original error message at severity 16 and then rolls
            // back, so the client calling the procedure receives the underlying database error
            // text.
            strBuild.Append("\r\n                    create proc sp_EmployeeCategoryInsert @category_id int, @emptype_id int, @emptype int, @desi_code int\r\n                    as\r\n                    begin\r\n                    begin try \r\n                    begin transaction\r\n                    if exists (select 1 from employee_category\r\n                     with (nolock) \r\n                     where  emptype_id=@emptype_id and emptype=@emptype and desi_code=@desi_code)\r\n                     begin\r\n                     raiserror('This combination already exist', 16, 1)\r\n                     return\r\n                     end\r\n                     declare @max_category_id int\r\n                    set @max_category_id = (select isnull(max(category_id),0)+1 as newcode from employee_category with (nolock) )\r\n                    Insert into employee_category (category_id, emptype_id, emptype, desi_code) \r\n                    values (@max_category_id, @emptype_id, @emptype, @desi_code) \r\n                    commit transaction\r\n                    end try \r\n                    begin catch \r\n                        declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n                        select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n                        raiserror(@err_msg,16,1)\r\n                            rollback transaction\r\n                    end catch\r\n                    end\r\n                       ");

            // A CREATE failure, such as the procedure still existing because DropProc was skipped,
            // lands in the catch below.
            try
            {
                DapperHelper.ExecuteSqlStatement(strBuild.ToString());
                SharedModify.PostModifyLog("sp_EmployeeCategoryInsert", 1, "Success", "api/EmployeeCategoryInsert", 306);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_EmployeeCategoryInsert", 0, ex.Message, "api/EmployeeCategoryInsert", 306);
            }
        }

        public void EmployeeCategoryUpdate()
        {
            //create procedure sp_EmployeeCategoryUpdate----------------------------
            StringBuilder strBuild = new StringBuilder();

            strBuild.Append(" \r\n                        create  proc sp_EmployeeCategoryUpdate @category_id int, @emptype_id int, @emptype int, @desi_code int\r\n                        as\r\n                        begin\r\n                        begin try \r\n                        begin transaction\r\n                        if exists (\r\n                         select 1 from employee_category\r\n                         with (nolock) \r\n                         Where  category_id<>@category_id and ( emptype_id=@emptype_id and emptype=@emptype and desi_code=@desi_code )\r\n                        )\r\n                         begin\r\n                         raiserror('This combination already exist', 16, 1)\r\n                         return\r\n                         end\r\n                        update employee_category set emptype_id=@emptype_id, emptype=@emptype, desi_code=@desi_code where category_id=@category_id\r\n                        commit transaction\r\n                        end try \r\n                        begin catch \r\n                            declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n                            select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n                            raiserror(@err_msg,16,1)\r\n                                rollback transaction\r\n                        end catch\r\n                        end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strBuild.ToString());
                SharedModify.PostModifyLog("sp_EmployeeCategoryUpdate", 1, "Success", "api/EmployeeCategoryUpdate", 306);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                // Logged under the same name and route as the success case, with flag 0 and the
                // database message in place of "Success".
                SharedModify.PostModifyLog("sp_EmployeeCategoryUpdate", 0, ex.Message, "api/EmployeeCategoryUpdate", 306);
            }
        }
    }
}
