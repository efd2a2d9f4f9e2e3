/*
 * Creates four SQL Server stored procedures that act on employee_category_detail rows chosen by
 * payroll type, designation and employee category: one lists the rows, one sets their status, one
 * overwrites several columns and one deletes them. Each method builds a T-SQL batch in a
 * StringBuilder and runs it through DapperHelper.ExecuteSqlStatement. DropProc has to run before
 * the create methods, because a CREATE PROC fails when a procedure of that name already exists.
 * Every create method passes its outcome to SharedModify.PostModifyLog, with 1 and "Success" or
 * with 0 and the exception message. No method rethrows, so a failed step never stops the ones
 * after it.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.AttendanceModifyStructure.Catalogue
{
    /// <summary>
    /// Holds no state. Each method is independent apart from the drop-then-create order, and the
    /// four create methods can run in any order among themselves.
    /// </summary>
    public class EmployeeCatagoryDetailDesignationModify
    {
        /// <summary>
        /// Removes each of the four procedures if it is present. Each drop runs as its own batch
        /// inside its own try, so one failed drop does not keep the others from running.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();

            // The guard looks in sys.procedures with a LIKE pattern, so the drop runs only when a
            // procedure whose name contains this text exists. Without the guard, dropping a
            // procedure that is not there would raise an error on a fresh database.
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_EmployeeCatagoryDetailDesignationUpdateStatusAll%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_EmployeeCatagoryDetailDesignationUpdateStatusAll   ");
            sb.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                // A failed drop is only written to the console. It is not logged through
                // PostModifyLog and not rethrown, so control moves on to the next drop.
                Console.Write(" Error info:" + ex.Message);
            }

            // Clearing the builder lets it be reused. Without the clear, the next batch would
            // still hold the previous drop text and would run it a second time.
            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_EmployeeCatagoryDetailDesignationList%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_EmployeeCatagoryDetailDesignationList   ");
            sb.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_EmployeeCatagoryDetailDesignationUpdateAll%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_EmployeeCatagoryDetailDesignationUpdateAll   ");
            sb.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_EmployeeCatagoryDetailDesignationDeleteAll%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_EmployeeCatagoryDetailDesignationDeleteAll   ");
            sb.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }
        
        /// <summary>
        /// Creates the procedure that sets one status value on every row that matches the four
        /// filter arguments, all in one transaction.
        /// </summary>
        public void EmployeeCatagoryDetailDesignationUpdateStatusAll()
        {
            StringBuilder sb = new StringBuilder();
            // The subquery collects the sn values to update. When @payrollType is 0, the CASE
            // compares payroll_type_id with itself, so every payroll type matches except rows
            // where it is null; any other value, such as 5, matches only 5. Designation,
            // emptype_id (from @category) and emptype (from @empType) must all match, which turns
            // the left joins into inner joins. In the CATCH block, the message is raised again at
            // severity 16 and the transaction is rolled back, so the caller sees the error and no
            // row changes.
            sb.Append(" create   proc sp_EmployeeCatagoryDetailDesignationUpdateStatusAll @status bit, @category int, @empType int, @desigCode int, @payrollType int\r\n                            as\r\n                            begin\r\n                            begin try \r\n                            begin transaction\r\n                            update employee_category_detail set status=@status\r\n                             where sn in (\r\n                             select a.sn \r\n                             from employee_category_detail a \r\n                             left join employee_category c on a.category_id=c.category_id \r\n                             left join designation d on c.desi_code=d.desi_code \r\n                             where a.payroll_type_id =  case when @payrollType = 0 then a.payroll_type_id else @payrollType end \r\n                             and d.desi_code=@desigCode\r\n                             and c.emptype_id=@category\r\n                             and c.emptype=@empType\r\n                             )\r\n                            commit transaction\r\n                            end try \r\n                            begin catch \r\n                                declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n                                select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n                                raiserror(@err_msg,16,1)\r\n                                    rollback transaction\r\n                            end catch\r\n                            end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                // Logged only after the CREATE returns without throwing. The catch below logs 0
                // with the message instead, so each attempt leaves exactly one log entry.
                SharedModify.PostModifyLog("sp_EmployeeCatagoryDetailDesignationUpdateStatusAll", 1,"Success", "api/EmployeeCatagoryDetailDesignationUpdateStatusAll", 306);
            }
            catch (Exception ex)
            {
                // The exception is swallowed after it is logged, so a caller cannot tell success
                // from failure by the method's result.
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_EmployeeCatagoryDetailDesignationUpdateStatusAll", 0, ex.Message, "api/EmployeeCatagoryDetailDesignationUpdateStatusAll", 306);
            }
        }

        /// <summary>
        /// Creates the read-only procedure that returns the matching detail rows together with
        /// their lookup columns.
        /// </summary>
        public void EmployeeCatagoryDetailDesignationList()
        {
            StringBuilder sb = new StringBuilder();
            // The filter is the same as in the update and delete procedures, with @payroll_type 0
            // meaning any non-null payroll type. The payroll_type, emptype and emptypedet joins
            // stay outer joins, so a row with no match there still comes back, with nulls in those
            // columns. Results are sorted by designation name.
            sb.Append(" create   proc sp_EmployeeCatagoryDetailDesignationList @category int, @emp_type int, @desig_code int, @payroll_type int\r\n                        as\r\n                        begin\r\n                        \r\n                         select e.emptype, typedetail, b.detail, d.desi_code, d.designation, b.detail_type, a.* \r\n                         from employee_category_detail a \r\n                         left join payroll_type b on a.payroll_type_id=b.payroll_type_id \r\n                         left join employee_category c on a.category_id=c.category_id \r\n                         left join designation d on c.desi_code=d.desi_code \r\n                         left join emptype e on c.emptype_id=e.emptype_id \r\n                         left join emptypedet f on c.emptype=f.emptype \r\n                         where a.payroll_type_id =  case when @payroll_type = 0 then a.payroll_type_id else @payroll_type end \r\n                         and d.desi_code=@desig_code\r\n                         and c.emptype_id=@category\r\n                         and c.emptype=@emp_type\r\n                         order by d.designation \r\n                        end\r\n                             ");
            
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_EmployeeCatagoryDetailDesignationList", 1, "Success", "api/EmployeeCatagoryDetailDesignationList", 306);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_EmployeeCatagoryDetailDesignationList", 0, ex.Message, "api/EmployeeCatagoryDetailDesignationList", 306);
            }
        }

        /// <summary>
        /// Creates the procedure that writes the same amount, based, attendence, calculateon and
        /// status values to every matching row in one transaction.
        /// </summary>
        public void EmployeeCatagoryDetailDesignationUpdateAll()
        {
            StringBuilder sb = new StringBuilder();
            // The WHERE subquery repeats the status procedure's filter exactly. Given the same
            // four arguments, both procedures touch the same set of rows, so keep the two filters
            // in step when either one changes.
            sb.Append(" create   proc sp_EmployeeCatagoryDetailDesignationUpdateAll @category int, @empType int, @desigCode int, @payrollType int,\r\n                        @amount numeric(16,2), @based varchar(20), @attendance bit, @calculateon varchar(20), @status bit\r\n                        as\r\n                        begin\r\n                        begin try \r\n                        begin transaction\r\n                        update employee_category_detail set \r\n                         amount=@amount, based=@based, attendence=@attendance, calculateon=@calculateon, status=@status\r\n                         where sn in (\r\n                         select a.sn \r\n                         from employee_category_detail a \r\n                         left join employee_category c on a.category_id=c.category_id \r\n                         left join designation d on c.desi_code=d.desi_code \r\n                         where a.payroll_type_id =  case when @payrollType = 0 then a.payroll_type_id else @payrollType end \r\n                         and d.desi_code=@desigCode\r\n                         and c.emptype_id=@category\r\n                         and c.emptype=@empType\r\n                         )\r\n                        commit transaction\r\n                        end try \r\n                        begin catch \r\n                            declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n                            select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n                            raiserror(@err_msg,16,1)\r\n                                rollback transaction\r\n                        end catch\r\n                        end ");
            
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_EmployeeCatagoryDetailDesignationUpdateAll", 1, "Success", "api/EmployeeCatagoryDetailDesignationUpdateAll", 306);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_EmployeeCatagoryDetailDesignationUpdateAll", 0, ex.Message, "api/EmployeeCatagoryDetailDesignationUpdateAll", 306);
            }
        }

        /// <summary>
        /// Creates the procedure that deletes every matching row.
        /// </summary>
        public void EmployeeCatagoryDetailDesignationDeleteAll()
        {
            StringBuilder sb = new StringBuilder();
            // The delete runs inside a transaction with the shared CATCH pattern, so an error
            // rolls back the whole statement and no rows are removed.
            sb.Append(" create   proc sp_EmployeeCatagoryDetailDesignationDeleteAll @category int, @empType int, @desigCode int, @payrollType int\r\n                            as\r\n                            begin\r\n                            begin try \r\n                            begin transaction\r\n                            delete from employee_category_detail \r\n                             where sn in (\r\n                             select a.sn \r\n                             from employee_category_detail a \r\n                             left join employee_category c on a.category_id=c.category_id \r\n                             left join designation d on c.desi_code=d.desi_code \r\n                             where a.payroll_type_id =  case when @payrollType = 0 then a.payroll_type_id else @payrollType end \r\n                             and d.desi_code=@desigCode\r\n                             and c.emptype_id=@category\r\n                             and c.emptype=@empType\r\n                             )\r\n                            commit transaction\r\n                            end try \r\n                            begin catch \r\n                                declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n                                select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n                                raiserror(@err_msg,16,1)\r\n                                    rollback transaction\r\n                            end catch\r\n                            end ");
            
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_EmployeeCatagoryDetailDesignationDeleteAll", 1, "Success", "api/EmployeeCatagoryDetailDesignationDeleteAll", 306);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_EmployeeCatagoryDetailDesignationDeleteAll", 0, ex.Message, "api/EmployeeCatagoryDetailDesignationDeleteAll", 306);
            }
        }
    }
}
