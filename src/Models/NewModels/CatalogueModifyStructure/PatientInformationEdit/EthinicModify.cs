/*
 * Installs two SQL Server stored procedures on the ethinics table: one searches rows by code or
 * name, and one inserts or edits a row depending on a mode. Each method builds its T-SQL text in
 * its own StringBuilder and runs it through DapperHelper.ExecuteSqlStatement with no parameters,
 * so the methods share no state. DropProc has to run before the two create methods, because CREATE
 * PROCEDURE fails when a procedure of that name already exists. Errors are never rethrown. They
 * are written to the console, and the create methods also record them through
 * SharedModify.PostModifyLog with status 0.
 */
using System;
using System.Linq;
using System.Web;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using Newtonsoft.Json.Linq;


namespace belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.PatientInformationEdit
{
    public class EthinicModify
    {
        /// <summary>
        /// Removes both procedures in two separate executions. Each has its own try, so a failure
        /// on the first still lets the second run, and nothing is logged through PostModifyLog.
        /// </summary>
        public void DropProc()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            // The IF EXISTS guard keeps the drop from raising an error on a database where the
            // procedure is not present yet.
            strb.Append(" if exists (select name from sys.procedures ");
            strb.Append(" where (name like '%sp_EthinicsSelect%' ) ");
            strb.Append(" ) ");
            strb.Append(" begin ");
            strb.Append(" drop proc sp_EthinicsSelect  ");
            strb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strb.ToString(), null, null);
            }
            catch (Exception ex)
            { Console.Write("Error info:" + ex.Message); }


            strb.Append(" if exists (select name from sys.procedures ");
            strb.Append(" where (name like '%sp_ethincsInsertUpdate%' ) ");
            strb.Append(" ) ");
            strb.Append(" begin ");
            strb.Append(" drop proc sp_ethincsInsertUpdate  ");
            strb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strb.ToString(), null, null);
            }
            catch (Exception ex)
            { Console.Write("Error info:" + ex.Message); }


        }
        /// <summary>
        /// Creates the search procedure. CREATE PROCEDURE must be the first statement of its batch,
        /// which is why the text holds nothing before it.
        /// </summary>
        public void EthinicGet()
        {
            
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("  create procedure sp_EthinicsSelect @search varchar(100)  ");
            strb.Append("  as      ");
            // A row matches when either column contains @search anywhere, so 'AS' matches 'BASE'.
            // An empty search matches every row with a non-null code or name.
            strb.Append("  select * from ethinics where ethinic_code like '%'+@search+'%' or ethinics like '%'+@search+'%'   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(strb.ToString(), null, null);
                // Success is logged only after the create ran without an exception. The catch logs
                // status 0 with the server's message instead.
                SharedModify.PostModifyLog("sp_EthinicsSelect", 1, "Success", "api/Ethinic/Select", 323);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_EthinicsSelect", 0, ex.Message, "api/Ethinic/Select", 323);
            }
        }

        public void EthinicInsertUpdate()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("  create procedure sp_ethincsInsertUpdate @mode varchar(7), @sn int, @ethinic_code varchar(10), @ethinics varchar(50)  ");
            strb.Append("  as  ");
            strb.Append(" begin ");
            strb.Append("  begin try  ");
            strb.Append(" begin transaction  ");
            strb.Append("  if @mode='Insert'  ");
            strb.Append("  begin  ");
            // Insert writes only the code and name columns; @sn is read only by the Edit branch.
            strb.Append("  insert into ethinics (ethinic_code, ethinics) values (@ethinic_code, @ethinics )  ");
            strb.Append("  end  ");
            strb.Append("  if @mode='Edit'  ");
            strb.Append("  begin  ");
            // Edit finds the row by sn. An sn with no matching row updates nothing and raises no
            // error.
            strb.Append("  update ethinics set ethinic_code=@ethinic_code, ethinics=@ethinics where sn=@sn  ");
            strb.Append("  end  ");
            strb.Append(" commit transaction ");
            strb.Append(" end try  ");
            strb.Append(" begin catch  ");
            strb.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            strb.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            // Severity 16 sends the error message to the caller without ending the batch, so the
            // rollback after it still runs.
            strb.Append(" raiserror(@err_msg,16,1) ");
            strb.Append(" rollback transaction ");
            strb.Append(" end catch ");
            strb.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(strb.ToString(), null, null);
                SharedModify.PostModifyLog("sp_ethincsInsertUpdate", 1, "Success", "api/Ethinics/Post", 323);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ethincsInsertUpdate", 0, ex.Message, "api/Ethinics/Post", 323);
            }
        }
    }
}
