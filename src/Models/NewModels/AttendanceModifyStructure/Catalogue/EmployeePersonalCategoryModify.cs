/*
 * Puts the stored procedures for per-employee payroll category rows into SQL Server. It does this
 * by building CREATE PROCEDURE text and running it through DapperHelper.ExecuteSqlStatement.
 * DropProc has to run before the four create methods, because a plain CREATE PROC fails when a
 * procedure of that name already exists. Each create method records its outcome with
 * SharedModify.PostModifyLog: status 1 and "Success" when the statement runs, status 0 and the
 * exception message when it throws. The created procedures work on the payroll table. They read
 * payroll_type for labels and employee_category_detail for the duplicate check. None of the C#
 * methods return a value.
 */
using System;
using System.Text;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;

namespace belmedor.api.Belmedor.Models.NewModels.AttendanceModifyStructure.Catalogue
{
    /// <summary>
    /// Has no fields, and every method builds its own StringBuilder, so the methods share no state
    /// apart from the database they change.
    /// </summary>
    public class EmployeePersonalCategoryModify
    {
        /// <summary>
        /// Removes the four procedures, if present, so that the create methods can recreate them.
        /// Each drop runs on its own, and a failure only writes to the console; nothing is sent to
        /// the modify log.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sqlCommand = new StringBuilder();
            // The leading and trailing spaces on each fragment keep the tokens apart when they are
            // joined. Without them, "procedures" and "where" would run together into one word and
            // the batch would not parse.
            sqlCommand.Append("  if exists (select name from sys.procedures  ");
            // The existence test matches any procedure whose name contains this text, but the drop
            // names one exact procedure. If only a longer-named procedure matches, the drop throws
            // and the catch below writes the message.
            sqlCommand.Append("  where (name like '%sp_EmployeePersonalCategorySelect%' )  ");
            sqlCommand.Append("  )  ");
            sqlCommand.Append("  begin  ");
            sqlCommand.Append("  drop proc sp_EmployeePersonalCategorySelect   ");
            sqlCommand.Append("  end  ");
            // Each drop has its own try, so a failure on one procedure still lets the next drop
            // run.
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand.ToString());
            }
            catch (Exception ex)
            {
                System.Console.Write(" Error info:" + ex.Message);
            }
            // Clear empties the same builder so the next batch starts from nothing; without it the
            // two batches would be joined and sent as one.
            sqlCommand.Clear();
            sqlCommand.Append("  if exists (select name from sys.procedures  ");
            sqlCommand.Append("  where (name like '%sp_EmployeePersonalCategoryInsert%' )  ");
            sqlCommand.Append("  )  ");
            sqlCommand.Append("  begin  ");
            sqlCommand.Append("  drop proc sp_EmployeePersonalCategoryInsert   ");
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
            sqlCommand.Append("  where (name like '%sp_EmployeePersonalCategoryUpdate%' )  ");
            sqlCommand.Append("  )  ");
            sqlCommand.Append("  begin  ");
            sqlCommand.Append("  drop proc sp_EmployeePersonalCategoryUpdate   ");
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
            sqlCommand.Append("  where (name like '%sp_EmployeePersonalCategoryDelete%' )  ");
            sqlCommand.Append("  )  ");
            sqlCommand.Append("  begin  ");
            sqlCommand.Append("  drop proc sp_EmployeePersonalCategoryDelete   ");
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
        /// Creates a lookup procedure that takes an employee code and returns that employee's
        /// payroll rows, each with its type label and type kind.
        /// </summary>
        public void EmployeePersonalCategorySelect()
        {
            StringBuilder sqlCommand = new StringBuilder();
            sqlCommand.Append(" create  proc sp_EmployeePersonalCategorySelect @employee_code int\r\n");
            sqlCommand.Append("                            as\r\n");
            sqlCommand.Append("                            begin\r\n");
            // The left join keeps payroll rows whose payroll_type_id has no match in payroll_type.
            // Those rows come back with detail and detail_type as NULL.
            sqlCommand.Append("                            select a.*, b.detail, b.detail_type from payroll a left join payroll_type b on a.payroll_type_id=b.payroll_type_id \r\n");
            // The rows are sorted by the type's SERIAL column. Rows with no matching type have a
            // NULL serial, which SQL Server sorts first in ascending order.
            sqlCommand.Append("                            where a.emp_code=@employee_code ORDER BY B.SERIAL \r\n");
            sqlCommand.Append("                            end ");
            // The success log comes after the execute inside the try, so it is written only when
            // the CREATE statement did not throw.
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand.ToString());
                SharedModify.PostModifyLog("sp_EmployeePersonalCategorySelect", 1, "Success", "api/EmployeePersonalCategorySelect", 306);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_EmployeePersonalCategorySelect", 0, ex.Message, "api/EmployeePersonalCategorySelect", 306);
            }
        }

        /// <summary>
        /// Creates the insert procedure. It refuses a duplicate category and otherwise adds one
        /// payroll row with a newly numbered sn.
        /// </summary>
        public void EmployeePersonalCategoryInsert()
        {
            StringBuilder sqlCommand = new StringBuilder();
            sqlCommand.Append(" \r\n");
            sqlCommand.Append("                        create  proc sp_EmployeePersonalCategoryInsert @sn int,@emp_code int, @payroll_type_id int, @amount numeric(16, 2), @based varchar(5),\r\n");
            sqlCommand.Append("                        @attendence bit, @calculateon varchar(10), @min_hr bit, @min_day bit, @status bit \r\n");
            sqlCommand.Append("                        as\r\n");
            sqlCommand.Append("                        begin\r\n");
            // The duplicate check, the numbering and the insert run inside one transaction, and
            // the TRY block sends any error to the shared catch, which rolls that transaction
            // back.
            sqlCommand.Append("                        begin try \r\n");
            sqlCommand.Append("                        begin transaction\r\n");
            sqlCommand.Append("                        \r\n");
            // A row counts as a duplicate in two cases. The first is a payroll row for the same
            // employee and payroll type with a non-zero sn. The second is an
            // employee_category_detail row for the same payroll type with category_id 0 and a
            // non-zero sn.
            sqlCommand.Append("                        if exists (\r\n");
            sqlCommand.Append("                        select sn from payroll with (nolock) where  emp_code=@emp_code and payroll_type_id=@payroll_type_id and sn<>0 )\r\n");
            sqlCommand.Append("                        or exists\r\n");
            sqlCommand.Append("                        (select sn from employee_category_detail with (nolock) where  sn<> 0 and category_id=0 and payroll_type_id=@payroll_type_id\r\n");
            sqlCommand.Append("                        )\r\n");
            sqlCommand.Append("                        begin\r\n");
            // At severity 16 inside a TRY block, this raiserror jumps straight to the CATCH block,
            // so the return after it is not reached. The catch then raises the same "This item
            // already exists" text and rolls back.
            sqlCommand.Append("                        raiserror('This item already exists',16,1)\r\n");
            sqlCommand.Append("                        return\r\n");
            sqlCommand.Append("                        end\r\n");
            sqlCommand.Append("                        declare @max_sn int\r\n");
            // The new sn is the highest existing sn plus one. If payroll holds sn 1, 2 and 7, the
            // new row gets 8. On an empty table MAX returns NULL, isnull turns that into 0, and
            // the first row gets 1.
            sqlCommand.Append("                        set @max_sn  = ( select  isnull(max(sn),0)+1 as newcode from payroll with (nolock))\r\n");
            sqlCommand.Append("                        insert into payroll (sn, emp_code, payroll_type_id, amount, based, attendence, calculateon, min_hr, min_day, status ) \r\n");
            sqlCommand.Append("                         values (@max_sn , @emp_code, @payroll_type_id, @amount, @based, @attendence, @calculateon, @min_hr, @min_day, @status) \r\n");
            sqlCommand.Append("                        commit transaction\r\n");
            sqlCommand.Append("                        end try \r\n");
            // Handles every error from the try block, including the duplicate message above.
            sqlCommand.Append("                        begin catch \r\n");
            sqlCommand.Append("                            declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n");
            sqlCommand.Append("                            select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n");
            // The message is raised again at severity 16 so the caller receives the original text.
            // A severity-16 raiserror does not stop the catch block, so the rollback on the next
            // line still runs.
            sqlCommand.Append("                            raiserror(@err_msg,16,1)\r\n");
            sqlCommand.Append("                                rollback transaction\r\n");
            sqlCommand.Append("                        end catch\r\n");
            sqlCommand.Append("                        end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand.ToString());
                SharedModify.PostModifyLog("sp_EmployeePersonalCategoryInsert", 1, "Success", "api/EmployeePersonalCategoryInsert", 306);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_EmployeePersonalCategoryInsert", 0, ex.Message, "api/EmployeePersonalCategoryInsert", 306);
            }
        }

        public void EmployeePersonalCategoryUpdate()
        {
            StringBuilder sqlCommand = new StringBuilder();
            sqlCommand.Append(" \r\n");
            sqlCommand.Append("                        create proc sp_EmployeePersonalCategoryUpdate @sn int, @emp_code int, @payroll_type_id int, @amount numeric(16, 2), @based varchar(5), \r\n");
            sqlCommand.Append("                        @attendence bit, @calculateon varchar(10), @min_hr bit, @min_day bit, @status bit \r\n");
            sqlCommand.Append("                        as\r\n");
            sqlCommand.Append("                        begin\r\n");
            sqlCommand.Append("                        begin try \r\n");
            sqlCommand.Append("                        begin transaction\r\n");
            sqlCommand.Append("                        \r\n");
            // Here the duplicate test leaves out the row whose sn is @sn, so saving a row with its
            // own employee and type unchanged does not count as a clash with itself.
            sqlCommand.Append("                        if exists (\r\n");
            sqlCommand.Append("                        select sn from payroll with (nolock) where  emp_code=@emp_code and payroll_type_id=@payroll_type_id and sn<> @sn )\r\n");
            sqlCommand.Append("                        or exists\r\n");
            sqlCommand.Append("                        (select sn from employee_category_detail with (nolock) where  sn<> @sn and category_id=0 and payroll_type_id=@payroll_type_id\r\n");
            sqlCommand.Append("                        )\r\n");
            sqlCommand.Append("                        begin\r\n");
            sqlCommand.Append("                        raiserror('This item already exists',16,1)\r\n");
            sqlCommand.Append("                        return\r\n");
            sqlCommand.Append("                        end\r\n");
            sqlCommand.Append("                        \r\n");
            // The row is found by sn only. If no row has that sn, nothing is updated, no error is
            // raised, and the transaction still commits.
            sqlCommand.Append("                        update payroll set emp_code=@emp_code, payroll_type_id=@payroll_type_id, \r\n");
            sqlCommand.Append("                         amount=@amount, based=@based, attendence=@attendence, calculateon=@calculateon, min_hr=@min_hr, min_day=@min_day, status=@status where sn=@sn\r\n");
            sqlCommand.Append("                        \r\n");
            sqlCommand.Append("                        commit transaction\r\n");
            sqlCommand.Append("                        end try \r\n");
            sqlCommand.Append("                        begin catch \r\n");
            sqlCommand.Append("                            declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n");
            sqlCommand.Append("                            select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n");
            sqlCommand.Append("                            raiserror(@err_msg,16,1)\r\n");
            sqlCommand.Append("                                rollback transaction\r\n");
            sqlCommand.Append("                        end catch\r\n");
            sqlCommand.Append("                        end\r\n");
            sqlCommand.Append("                       \r\n");
            sqlCommand.Append("                         ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand.ToString());
                SharedModify.PostModifyLog("sp_EmployeePersonalCategoryUpdate", 1, "Success", "api/EmployeePersonalCategoryUpdate", 306);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_EmployeePersonalCategoryUpdate", 0, ex.Message, "api/EmployeePersonalCategoryUpdate", 306);
            }
        }

        /// <summary>
        /// Creates the delete procedure, which removes a payroll row by sn.
        /// </summary>
        public void EmployeePersonalCategoryDelete()
        {
            StringBuilder sqlCommand = new StringBuilder();
            sqlCommand.Append(" \r\n");
            sqlCommand.Append("                        create proc sp_EmployeePersonalCategoryDelete @sn int\r\n");
            sqlCommand.Append("                        as\r\n");
            sqlCommand.Append("                        begin\r\n");
            sqlCommand.Append("                        begin try \r\n");
            sqlCommand.Append("                        begin transaction\r\n");
            // Deleting an sn that does not exist affects no rows and raises no error, so the
            // procedure reports no failure in that case.
            sqlCommand.Append("                        delete from payroll where  sn=@sn\r\n");
            sqlCommand.Append("                        commit transaction\r\n");
            sqlCommand.Append("                        end try \r\n");
            sqlCommand.Append("                        begin catch \r\n");
            sqlCommand.Append("                            declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n");
            sqlCommand.Append("                            select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n");
            sqlCommand.Append("                            raiserror(@err_msg,16,1)\r\n");
            sqlCommand.Append("                                rollback transaction\r\n");
            sqlCommand.Append("                        end catch\r\n");
            sqlCommand.Append("                        end\r\n");
            sqlCommand.Append("                       \r\n");
            sqlCommand.Append("                         ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand.ToString());
                SharedModify.PostModifyLog("sp_EmployeePersonalCategoryDelete", 1, "Success", "api/EmployeePersonalCategoryDelete", 306);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_EmployeePersonalCategoryDelete", 0, ex.Message, "api/EmployeePersonalCategoryDelete", 306);
            }
        }
    }
}
