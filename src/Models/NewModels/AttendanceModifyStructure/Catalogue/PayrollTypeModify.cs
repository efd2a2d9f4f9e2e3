/*
 * Installs the payroll type procedures: a search, an insert that assigns the next id, and an
 * update keyed by payroll_type_id. DropProc removes the select, insert and update procedures in
 * that order and must run first, because each create method issues a plain create proc that fails
 * if the name already exists. Each create method passes its SQL text to
 * DapperHelper.ExecuteSqlStatement. It then logs the outcome through SharedModify.PostModifyLog
 * under the number 306: status 1 on success, or status 0 with the exception message.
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
    public class PayrollTypeModify
    {
        /// <summary>
        /// Each drop runs in its own try block, so a failing drop is written to the console and the
        /// remaining ones still run. The builder is cleared between drops so each batch holds one
        /// statement.
        /// </summary>
        public void DropProc()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("  if exists (select name from sys.procedures  ");
            stringBuilder.Append("  where (name like '%sp_PayrollTypeSelect%' )  ");
            stringBuilder.Append("  )  ");
            stringBuilder.Append("  begin  ");
            stringBuilder.Append("  drop proc sp_PayrollTypeSelect   ");
            stringBuilder.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);
            }
            catch(Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            stringBuilder.Clear();
            stringBuilder.Append("  if exists (select name from sys.procedures  ");
            stringBuilder.Append("  where (name like '%sp_PayrollTypeInsert%' )  ");
            stringBuilder.Append("  )  ");
            stringBuilder.Append("  begin  ");
            stringBuilder.Append("  drop proc sp_PayrollTypeInsert   ");
            stringBuilder.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            stringBuilder.Clear();
            stringBuilder.Append("  if exists (select name from sys.procedures  ");
            stringBuilder.Append("  where (name like '%sp_PayrollTypeUpdate%' )  ");
            stringBuilder.Append("  )  ");
            stringBuilder.Append("  begin  ");
            stringBuilder.Append("  drop proc sp_PayrollTypeUpdate   ");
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

        public void PayrollTypeSelect()
        {
            StringBuilder stringBuilder = new StringBuilder();
            // The SQL is a verbatim string, so its line breaks and indentation reach the server
            // unchanged and become part of the stored procedure text.
            stringBuilder.Append(@" 
                    create proc sp_PayrollTypeSelect   @search varchar(50)
                    as
                    begin
                    select a.*, b.particular from payroll_type a left join ac_code b on a.ac_code=b.ac_code 
                     where a.detail like '%'+@search+'%'
                     order by a.serial 
                    end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);
                SharedModify.PostModifyLog("sp_PayrollTypeSelect", 1, "Success", "api/PayrollTypeSelect", 306);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PayrollTypeSelect",0, ex.Message, "api/PayrollTypeSelect", 306);
            }



        }

        public void PayrollTypeInsert()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(@" 
                        create proc sp_PayrollTypeInsert @payroll_type_id int, @detail varchar(30) , @detail_type varchar(15), @ac_code int , @tax bit, @gross_salary bit, 
                        @rate numeric(12,2), @dashain bit, @employee_taxable bit, @serial int 
                        as
                        begin
                        begin try 
                        			begin transaction 
                        
                        declare @max_payroll_type int
                        select @max_payroll_type = isnull(max(payroll_type_id),0)+1 from payroll_type
                        insert into  payroll_type (payroll_type_id , detail , detail_type, ac_code, tax, gross_salary, rate, dashain, employee_taxable, serial ) 
                        Values (@max_payroll_type , @detail , @detail_type, @ac_code, @tax, @gross_salary, @rate, @dashain, @employee_taxable, @serial  ) 
                        
                        
                        
                        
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
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);
                SharedModify.PostModifyLog("sp_PayrollTypeInsert", 1, "Success", "api/PayrollTypeInsert", 306);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                // The failure is recorded with status 0 but not rethrown, so the method returns
                // normally either way.
                SharedModify.PostModifyLog("sp_PayrollTypeInsert", 0, ex.Message, "api/PayrollTypeInsert", 306);
            }

        }

        /// <summary>
        /// Creates sp_PayrollTypeUpdate, which overwrites every column except payroll_type_id on
        /// the matching row. No parameter has a default, so a caller changing one field must also
        /// pass the current values of the others. An id that matches nothing updates zero rows and
        /// still commits.
        /// </summary>
        public void PayrollTypeUpdate()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(@" 
                        create proc sp_PayrollTypeUpdate @payroll_type_id int, @detail varchar(30) , @detail_type varchar(15), @ac_code int , @tax bit, @gross_salary bit, 
                        @rate numeric(12,2), @dashain bit, @employee_taxable bit, @serial int 
                        as
                        begin
                        begin try 
                        			begin transaction 
                        
                         update payroll_type set detail=@detail , detail_type=@detail_type, ac_code=@ac_code, tax=@tax, gross_salary=@gross_salary, 
                         rate=@rate, dashain=@dashain, employee_taxable=@employee_taxable, serial=@serial where payroll_type_id=@payroll_type_id 
                        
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
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);
                SharedModify.PostModifyLog("sp_PayrollTypeUpdate", 1, "Success", "api/PayrollTypeUpdate", 306);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PayrollTypeUpdate", 0, ex.Message, "api/PayrollTypeUpdate", 306);
            }

        }

    }
}
