/*
 * Installs five stored procedures for the employee_category_detail rows of one group of employee
 * categories, chosen by an emptype_id and emptype pair, and one payroll type. The procedures list
 * those rows, set status on all of them, replace them all with one set of values, update their
 * values, and delete them. DropProc removes all five and must run before the create methods,
 * because create proc fails while a procedure of that name exists. Each create method runs its
 * script through DapperHelper.ExecuteSqlStatement and calls PostModifyLog with 1 and "Success", or
 * with 0 and the exception message; drop failures only reach the console.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;
using static belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify;

namespace belmedor.api.Belmedor.Models.NewModels.AttendanceModifyStructure.Catalogue
{
    public class EmployeeCatagoryDetailCategorywiseModify
    {
        /// <summary>
        /// Five independent drop batches, each in its own try block, so a failure on one is printed
        /// and the rest are still attempted.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            // The existence check on sys.procedures makes the drop do nothing when the procedure
            // is absent.
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_EmployeeCategoryDetailCategorywiseUpdateStatusAll%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_EmployeeCategoryDetailCategorywiseUpdateStatusAll   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null,null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            // Clear empties the builder before the next script so scripts are not joined together.
            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_EmployeeCategoryDetailCategorywiseList%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_EmployeeCategoryDetailCategorywiseList   ");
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
            // The procedure name appears both in the LIKE pattern and in the drop statement, so
            // renaming a procedure means changing both places.
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_EmployeeCategoryDetailCategorywiseAddAll%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_EmployeeCategoryDetailCategorywiseAddAll   ");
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
            sb.Append("  where (name like '%sp_EmployeeCategoryDetailCategorywiseUpdate%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_EmployeeCategoryDetailCategorywiseUpdate   ");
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
            sb.Append("  where (name like '%sp_EmployeeCategoryDetailCategorywiseDelete%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_EmployeeCategoryDetailCategorywiseDelete   ");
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


        public void EmployeeCategoryDetailCategorywiseUpdateStatusAll()
        {
            StringBuilder sb = new StringBuilder();
            // The sn values are first collected into a table variable. Because the where clause
            // tests e.payroll_type_id, categories with no detail row for that payroll type drop
            // out despite the left join: of three matching categories where two have such a row,
            // two sn values are collected. If none are collected, raiserror 'Empty dataset' at
            // severity 16 inside the try block moves control to the catch block, which re-raises
            // that message and rolls back, so the caller gets an error instead of a zero-row
            // update.
            sb.Append(" create  proc sp_EmployeeCategoryDetailCategorywiseUpdateStatusAll @status bit, @payroll_type int, @category int, @employee_type int\r\n                        as\r\n                        begin\r\n                        begin try \r\n                        begin transaction\r\n                        declare @snList table (sn int)\r\n                        insert @snList\r\n                        select e.sn from employee_category a \r\n                        left join employee_category_detail e on a.category_id=e.category_id \r\n                        where a.emptype_id=@category and a.emptype=@employee_type\r\n                        and e.payroll_type_id=@payroll_type\r\n                        \r\n                         if not exists(select 1 from @snList)\r\n                         begin\r\n                         raiserror('Empty dataset',16,1)\r\n                         return\r\n                         end\r\n                        \r\n                        update employee_category_detail set status=@status\r\n                         where sn in (\r\n                        \tselect * from @snList\r\n                         )\r\n                        commit transaction\r\n                        end try \r\n                        begin catch \r\n                            declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n                            select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n                            raiserror(@err_msg,16,1)\r\n                                rollback transaction\r\n                        end catch\r\n                        end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null,null);
                // Logged as success only when the create script ran without throwing.
                PostModifyLog("sp_EmployeeCategoryDetailCategorywiseUpdateStatusAll", 1, "Success", "api/EmployeeCategoryDetailCategorywiseUpdateStatusAll", 306);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                PostModifyLog("sp_EmployeeCategoryDetailCategorywiseUpdateStatusAll", 0, ex.Message, "api/EmployeeCategoryDetailCategorywiseUpdateStatusAll", 306);
            }
        }

        /// <summary>
        /// Creates a read procedure that lists every category in the group, ordered by designation,
        /// with its designation name and the detail and payroll type columns for the requested
        /// payroll type.
        /// </summary>
        public void EmployeeCategoryDetailCategorywiseList()
        {
            StringBuilder sb = new StringBuilder();
            // Here the payroll type test sits in the join condition and not in the where clause.
            // Categories with no detail row for that payroll type therefore still appear, with
            // NULL sn, amount, status and payroll type columns. The where clause filters only on
            // the category's emptype_id and emptype.
            sb.Append("\r\n                        create  proc sp_EmployeeCategoryDetailCategorywiseList @payroll_type int, @category int, @employee_type int\r\n                        as\r\n                        begin\r\n                        select a.*, d.designation, \r\n                         e.sn, e.payroll_type_id,f.detail,f.detail_type, e.amount, e.based, e.calculateon, e.attendence, e.status \r\n                         from employee_category a \r\n                         left join emptype b on a.emptype_id=b.emptype_id \r\n                         left join emptypedet c on a.emptype=c.emptype \r\n                         LEFT JOIN designation d on a.desi_code=d.desi_code \r\n                         left join employee_category_detail e on a.category_id=e.category_id and e.payroll_type_id=@payroll_type\r\n                         left join payroll_type f on e.payroll_type_id=f.payroll_type_id \r\n                         where a.emptype_id=@category and a.emptype=@employee_type order by d.designation\r\n                        end ");
            try
            {
                // Only the procedure is created here; the select inside it runs each time the
                // procedure is executed.
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null,null);
                PostModifyLog("sp_EmployeeCategoryDetailCategorywiseList", 1, "Success", "api/EmployeeCategoryDetailCategorywiseList", 306);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                PostModifyLog("sp_EmployeeCategoryDetailCategorywiseList", 0, ex.Message, "api/EmployeeCategoryDetailCategorywiseList", 306);
            }
        }

        /// <summary>
        /// Creates a procedure that replaces the group's detail rows for one payroll type with one
        /// fresh row per category, each carrying the same amount, based, attendence, calculation,
        /// shift and min_hr values.
        /// </summary>
        public void EmployeeCategoryDetailCategorywiseAddAll()
        {
            StringBuilder sb = new StringBuilder();
            // Steps run in one transaction: delete the group's existing rows for the payroll type,
            // read the highest remaining sn (isnull gives 0 on an empty table), then number the
            // group's categories by designation and give each one sn = base + row number. With a
            // remaining maximum of 40 and three categories, the new rows get 41, 42 and 43. The
            // matching detail rows were just deleted, so the cte's join to
            // employee_category_detail finds none and adds no extra rows. The insert's select *
            // relies on the table variable's columns being declared in the same order as the
            // insert column list.
            sb.Append(" create  proc sp_EmployeeCategoryDetailCategorywiseAddAll @emptype_id int, @emptype int, @payroll_type_id int, @amount numeric(16,2), @based varchar(20), @attendence bit,  @calculation varchar(20),  @shift varchar(1),  @min_hr bit\r\n                            as\r\n                            begin\r\n                            begin try \r\n                            begin transaction\r\n                            declare @catids table (\r\n                                sn int,\r\n                                category_id int,\r\n                                payroll_type_id int,\r\n                                amount decimal(16, 2),\r\n                                based varchar(20),\r\n                                attendence bit,\r\n                                calculateon varchar(20),\r\n                                shift varchar(1),\r\n                                min_hr bit\r\n                            );\r\n                            \r\n                            delete from employee_category_detail \r\n                             where sn in (\r\n                             select e.sn from\r\n                             employee_category a \r\n                             left join employee_category_detail e on a.category_id=e.category_id \r\n                             where a.emptype_id=@emptype_id and a.emptype=@emptype \r\n                             and e.payroll_type_id=@payroll_type_id\r\n                             )\r\n                            \r\n                             declare @sn int\r\n                             set @sn = ( select  isnull(max(sn), 0) as newcode from employee_category_detail with (nolock))\r\n                            \r\n                            ;with cte as (\r\n                                select \r\n                                a.category_id as category_id,\r\n                                row_number() over (order by d.designation) as row_num\r\n                                from employee_category a \r\n                                left join designation d on a.desi_code = d.desi_code \r\n                                left join employee_category_detail e on a.category_id = e.category_id and e.payroll_type_id = @payroll_type_id\r\n                                where a.emptype_id = @emptype_id and a.emptype = @emptype\r\n                            )\r\n                            insert into @catids (sn, category_id, payroll_type_id, amount, based, attendence, calculateon, shift, min_hr)\r\n                            select \r\n                            \t@sn + row_num as sn,\r\n                            \tcategory_id,\r\n                                @payroll_type_id as payroll_type_id,\r\n                                @amount as amount,\r\n                                @based as based,\r\n                                @attendence as attendence,\r\n                                @calculation as calculateon,\r\n                                @shift as shift,\r\n                                @min_hr as min_hr\r\n                             from cte\r\n                            insert into employee_category_detail (sn, category_id, payroll_type_id, amount, based, attendence, calculateon, shift, min_hr )\r\n                            select * from @catIds\r\n                            \r\n                            commit transaction\r\n                            end try \r\n                            begin catch \r\n                                declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n                                select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n                                raiserror(@err_msg,16,1)\r\n                                    rollback transaction\r\n                            end catch\r\n                            end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null,null);
                PostModifyLog("sp_EmployeeCategoryDetailCategorywiseAddAll", 1, "Success", "api/EmployeeCategoryDetailCategorywiseAddAll", 306);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                // A failed create, for example when DropProc was not run first, is logged with
                // status 0 and the exception message and is not thrown to the caller.
                PostModifyLog("sp_EmployeeCategoryDetailCategorywiseAddAll", 0, ex.Message, "api/EmployeeCategoryDetailCategorywiseAddAll", 306);
            }
        }

        /// <summary>
        /// Creates a procedure that overwrites amount, based, attendence, calculateon and status on
        /// every detail row of the group for the given payroll type; shift and min_hr are left
        /// unchanged.
        /// </summary>
        public void EmployeeCategoryDetailCategorywiseUpdate()
        {
            StringBuilder sb = new StringBuilder();
            // Rows are picked by sn through a subquery. Its extra left joins to emptype,
            // emptypedet, designation and payroll_type cannot remove rows, and duplicate sn values
            // do not matter inside IN, so only emptype_id, emptype and payroll_type_id decide the
            // selection. A group with no matching rows updates nothing and commits. Errors are
            // re-raised at severity 16 and the transaction is rolled back.
            sb.Append(" create  proc sp_EmployeeCategoryDetailCategorywiseUpdate @emptype_id int, @emptype int, @payroll_type_id int, @amount numeric(16,2), @based varchar(20), @attendence bit,  @calculation varchar(20),  @status bit\r\n                        as\r\n                        begin\r\n                        begin try \r\n                        begin transaction\r\n                        update employee_category_detail set \r\n                         amount=@amount, based=@based, attendence=@attendence, calculateon=@calculation, status=@status\r\n                         where sn in ( \r\n                         select \r\n                         e.sn \r\n                         from employee_category a \r\n                         left join emptype b on a.emptype_id=b.emptype_id \r\n                         left join emptypedet c on a.emptype=c.emptype \r\n                         LEFT JOIN designation d on a.desi_code=d.desi_code \r\n                         left join employee_category_detail e on a.category_id=e.category_id \r\n                         left join payroll_type f on e.payroll_type_id=f.payroll_type_id \r\n                         where a.emptype_id=@emptype_id and a.emptype=@emptype \r\n                         and e.payroll_type_id=@payroll_type_id ) \r\n                        commit transaction\r\n                        end try \r\n                        begin catch \r\n                            declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n                            select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n                            raiserror(@err_msg,16,1)\r\n                                rollback transaction\r\n                        end catch\r\n                        end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null,null);
                PostModifyLog("sp_EmployeeCategoryDetailCategorywiseUpdate", 1, "Success", "api/EmployeeCategoryDetailCategorywiseUpdate", 306);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                PostModifyLog("sp_EmployeeCategoryDetailCategorywiseUpdate", 0, ex.Message, "api/EmployeeCategoryDetailCategorywiseUpdate", 306);
            }
        }
        /// <summary>
        /// Creates a procedure that deletes every detail row of the group for the given payroll
        /// type; the employee_category rows themselves stay in place.
        /// </summary>
        public void EmployeeCategoryDetailCategorywiseDelete()
        {
            StringBuilder sb = new StringBuilder();
            // Rows are selected as in the update procedure: only the filters on emptype_id,
            // emptype and payroll_type_id decide which sn values are deleted. A failing delete is
            // re-raised at severity 16 and rolled back.
            sb.Append(" create  proc sp_EmployeeCategoryDetailCategorywiseDelete @emptype_id int, @emptype int, @payroll_type_id int\r\n                                as\r\n                                begin\r\n                                begin try \r\n                                begin transaction\r\n                                delete from employee_category_detail \r\n                                 where sn in ( \r\n                                 select \r\n                                 e.sn \r\n                                 from employee_category a \r\n                                 left join emptype b on a.emptype_id=b.emptype_id \r\n                                 left join emptypedet c on a.emptype=c.emptype \r\n                                 LEFT JOIN designation d on a.desi_code=d.desi_code \r\n                                 left join employee_category_detail e on a.category_id=e.category_id \r\n                                 left join payroll_type f on e.payroll_type_id=f.payroll_type_id \r\n                                 where a.emptype_id=@emptype_id and a.emptype=@emptype\r\n                                 and e.payroll_type_id=@payroll_type_id ) \r\n                                commit transaction\r\n                                end try \r\n                                begin catch \r\n                                    declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n                                    select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n                                    raiserror(@err_msg,16,1)\r\n                                        rollback transaction\r\n                                end catch\r\n                                end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null,null);
                // Reached only when the create script ran; a throw instead goes to the catch
                // block, which logs status 0 with the exception message.
                PostModifyLog("sp_EmployeeCategoryDetailCategorywiseDelete", 1, "Success", "api/EmployeeCategoryDetailCategorywiseDelete", 306);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                PostModifyLog("sp_EmployeeCategoryDetailCategorywiseDelete", 0, ex.Message, "api/EmployeeCategoryDetailCategorywiseDelete", 306);
            }
        }



    }
}
