/*
 * Keeps the SQL Server stored procedures behind the member discount endpoints in place by sending
 * script text through DapperHelper.ExecuteSqlStatement. DropProc removes the five procedures
 * first, because each create method issues a plain CREATE PROCEDURE, and SQL Server rejects that
 * when a procedure of the same name already exists. Each create method builds its script in a
 * StringBuilder, runs it, and records the result with SharedModify.PostModifyLog: status 1 with
 * "Success", or status 0 with the exception message. Failures never leave a method; they are
 * printed to the console and, for the creates, also logged.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.OrganizationMemberMaster
{
    /// <summary>
    /// Holds no state, and every method builds its own StringBuilder, so the only order the calls
    /// need is drop before create.
    /// </summary>
    public class MemberDiscountMasterSetupModify
    {
        /// <summary>
        /// Runs one guarded drop per procedure, each in its own try block, so a failing drop is
        /// printed and the remaining drops still run. The guard searches sys.procedures with LIKE
        /// and wildcards on both sides, so it fires when any procedure name contains the text, and
        /// the drop then names the procedure exactly. Nothing is logged through SharedModify here.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sbsql = new StringBuilder();

            sbsql.Append(" if exists (select name from sys.procedures ");
            sbsql.Append(" where (name like '%sp_OrgDiscountGet%' ) ");
            sbsql.Append(" ) ");
            sbsql.Append(" begin ");
            sbsql.Append(" drop proc sp_OrgDiscountGet  ");
            sbsql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbsql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            // Clear empties the builder so the next guarded drop is not appended to the previous
            // script and sent again.
            sbsql.Clear();
            sbsql.Append(" if exists (select name from sys.procedures ");
            sbsql.Append(" where (name like '%sp_MemberDiscountMasterSetupList%' ) ");
            sbsql.Append(" ) ");
            sbsql.Append(" begin ");
            sbsql.Append(" drop proc sp_MemberDiscountMasterSetupList  ");
            sbsql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbsql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sbsql.Clear();
            sbsql.Append(" if exists (select name from sys.procedures ");
            sbsql.Append(" where (name like '%sp_MemberDiscountMasterSetupInsert%' ) ");
            sbsql.Append(" ) ");
            sbsql.Append(" begin ");
            sbsql.Append(" drop proc sp_MemberDiscountMasterSetupInsert  ");
            sbsql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbsql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sbsql.Clear();
            sbsql.Append(" if exists (select name from sys.procedures ");
            sbsql.Append(" where (name like '%sp_MemberDiscountMasterSetupUpdate%' ) ");
            sbsql.Append(" ) ");
            sbsql.Append(" begin ");
            sbsql.Append(" drop proc sp_MemberDiscountMasterSetupUpdate  ");
            sbsql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbsql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sbsql.Clear();
            sbsql.Append(" if exists (select name from sys.procedures ");
            sbsql.Append(" where (name like '%sp_MemberDiscountMasterSetupDelete%' ) ");
            sbsql.Append(" ) ");
            sbsql.Append(" begin ");
            sbsql.Append(" drop proc sp_MemberDiscountMasterSetupDelete  ");
            sbsql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbsql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

        }

        /// <summary>
        /// Creates sp_OrgDiscountGet, which lists one organization's discount rows with the service
        /// group name and organization name joined in.
        /// </summary>
        public void OrgDiscountGet()
        {
            StringBuilder sbsql = new StringBuilder();
            sbsql.Append("    ");
            sbsql.Append(" create procedure sp_OrgDiscountGet @orgid int, @search varchar(50)   ");
            sbsql.Append(" as   ");
            sbsql.Append(" begin   ");
            sbsql.Append(" select a.*, b.groupname , c.orgname    ");
            sbsql.Append("  from member_discount  a left join servgroup b on a.grpid=b.grpid    ");
            sbsql.Append("  left join organiz c on a.orgid=c.orgid    ");
            // Filtering on b.groupname in WHERE drops rows whose grpid has no servgroup match,
            // since a null groupname never satisfies LIKE. An empty @search becomes '%%' and
            // matches every non-null group name. With the default null-concatenation setting, a
            // null @search makes the pattern null and returns no rows.
            sbsql.Append("  where a.orgid=@orgid and b.groupname like '%'+@search+'%'   ");
            sbsql.Append(" end ");
            try
            {
                // A second run without DropProc fails here because the procedure already exists;
                // the catch prints the server's message and logs it with status 0.
                DapperHelper.ExecuteSqlStatement(sbsql.ToString());
                SharedModify.PostModifyLog("sp_OrgDiscountGet", 1, "Success", "api/OrgDiscountGet", 317);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_OrgDiscountGet", 0, ex.Message, "api/OrgDiscountGet", 317);
            }
        }

        /// <summary>
        /// Creates sp_MemberDiscountMasterSetupList, a parameterless listing of every
        /// member_discount row.
        /// </summary>
        public void MemberDiscountMasterSetupList()
        {
            StringBuilder sbsql = new StringBuilder();
            sbsql.Append("    ");
            sbsql.Append(" create  proc sp_MemberDiscountMasterSetupList   ");
            sbsql.Append(" as   ");
            sbsql.Append(" begin   ");
            sbsql.Append(" select a.*, b.groupname , c.orgname  from member_discount  a left join servgroup b on a.grpid=b.grpid   ");
            // Both joins are left joins with no WHERE, so rows with no matching group or
            // organization still appear with null names. Rows are ordered by organization name,
            // then group name.
            sbsql.Append(" left join organiz c on a.orgid=c.orgid order by c.orgname, b.groupname    ");
            sbsql.Append(" end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbsql.ToString());
                SharedModify.PostModifyLog("sp_MemberDiscountMasterSetupList", 1, "Success", "api/MemberDiscountMasterSetupList", 317);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_MemberDiscountMasterSetupList", 0, ex.Message, "api/MemberDiscountMasterSetupList", 317);
            }
        }

        /// <summary>
        /// Creates sp_MemberDiscountMasterSetupInsert, which adds one discount row for a (grpid,
        /// orgid) pair and refuses a pair that is already present.
        /// </summary>
        public void MemberDiscountMasterSetupInsert()
        {
            StringBuilder sbsql = new StringBuilder();

            // The script is a single literal with embedded CRLFs. IF NOT EXISTS checks the
            // grpid/orgid pair first. When the pair exists, RAISERROR at severity 16 inside the
            // TRY jumps to the CATCH, which re-raises the same message to the caller and rolls
            // back, so nothing is committed. Example: a call with grpid 2 and orgid 5 while that
            // pair is stored returns 'Already Exists' instead of adding a second row. parent and
            // child are stored as passed, as floats.
            sbsql.Append(" \r\n                        create  proc  sp_MemberDiscountMasterSetupInsert @grpid int, @orgid int, @parent float, @child float\r\n                        as\r\n                        begin\r\n                        begin try \r\n                        begin transaction\r\n                        \r\n                        IF NOT EXISTS (select grpid from MEMBER_DISCOUNT\r\n                         Where grpid=@grpid and orgid=@orgid\r\n                        )\r\n                        BEGIN\r\n                        \r\n                        insert into member_discount (grpid, orgid, parent, child) \r\n                         values (@grpid, @orgid, @parent, @child) \r\n                        END \r\n                        ELSE \r\n                         RAISERROR('Already Exists', 16, 1) WITH NOWAIT; \r\n                        commit transaction\r\n                        end try \r\n                        begin catch \r\n                            declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n                            select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n                            raiserror(@err_msg,16,1)\r\n                                rollback transaction\r\n                        end catch\r\n                        end\r\n                         ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sbsql.ToString());
                // The log call runs only after ExecuteSqlStatement returns, so a status 1 entry
                // means the CREATE succeeded, not that any insert has run.
                SharedModify.PostModifyLog("sp_MemberDiscountMasterSetupInsert", 1, "Success", "api/MemberDiscountMasterSetupInsert", 317);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_MemberDiscountMasterSetupInsert", 0, ex.Message, "api/MemberDiscountMasterSetupInsert", 317);
            }
        }

        /// <summary>
        /// Creates sp_MemberDiscountMasterSetupUpdate, which rewrites parent and child for the row
        /// keyed by grpid and orgid.
        /// </summary>
        public void MemberDiscountMasterSetupUpdate()
        {
            StringBuilder sbsql = new StringBuilder();
            sbsql.Append("    ");
            sbsql.Append(" create proc sp_MemberDiscountMasterSetupUpdate @grpid int, @orgid int, @parent float, @child float   ");
            sbsql.Append(" as   ");
            sbsql.Append(" begin   ");
            sbsql.Append(" begin try    ");
            sbsql.Append(" begin transaction   ");
            // An UPDATE that matches no row changes nothing and raises no error, so a missing pair
            // is not reported to the caller. grpid and orgid themselves are never changed.
            sbsql.Append(" update member_discount set parent=@parent, child=@child where grpid=@grpid and orgid=@orgid    ");
            sbsql.Append(" commit transaction   ");
            sbsql.Append(" end try    ");
            sbsql.Append(" begin catch    ");
            sbsql.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            sbsql.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            // The catch re-raises the original message at severity 16 before rolling back, so the
            // caller sees the underlying error text.
            sbsql.Append("     raiserror(@err_msg,16,1)   ");
            sbsql.Append("         rollback transaction   ");
            sbsql.Append(" end catch   ");
            sbsql.Append(" end   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sbsql.ToString());
                SharedModify.PostModifyLog("sp_MemberDiscountMasterSetupUpdate", 1, "Success", "api/MemberDiscountMasterSetupUpdate", 317);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_MemberDiscountMasterSetupUpdate", 0, ex.Message, "api/MemberDiscountMasterSetupUpdate", 317);
            }
        }

        /// <summary>
        /// Creates sp_MemberDiscountMasterSetupDelete, which removes discount rows by grpid/orgid
        /// pair.
        /// </summary>
        public void MemberDiscountMasterSetupDelete()
        {
            StringBuilder sbsql = new StringBuilder();
            sbsql.Append("    ");
            sbsql.Append(" create proc sp_MemberDiscountMasterSetupDelete @grpid int, @orgid int   ");
            sbsql.Append(" as   ");
            sbsql.Append(" begin   ");
            sbsql.Append(" begin try    ");
            sbsql.Append(" begin transaction   ");
            // Every row matching both keys is deleted. Rows added through the insert procedure are
            // unique per pair, so for those this is one row, and zero matches complete without
            // error.
            sbsql.Append(" delete from member_discount where grpid=@grpid and orgid=@orgid   ");
            sbsql.Append(" commit transaction   ");
            sbsql.Append(" end try    ");
            sbsql.Append(" begin catch    ");
            sbsql.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            sbsql.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            sbsql.Append("     raiserror(@err_msg,16,1)   ");
            sbsql.Append("         rollback transaction   ");
            sbsql.Append(" end catch   ");
            sbsql.Append(" end   ");

            try
            {
                // As with the other creates, both outcomes go to PostModifyLog, with the exception
                // message as the detail on failure.
                DapperHelper.ExecuteSqlStatement(sbsql.ToString());
                SharedModify.PostModifyLog("sp_MemberDiscountMasterSetupDelete", 1, "Success", "api/MemberDiscountMasterSetupDelete", 317);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_MemberDiscountMasterSetupDelete", 0, ex.Message, "api/MemberDiscountMasterSetupDelete", 317);
            }
        }
    }
}
