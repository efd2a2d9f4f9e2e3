/*
 * Creates four SQL Server stored procedures over employee_category_detail that work on one row at
 * a time through its sn, plus a select that prices each pay component of a category. DropProc
 * removes any existing copies first, because each CREATE PROC fails when the name is already
 * taken. Every create method runs its batch through DapperHelper.ExecuteSqlStatement and records
 * the result through SharedModify.PostModifyLog: 1 and "Success", or 0 and the exception message.
 * Errors are printed and swallowed, so the calls after a failure still run.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.AttendanceModifyStructure.Catalogue
{
    /// <summary>
    /// Holds no state. The only order it needs is DropProc before the create methods.
    /// </summary>
    public class EmployeeCatagoryDetailIndividualModify
    {
        /// <summary>
        /// Drops each of the four procedures when it exists. Each drop has its own try, so a
        /// failure in one does not stop the rest.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();

            // The existence test uses LIKE on sys.procedures, so the drop runs only when a
            // procedure whose name contains this text is found. This avoids an error on a database
            // where the procedure was never created.
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_EmployeeCategoryDetailIndividualSelect%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_EmployeeCategoryDetailIndividualSelect   ");
            sb.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                // Only printed, not logged or rethrown, so the next drop still runs.
                Console.Write(" Error info:" + ex.Message);
            }

            // The builder is reused, so it has to be cleared, or the earlier drop text would run
            // again inside this batch.
            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_EmployeeCategoryDetailIndividualInsert%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_EmployeeCategoryDetailIndividualInsert   ");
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
            sb.Append("  where (name like '%sp_EmployeeCategoryDetailIndividualUpdate%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_EmployeeCategoryDetailIndividualUpdate   ");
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
            sb.Append("  where (name like '%sp_EmployeeCategoryDetailIndividualDelete%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_EmployeeCategoryDetailIndividualDelete   ");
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

        public void EmployeeCategoryDetailIndividualSelect()
        {
            StringBuilder sb = new StringBuilder();
            // Each UNION ALL branch picks one combination of based, attendence and calculateon and
            // prices it its own way. None/0/Amount gives the amount itself. None/1/Amount gives
            // 26*amount, so 100 becomes 2600. Basic/0/Percentage and 'Basic Only'/0/Percentage
            // give basic*amount/100, so a basic of 10000 at 40 gives 4000. Basic/1/Percentage
            // multiplies that result by 26, giving 104000. Hourly/1/Amount gives 7*26*amount, so
            // 50 becomes 9100. Rows with any other combination are left out. Column names come
            // from the first branch, and the ORDER BY sorts the combined result by
            // payroll_type_id.
            sb.Append(" create proc  sp_EmployeeCategoryDetailIndividualSelect @emptype_id int, @emptype int, @desi_code int\r\n                        as\r\n                        begin\r\n                        \r\n                        declare @category_id int\r\n                        select @category_id=category_id from employee_category where emptype_id=@emptype_id and emptype=@emptype and desi_code=@desi_code\r\n                        \r\n                        select a.category_id, a.payroll_type_id, a.amount, a.sn, a.based, a.calculateon, a.attendence,b.detail, b.detail_type, a.shift, a.min_hr,  \r\n                         isnull( (select sum(b.amount) from employee_category_detail b , payroll_type c \r\n                         where b.payroll_type_id=c.payroll_type_id \r\n                         and c.detail='Basic' and b.category_id=a.category_id ),0) as basic, \r\n                         sum(a.amount) as Salary, a.status  \r\n                         from employee_category_detail a left join payroll_type b on a.payroll_type_id=b.payroll_type_id \r\n                         where a.based='None' and attendence=0 and calculateon='Amount'  and a.category_id=@category_id \r\n                         group by  a.category_id, a.payroll_type_id, a.amount, a.sn, a.based, a.calculateon, a.attendence,b.detail, b.detail_type, a.shift, a.min_hr , a.status \r\n                         union all \r\n                         select a.category_id, a.payroll_type_id, a.amount, a.sn, a.based, a.calculateon, a.attendence,b.detail, b.detail_type, a.shift, a.min_hr, \r\n                         isnull( (select sum(b.amount) from employee_category_detail b , payroll_type c \r\n                         where b.payroll_type_id=c.payroll_type_id \r\n                         and c.detail='Basic' and b.category_id=a.category_id ),0) as basic, \r\n                         sum(26*a.amount) as Salary,  a.status  \r\n                         from employee_category_detail a left join payroll_type b on a.payroll_type_id=b.payroll_type_id \r\n                         where a.based='None' and attendence=1 and calculateon='Amount'  and a.category_id=@category_id \r\n                         group by  a.category_id, a.payroll_type_id, a.amount, a.sn, a.based, a.calculateon, a.attendence,b.detail, b.detail_type, a.shift, a.min_hr, a.status  \r\n                         union all \r\n                         select a.category_id, a.payroll_type_id, a.amount, a.sn, a.based, a.calculateon, a.attendence,b.detail, b.detail_type, a.shift, a.min_hr, \r\n                         isnull( (select sum(b.amount) from employee_category_detail b , payroll_type c \r\n                         where b.payroll_type_id=c.payroll_type_id \r\n                         and c.detail='Basic' and b.category_id=a.category_id ),0) as basic, \r\n                         (isnull( (select sum(b.amount) from employee_category_detail b , payroll_type c \r\n                         where b.payroll_type_id=c.payroll_type_id \r\n                         and c.detail='Basic' and b.category_id=a.category_id ),0)*a.amount)/100 as salary,  a.status  \r\n                         from employee_category_detail a left join payroll_type b on a.payroll_type_id=b.payroll_type_id \r\n                         where a.based='Basic' and attendence=0 and calculateon='Percentage'  and a.category_id=@category_id \r\n                         group by  a.category_id, a.payroll_type_id, a.amount, a.sn, a.based, a.calculateon, a.attendence,b.detail, b.detail_type, a.shift, a.min_hr , a.status \r\n                         union all \r\n                         select a.category_id, a.payroll_type_id, a.amount, a.sn, a.based, a.calculateon, a.attendence,b.detail, b.detail_type, a.shift , a.min_hr, \r\n                         isnull( (select sum(b.amount) from employee_category_detail b , payroll_type c \r\n                         where b.payroll_type_id=c.payroll_type_id \r\n                         and c.detail='Basic' and b.category_id=a.category_id ),0) as basic, \r\n                         (isnull( (select sum(b.amount) from employee_category_detail b , payroll_type c \r\n                         where b.payroll_type_id=c.payroll_type_id \r\n                         and c.detail='Basic' and b.category_id=a.category_id ),0)*a.amount)/100 as salary,  a.status \r\n                         from employee_category_detail a left join payroll_type b on a.payroll_type_id=b.payroll_type_id \r\n                         where a.based='Basic Only' and attendence=0 and calculateon='Percentage'  and a.category_id=@category_id \r\n                         group by  a.category_id, a.payroll_type_id, a.amount, a.sn, a.based, a.calculateon, a.attendence,b.detail, b.detail_type, a.shift , a.min_hr, a.status \r\n                         union all \r\n                         select a.category_id, a.payroll_type_id, a.amount, a.sn, a.based, a.calculateon, a.attendence,b.detail, b.detail_type, a.shift , a.min_hr, \r\n                         isnull( (select sum(b.amount) from employee_category_detail b , payroll_type c \r\n                         where b.payroll_type_id=c.payroll_type_id \r\n                         and c.detail='Basic' and b.category_id=a.category_id ),0) as basic, \r\n                         26*((isnull( (select sum(b.amount) from employee_category_detail b , payroll_type c \r\n                         where b.payroll_type_id=c.payroll_type_id \r\n                         and c.detail='Basic' and b.category_id=a.category_id ),0)*a.amount)/100) as salary, a.status \r\n                         from employee_category_detail a left join payroll_type b on a.payroll_type_id=b.payroll_type_id \r\n                         where a.based='Basic' and attendence=1 and calculateon='Percentage'  and a.category_id=@category_id  \r\n                         group by  a.category_id, a.payroll_type_id, a.amount, a.sn, a.based, a.calculateon, a.attendence, b.detail,b.detail_type, a.shift, a.min_hr, a.status  \r\n                         union all \r\n                         select a.category_id, a.payroll_type_id, a.amount, a.sn, a.based, a.calculateon, a.attendence,b.detail, b.detail_type, a.shift , a.min_hr, \r\n                         isnull( (select sum(b.amount) from employee_category_detail b , payroll_type c \r\n                         where b.payroll_type_id=c.payroll_type_id \r\n                         and c.detail='Basic' and b.category_id=a.category_id ),0) as basic, \r\n                         7*26*a.amount as salary,  a.status \r\n                         from employee_category_detail a left join payroll_type b on a.payroll_type_id=b.payroll_type_id \r\n                         where a.based='Hourly' and attendence=1 and calculateon='Amount'  and a.category_id=@category_id  \r\n                         group by  a.category_id, a.payroll_type_id, a.amount, a.sn, a.based, a.calculateon, a.attendence, b.detail,b.detail_type, a.shift, a.min_hr , a.status \r\n                         order by a.payroll_type_id \r\n                         end  ");
            
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                // Written only when the CREATE succeeds. The catch writes 0 with the message
                // instead.
                SharedModify.PostModifyLog("sp_EmployeeCategoryDetailIndividualSelect", 1, "Success", "api/EmployeeCategoryDetailIndividualSelect", 306);
            }
            catch (Exception ex)
            {
                // The exception stops here. The caller gets no signal beyond the console text and
                // the log entry.
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_EmployeeCategoryDetailIndividualSelect", 0, ex.Message, "api/EmployeeCategoryDetailIndividualSelect", 306);
            }
        }

        /// <summary>
        /// Creates the insert procedure, which adds one detail row per category and payroll type
        /// pair.
        /// </summary>
        public void EmployeeCategoryDetailIndividualInsert()
        {
            StringBuilder sb = new StringBuilder();
            // When a row with the same category_id and payroll_type_id already exists, RAISERROR
            // at severity 16 inside TRY jumps straight to CATCH. The insert is skipped, and the
            // transaction is rolled back with the message 'This combination already exist'. A new
            // row's sn is the current maximum plus one: 41 gives 42, and an empty table gives 1
            // through the isnull.
            sb.Append(" create proc sp_EmployeeCategoryDetailIndividualInsert @sn int, @category_id int, @payroll_type_id int, @amount float, @based varchar(20), @attendence bit,\r\n                         @calculateon varchar(20), @shift varchar(1), @min_hr bit\r\n                         as\r\n                         begin\r\n                         begin try \r\n                         begin transaction\r\n                        \r\n                         if exists (\r\n                         select * from employee_category_detail\r\n                         with (nolock) \r\n                         Where  category_id=@category_id and payroll_type_id=@payroll_type_id )\r\n                         begin\r\n                          raiserror('This combination already exist', 16, 1)\r\n                         end\r\n                         else\r\n                        \r\n                         declare @max_sn int\r\n                         select @max_sn=isnull(max(sn),0)+1 from employee_category_detail\r\n                         insert into  employee_category_detail (sn, category_id, payroll_type_id, amount, based, attendence, calculateon, shift, min_hr ) \r\n                         values (@max_sn, @category_id, @payroll_type_id, @amount, @based, @attendence, @calculateon, @shift, @min_hr ) \r\n                         commit transaction\r\n                        end try \r\n                        begin catch \r\n                            declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n                            select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n                            raiserror(@err_msg,16,1)\r\n                                rollback transaction\r\n                        end catch\r\n                         end ");
            
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                // Reached only when the CREATE statement succeeds.
                SharedModify.PostModifyLog("sp_EmployeeCategoryDetailIndividualInsert", 1, "Success", "api/EmployeeCategoryDetailIndividualInsert", 306);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_EmployeeCategoryDetailIndividualInsert", 0, ex.Message, "api/EmployeeCategoryDetailIndividualInsert", 306);
            }
        }

        /// <summary>
        /// Creates the update procedure, which overwrites one row found by sn.
        /// </summary>
        public void EmployeeCategoryDetailIndividualUpdate()
        {
            StringBuilder sb = new StringBuilder();
            // Every column except sn and status is replaced. Unlike the insert, this procedure
            // does not check for an existing category and payroll type pair. When no row has the
            // given sn, the update affects nothing and no error is raised.
            sb.Append(" create proc  sp_EmployeeCategoryDetailIndividualUpdate @sn int, @category_id int, @payroll_type_id int, @amount float, @based varchar(20), @attendence bit,\r\n                         @calculateon varchar(20), @shift varchar(1), @min_hr bit\r\n                         as\r\n                         begin\r\n                         begin try \r\n                         begin transaction\r\n                        \r\n                        update employee_category_detail set category_id=@category_id, payroll_type_id=@payroll_type_id, \r\n                         amount=@amount, based=@based, attendence=@attendence, calculateon=@calculateon, shift=@shift, min_hr=@min_hr where sn=@sn\r\n                         commit transaction\r\n                        end try \r\n                        begin catch \r\n                            declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n                            select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n                            raiserror(@err_msg,16,1)\r\n                                rollback transaction\r\n                        end catch\r\n                         end ");
            
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                // Reached only when the CREATE statement succeeds.
                SharedModify.PostModifyLog("sp_EmployeeCategoryDetailIndividualUpdate", 1, "Success", "api/EmployeeCategoryDetailIndividualUpdate", 306);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_EmployeeCategoryDetailIndividualUpdate", 0, ex.Message, "api/EmployeeCategoryDetailIndividualUpdate", 306);
            }
        }

        /// <summary>
        /// Creates the delete procedure, which removes the row with the given sn.
        /// </summary>
        public void EmployeeCategoryDetailIndividualDelete()
        {
            StringBuilder sb = new StringBuilder();
            // When no row has that sn, the delete removes nothing and reports no error. Any other
            // error is rolled back and raised again by the CATCH block.
            sb.Append(" create proc sp_EmployeeCategoryDetailIndividualDelete @sn int\r\n                         as\r\n                         begin\r\n                         begin try \r\n                         begin transaction\r\n                        \r\n                         delete from employee_category_detail\r\n                         where sn=@sn\r\n                         commit transaction\r\n                        end try \r\n                        begin catch \r\n                            declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n                            select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n                            raiserror(@err_msg,16,1)\r\n                                rollback transaction\r\n                        end catch\r\n                        end ");
            
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_EmployeeCategoryDetailIndividualDelete", 1, "Success", "api/EmployeeCategoryDetailIndividualDelete", 306);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_EmployeeCategoryDetailIndividualDelete", 0, ex.Message, "api/EmployeeCategoryDetailIndividualDelete", 306);
            }
        }
    }
}
