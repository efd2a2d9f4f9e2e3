/*
 * Builds a salary preview from three pieces: a work table tempSalaryGen, a procedure that fills it
 * with each active employee's pay lines and computes their amounts, and a procedure that totals
 * those lines per employee. Rows are scoped by userid, login_id and session_id, so separate
 * callers keep separate previews in one table. DropProc must precede the two procedure creators,
 * and the table must exist before sp_ViewSalaryInsert is executed. At run time sp_ViewSalaryInsert
 * must be called before sp_ViewSalaryDisplay with the same three ids, since the display reads only
 * what the insert wrote.
 */
using belmedor.api.Belmedor.Controllers;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Http.Controllers;

namespace belmedor.api.Belmedor.Models.NewModels.AttendanceModifyStructure.Catalogue
{
    public class ViewSalaryModify
    {
        /// <summary>
        /// Drops only the two procedures; tempSalaryGen and its rows are left in place.
        /// </summary>
        public void DropProc()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("  if exists (select name from sys.procedures  ");
            stringBuilder.Append("  where (name like '%sp_ViewSalaryInsert%' )  ");
            stringBuilder.Append("  )  ");
            stringBuilder.Append("  begin  ");
            stringBuilder.Append("  drop proc sp_ViewSalaryInsert   ");
            stringBuilder.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            // Clear keeps the display drop from being sent together with the insert drop text.
            stringBuilder.Clear();
            stringBuilder.Append("  if exists (select name from sys.procedures  ");
            stringBuilder.Append("  where (name like '%sp_ViewSalaryDisplay%' )  ");
            stringBuilder.Append("  )  ");
            stringBuilder.Append("  begin  ");
            stringBuilder.Append("  drop proc sp_ViewSalaryDisplay    ");
            stringBuilder.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates tempSalaryGen with no existence check. On a second call the CREATE table fails,
        /// and the error is only written to the console with no SharedModify log entry, leaving the
        /// existing table and its rows untouched.
        /// </summary>
        public void tempSalaryGenCreate()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(@" CREATE table tempSalaryGen (
                        sn INT,
                        emp_code INT,
                        employee VARCHAR(50),
                        duty_hour FLOAT,
                        present INT,
                        m_present INT,
                        d_present INT,
                        e_present INT,
                        n_present INT,
                        h_present INT,
                        graded FLOAT,
                        basic FLOAT,
                        amount FLOAT,
                        based VARCHAR(10),
                        attendence BIT,
                        calculateon VARCHAR(20),
                        payroll_type_id INT,
                        detail VARCHAR(50),
                        detail_type VARCHAR(50),
                        salary FLOAT,
                        type VARCHAR(20),
                        bankno VARCHAR(100),
                        cash BIT,
                        dp_id INT,
                        designation VARCHAR(100),
                        employee_type VARCHAR(100),
                        typedetail VARCHAR(100),
                        emptype INT,
                        emptype_id INT,
                        desi_code INT,
                        shift VARCHAR(1),
                        status VARCHAR(10),
                        min_hr BIT,
                        min_day BIT,
                        min_att_day INT,
                        userid INT,
                        login_id INT,
                        session_id INT
                    ); ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);
                
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
               
            }
        }

        /// <summary>
        /// Creates sp_ViewSalaryInsert. It first deletes the caller's earlier rows for the same
        /// userid, login_id and session_id. It then inserts one row per pay line for active
        /// employees from two sources: the payroll types of the employee's category (type
        /// 'Category') and payroll entries set on the employee directly (type 'Individual'). UNION
        /// drops rows that are identical in every column. Salary starts equal to amount; the
        /// updates replace it by rule, and a row that meets none of the rules keeps amount.
        /// </summary>
        public void ViewSalaryInsert()
        {
            // present is set to @days on every row of the caller, so every attendance-based line
            // uses that one day count. The whole rebuild runs in one transaction, and an error
            // re-raises its message and rolls back, which also restores the rows the delete
            // removed.
            StringBuilder stringBuilder = new StringBuilder();
            // basic is the sum of the category's 'Basic' payroll amounts, or 0 if there are none,
            // and the grade adds basic*graded/100 five times: basic 10000 with graded 2 gives
            // 10000+200*5 = 11000. Percentage lines take amount percent of that, so amount 10
            // gives 1100, multiplied by present when attendence is 1. Fixed attendance lines pay
            // amount*present, so 500 with @days 26 is 13000; hourly lines also multiply by
            // duty_hour, so 50*26*8 = 10400. Finally, CEILING rounds every salary up, so 1100.25
            // becomes 1101.
            stringBuilder.Append(@" 
                        create  proc sp_ViewSalaryInsert @days int, @userid int, @login_id int, @session_id int
                        as
                        begin
                        begin try 
                        begin transaction
                        delete from tempSalaryGen where userid = @userid and login_id = @login_id and session_id = @session_id
                        insert into tempSalaryGen
                         (emp_code, employee, cash, bankno, duty_hour, graded, basic, amount, based, attendence, calculateon, payroll_type_id, detail, detail_type, salary, 
                         type, userid, login_id, session_id ) 
                         select a.emp_code, a.employee, a.cash, a.bankno, 
                         a.Duty_Hour, 
                         a.graded , 
                         isnull( (select sum(b.amount) from employee_category_detail b , payroll_type c 
                         where b.payroll_type_id=c.payroll_type_id 
                         and c.detail='Basic' and b.category_id=a.category_id),0) as basic, 
                         b.amount, b.based,b.attendence, b.calculateon, c.payroll_type_id as payroll_type_id , c.detail, c.detail_type, b.amount as Salary,'Category' as type,@userid, @login_id,
                         @session_id 
                         from employee a , employee_category_detail b , payroll_type c 
                          where  b.payroll_type_id=c.payroll_type_id and  a.category_id=b.category_id and a.Status='Active'  
                         group by a.emp_code,a.employee, a.graded , b.amount, b.based,b.attendence, b.calculateon, c.detail, c.detail_type, a.category_id, c.payroll_type_id, a.duty_hour,
                         a.bankno, a.cash 
                         union 
                        
                         select a.emp_code, a.employee, a.cash, a.bankno, 
                         a.Duty_Hour, 
                         a.graded , 
                         isnull( (select sum(b.amount) from employee_category_detail b , payroll_type c 
                         where b.payroll_type_id=c.payroll_type_id 
                         and c.detail='Basic' and b.category_id=a.category_id),0) as basic, 
                         b.amount, b.based,b.attendence, b.calculateon, c.payroll_type_id as payroll_type_id , c.detail, c.detail_type, b.amount as Salary, 'Individual' as type,@userid, 
                         @login_id, @session_id 
                         from employee a , payroll b, payroll_type c 
                         where a.emp_code=b.emp_code and  b.payroll_type_id=c.payroll_type_id and a.Status='Active'  
                         group by a.emp_code,a.employee, a.graded , b.amount, b.based,b.attendence, b.calculateon, c.detail, c.detail_type, a.category_id, c.payroll_type_id, a.duty_hour,
                         a.bankno, a.cash 
                        
                         update tempsalarygen set present = @days where userid = @userid and login_id = @login_id and session_id = @session_id
                        
                         update tempsalarygen set salary = basic+((basic*graded/100)*5) where attendence=0 and based='None' and calculateon='Amount' and detail='Basic' and
                         userid = @userid and login_id = @login_id and session_id = @session_id
                         update tempsalarygen set salary = amount where attendence=0 and based='None' and calculateon='Amount' and detail<>'Basic' and
                         userid = @userid and login_id = @login_id and session_id = @session_id
                         update tempsalarygen set salary = amount*present where attendence=1 and based='None' and calculateon='Amount' and
                         userid = @userid and login_id = @login_id and session_id = @session_id
                         update tempsalarygen set salary = (basic+((basic*graded/100)*5))*amount/100 where  based='Basic' and attendence=0 and calculateon='Percentage' and
                         userid = @userid and login_id = @login_id and session_id = @session_id
                         update tempsalarygen set salary = ((basic+((basic*graded/100)*5))*amount/100)*present where attendence=1 and based='Basic' and calculateon='Percentage' and
                         userid = @userid and login_id = @login_id and session_id = @session_id
                         update tempsalarygen set salary = amount*present*duty_hour where attendence=1 and based='Hourly' and calculateon='Amount' and
                         userid = @userid and login_id = @login_id and session_id = @session_id
                        
                         update tempsalarygen set salary=CEILING(salary) where
                         userid = @userid and login_id = @login_id and session_id = @session_id
                        commit transaction
                        end try 
                        begin catch 
                            declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)
                            select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() 
                            raiserror(@err_msg,16,1)
                                rollback transaction
                        end catch
                        end ");
            try
            {
                // As in the other create methods, success or the exception message goes to
                // SharedModify.PostModifyLog with number 306, and no exception leaves the method.
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);
                SharedModify.PostModifyLog("sp_ViewSalaryInsert", 1, "Success", "api/ViewSalaryInsert", 306);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ViewSalaryInsert",0, ex.Message, "api/ViewSalaryInsert", 306);
            }

        }


        /// <summary>
        /// Creates sp_ViewSalaryDisplay, which returns one row per emp_code and employee from the
        /// caller's tempSalaryGen rows. Addition and Deduction are the sums of salary for lines
        /// with that detail_type, each set to 0 by isnull when there are none, and Total is
        /// Addition minus Deduction. For example, lines of 11000 and 1100 against a 500 deduction
        /// give 12100, 500 and 11600. Lines with any other detail_type count in neither sum, and
        /// rows are ordered by emp_code.
        /// </summary>
        public void ViewSalaryDisplay()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(@" 
                        create  proc sp_ViewSalaryDisplay @userid int, @login_id int, @session_id int
                        as
                        begin
                         select a.emp_code, a.employee, 
                         isnull((select sum(salary) from tempsalarygen where a.emp_code=emp_code and detail_type='Addition' and userid = @userid and login_id = @login_id and session_id = @session_id group by emp_code),0) as Addition, 
                         isnull( (select sum(salary) from tempsalarygen where a.emp_code=emp_code and detail_type='Deduction' and userid = @userid and login_id = @login_id and session_id = @session_id group by emp_code),0) as Deduction, 
                         isnull((select sum(salary) from tempsalarygen where a.emp_code=emp_code and detail_type='Addition' and userid = @userid and login_id = @login_id and session_id = @session_id group by emp_code),0)- 
                         isnull( (select sum(salary) from tempsalarygen where a.emp_code=emp_code and detail_type='Deduction' and userid = @userid and login_id = @login_id and session_id = @session_id group by emp_code),0) as Total 
                         from tempsalarygen a  where
                         userid = @userid and login_id = @login_id and session_id = @session_id group by a.emp_code,a.employee order by a.emp_code 
                        end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);
                SharedModify.PostModifyLog("sp_ViewSalaryDisplay", 1, "Success", "api/ViewSalaryDisplay", 306);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ViewSalaryDisplay",0, ex.Message, "api/ViewSalaryDisplay", 306);
            }

        }





    }
}
