/*
 * Rebuilds the SQL Server stored procedures used for service group setup. DropProc removes six
 * procedures, and each of the other methods sends one CREATE script through
 * DapperHelper.ExecuteSqlStatement. CREATE fails when a procedure with that name already exists,
 * so DropProc has to run before the create methods whenever the procedures are replaced. Each
 * create method logs its outcome through SharedModify.PostModifyLog. On success it passes status 1
 * and "Success", and on failure status 0 and the exception message, along with the procedure name,
 * a route string and the number 282. Exceptions from the SQL call are caught and written to the
 * console, so one failed script does not stop the caller's next call.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using Dapper;
using System;
using System.Linq;
using System.Text;
using System.Data.SqlClient;

namespace belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.ServiceMasterSetup
{
    /// <summary>
    /// Has no fields. Each method builds its script in a local StringBuilder, so the calls share no
    /// state except the database they change.
    /// </summary>
    public class ServiceGroupSetupModify
    {
        //Drop Proc
        public void  DropProc()
        {
            // One builder is reused for all six drop scripts. The sb.Clear() between scripts keeps
            // each one from carrying the previous script's text.
            StringBuilder sb = new StringBuilder();
            // The guard uses LIKE with wildcards, so it passes when any procedure name merely
            // contains the text. The drop statement inside it then names the exact procedure.
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_ConsultantSelectBySbCode%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_ConsultantSelectBySbCode  ");
            sb.Append(" end ");
            // Each drop has its own try/catch, so a failed drop is only written to the console and
            // the remaining drops still run. Drops are not recorded through SharedModify.
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_servgroupinsert%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_servgroupinsert  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_servgroupupdate%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_servgroupupdate  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_servgroupSelect%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_servgroupSelect   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_ServiceGroupSetupReport%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_ServiceGroupSetupReport   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_GroupwiseServiceExport%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_GroupwiseServiceExport   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }
        //1) Consultant Get
        public void ConsultantGet()
        {
            StringBuilder sb = new StringBuilder();
            // With @sb_code = 0 the CASE below makes the filter compare a.sb_code with itself,
            // which returns every row whose sb_code is not null. With @sb_code = 5 only rows whose
            // sb_code is 5 come back.
            sb.Append(" CREATE procedure sp_ConsultantSelectBySbCode @sb_code int    ");
            sb.Append(" as   ");
            sb.Append(" begin   ");
            sb.Append(" select a.AC_CODE,a.Ref_code,a.GR_CODE,a.SB_CODE,a.FIRM,a.PARTICULAR,a.C_PERSON,a.REG_NO,a.ADDRESS,a.TELEPHONE,a.CR_LIMIT,a.SECT_CODE,a.LOCKED, ");
            sb.Append(" a.WITHHELD,a.BOSS,a.CR_DAYS,a.TDS_CODE,a.dep_code,a.Main_Code,a.serial,a.inactive,a.DP_ID,a.tds,a.disc,a.bank_code,a.bankno,a.paymode, ");
            sb.Append(" a.u_category,a.category,a.debtor,a.supplier,a.shortname,a.BANK,a.CrCard,a.PRINT_DATE,a.term,a.mobileno,a.pan,a.dda,a.ncda,a.subledger,a.email, ");
            sb.Append(" a.email1,a.mobile1,a.sect_code1,a.created_date,a.FIXED as fixed2,a.nepali_particular,  ");
            // subdept comes through the left join to sb_code, so it is null when an account's
            // sb_code has no matching row there. The FIXED column is returned under the alias
            // fixed2.
            sb.Append(" b.particular as subdept  ");
            sb.Append(" from ac_code a  ");
            sb.Append(" left join sb_code b  ");
            sb.Append(" on a.sb_code=b.sb_code  ");
            sb.Append(" where a.sb_code=case when @sb_code=0 then a.sb_code else @sb_code  end  ");
            sb.Append(" end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_ConsultantSelectBySbCode", 1, "Success", "api/servGroupGetBySbCode", 282);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ConsultantSelectBySbCode", 0, ex.Message, "api/servGroupGetBySbCode", 282);
            }
        }
        //insert
        public void ServGroupInsert()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE procedure sp_servgroupInsert ");
            sb.Append(" (@grpid int, @groupname varchar(50), @ac_code int, @disc numeric(16,2), @tech_code int, @disc_code int, @amt numeric(16,2),  ");
            sb.Append(" @pc numeric(16,2),@gross bit , @plid int, @serial int, @dp_id int, @opddepart bit, @referer bit,@report bit, ");
            sb.Append("  @reporttitle varchar(20)) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append("  begin try  ");
            sb.Append(" begin transaction  ");
            sb.Append(" declare @max_grpid int ");
            // updlock and holdlock keep the rows read by MAX locked until commit, so two
            // concurrent inserts cannot read the same maximum and store the same id. For example,
            // when the largest grpid is 150 the new group gets 151.
            sb.Append(" select @max_grpid =  max(grpid)+1 from servgroup with (updlock, holdlock) ");
            // On an empty table MAX returns null and null + 1 stays null, so isnull makes the
            // first group id 101.
            sb.Append(" set @max_grpid=isnull(@max_grpid,101) ");
            sb.Append(" insert into servgroup (  grpid, groupname, ac_code, disc, tech_code, disc_code, amt, pc, gross, plid, serial, dp_id,  ");
            sb.Append(" opddepart, referer, report, reporttitle ) ");
            sb.Append(" values (  @max_grpid, @groupname, @ac_code, @disc, @tech_code, @disc_code, @amt, @pc, @gross, @plid, @serial, @dp_id, @opddepart, ");
            sb.Append("  @referer, @report, @reporttitle ) ");
            sb.Append(" commit transaction ");
            sb.Append(" end try  ");
            sb.Append(" begin catch  ");
            sb.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sb.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            // raiserror at severity 16 hands the caught message back to the caller as an error.
            // The rollback that follows then undoes the open transaction, so no partial insert and
            // no lock remain.
            sb.Append(" raiserror(@err_msg,16,1) ");
            sb.Append(" rollback transaction ");
            sb.Append(" end catch ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_servgroupInsert", 1, "Success", "api/servGroupInsert,api/Servegroup", 282);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_servgroupInsert", 0, ex.Message, "api/servGroupInsert,api/Servegroup", 282);
            }
        }
        //update
        public void ServGroupUpdate()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE procedure sp_servgroupUpdate ");
            sb.Append(" (@grpid int, @groupname varchar(50), @ac_code int, @disc numeric(16,2), @tech_code int, @disc_code int, @amt numeric(16,2),  ");
            sb.Append(" @pc numeric(16,2),@gross bit , @plid int, @serial int, @dp_id int, @opddepart bit, @referer bit,@report bit, ");
            sb.Append("  @reporttitle varchar(20)) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append("  begin try  ");
            sb.Append(" begin transaction  ");
            // Every column except grpid is overwritten, so the caller has to pass the full set of
            // current values, not only the ones that changed.
            sb.Append(" update servgroup set groupname=@groupname, ac_code=@ac_code, disc=@disc, tech_code=@tech_code, ");
            sb.Append(" disc_code=@disc_code, amt=@amt, pc=@pc, gross=@gross , plid=@plid, serial=@serial, dp_id=@dp_id, opddepart=@opddepart,  ");
            sb.Append(" referer=@referer, report=@report, reporttitle=@reporttitle ");
            // When no row has @grpid, zero rows change and no error is raised.
            sb.Append(" where grpid=@grpid ");
            sb.Append(" commit transaction ");
            sb.Append(" end try  ");
            sb.Append(" begin catch  ");
            sb.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sb.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            sb.Append(" raiserror(@err_msg,16,1) ");
            sb.Append(" rollback transaction ");
            sb.Append(" end catch ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_servgroupUpdate", 1, "Success", "api/servGroupInsert/Update,api/Servegroup/Update", 282);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_servgroupUpdate", 0, ex.Message, "api/servGroupInsert/Update,api/Servegroup/Update", 282);
            }
        }
        //6.) ServGroup get
        public void ServGroupSelect()
        {
            StringBuilder sb = new StringBuilder();
            // There is no begin/end here, so the procedure body is the rest of the script, which
            // is the single select.
            sb.Append(" CREATE procedure sp_servgroupSelect @search varchar(200) ");
            sb.Append(" as ");
            // ac_code is joined three times under separate aliases to turn ac_code, tech_code and
            // disc_code into names (particular, Technical, discount). The division name comes from
            // division through dp_id. Left joins keep groups whose codes have no match, with nulls
            // in those columns.
            sb.Append(" Select a.*,b.particular, c.particular as Technical, d.particular  as discount, e.groupname as division ");
            sb.Append(" from servgroup a left join ac_code b on a.ac_code=b.ac_code left join ac_code c on a.tech_code=c.ac_code ");
            sb.Append(" left join ac_code d on a.disc_code=d.ac_code left join division e on a.dp_id=e.dp_id ");
            // The search text can match anywhere in GROUPNAME. An empty @search gives the pattern
            // '%%' and returns every group with a non-null name. A null @search makes the whole
            // pattern null and returns no rows.
            sb.Append(" where  (a.GROUPNAME) like '%'+@search+'%' ");
            // Rows are sorted by serial first, and groupname only breaks ties between equal serial
            // values.
            sb.Append(" order by a.serial, a.groupname ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_servgroupSelect", 1, "Success", "api/servGroupGet,api/Servegroup/Select", 282);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_servgroupSelect", 0, ex.Message, "api/servGroupGet,api/Servegroup/Select", 282);
            }
        }
        //7. Group REport
        public void ServGroupReport()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_ServiceGroupSetupReport @grpid int ");
            sb.Append(" as ");
            sb.Append(" begin ");
            // Returns every column of each service in group @grpid, with the group's name in
            // front. Because the filter is on a.grpid, services outside the group never appear,
            // and the rows are sorted by servname.
            sb.Append("  select b.groupname ,a.*from service a left join servgroup b  ");
            sb.Append("  on a.GRPID=b.grpid where a.grpid=@grpid order by servname ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_ServiceGroupSetupReport", 1, "Success", "api/Servegroup/Report", 282);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ServiceGroupSetupReport", 0, ex.Message, "api/Servegroup/Report", 282);
            }
        }
        //8. Group Wsie Export
        public void GroupwiseServiceExport()
        {
            var sb = new StringBuilder();
            // The verbatim string keeps its line breaks, and SQL Server reads them as whitespace.
            // Columns are renamed for export. ORDER BY can use the alias servicename because SQL
            // Server resolves select-list aliases there.
            sb.Append(@" create proc sp_GroupwiseServiceExport @grpid int
                        as
                        begin
                        select b.GroupName, a.servname as ServiceName, a.Ratea as Rate, a.Disc, a.Patho, a.Panel from service a left join servgroup b 
                        on a.grpid=b.grpid where a.grpid=@grpid order by groupname, servicename
                        end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                // Like the other create methods, this one logs status 1 on success and status 0
                // with the message on failure. The same procedure name, route and number are
                // passed in both cases.
                SharedModify.PostModifyLog("sp_GroupwiseServiceExport", 1, "Success", "api/GroupwiseServiceExport", 282);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_GroupwiseServiceExport", 0, ex.Message, "api/GroupwiseServiceExport", 282);
            }
        }
    }
}
