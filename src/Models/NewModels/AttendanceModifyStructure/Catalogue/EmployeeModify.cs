/*
 * Recreates the stored procedures that search, insert and update rows of the Employee table,
 * sending each T-SQL batch through DapperHelper.ExecuteSqlStatement. DropProc first removes
 * existing copies of sp_EmployeeSelect, sp_EmployeeInsert and sp_EmployeeUpdate, because the
 * create methods issue plain CREATE statements that fail when the procedure already exists. The
 * insert and update procedures also replace the employee's Week_Holiday rows from seven per-day
 * bit flags, inside the same transaction as the Employee write. Each create method logs its
 * outcome through SharedModify.PostModifyLog with flag 1 or 0, and every failure is caught and
 * printed rather than thrown.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.AttendanceModifyStructure.Catalogue
{
    /// <summary>
    /// Has no fields; the methods share nothing but the database, so calling DropProc before the
    /// create methods is the only ordering they need.
    /// </summary>
    public class EmployeeModify
    {
        /// <summary>
        /// Each of the three drops is its own batch and try block, so one failed drop does not stop
        /// the others. Failures go only to the console, not to the modify log.
        /// </summary>
        public void DropProc()
        {
            StringBuilder strBuild = new StringBuilder();

            //---------------------------------DropProc sp_employee-----------------------
            strBuild.Append("  if exists (select name from sys.procedures  ");
            // The sys.procedures check lets the batch finish without error when sp_EmployeeSelect
            // does not exist yet.
            strBuild.Append("  where (name like '%sp_EmployeeSelect%' )  ");
            strBuild.Append("  )  ");
            strBuild.Append("  begin  ");
            strBuild.Append("  drop proc sp_EmployeeSelect   ");
            strBuild.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strBuild.ToString());
            }

            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }


            // The builder is cleared before reuse so each batch holds just one drop statement.
            strBuild.Clear();
            strBuild.Append("  if exists (select name from sys.procedures  ");
            strBuild.Append("  where (name like '%sp_EmployeeInsert%' )  ");
            strBuild.Append("  )  ");
            strBuild.Append("  begin  ");
            strBuild.Append("  drop proc sp_EmployeeInsert   ");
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
            strBuild.Append("  where (name like '%sp_EmployeeUpdate%' )  ");
            strBuild.Append("  )  ");
            strBuild.Append("  begin  ");
            strBuild.Append("  drop proc sp_EmployeeUpdate   ");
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
        public void EmployeeSelect()
        {
            StringBuilder strBuild = new StringBuilder();

            //create procedure sp_EmployeeSelect----------------------------
            strBuild.Append("\r\n                create procedure sp_EmployeeSelect @search varchar(50)\r\n                as\r\n                begin\r\n                 select A.*, C.GROUPNAME AS DEPARTMENT, D.jobtitle, e.particular, f.particular as bank_name \r\n                 from employee A \r\n                 LEFT JOIN DIVISION C ON A.DEP_CODE=C.Dp_id \r\n                 LEFT JOIN jobtitle D ON A.job_CODE=D.job_CODE  \r\n                 LEFT JOIN ac_code e ON A.ac_CODE=e.ac_CODE  \r\n                 LEFT JOIN ac_code f ON A.bank_CODE=f.ac_CODE  \r\n                 WHERE a.status='Active' and (a.emp_code like '%'+@search+'%' or  A.EMPLOYEE LIKE '%'+@search+'%')\r\n                 order by a.emp_code\r\n                \r\n                end\r\n                 ");

            // Executing this only defines the procedure; no employee data is read or changed by
            // the call.
            try
            {
                DapperHelper.ExecuteSqlStatement(strBuild.ToString());
                // The name and route string passed here identify this procedure in the modify log,
                // with success flag 1.
                SharedModify.PostModifyLog("sp_EmployeeSelect", 1, "Success", "api/EmployeeSelect", 306);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                // The exception stops here after printing and logging with flag 0, so
                // EmployeeSelect returns normally even when creation failed.
                SharedModify.PostModifyLog("sp_EmployeeSelect", 0, ex.Message, "api/EmployeeSelect", 306);
            }

        }

        public void EmployeeInsert()
        {
            //create proc sp_EmployeeInsert----------------------------
            StringBuilder strBuild = new StringBuilder();

            // Inside the transaction, existing Week_Holiday rows for @emp_code are deleted first.
            // Then one row is added for each flag equal to 1, with Sn taken as the largest Sn in
            // the whole table plus one, or 1 when the table is empty. For example, if the largest
            // Sn is 40 and only Sunday and Saturday are flagged, Sunday gets 41 and Saturday 42,
            // because each insert sees the previous one. An error rolls back both the Employee
            // insert and the holiday rows and is re-raised with its original message at severity
            // 16.
            strBuild.Append("      \r\n                   create proc  sp_EmployeeInsert  @emp_code int, @emptype int, @employee varchar(50), @address varchar(50), @sex varchar(6), @telephone varchar(20), @mobile varchar(20), \r\n                   @qu_code int, @dep_code int, @desi_code int, @assign_limit int, @assign_time_hr int, @assign_time_min int, @assignmin int, @out_time_hr int, \r\n                   @out_time_min int, @outmin int, @grace_time int, @duty_hour int, @breakduty bit, @login bit, @category_id int, @pass_word varchar(30), @status varchar(10), \r\n                   @attendence bit, @dob varchar(10), @bankno varchar(25), @pfno varchar(25), @timeboundry bit, @district varchar(50), @graded float, @night int, @joindate datetime, \r\n                   @classified bit, @cash bit, @firm int, @job_code int, @ac_code int, @timetable bit, @l_permanent bit, @valid_date datetime, @posted bit, @tax bit, \r\n                   @bank_code int, @branch varchar(20), @cit varchar(20), @volunteer_date datetime, @permanent_date datetime, @pan varchar(10), @min_duty_min int, @citsystem bit, \r\n                   @insurance numeric(12,2), @dashainallow bit, @min_att_day int, @latemarktotal bit, @monthlate bit, @annual_leave int, @salaryhourly bit, @blood_group varchar(10),\r\n                   @regno varchar(30), @ssfid varchar(50), @email varchar(100),@sunday_holiday bit,@monday_holiday bit,@tuesday_holiday bit,@wednesday_holiday bit,\r\n                   @thursday_holiday bit,@friday_holiday bit,@saturday_holiday bit\r\n                   as\r\n                   begin\r\n                   begin try \r\n                   \t\t\tbegin transaction \r\n                   Insert Into Employee ( Emp_code, EmpType, Employee, address, Sex, Telephone, Mobile, \r\n                    Qu_Code, Dep_Code, Desi_code, Assign_Limit, Assign_Time_HR, Assign_TIme_Min, AssignMin, \r\n                    Out_Time_Hr, Out_Time_Min, OutMin, Grace_Time, duty_Hour, BreakDuty, LogIn, category_id, \r\n                    pass_word, Status, attendence, dob, BankNo, PFNO, timeboundry, district, Graded, night, joindate, \r\n                    classified, cash, firm, job_code, ac_code, timetable, l_Permanent, valid_date, posted, tax, bank_code, \r\n                    branch, CIT, volunteer_date, permanent_date, pan, min_duty_min, citsystem, insurance, DashainAllow, min_att_day, LateMarkTotal, monthlate , \r\n                    annual_leave, salaryHourly, blood_group, regno, ssfid , email ) \r\n                    values (@emp_code, @emptype, @employee, @address, @sex, @telephone, @mobile, @qu_code, @dep_code, @desi_code,\r\n                    @assign_limit, @assign_time_hr, @assign_time_min, @assignmin, @out_time_hr, @out_time_min, @outmin, @grace_time, @duty_hour, @breakduty,\r\n                    @login, @category_id, @pass_word, @status, @attendence, @dob, @bankno, @pfno, @timeboundry, @district, @graded, @night, @joindate, @classified,\r\n                    @cash, @firm, @job_code, @ac_code, @timetable, @l_permanent, @valid_date, @posted, @tax, @bank_code, @branch, @cit, @volunteer_date, @permanent_date, \r\n                    @pan, @min_duty_min, @citsystem, @insurance, @dashainallow, @min_att_day, @latemarktotal, @monthlate , @annual_leave, @salaryhourly, @blood_group, \r\n                    @regno, @ssfid , @email) \r\n                   \r\n                    delete from Week_Holiday where emp_code=@emp_code\r\n                    if @sunday_holiday=1   \r\n                    insert into Week_Holiday (Sn, Emp_Code, Days) select isnull(max(sn)+1, 1) , @emp_code, 'Sunday' From Week_Holiday\r\n                   \r\n                    if @monday_holiday=1   \r\n                    insert into Week_Holiday (Sn, Emp_Code, Days) select isnull(max(sn)+1, 1) , @emp_code, 'Monday' From Week_Holiday\r\n                    \r\n                    if @tuesday_holiday=1   \r\n                    insert into Week_Holiday (Sn, Emp_Code, Days) select isnull(max(sn)+1, 1) , @emp_code, 'Tuesday' From Week_Holiday\r\n                   \r\n                     if @wednesday_holiday=1   \r\n                    insert into Week_Holiday (Sn, Emp_Code, Days) select isnull(max(sn)+1, 1) , @emp_code, 'Wednesday' From Week_Holiday\r\n                   \r\n                     if @thursday_holiday=1   \r\n                    insert into Week_Holiday (Sn, Emp_Code, Days) select isnull(max(sn)+1, 1) , @emp_code, 'Thursday' From Week_Holiday\r\n                   \r\n                     if @friday_holiday=1   \r\n                    insert into Week_Holiday (Sn, Emp_Code, Days) select isnull(max(sn)+1, 1) , @emp_code, 'Friday' From Week_Holiday\r\n                   \r\n                     if @saturday_holiday=1   \r\n                    insert into Week_Holiday (Sn, Emp_Code, Days) select isnull(max(sn)+1, 1) , @emp_code, 'Saturday' From Week_Holiday\r\n                   \r\n                   commit transaction\r\n                   end try \r\n                   \tbegin catch \r\n                   \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n                   \tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n                       raiserror(@err_msg,16,1)\r\n                   \trollback transaction\r\n                   end catch\r\n                   end\r\n                    ");


            // A CREATE failure, such as sp_EmployeeInsert still existing because DropProc was
            // skipped, lands in the catch below.
            try
            {
                DapperHelper.ExecuteSqlStatement(strBuild.ToString());
                SharedModify.PostModifyLog("sp_EmployeeInsert", 1, "Success", "api/EmployeeInsert", 306);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                // Logged with flag 0 and the database message and then swallowed, so the caller
                // cannot tell from this method whether the procedure now exists.
                SharedModify.PostModifyLog("sp_EmployeeInsert", 0, ex.Message, "api/EmployeeInsert", 306);
            }
        }

        public void EmployeeUpdate()
        {
            //create proc sp_EmployeeUpdate----------------------------
            StringBuilder strBuild = new StringBuilder();

            // The holiday handling is delete-then-insert, so the flags describe the full new set.
            // If an employee had Sunday and Friday and the call sets only Friday to 1, Sunday is
            // removed and Friday is inserted again with a fresh Sn from the table-wide maximum.
            // The Employee update and the holiday changes commit together or roll back together in
            // the catch block.
            strBuild.Append("\r\n                \r\n                        CREATE PROCEDURE sp_EmployeeUpdate @emp_code int, @emptype int, @employee varchar(50), @address varchar(50), @sex varchar(6), @telephone varchar(20), @mobile varchar(20), \r\n                        @qu_code int, @dep_code int, @desi_code int, @assign_limit int, @assign_time_hr int, @assign_time_min int, @assignmin int, @out_time_hr int, \r\n                        @out_time_min int, @outmin int, @grace_time int, @duty_hour int, @breakduty bit, @login bit, @category_id int, @pass_word varchar(30), @status varchar(10), \r\n                        @attendence bit, @dob varchar(10), @bankno varchar(25), @pfno varchar(25), @timeboundry bit, @district varchar(50), @graded float, @night int, @joindate datetime, \r\n                        @classified bit, @cash bit, @firm int, @job_code int, @ac_code int, @timetable bit, @l_permanent bit, @valid_date datetime, @posted bit, @tax bit, \r\n                        @bank_code int, @branch varchar(20), @cit varchar(20), @volunteer_date datetime, @permanent_date datetime, @pan varchar(10), @min_duty_min int, @citsystem bit, \r\n                        @insurance numeric(12,2), @dashainallow bit, @min_att_day int, @latemarktotal bit, @monthlate bit, @annual_leave int, @salaryhourly bit, @blood_group varchar(10),\r\n                        @regno varchar(30), @ssfid varchar(50), @email varchar(100),@sunday_holiday bit,@monday_holiday bit,@tuesday_holiday bit,@wednesday_holiday bit,\r\n                        @thursday_holiday bit,@friday_holiday bit,@saturday_holiday bit\r\n                        AS\r\n                        BEGIN\r\n                            BEGIN TRY\r\n                                BEGIN TRANSACTION\r\n                        \r\n                                UPDATE Employee\r\n                                SET \r\n                                    EmpType = @emptype, \r\n                                    Employee = @employee, \r\n                                    address = @address, \r\n                                    Sex = @sex, \r\n                                    Telephone = @telephone, \r\n                                    Mobile = @mobile, \r\n                                    Qu_Code = @qu_code, \r\n                                    Dep_Code = @dep_code, \r\n                                    Desi_code = @desi_code, \r\n                                    Assign_Limit = @assign_limit, \r\n                                    Assign_Time_HR = @assign_time_hr, \r\n                                    Assign_TIme_Min = @assign_time_min, \r\n                                    AssignMin = @assignmin, \r\n                                    Out_Time_Hr = @out_time_hr, \r\n                                    Out_Time_Min = @out_time_min, \r\n                                    OutMin = @outmin, \r\n                                    Grace_Time = @grace_time, \r\n                                    duty_Hour = @duty_hour, \r\n                                    BreakDuty = @breakduty, \r\n                                    LogIn = @login, \r\n                                    category_id = @category_id, \r\n                                    pass_word = @pass_word, \r\n                                    Status = @status, \r\n                                    attendence = @attendence, \r\n                                    dob = @dob, \r\n                                    BankNo = @bankno, \r\n                                    PFNO = @pfno, \r\n                                    timeboundry = @timeboundry, \r\n                                    district = @district, \r\n                                    Graded = @graded, \r\n                                    night = @night, \r\n                                    joindate = @joindate, \r\n                                    classified = @classified, \r\n                                    cash = @cash, \r\n                                    firm = @firm, \r\n                                    job_code = @job_code, \r\n                                    ac_code = @ac_code, \r\n                                    timetable = @timetable, \r\n                                    l_Permanent = @l_permanent, \r\n                                    valid_date = @valid_date, \r\n                                    posted = @posted, \r\n                                    tax = @tax, \r\n                                    bank_code = @bank_code, \r\n                                    branch = @branch, \r\n                                    CIT = @cit, \r\n                                    volunteer_date = @volunteer_date, \r\n                                    permanent_date = @permanent_date, \r\n                                    pan = @pan, \r\n                                    min_duty_min = @min_duty_min, \r\n                                    citsystem = @citsystem, \r\n                                    insurance = @insurance, \r\n                                    DashainAllow = @dashainallow, \r\n                                    min_att_day = @min_att_day, \r\n                                    LateMarkTotal = @latemarktotal, \r\n                                    monthlate = @monthlate, \r\n                                    annual_leave = @annual_leave, \r\n                                    salaryHourly = @salaryhourly, \r\n                                    blood_group = @blood_group, \r\n                                    regno = @regno, \r\n                                    ssfid = @ssfid, \r\n                                    email = @email\r\n                                WHERE Emp_code = @emp_code\r\n                        \r\n                                DELETE FROM Week_Holiday WHERE emp_code = @emp_code\r\n                        \r\n                                IF @sunday_holiday = 1   \r\n                                    INSERT INTO Week_Holiday (Sn, Emp_Code, Days) \r\n                                    SELECT ISNULL(MAX(sn)+1, 1), @emp_code, 'Sunday' \r\n                                    FROM Week_Holiday\r\n                        \r\n                                IF @monday_holiday = 1   \r\n                                    INSERT INTO Week_Holiday (Sn, Emp_Code, Days) \r\n                                    SELECT ISNULL(MAX(sn)+1, 1), @emp_code, 'Monday' \r\n                                    FROM Week_Holiday\r\n                        \r\n                                IF @tuesday_holiday = 1   \r\n                                    INSERT INTO Week_Holiday (Sn, Emp_Code, Days) \r\n                                    SELECT ISNULL(MAX(sn)+1, 1), @emp_code, 'Tuesday' \r\n                                    FROM Week_Holiday\r\n                        \r\n                                IF @wednesday_holiday = 1   \r\n                                    INSERT INTO Week_Holiday (Sn, Emp_Code, Days) \r\n                                    SELECT ISNULL(MAX(sn)+1, 1), @emp_code, 'Wednesday' \r\n                                    FROM Week_Holiday\r\n                        \r\n                                IF @thursday_holiday = 1   \r\n                                    INSERT INTO Week_Holiday (Sn, Emp_Code, Days) \r\n                                    SELECT ISNULL(MAX(sn)+1, 1), @emp_code, 'Thursday' \r\n                                    FROM Week_Holiday\r\n                        \r\n                                IF @friday_holiday = 1   \r\n                                    INSERT INTO Week_Holiday (Sn, Emp_Code, Days) \r\n                                    SELECT ISNULL(MAX(sn)+1, 1), @emp_code, 'Friday' \r\n                                    FROM Week_Holiday\r\n                        \r\n                                IF @saturday_holiday = 1   \r\n                                    INSERT INTO Week_Holiday (Sn, Emp_Code, Days) \r\n                                    SELECT ISNULL(MAX(sn)+1, 1), @emp_code, 'Saturday' \r\n                                    FROM Week_Holiday\r\n                        \r\n                                COMMIT TRANSACTION\r\n                            END TRY\r\n                            BEGIN CATCH\r\n                                DECLARE @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n                                SELECT @err_msg = ERROR_MESSAGE(), @errnunber = ERROR_NUMBER(), @errstate = ERROR_STATE()\r\n                                RAISERROR(@err_msg, 16, 1)\r\n                                ROLLBACK TRANSACTION\r\n                            END CATCH\r\n                        END\r\n\r\n                 ");


            // Creation errors are handled here the same way as in the other create methods, with
            // nothing rethrown to the caller.
            try
            {
                DapperHelper.ExecuteSqlStatement(strBuild.ToString());
                // Success is logged with flag 1 under the update procedure's name and route.
                SharedModify.PostModifyLog("sp_EmployeeUpdate", 1, "Success", "api/EmployeeUpdate", 306);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                // The failure entry keeps the same name and route as the success entry, so both
                // outcomes of this procedure can be told apart only by flag and message.
                SharedModify.PostModifyLog("sp_EmployeeUpdate", 0, ex.Message, "api/EmployeeUpdate", 306);
            }
        }
    }
}
