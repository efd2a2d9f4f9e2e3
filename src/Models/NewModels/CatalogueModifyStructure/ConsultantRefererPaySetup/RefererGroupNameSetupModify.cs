/*
 * Installs SQL Server stored procedures for referer analysis templates by building T-SQL text in a
 * StringBuilder and running it through DapperHelper.ExecuteSqlStatement. DropProc removes five
 * procedures if they exist, and each other method issues one CREATE PROCEDURE for one of them.
 * CREATE fails when the procedure already exists, so DropProc has to run before the creators for a
 * reinstall to succeed. Each creator reports its outcome through SharedModify.PostModifyLog with
 * the procedure name, a status of 1 or 0, a message, an API route and the number 304, while
 * DropProc only writes failures to the console.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.ConsultantRefererPaySetup
{
    /// <summary>
    /// The class has no fields and each method builds its own StringBuilder, so calls share no
    /// state beyond the database itself.
    /// </summary>
    public class RefererGroupNameSetupModify
    {
        /// <summary>
        /// Each drop runs in its own try block, so a failure on one procedure is printed and the
        /// remaining drops still run. The if-exists guard turns a drop into a no-op when no
        /// procedure name matches, so this can run against a database where none of them were
        /// created yet.
        /// </summary>
        public void DropProc()
        {
            StringBuilder StrB = new StringBuilder();
            StrB.Append("  if exists (select name from sys.procedures  ");
            // The guard is a LIKE substring test on sys.procedures names, while the drop statement
            // below names the procedure exactly.
            StrB.Append("  where (name like '%sp_RefererTemplateNameGet%' )  ");
            StrB.Append("  )  ");
            StrB.Append("  begin  ");
            StrB.Append("  drop proc sp_RefererTemplateNameGet   ");
            StrB.Append("  end  ");
            try
            {
                // Passes null for both remaining arguments because the statement takes no
                // parameters; errors here go only to the console and are not sent to the modify
                // log.
                DapperHelper.ExecuteSqlStatement(StrB.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            // Clearing the shared builder is required, otherwise the next batch would also contain
            // the previous if-exists block.
            StrB.Clear();
            StrB.Append("  if exists (select name from sys.procedures  ");
            StrB.Append("  where (name like '%sp_RefererTemplateNameAdd%' )  ");
            StrB.Append("  )  ");
            StrB.Append("  begin  ");
            StrB.Append("  drop proc sp_RefererTemplateNameAdd   ");
            StrB.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(StrB.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            StrB.Clear();
            StrB.Append("  if exists (select name from sys.procedures  ");
            StrB.Append("  where (name like '%sp_RefererTemplateNameUpdate%' )  ");
            StrB.Append("  )  ");
            StrB.Append("  begin  ");
            StrB.Append("  drop proc sp_RefererTemplateNameUpdate   ");
            StrB.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(StrB.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            StrB.Clear();
            StrB.Append("  if exists (select name from sys.procedures  ");
            StrB.Append("  where (name like '%sp_TemplateNameSelect%' )  ");
            StrB.Append("  )  ");
            StrB.Append("  begin  ");
            StrB.Append("  drop proc sp_TemplateNameSelect   ");
            StrB.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(StrB.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            StrB.Clear();
            StrB.Append("  if exists (select name from sys.procedures  ");
            StrB.Append("  where (name like '%sp_referer_analysis_template_service_detailInsertSingle%' )  ");
            StrB.Append("  )  ");
            StrB.Append("  begin  ");
            StrB.Append("  drop proc sp_referer_analysis_template_service_detailInsertSingle    ");
            StrB.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(StrB.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates a parameterless procedure that returns every column and row of
        /// referer_analysis_template; on success or failure the creation is logged under the
        /// TemplateGet route.
        /// </summary>
        public void RefererTemplateNameGet()
        {
            StringBuilder StrB = new StringBuilder();

            StrB.Append(" create  Procedure sp_RefererTemplateNameGet   ");
            StrB.Append(" as   ");
            StrB.Append(" begin   ");
            StrB.Append(" select * from referer_analysis_template    ");
            StrB.Append(" end   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(StrB.ToString(), null, null);
                SharedModify.PostModifyLog("sp_RefererTemplateNameGet", 1, "Success", "api/RefererSetup/RefererGroupnameSetup/TemplateGet", 304);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                // On failure the exception message becomes the log text and the status is 0, so a
                // failed CREATE (for example, the procedure still exists) is recorded rather than
                // thrown to the caller.
                SharedModify.PostModifyLog("sp_RefererTemplateNameGet", 0, ex.Message, "api/RefererSetup/RefererGroupnameSetup/TemplateGet", 304);
            }
        }
        /// <summary>
        /// Creates the insert procedure, which assigns the new row's sn itself inside a transaction
        /// rather than storing the sn argument.
        /// </summary>
        public void RefererTemplateNameAdd()
        {
            StringBuilder StrB = new StringBuilder();

            StrB.Append("    ");
            StrB.Append(" CREATE procedure sp_RefererTemplateNameAdd @sn int,@TemplateName varchar(50),@typeid int    ");
            StrB.Append(" as   ");
            StrB.Append(" begin   ");
            StrB.Append(" begin try    ");
            StrB.Append("    begin transaction    ");
            StrB.Append(" declare @max_sn int   ");
            // The next sn is the current maximum plus one: with existing sn values 1, 2 and 5 the
            // new row gets 6, and on an empty table max returns null, isnull makes it 0 and the
            // row gets 1.
            StrB.Append(" select @max_sn= isnull(max(sn),0)+1  from referer_analysis_template   ");
            StrB.Append(" insert into referer_analysis_template (sn, TemplateName, typeid) values (@max_sn, @TemplateName, @typeid)    ");
            StrB.Append("    commit transaction   ");
            StrB.Append(" end try    ");
            StrB.Append("  begin catch    ");
            StrB.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            StrB.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            // RAISERROR at severity 16 does not end the batch, so the rollback that follows still
            // runs; the caller sees the original message re-raised as a new error.
            StrB.Append("     raiserror(@err_msg,16,1)   ");
            StrB.Append("     ");
            StrB.Append("  rollback transaction   ");
            StrB.Append("     ");
            StrB.Append(" end catch   ");
            StrB.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(StrB.ToString(), null, null);
                SharedModify.PostModifyLog("sp_RefererTemplateNameAdd", 1, "Success", "api/RefererSetup/RefererGroupnameSetup/TemplateInsert", 304);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_RefererTemplateNameAdd", 0, ex.Message, "api/RefererSetup/RefererGroupnameSetup/TemplateInsert", 304);
            }
        }
        public void RefererTemplateNameUpdate()
        {
            StringBuilder StrB = new StringBuilder();

            StrB.Append("    ");
            StrB.Append(" CREATE procedure sp_RefererTemplateNameUpdate @sn int ,@TemplateName varchar(50),@typeid int   ");
            StrB.Append("  ");
            StrB.Append(" as   ");
            StrB.Append(" begin   ");
            StrB.Append(" begin try    ");
            StrB.Append("    begin transaction    ");
            StrB.Append(" update referer_analysis_template set TemplateName=@TemplateName, typeid=@typeid where sn=@sn    ");
            StrB.Append("    commit transaction   ");
            StrB.Append(" end try    ");
            StrB.Append("  begin catch    ");
            StrB.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            StrB.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            // Same catch pattern as the insert procedure: the message is re-raised first, then the
            // transaction is rolled back.
            StrB.Append("     raiserror(@err_msg,16,1)   ");
            StrB.Append("     ");
            StrB.Append("  rollback transaction   ");
            StrB.Append("     ");
            StrB.Append(" end catch   ");
            StrB.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(StrB.ToString(), null, null);
                SharedModify.PostModifyLog("sp_RefererTemplateNameUpdate", 1, "Success", "api/RefererSetup/RefererGroupnameSetup/TemplateUpdate", 304);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_RefererTemplateNameUpdate", 0, ex.Message, "api/RefererSetup/RefererGroupnameSetup/TemplateUpdate", 304);
            }
        }
        /// <summary>
        /// Despite the template name, the created procedure reads servgroup, not
        /// referer_analysis_template, returning only rows with REFERER = 1, sorted by groupname.
        /// </summary>
        public void TemplateNameSelect()
        {
            StringBuilder StrB = new StringBuilder();

            StrB.Append("    ");
            StrB.Append(" create  procedure sp_TemplateNameSelect   ");
            StrB.Append(" as   ");
            StrB.Append(" begin   ");
            StrB.Append(" select * From servgroup WHERE REFERER=1 order by groupname    ");
            StrB.Append(" end   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(StrB.ToString(), null, null);
                SharedModify.PostModifyLog("sp_TemplateNameSelect", 1, "Success", "api/RefererSetup/RefererGroupnameSetup/TemplateNameSelect", 304);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_TemplateNameSelect", 0, ex.Message, "api/RefererSetup/RefererGroupnameSetup/TemplateNameSelect", 304);
            }
        }

        /// <summary>
        /// Creates a procedure that replaces the detail rows for one service and template pair by
        /// deleting them and then calling sp_referer_analysis_template_service_detailInsert with
        /// the same seven arguments. Both steps share one transaction, so if the called procedure
        /// raises an error the delete is rolled back as well. The called procedure is not created
        /// by any method in this class and must exist when this one is executed.
        /// </summary>
        public void TemplateServiceDetailsSingleInsert()
        {
            StringBuilder StrB = new StringBuilder();

            StrB.Append("    ");
            StrB.Append(" CREATE  procedure sp_referer_analysis_template_service_detailInsertSingle @servid int,@sn int,@pc numeric(12,2),@amount numeric(12,2),   ");
            StrB.Append(" @tds numeric(12,2),@gross bit,@discount numeric(12,2)   ");
            StrB.Append(" as   ");
            StrB.Append(" begin   ");
            StrB.Append(" begin try    ");
            StrB.Append("    begin transaction    ");
            // Deleting by both servid and sn first means that calling the procedure twice for
            // servid 10 and sn 3 does not leave the earlier rows beside the new ones.
            StrB.Append(" delete from referer_analysis_template_service_detail where servid = @servid and sn=@sn   ");
            // Arguments are passed by position, so their order here must match the parameter order
            // of the called procedure.
            StrB.Append(" exec sp_referer_analysis_template_service_detailInsert @servid, @sn,@pc, @amount, @tds, @gross, @discount   ");
            StrB.Append("    commit transaction   ");
            StrB.Append(" end try    ");
            StrB.Append("  begin catch    ");
            StrB.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            StrB.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            StrB.Append("     raiserror(@err_msg,16,1)   ");
            StrB.Append("     ");
            StrB.Append("  rollback transaction   ");
            StrB.Append("     ");
            StrB.Append(" end catch   ");
            StrB.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(StrB.ToString(), null, null);
                // This creation is logged under the Update route rather than a route named after
                // the procedure, unlike the other creators.
                SharedModify.PostModifyLog("sp_referer_analysis_template_service_detailInsertSingle", 1, "Success", "api/RefererSetup/RefererGroupnameSetup/Update", 304);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_referer_analysis_template_service_detailInsertSingle", 0, ex.Message, "api/RefererSetup/RefererGroupnameSetup/Update", 304);
            }
        }
    }
}
