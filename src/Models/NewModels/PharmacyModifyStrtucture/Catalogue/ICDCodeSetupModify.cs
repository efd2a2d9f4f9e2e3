/*
 * Creates and removes the stored procedures that list, insert, update and delete ICD code groups
 * and ICD codes, by sending T-SQL text to the database. DropProc removes all nine procedures when
 * matching names exist; each of the nine create methods sends one CREATE PROCEDURE batch. Since
 * CREATE fails if the name is already taken, DropProc must run first when the procedures are being
 * rebuilt. Each create method then logs success or the exception message through
 * SharedModify.PostModifyLog with the procedure name, a route-like text and the code 1038. Group
 * keys are generated inside the insert procedure, while ICD code keys come from the caller.
 */
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.Catalogue
{
    /// <summary>
    /// Stateless; each method owns its own StringBuilder, so the methods can be called in any order
    /// apart from DropProc needing to precede re-creation.
    /// </summary>
    public class ICDCodeSetupModify
    {
        /// <summary>
        /// Nine separate drop batches, one for each procedure the create methods define, each
        /// guarded by its own try so one failure does not stop the rest.
        /// </summary>
        public void DropProc()
        {
            StringBuilder drop_proc_sql = new StringBuilder();
            // The existence test uses LIKE '%name%', so it is true when any procedure name
            // contains this text, even if the exact name dropped below is absent.
            drop_proc_sql.Append(" if exists (select name from sys.procedures ");
            drop_proc_sql.Append(" where (name like '%sp_IcdCodeGroupInsert%' ) ");
            drop_proc_sql.Append(" ) ");
            drop_proc_sql.Append(" begin ");
            drop_proc_sql.Append(" drop proc sp_IcdCodeGroupInsert   ");
            drop_proc_sql.Append(" end ");
            try
            {
                // Errors are only written to the console; no PostModifyLog entry is made for
                // drops.
                Helpers.DapperHelper.ExecuteSqlStatement(drop_proc_sql.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            // Clearing the builder before each block keeps every batch to a single IF EXISTS ...
            // DROP statement.
            drop_proc_sql.Clear();
            drop_proc_sql.Append(" if exists (select name from sys.procedures ");
            drop_proc_sql.Append(" where (name like '%sp_IcdCodeGroupUpdate%' ) ");
            drop_proc_sql.Append(" ) ");
            drop_proc_sql.Append(" begin ");
            drop_proc_sql.Append(" drop proc sp_IcdCodeGroupUpdate   ");
            drop_proc_sql.Append(" end ");
            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(drop_proc_sql.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            drop_proc_sql.Clear();
            drop_proc_sql.Append(" if exists (select name from sys.procedures ");
            drop_proc_sql.Append(" where (name like '%sp_IcdCodeGroupDelete%' ) ");
            drop_proc_sql.Append(" ) ");
            drop_proc_sql.Append(" begin ");
            drop_proc_sql.Append(" drop proc sp_IcdCodeGroupDelete   ");
            drop_proc_sql.Append(" end ");
            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(drop_proc_sql.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            // Drops the group search procedure that IcdCodeGroupSelect recreates.
            drop_proc_sql.Clear();
            drop_proc_sql.Append(" if exists (select name from sys.procedures ");
            drop_proc_sql.Append(" where (name like '%sp_icdcodegroupSelect%' ) ");
            drop_proc_sql.Append(" ) ");
            drop_proc_sql.Append(" begin ");
            drop_proc_sql.Append(" drop proc sp_icdcodegroupSelect   ");
            drop_proc_sql.Append(" end ");
            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(drop_proc_sql.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            drop_proc_sql.Clear();
            drop_proc_sql.Append(" if exists (select name from sys.procedures ");
            drop_proc_sql.Append(" where (name like '%sp_icdcodeSelect%' ) ");
            drop_proc_sql.Append(" ) ");
            drop_proc_sql.Append(" begin ");
            drop_proc_sql.Append(" drop proc sp_icdcodeSelect   ");
            drop_proc_sql.Append(" end ");
            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(drop_proc_sql.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            drop_proc_sql.Clear();
            drop_proc_sql.Append(" if exists (select name from sys.procedures ");
            drop_proc_sql.Append(" where (name like '%sp_IcdCodeInsert%' ) ");
            drop_proc_sql.Append(" ) ");
            drop_proc_sql.Append(" begin ");
            drop_proc_sql.Append(" drop proc sp_IcdCodeInsert   ");
            drop_proc_sql.Append(" end ");
            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(drop_proc_sql.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            drop_proc_sql.Clear();
            drop_proc_sql.Append(" if exists (select name from sys.procedures ");
            drop_proc_sql.Append(" where (name like '%sp_IcdCodeUpdate%' ) ");
            drop_proc_sql.Append(" ) ");
            drop_proc_sql.Append(" begin ");
            drop_proc_sql.Append(" drop proc sp_IcdCodeUpdate   ");
            drop_proc_sql.Append(" end ");
            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(drop_proc_sql.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            drop_proc_sql.Clear();
            drop_proc_sql.Append(" if exists (select name from sys.procedures ");
            drop_proc_sql.Append(" where (name like '%sp_IcdCodeDelete%' ) ");
            drop_proc_sql.Append(" ) ");
            drop_proc_sql.Append(" begin ");
            drop_proc_sql.Append(" drop proc sp_IcdCodeDelete   ");
            drop_proc_sql.Append(" end ");
            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(drop_proc_sql.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            // Last drop block; the group lookup procedure created by IcdCodeSelectByGroup.
            drop_proc_sql.Clear();
            drop_proc_sql.Append(" if exists (select name from sys.procedures ");
            drop_proc_sql.Append(" where (name like '%sp_ICDCodeSelectByGroup%' ) ");
            drop_proc_sql.Append(" ) ");
            drop_proc_sql.Append(" begin ");
            drop_proc_sql.Append(" drop proc sp_ICDCodeSelectByGroup   ");
            drop_proc_sql.Append(" end ");
            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(drop_proc_sql.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }


        }

        /// <summary>
        /// Creates the group insert procedure, which assigns the next group number itself and wraps
        /// the insert in a transaction.
        /// </summary>
        public void IcdCodeGroupInsert()
        {
            StringBuilder icdcode_group_insert_sql = new StringBuilder();
            icdcode_group_insert_sql.Append(" CREATE procedure sp_IcdCodeGroupInsert(     ");
            // Accepted for a matching signature, but the inserted icdgroup is @max_icdgroup, not
            // this value.
            icdcode_group_insert_sql.Append("  @ICDGroup int ,    ");
            icdcode_group_insert_sql.Append("  @Particular varchar(50) ,     ");
            icdcode_group_insert_sql.Append("  @serial int ,     ");
            icdcode_group_insert_sql.Append("  @status varchar(10)     ");
            icdcode_group_insert_sql.Append("       ");
            icdcode_group_insert_sql.Append(" )     ");
            icdcode_group_insert_sql.Append(" as     ");
            icdcode_group_insert_sql.Append(" begin      ");
            icdcode_group_insert_sql.Append("    ");
            icdcode_group_insert_sql.Append(" begin try    ");
            icdcode_group_insert_sql.Append(" begin transaction   ");
            icdcode_group_insert_sql.Append("    ");
            icdcode_group_insert_sql.Append(" declare @max_icdgroup int    ");
            // ISNULL turns the MAX of an empty table into 0, so the first group gets 1; with a
            // current maximum of 12 the new group gets 13.
            icdcode_group_insert_sql.Append(" set @max_icdgroup = isnull((select max(ICDGroup) from icdCodegroup), 0) + 1   ");
            icdcode_group_insert_sql.Append("    ");
            icdcode_group_insert_sql.Append(" insert into icdCodegroup (icdgroup, particular, serial, status) values (@max_icdgroup, @particular, @serial, @status)    ");
            icdcode_group_insert_sql.Append(" commit transaction   ");
            icdcode_group_insert_sql.Append(" end try    ");
            icdcode_group_insert_sql.Append(" begin catch    ");
            icdcode_group_insert_sql.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            icdcode_group_insert_sql.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            // Severity 16 inside CATCH reports the original message to the caller and does not end
            // the batch, so the rollback on the next line still executes.
            icdcode_group_insert_sql.Append("     raiserror(@err_msg,16,1)   ");
            icdcode_group_insert_sql.Append("         rollback transaction   ");
            icdcode_group_insert_sql.Append(" end catch   ");
            icdcode_group_insert_sql.Append(" end ");
            try
            {
                // CREATE PROCEDURE must be the first statement of its batch, and it is, since the
                // text begins with it.
                Helpers.DapperHelper.ExecuteSqlStatement(icdcode_group_insert_sql.ToString(), null);
                SharedModify.PostModifyLog("sp_IcdCodeGroupInsert", 1, "Success", "api/IcdCodeGroup", 1038);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_IcdCodeGroupInsert", 0, ex.Message, "api/IcdCodeGroup", 1038);
            }
        }

        /// <summary>
        /// Creates the group update procedure, which overwrites particular, serial and status of
        /// one group inside a transaction.
        /// </summary>
        public void IcdCodeGroupUpdate()
        {
            StringBuilder icdcode_group_update_sql = new StringBuilder();
            icdcode_group_update_sql.Append("    ");
            icdcode_group_update_sql.Append(" CREATE procedure sp_IcdCodeGroupUpdate(     ");
            icdcode_group_update_sql.Append("      ");
            icdcode_group_update_sql.Append("      ");
            icdcode_group_update_sql.Append("  @ICDGroup int ,     ");
            icdcode_group_update_sql.Append("  @Particular varchar(50) ,     ");
            icdcode_group_update_sql.Append("  @serial int ,     ");
            icdcode_group_update_sql.Append("  @status varchar(10)     ");
            icdcode_group_update_sql.Append("       ");
            icdcode_group_update_sql.Append(" )     ");
            icdcode_group_update_sql.Append(" as     ");
            icdcode_group_update_sql.Append(" begin     ");
            icdcode_group_update_sql.Append("   begin try    ");
            icdcode_group_update_sql.Append(" begin transaction   ");
            icdcode_group_update_sql.Append(" update ICDCodeGroup     ");
            icdcode_group_update_sql.Append(" set      ");
            icdcode_group_update_sql.Append("  Particular =@Particular  ,     ");
            icdcode_group_update_sql.Append("  serial  =@serial,     ");
            icdcode_group_update_sql.Append("  status =@status     ");
            icdcode_group_update_sql.Append(" where      ");
            // The group number itself is never changed; when no row has this ICDGroup the update
            // affects zero rows and no error is raised.
            icdcode_group_update_sql.Append("  ICDGroup =@ICDGroup     ");
            icdcode_group_update_sql.Append("  commit transaction   ");
            icdcode_group_update_sql.Append(" end try    ");
            icdcode_group_update_sql.Append(" begin catch    ");
            icdcode_group_update_sql.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            icdcode_group_update_sql.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            icdcode_group_update_sql.Append("     raiserror(@err_msg,16,1)   ");
            icdcode_group_update_sql.Append("         rollback transaction   ");
            icdcode_group_update_sql.Append(" end catch   ");
            icdcode_group_update_sql.Append(" end     ");
            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(icdcode_group_update_sql.ToString(), null);
                SharedModify.PostModifyLog("sp_IcdCodeGroupUpdate", 1, "Success", "api/IcdCodeGroup/Update", 1038);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_IcdCodeGroupUpdate", 0, ex.Message, "api/IcdCodeGroup/Update", 1038);
            }
        }

        /// <summary>
        /// Creates a procedure that deletes the group row with the given number, as a single
        /// statement without a transaction or TRY block.
        /// </summary>
        public void IcdCodeGroupDelete()
        {
            StringBuilder icdcode_group_delete_sql = new StringBuilder();
            icdcode_group_delete_sql.Append(" create procedure sp_IcdCodeGroupDelete(@ICDGroup int)     ");
            icdcode_group_delete_sql.Append(" as     ");
            icdcode_group_delete_sql.Append(" begin      ");
            icdcode_group_delete_sql.Append(" delete from ICDCodeGroup     ");
            icdcode_group_delete_sql.Append(" where     ");
            icdcode_group_delete_sql.Append(" ICDGroup=@ICDGroup     ");
            icdcode_group_delete_sql.Append(" end  ");
            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(icdcode_group_delete_sql.ToString(), null);
                SharedModify.PostModifyLog("sp_IcdCodeGroupDelete", 1, "Success", "api/IcdCodeGroup/Delete", 1038);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_IcdCodeGroupDelete", 0, ex.Message, "api/IcdCodeGroup/Delete", 1038);
            }
        }

        /// <summary>
        /// Creates the group search procedure, returning groups whose particular contains the
        /// search text, sorted by serial.
        /// </summary>
        public void IcdCodeGroupSelect()
        {
            StringBuilder icdcode_group_select_sql = new StringBuilder();
            icdcode_group_select_sql.Append(" create  proc sp_icdcodegroupSelect @search varchar(50)   ");
            icdcode_group_select_sql.Append(" as   ");
            icdcode_group_select_sql.Append(" begin   ");
            // An empty @search gives the pattern '%%', matching every non-null particular; '%' and
            // '_' typed into @search act as wildcards; with default null concatenation a null
            // @search gives a null pattern and no rows.
            icdcode_group_select_sql.Append("  select * from icdcodegroup where particular like '%'+@search+'%' order by serial    ");
            icdcode_group_select_sql.Append(" end ");
            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(icdcode_group_select_sql.ToString(), null);
                SharedModify.PostModifyLog("sp_icdcodegroupSelect", 1, "Success", "api/IcdCodeGroup", 1038);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_icdcodegroupSelect", 0, ex.Message, "api/IcdCodeGroup", 1038);
            }
        }

        /// <summary>
        /// Creates the ICD code search procedure, a substring match on Particular.
        /// </summary>
        public void IcdcodeSelect()
        {
            StringBuilder icdcode_select_sql = new StringBuilder();
            icdcode_select_sql.Append("    ");
            icdcode_select_sql.Append("  CREATE procedure sp_icdcodeSelect @search varchar(50) as      ");
            // With no BEGIN/END the body runs to the end of the batch, and with no ORDER BY the
            // row order is not fixed.
            icdcode_select_sql.Append("  select * from ICDCode   where Particular like '%'+@search+'%'    ");
            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(icdcode_select_sql.ToString(), null);
                SharedModify.PostModifyLog("sp_icdcodeSelect", 1, "Success", "api/IcdcodeSelect", 1038);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_icdcodeSelect", 0, ex.Message, "api/IcdcodeSelect", 1038);
            }
        }

        /// <summary>
        /// Creates the ICD code insert procedure, which stores the caller's icdcode as given rather
        /// than generating a key.
        /// </summary>
        public void IcdCodeInsert()
        {
            StringBuilder icdcode_insert_sql = new StringBuilder();
            icdcode_insert_sql.Append(" CREATE procedure sp_IcdCodeInsert(     ");
            icdcode_insert_sql.Append("  @icdcode varchar(10)  ,     ");
            icdcode_insert_sql.Append("  @serial int ,     ");
            icdcode_insert_sql.Append("  @Particular varchar(50) ,     ");
            icdcode_insert_sql.Append("  @ICDGroup int ,     ");
            icdcode_insert_sql.Append("  @sex varchar(1) ,     ");
            icdcode_insert_sql.Append("  @status varchar(10),   ");
            icdcode_insert_sql.Append("  @code_version int   ");
            icdcode_insert_sql.Append(" )     ");
            icdcode_insert_sql.Append(" as     ");
            // No transaction or TRY block here, so any error from the insert goes straight to the
            // caller.
            icdcode_insert_sql.Append(" begin      ");
            icdcode_insert_sql.Append(" insert into ICDCode (     ");
            icdcode_insert_sql.Append("  icdcode  ,     ");
            icdcode_insert_sql.Append("  serial  ,     ");
            icdcode_insert_sql.Append("  Particular ,     ");
            icdcode_insert_sql.Append("  ICDGroup  ,     ");
            icdcode_insert_sql.Append("  sex ,     ");
            icdcode_insert_sql.Append("  status,   ");
            icdcode_insert_sql.Append("  code_version   ");
            icdcode_insert_sql.Append(" )     ");
            icdcode_insert_sql.Append("      ");
            icdcode_insert_sql.Append(" values(     ");
            icdcode_insert_sql.Append("  @icdcode  ,     ");
            icdcode_insert_sql.Append("  @serial  ,     ");
            icdcode_insert_sql.Append("  @Particular ,     ");
            icdcode_insert_sql.Append("  @ICDGroup  ,     ");
            icdcode_insert_sql.Append("  @sex ,     ");
            icdcode_insert_sql.Append("  @status   ,   ");
            icdcode_insert_sql.Append("  @code_version   ");
            icdcode_insert_sql.Append("    ");
            icdcode_insert_sql.Append(" )     ");
            icdcode_insert_sql.Append(" end  ");
            try
            {
                // A failure such as an existing sp_IcdCodeInsert is caught and logged with status
                // 0 and the exception message.
                Helpers.DapperHelper.ExecuteSqlStatement(icdcode_insert_sql.ToString(), null);
                SharedModify.PostModifyLog("sp_IcdCodeInsert", 1, "Success", "api/IcdCode", 1038);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_IcdCodeInsert", 0, ex.Message, "api/IcdCode", 1038);
            }
        }

        /// <summary>
        /// Creates the ICD code update procedure, overwriting every column except the code itself.
        /// </summary>
        public void IcdCodeUpdate()
        {
            StringBuilder icdcode_update_sql = new StringBuilder();
            icdcode_update_sql.Append(" create procedure sp_IcdCodeUpdate(   ");
            icdcode_update_sql.Append("  @icdcode varchar(10)  ,   ");
            icdcode_update_sql.Append("  @serial int ,   ");
            icdcode_update_sql.Append("  @Particular varchar(50) ,   ");
            icdcode_update_sql.Append("  @ICDGroup int ,   ");
            icdcode_update_sql.Append("  @sex varchar(1) ,   ");
            icdcode_update_sql.Append("  @status varchar(10) ,   ");
            icdcode_update_sql.Append("  @code_version int   ");
            icdcode_update_sql.Append(" )   ");
            icdcode_update_sql.Append(" as   ");
            icdcode_update_sql.Append(" begin    ");
            icdcode_update_sql.Append("    ");
            icdcode_update_sql.Append(" update ICDCode   ");
            icdcode_update_sql.Append(" set    ");
            icdcode_update_sql.Append("    ");
            icdcode_update_sql.Append("  serial =@serial  ,   ");
            icdcode_update_sql.Append("  Particular =@Particular ,   ");
            icdcode_update_sql.Append("  ICDGroup  =@ICDGroup,   ");
            icdcode_update_sql.Append("  sex =@sex,   ");
            icdcode_update_sql.Append("  status =@status  , ");
            icdcode_update_sql.Append("  code_version =@code_version   ");
            icdcode_update_sql.Append("    ");
            icdcode_update_sql.Append(" where    ");
            // icdcode selects the row and is not in the SET list, so a code cannot be renamed
            // through this procedure; no match means zero rows changed and no error.
            icdcode_update_sql.Append("  icdcode=@icdcode   ");
            icdcode_update_sql.Append("    ");
            icdcode_update_sql.Append(" end    ");
            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(icdcode_update_sql.ToString(), null);
                SharedModify.PostModifyLog("sp_IcdCodeUpdate", 1, "Success", "api/IcdCode/Update", 1038);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_IcdCodeUpdate", 0, ex.Message, "api/IcdCode/Update", 1038);
            }
        }

        /// <summary>
        /// Creates a procedure that deletes the ICD code row with the given code.
        /// </summary>
        public void IcdCodeDelete()
        {
            StringBuilder icdcode_delete_sql = new StringBuilder();
            icdcode_delete_sql.Append(" create procedure sp_IcdCodeDelete   ");
            icdcode_delete_sql.Append("  @icdcode varchar(10)     ");
            icdcode_delete_sql.Append("    ");
            icdcode_delete_sql.Append(" as   ");
            icdcode_delete_sql.Append(" begin    ");
            icdcode_delete_sql.Append("    ");
            icdcode_delete_sql.Append(" delete from ICDCode   ");
            icdcode_delete_sql.Append(" where    ");
            icdcode_delete_sql.Append(" icdcode=@icdcode   ");
            icdcode_delete_sql.Append("    ");
            icdcode_delete_sql.Append(" end   ");
            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(icdcode_delete_sql.ToString(), null);
                SharedModify.PostModifyLog("sp_IcdCodeDelete", 1, "Success", "api/IcdCode/Delete", 1038);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_IcdCodeDelete", 0, ex.Message, "api/IcdCode/Delete", 1038);
            }
        }
        /// <summary>
        /// Creates a procedure returning the ICD codes of one group, sorted by serial.
        /// </summary>
        public void IcdCodeSelectByGroup()
        {
            StringBuilder icdcode_selectbygroup_sql = new StringBuilder();
            icdcode_selectbygroup_sql.Append(" create   proc   sp_ICDCodeSelectByGroup @icdGroupCode int   ");
            icdcode_selectbygroup_sql.Append(" as   ");
            icdcode_selectbygroup_sql.Append(" begin   ");
            // An exact match on IcdGroup, so an unknown group number returns an empty result
            // rather than an error.
            icdcode_selectbygroup_sql.Append("  select * from icdcode where IcdGroup=@icdGroupCode order by serial   ");
            icdcode_selectbygroup_sql.Append(" end ");
            try
            {
                // Logged under the same name the procedure is created with; DropProc uses that
                // name too.
                Helpers.DapperHelper.ExecuteSqlStatement(icdcode_selectbygroup_sql.ToString(), null);
                SharedModify.PostModifyLog("sp_ICDCodeSelectByGroup", 1, "Success", "api/IcdCodeSelectByGroup", 1038);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ICDCodeSelectByGroup", 0, ex.Message, "api/IcdCodeSelectByGroup", 1038);
            }
        }
    }

}
