/*
 * Installs five SQL Server stored procedures that link referers to OPD departments (servgroup rows
 * flagged opddepart=1) through the RefererServGroup link table. Two procedures search referers or
 * departments by substring. Two list one side with a YES/NO column showing whether each row is
 * linked to a given referer or group. One toggles a single link on or off. DropProc removes all
 * five and has to run before the create methods, since CREATE PROCEDURE fails on an existing name.
 * Each create method runs its script with DapperHelper.ExecuteSqlStatement and records success as
 * 1, or failure as 0 with the exception message, through SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.ConsultantRefererPaySetup
{
    public class ConsultantOPDDepartmentSetupModify
    {
        /// <summary>
        /// Every drop has its own try block, so a failure on one procedure does not skip the rest;
        /// failures are only written to the console.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            // The sys.procedures check lets the drop run without error on a database where the
            // procedure was never created.
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_OpdSetupGetReferer%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_OpdSetupGetReferer   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            // The builder is cleared before each script so the statements are sent one at a time.
            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_OpdSetupGetDepartment%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_OpdSetupGetDepartment   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_RefererDepartmentGet%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_RefererDepartmentGet   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_RefererDepartmentTypeUpdate%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_RefererDepartmentTypeUpdate   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_DepartmentRefererGet%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_DepartmentRefererGet   ");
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

        public void OpdSetupGetReferer()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("    ");
            sb.Append(" create procedure sp_OpdSetupGetReferer  @search varchar(50)   ");
            sb.Append(" as   ");
            sb.Append(" begin   ");
            // Matches referers containing @search anywhere; an empty string returns every referer
            // with a non-null name, ordered by name.
            sb.Append(" select refid, referer from referer where referer like '%'+@search+'%' order by referer   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_OpdSetupGetReferer", 1, "Success", "api/RefererSetup/ConsultantOpdDeptSetup/RefererGet", 303);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_OpdSetupGetReferer", 0, ex.Message, "api/RefererSetup/ConsultantOpdDeptSetup/RefererGet", 303);
            }
        }
        public void OpdSetupGetDepartment()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("    ");
            sb.Append(" create procedure sp_OpdSetupGetDepartment  @search varchar(50)   ");
            sb.Append(" as   ");
            sb.Append(" begin   ");
            // Only departments with opddepart=1 are searched, the same set that
            // RefererDepartmentGet lists.
            sb.Append(" select grpid, groupname from servgroup where opddepart=1 and groupname like '%'+@search+'%' order by groupname    ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_OpdSetupGetDepartment", 1, "Success", "api/RefererSetup/ConsultantOpdDeptSetup/DeptGet", 303);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_OpdSetupGetDepartment", 0, ex.Message, "api/RefererSetup/ConsultantOpdDeptSetup/DeptGet", 303);
            }
        }
        public void RefererDepartmentGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("    ");
            sb.Append(" create procedure sp_RefererDepartmentGet  @refid int    ");
            sb.Append(" as   ");
            sb.Append(" begin   ");
            sb.Append(" select a.grpid, a.GroupName,    ");
            // The scalar subquery returns 'YES' when a link row exists for this referer and group
            // and NULL otherwise, which isnull turns into 'NO'. It depends on there being at most
            // one link row per pair, because more than one would make the subquery raise an error.
            sb.Append(" isnull( (select 'YES' from RefererServgroup where refid=@refid and a.grpid=grpid ) ,'NO') as type    ");
            // Every OPD department is returned whether or not it is linked, so the caller gets the
            // full list with its YES/NO state.
            sb.Append(" from servgroup a where a.opddepart=1    ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_RefererDepartmentGet", 1, "Success", "api/RefererSetup/ConsultantOpdDeptSetup/RefererDeptGet", 303);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_RefererDepartmentGet", 0, ex.Message, "api/RefererSetup/ConsultantOpdDeptSetup/RefererDeptGet", 303);
            }
        }
        public void RefererDepartmentTypeUpdate()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("    ");
            sb.Append(" create proc sp_RefererDepartmentTypeUpdate @refid int, @grpid int    ");
            sb.Append(" as   ");
            sb.Append(" begin   ");
            sb.Append("    ");
            // The procedure toggles the link: it inserts the pair when absent and deletes it when
            // present, so calling it twice with refid 4 and grpid 9 leaves the table as it was.
            // Because it inserts only after the exists check, this procedure never adds a second
            // row for the same pair.
            sb.Append(" if not exists (select * from RefererServGroup where grpid=@grpid and refid=@refid)   ");
            sb.Append(" begin   ");
            sb.Append(" insert into RefererServGroup (refid, grpid) values (@refid, @grpid)    ");
            sb.Append(" end    ");
            sb.Append(" else   ");
            sb.Append("    ");
            // Without begin/end the else branch is this single delete statement, so any statement
            // added after it would run on both paths.
            sb.Append(" delete from refererServGroup   ");
            sb.Append("  where grpid=@grpid and refid=@refid   ");
            sb.Append("    ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_RefererDepartmentTypeUpdate", 1, "Success", "api/RefererDepartmentTypeUpdate", 303);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_RefererDepartmentTypeUpdate", 0, ex.Message, "api/RefererDepartmentTypeUpdate", 303);
            }
        }
        public void DepartmentRefererGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  ");
            sb.Append(" create proc sp_DepartmentRefererGet @grpid int ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(" select a.refid, a.referer,  ");
            // Mirrors RefererDepartmentGet from the group side: each referer gets 'YES' when
            // linked to @grpid, else 'NO'. Unlike the department list, every referer row is
            // returned and no order is applied.
            sb.Append("  isnull( (select 'YES' from RefererServgroup where grpid=@grpid and a.refid=refid ) ,'NO' ) as type  ");
            sb.Append("  from referer a  ");
            sb.Append("  end  ");
            try
            {
                // A failure here, for example because DropProc did not run first, is caught and
                // logged with status 0 and the exception message.
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_DepartmentRefererGet", 1, "Success", "api/DepartmentRefererGet", 303);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DepartmentRefererGet", 0, ex.Message, "api/DepartmentRefererGet", 303);
            }
        }
    }

}
