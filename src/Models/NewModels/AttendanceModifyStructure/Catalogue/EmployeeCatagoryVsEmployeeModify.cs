/*
 * Creates a SQL Server stored procedure that lists the payroll rows of one payroll type, together
 * with the payroll type detail and the employee's name and category. DropProc removes any existing
 * copy first, so the CREATE that follows does not fail on a name that is already taken. The create
 * result is logged through SharedModify.PostModifyLog, and errors are printed rather than
 * rethrown.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.AttendanceModifyStructure.Catalogue
{
    public class EmployeeCatagoryVsEmployeeModify
    {
        /// <summary>
        /// Has to run before EmployeeCatagoryVsEmployeeSelect. A failed drop is printed to the
        /// console only.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_EmployeeCatagoryVsEmployeeSelect%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_EmployeeCatagoryVsEmployeeSelect   ");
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

        public void EmployeeCatagoryVsEmployeeSelect()
        {
            StringBuilder sb = new StringBuilder();
            // Both joins are left joins, so a payroll row with no matching employee still comes
            // back, with a null name, and sorts among the rows ordered by c.employee. The
            // employee's category_id is aliased categoryid so that it does not collide with any
            // payroll column named category_id.
            sb.Append(" create  proc sp_EmployeeCatagoryVsEmployeeSelect @payroll_type_id int\r\n                        as\r\n                        begin\r\n                        select a.*, b.detail, b.detail_type, c.employee, c.category_id as categoryid\r\n                         from payroll a left join payroll_type b on a.payroll_type_id=b.payroll_type_id \r\n                         left join employee c on a.emp_code=c.emp_code \r\n                         where a.payroll_type_id=@payroll_type_id order by c.employee\r\n                        end  ");
            
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_EmployeeCatagoryVsEmployeeSelect", 1, "Success", "api/EmployeeCatagoryVsEmployeeSelect", 306);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_EmployeeCatagoryVsEmployeeSelect", 0, ex.Message, "api/EmployeeCatagoryVsEmployeeSelect", 306);
            }
        }
    }
}
