/*
 * Installs six SQL Server stored procedures for the empdept department table and its link to
 * organizations in ORGANIZ. They cover a full list, an insert that assigns the next department id,
 * an update, a select by id, an organization report and a per-department member report. DropProc
 * removes all six and must run first, because each create method issues a plain CREATE PROCEDURE
 * that fails when the name already exists. Each create method builds its script in a
 * StringBuilder, runs it with DapperHelper.ExecuteSqlStatement and logs the outcome through
 * SharedModify.PostModifyLog, with 1 and "Success" or 0 and the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.OrganizationMemberMaster
{
    public class OrganizationDepartmentSetupModify
    {
        /// <summary>
        /// Each drop is wrapped separately so that an error on one procedure does not prevent the
        /// others from being dropped; such errors only reach the console.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            //--Degin Drop Procedure if any
            sb.Append(" if exists (select name from sys.procedures ");
            // The LIKE check on sys.procedures guards the drop, so running this on a fresh
            // database raises no error for procedures that do not exist yet.
            sb.Append(" where (name like '%sp_EmpDeptList%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_EmpDeptList  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            // Clearing the builder before each script keeps every drop in its own batch.
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_EmpdeptInsert%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_EmpdeptInsert  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_EmpdeptUpdate%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_EmpdeptUpdate  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_EmpdeptSelect%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_EmpdeptSelect  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_OrgDeptSetupReport%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_OrgDeptSetupReport  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_OrgDeptSetupDetailReport%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_OrgDeptSetupDetailReport  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        public void OrgDeptGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE proc sp_EmpDeptList  ");
            sb.Append(" as ");
            // The left join keeps departments whose orgid has no ORGANIZ row, with NULL orgname
            // and address; those NULLs sort first under the ordering by orgname, then department.
            sb.Append(" select b.orgname,a.*,B.ADDRESS from empdept a left join  ORGANIZ b  on  a.orgid=b.orgid  ");
            sb.Append("  order by b.orgname, a.department  ");
            try
            {
                // Errors are caught, written to the console and logged with status 0, the same
                // pattern every create method here follows.
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_EmpDeptList", 1, "Success", "api/EmpDeptList", 312);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_EmpDeptList", 0, ex.Message, "api/EmpDeptList", 312);
            }
        }
        public void DeptInsert()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  ");
            sb.Append(" CREATE procedure sp_EmpdeptInsert( ");
            sb.Append("  \t@DPTID int  , ");
            sb.Append(" \t@DEPARTMENT varchar(50) , ");
            sb.Append(" \t@ORGID int  ");
            sb.Append("  ");
            sb.Append(" ) ");
            sb.Append(" as ");
            sb.Append(" begin  ");
            sb.Append("  begin try  ");
            sb.Append(" begin transaction  ");
            sb.Append(" declare @max_dptid int  ");
            // updlock with holdlock keeps the range read by max locked until commit, so a second
            // concurrent insert waits here instead of reading the same maximum and repeating the
            // id.
            sb.Append(" select @max_dptid = max(dptid)+1 from empdept with (updlock, holdlock) ");
            // An empty table gives NULL from max, so numbering starts at 101; otherwise a largest
            // dptid of 105 gives 106.
            sb.Append(" SET @max_dptid=ISNULL(@max_dptid,101) ");
            sb.Append(" insert into EMPDEPT ( ");
            sb.Append("  \tDPTID , ");
            sb.Append(" \tDEPARTMENT , ");
            sb.Append(" \tORGID ");
            sb.Append("  ");
            sb.Append(" ) ");
            sb.Append("  ");
            sb.Append(" values( ");
            sb.Append("  \t@max_dptid , ");
            sb.Append(" \t@DEPARTMENT , ");
            sb.Append(" \t@ORGID ");
            sb.Append("  ");
            sb.Append(" ) ");
            sb.Append(" commit transaction ");
            sb.Append(" end try  ");
            sb.Append(" begin catch  ");
            sb.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sb.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            // The caught message is raised again at severity 16 so the caller sees the original
            // error text.
            sb.Append(" raiserror(@err_msg,16,1) ");
            sb.Append(" rollback transaction ");
            sb.Append(" end catch ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_EmpdeptInsert", 1, "Success", "api/EmpDept", 312);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_EmpdeptInsert", 0, ex.Message, "api/EmpDept", 312);
            }
        }
        public void DeptUpdate()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_EmpdeptUpdate( ");
            sb.Append("  \t@DPTID int  , ");
            sb.Append(" \t@DEPARTMENT varchar(50) , ");
            sb.Append(" \t@ORGID int  ");
            sb.Append("  ");
            sb.Append(" ) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append("  begin try  ");
            sb.Append(" begin transaction  ");
            sb.Append("  ");
            sb.Append(" update EMPDEPT ");
            sb.Append(" set  ");
            sb.Append("  ");
            sb.Append(" \tDEPARTMENT =@DEPARTMENT , ");
            sb.Append(" \tORGID =@ORGID ");
            sb.Append(" WHERE  ");
            // Only the row with this DPTID changes, and both DEPARTMENT and ORGID are overwritten,
            // so callers must pass the current ORGID even when only the name changes. An unknown
            // DPTID updates nothing and raises no error.
            sb.Append(" \tDPTID=@DPTID ");
            sb.Append(" commit transaction ");
            sb.Append(" end try  ");
            sb.Append(" begin catch  ");
            sb.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sb.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            sb.Append(" raiserror(@err_msg,16,1) ");
            sb.Append(" rollback transaction ");
            sb.Append(" end catch ");
            sb.Append(" END ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_EmpdeptUpdate", 1, "Success", "api/EmpDept/Update", 312);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_EmpdeptUpdate", 0, ex.Message, "api/EmpDept/Update", 312);
            }
        }

        public void DeptSelectByDptid()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_EmpdeptSelect(@DPTID int) ");
            sb.Append(" as ");
            sb.Append(" begin  ");
            // Here a.* comes before orgname, the reverse of sp_EmpDeptList, so the column order
            // differs between the two results.
            sb.Append(" select a.*,b.orgname from empdept a left join  ORGANIZ b  on  a.orgid=b.orgid ");
            // Passing 0 makes the case yield a.DPTID itself, so the filter holds for every row
            // with a non-null DPTID and the whole list returns; passing 105 returns only
            // department 105.
            sb.Append("  where  a.DPTID = case when @DPTID=0 then a.DPTID else @DPTID end  ");
            sb.Append("  order by b.orgname, a.department  ");
            sb.Append("  ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_EmpdeptSelect", 1, "Success", "api/EmpDept/select", 312);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_EmpdeptSelect", 0, ex.Message, "api/EmpDept/select", 312);
            }
        }

        //--to be added in Microsoft SQL Server after dropping all store procedure
        public void OrgDeptReport()
        {
            // Starting from ORGANIZ with a left join yields one row per organization-department
            // pair, plus a single row with NULL dptid and department for any organization that has
            // no departments; an organization with three departments appears three times.
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE procedure sp_OrgDeptSetupReport ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(" select  A.*,b.dptid,b.department from Organiz A left join  empdept b ");
            sb.Append(" on a.orgid=b.orgid ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_OrgDeptSetupReport", 1, "Success", "api/EmpDeptReport", 312);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_OrgDeptSetupReport", 0, ex.Message, "api/EmpDeptReport", 312);
            }
        }
        //--to be added in Microsoft SQL Server after dropping all store procedure
        public void OrgDeptDbClickReport()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_OrgDeptSetupDetailReport @dptid int ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append("  ");
            // Lists the members of one department with their organization and department names.
            // The left joins keep members whose orgid or dptid has no matching row, and results
            // are ordered by hospid.
            sb.Append("  select b.orgname,c.department,a.* from member a ");
            sb.Append("   left join ORGANIZ b on a.orgid=b.orgid ");
            sb.Append("  left join empdept c on a.dptid=c.dptid ");
            sb.Append("  where a.dptid=@dptid order by a.hospid ");
            sb.Append(" end ");

            try
            {
                // Like the other create calls, this fails and logs status 0 if
                // sp_OrgDeptSetupDetailReport was not dropped first.
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_OrgDeptSetupDetailReport", 1, "Success", "api/EmpDeptDetailReport", 312);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_OrgDeptSetupDetailReport", 0, ex.Message, "api/EmpDeptDetailReport", 312);
            }
        }

    }
}
