/*
 * Installs two SQL Server stored procedures for the service_type table: one inserts or edits a row
 * according to a mode, and one searches by code or name. DropProc reuses a single StringBuilder
 * for its two drops and clears it between them. Each create method builds its own text and runs it
 * through DapperHelper.ExecuteSqlStatement. Results are recorded with SharedModify.PostModifyLog
 * as status 1 or, from the catch, status 0 with the exception message. DropProc should run before
 * the create methods, because CREATE PROCEDURE fails on an existing name.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using Newtonsoft.Json.Linq;

namespace belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.ServiceMasterSetup
{
    public class ServiceTypeModify
    {
        /// <summary>
        /// Removes both service-type procedures. Each drop has its own try, so the second is
        /// attempted even if the first throws, and only the console sees errors.
        /// </summary>
        public void DropProc()
        {
            StringBuilder strb = new StringBuilder();
            // IF EXISTS makes the drop a no-op on a database that lacks the procedure.
            strb.Append(" if exists (select name from sys.procedures ");
            strb.Append(" where (name like '%sp_ServiceTypeInsertUpdate%' ) ");
            strb.Append(" ) ");
            strb.Append(" begin ");
            strb.Append(" drop proc sp_ServiceTypeInsertUpdate  ");
            strb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strb.ToString(), null, null);
            }
            catch (Exception ex)
            { Console.Write("Error info:" + ex.Message); }

            // Clearing the builder means the second execution carries only the second drop, not
            // the first one again.
            strb.Clear();
            strb.Append(" if exists (select name from sys.procedures ");
            strb.Append(" where (name like '%sp_ServiceTypeSelect%' ) ");
            strb.Append(" ) ");
            strb.Append(" begin ");
            strb.Append(" drop proc sp_ServiceTypeSelect  ");
            strb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strb.ToString(), null, null);
            }
            catch (Exception ex)
            { Console.Write("Error info:" + ex.Message); }
        }

        /// <summary>
        /// Creates the insert/edit procedure. Unlike the other procedures in these files, its body
        /// has no transaction or TRY/CATCH, so a failing statement returns the server error
        /// directly.
        /// </summary>
        public void ServiceTypeInsertUpdate()
        {
            StringBuilder strb = new StringBuilder();
            strb.Append("  create procedure sp_ServiceTypeInsertUpdate @mode varchar(7), @sn int, @service_type_code varchar(10), @service_type varchar(50)    ");
            strb.Append("  as    ");
            // Only the exact modes 'Insert' and 'Edit' do anything. Any other @mode makes the
            // procedure return without touching the table.
            strb.Append("  if @mode='Insert'    ");
            strb.Append("  begin    ");
            strb.Append("  insert into service_type (service_type_code, service_type) values (@service_type_code, @service_type )    ");
            strb.Append("  end    ");
            strb.Append("  if @mode='Edit'    ");
            strb.Append("  begin    ");
            // Edit finds the row by sn and overwrites both code and name. An unknown sn changes
            // nothing.
            strb.Append("  update service_type set service_type_code=@service_type_code, service_type=@service_type where sn=@sn    ");
            strb.Append("  end    ");
          

            try
            {
                DapperHelper.ExecuteSqlStatement(strb.ToString(), null, null);

                SharedModify.PostModifyLog("sp_ServiceTypeInsertUpdate", 1, "Success", "api/ServiceTypeInsertUpdate", 289);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_ServiceTypeInsertUpdate", 0, ex.Message, "api/ServiceTypeInsertUpdate", 289);
            }
        }

        public void ServiceTypeSelect()
        {
            StringBuilder strb = new StringBuilder();
            strb.Append("  create procedure sp_ServiceTypeSelect @search varchar(50)    ");
            strb.Append("  as    ");
            // A row matches when its code or its name contains @search, so 'LAB' matches 'LAB01'
            // or 'Main Lab'. An empty search returns every row with a non-null code or name.
            strb.Append("  select * From  service_type where service_type_code like '%'+@search+'%'  or   service_type like '%'+@search+'%'   ");


            try
            {
                DapperHelper.ExecuteSqlStatement(strb.ToString(), null, null);
                // Runs only after the create succeeded. A failure is logged from the catch with
                // status 0 and the server message.
                SharedModify.PostModifyLog("sp_ServiceTypeSelect", 1, "Success", "api/ServiceTypeSelect", 289);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_ServiceTypeSelect", 0, ex.Message, "api/ServiceTypeSelect", 289);
            }
        }
    }
}
