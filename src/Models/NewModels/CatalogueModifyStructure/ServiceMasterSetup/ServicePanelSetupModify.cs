/*
 * Installs the SQL Server objects behind the service panel, service inclusion, user-to-company
 * link and organization rate screens, by building T-SQL text and running it through
 * DapperHelper.ExecuteSqlStatement with no parameters. DropProc removes the stored procedures by
 * name, and AlterUserlist and OrganizServiceRateCreate change the schema. Each remaining method
 * puts one CREATE PROCEDURE text into a StringBuilder and runs it. These procedures use plain
 * CREATE, so when they already exist DropProc must run first, or every create fails and is only
 * caught. The procedure methods pass 1 and "Success", or 0 and the exception message, to
 * SharedModify.PostModifyLog, while DropProc and the two schema methods only write errors to the
 * console.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Transactions;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.Belmedor;
using System.Net.Http;
using System.Data.SqlClient;

using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;

namespace belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.ServiceMasterSetup
{
    /// <summary>
    /// Declares no fields, so its methods share no state beyond the target database. Each method
    /// builds its own StringBuilder, runs one or more statements, and catches execution errors
    /// itself. Callers can therefore invoke any subset in any order, apart from needing DropProc
    /// before a create when the procedure is already present.
    /// </summary>
    public class ServicePanelSetupModify
    {
        /// <summary>
        /// Runs one guarded DROP statement per procedure that the other methods create, so the
        /// create methods can run again afterward. Each name gets its own batch and its own
        /// try/catch, so one failed drop does not stop the later drops. Failures go only to the
        /// console and are not passed to SharedModify.PostModifyLog.
        /// </summary>
        public void DropProc()

        {
            // One builder is reused for every drop, so each block after the first starts with
            // sb.Clear(); without it the new text would be appended to the previous statement and
            // the batch would hold two IF blocks.
            StringBuilder sb = new StringBuilder();

            // The IF EXISTS test on sys.procedures skips the DROP when nothing matches, so running
            // this on a database without the procedures produces no error.
            sb.Append(" if exists (select name from sys.procedures ");
            // The name is tested with LIKE and surrounding percent signs, and underscore is itself
            // a LIKE wildcard for any one character. The test therefore passes for any procedure
            // whose name contains this text, not only for the exact name that the DROP targets.
            sb.Append(" where (name like '%sp_SalesPanelSelect%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_SalesPanelSelect  ");
            sb.Append(" end ");
            // The try/catch wraps only the execution, so a database error here is written to the
            // console and control moves on to the next block.
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            // Clearing before each new statement keeps the batch to a single IF EXISTS/DROP pair.
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_SalesPanelInsert%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_SalesPanelInsert  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_RefererSpecialitySelect%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_RefererSpecialitySelect  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_ServicePanelSelectCode%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_ServicePanelSelectCode  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_UserlistSelect%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_UserlistSelect  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_ServicePanelUpdate%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_ServicePanelUpdate  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_ServicePanelGetByGrpid%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_ServicePanelGetByGrpid  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            // The names sp_ServiceCheckSelectServid1 and sp_ServiceCheckSelectServid2 also contain
            // this text. If only those remain, the existence test passes, the DROP of the shorter
            // name raises an error, and the catch writes it to the console before moving on to
            // drop them below.
            sb.Append(" where (name like '%sp_ServiceCheckSelect%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_ServiceCheckSelect  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_ServiceCheckInsert%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_ServiceCheckInsert  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_ServInclusionAddList%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_ServInclusionAddList  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

            // This drop and the Servid2 drop after it run after the shorter sp_ServiceCheckSelect
            // block. An existence test there that matched only these two does not remove them, so
            // they are handled here.
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_ServiceCheckSelectServid1%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_ServiceCheckSelectServid1  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_ServiceCheckSelectServid2%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_ServiceCheckSelectServid2  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_ServiceCheckDelete%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_ServiceCheckDelete  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_ac_codeSelectbyGroupName%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_ac_codeSelectbyGroupName  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_ServnameReport%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_ServnameReport  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_ServicePanelSetupReport%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_ServicePanelSetupReport  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            sb.Clear();
            // This block and the ones after it use the same guarded-drop pattern with extra
            // spaces. The spacing does not change the SQL.
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_UserlistToCmplistInsert%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_UserlistToCmplistInsert   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write(" Error info:" + e.Message);
            }
            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_UserCmpListGet%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_UserCmpListGet   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write(" Error info:" + e.Message);
            }
            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_UserCmpListDeleteBySn%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_UserCmpListDeleteBySn   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write(" Error info:" + e.Message);
            }

            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            // sp_ServicesSelectByOrgid also contains this text. If only that procedure exists,
            // this test passes and the DROP of sp_ServicesSelect fails and is caught. The next
            // block then drops the longer name.
            sb.Append("  where (name like '%sp_ServicesSelect%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_ServicesSelect   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write(" Error info:" + e.Message);
            }

            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_ServicesSelectByOrgid%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_ServicesSelectByOrgid   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write(" Error info:" + e.Message);
            }

            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_OrganizServiceRateInsert%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_OrganizServiceRateInsert   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write(" Error info:" + e.Message);
            }

            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_OrganizServiceRateUpdate%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_OrganizServiceRateUpdate   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write(" Error info:" + e.Message);
            }

            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_OrganizRateByServid%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_OrganizRateByServid   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write(" Error info:" + e.Message);
            }

            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_ServiceRateByGrpid%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_ServiceRateByGrpid   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write(" Error info:" + e.Message);
            }
        }
        /// <summary>
        /// Adds a mobile column of up to ten characters to userlist. Nothing checks whether the
        /// column exists, so a second run makes SQL Server reject the duplicate column. That error
        /// is written to the console only.
        /// </summary>
        public void AlterUserlist()
        {
            StringBuilder sb = new StringBuilder();
            // ALTER TABLE ... ADD without a default or NOT NULL leaves the new column null for
            // every existing row.
            sb.Append(" alter table userlist ");
            sb.Append(" add mobile varchar(10)");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }
        }
        /// <summary>
        /// Creates the OrganizServiceRate table that the organization rate procedures read and
        /// write. CREATE TABLE fails when the table already exists, and that error is caught and
        /// written to the console. There is no matching drop in DropProc.
        /// </summary>
        public void OrganizServiceRateCreate()
        {
            StringBuilder sb = new StringBuilder();
            // sn is an identity starting at 1 and rising by 1, so inserts leave it out. The order
            // servid, orgid, org_rate, code, rate_status matters because
            // sp_OrganizServiceRateInsert inserts by position without a column list. numeric(12,2)
            // keeps two decimals, so a rate of 1500.5 is stored as 1500.50.
            sb.Append(@" create   table  OrganizServiceRate
                        (
                        sn INT IDENTITY(1,1),
                        servid int,
                        orgid int,
                        org_rate numeric(12,2),
                        code varchar(20),
                        rate_status varchar(10)
                        );");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write(" Error info:" + e.Message);
            }
        }
        //SERVICE PANELS
        //service panel setup get 
        public void ServicePanelGet()
        {
            // Creates sp_SalesPanelSelect, the service panel search. It returns up to 100 SERVICE
            // rows with the related group, account, service type, drug, user, referer and external
            // account names, plus a tax-inclusive rate.
            StringBuilder sbH = new StringBuilder();

            // Every join is a LEFT JOIN, so a service whose group, drug or other reference has no
            // match still appears, with nulls in those columns. WithTax is ratea plus
            // ratea*vat/100; for ratea 200 and vat 13 that is 200 + 26 = 226. The search matches
            // servname through upper() or servid as text, so 10 finds servid 1010. Only the name
            // side is upper-cased, and @search is used as passed. An empty @search becomes '%%'
            // and matches every non-null name. A null @search makes both patterns null, so no row
            // is returned. The grpid condition compares grpid with itself, so it passes every row
            // whose grpid is not null.
            sbH.Append("  create procedure sp_SalesPanelSelect   @search varchar(50)\r\n" +
                             "                             as  \r\n" +
                             "                             Select top 100 a.*, h.referer, g.username, b.groupname, c.particular, e.servtype, f.prodname, a.ratea+(a.ratea*a.vat/100) as WithTax,  \r\n" +
                             "                             i.particular as external_particular from service a left join servgroup b on a.grpid=b.grpid left join ac_code c on a.cons_code=c.ac_code  \r\n" +
                             "                             left join grpdetail d on a.sdid=d.sdid and a.grpid=d.grpid left join servtype e on d.stid=e.stid    \r\n" +
                             "                             left join drug f on a.md_code=f.md_code left join userlist g on a.userid=g.userid left join referer h on a.refid=h.refid  \r\n" +
                             "                             left join ac_code i on a.external_code=i.ac_code  \r\n" +
                             "                             where ( upper(a.servname) like '%'+@search+'%' or a.servid like '%'+@search+'%' )  \r\n" +
                             "                             and a.grpid= case when 0=0 then a.grpid else 0 end   \r\n" +
                             "                             order by a.ServName   ");


            // CREATE PROCEDURE must be the only statement in its batch, which is why each
            // procedure goes through its own ExecuteSqlStatement call and is not combined with
            // others.
            try
            {
                DapperHelper.ExecuteSqlStatement(sbH.ToString(), null);
                // PostModifyLog gets the procedure name, status 1, "Success", a route string and
                // the number 283 in that order. The catch passes 0 and the exception message in
                // the same positions.
                SharedModify.PostModifyLog("sp_SalesPanelSelect", 1, "Success", "api/servicepanelview", 283);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_SalesPanelSelect", 0, e.Message, "api/servicepanelview", 283);
            }
        }
        //Service Panel insert
        public void ServicePanelInsert()
        {
            // Creates sp_SalesPanelInsert, which adds one SERVICE row. The procedure assigns the
            // new servid itself instead of taking it from the caller, and runs the numbering and
            // the insert inside one transaction.
            StringBuilder sbH = new StringBuilder();

            sbH.Append(" CREATE procedure sp_SalesPanelInsert( ");
            // The parameter list matches the column list below one for one, except servid. That
            // value is replaced by the computed @max_servid in the VALUES list.
            sbH.Append("  @grpid smallint, @servid smallint, @servname varchar(50), @ratea numeric(18,2) , @disc float , @patho bit, @panel bit , ");
            sbH.Append("   @status varchar(10), @formatted bit, @lines int, @serial int, @method varchar(50),  ");
            sbH.Append("  @remarks varchar(255), @sdid int, @cons_code int, @pc float, @md_code int, @process numeric(16,2) , @gpid int, ");
            sbH.Append("   @roomno varchar(20), @userid int, @refid int, @vat numeric(12,2) , @registration bit, @NewMember bit,  ");
            sbH.Append("  @external_code int , @less_share_pc numeric(12,2), @er bit, @insurance_rate numeric(12,2) , @ref_code varchar(10),  ");
            sbH.Append("  @insurance bit , @echs bit, @test_panel bit , @rateb float, @ssf_code varchar(20) , @nightcharge bit, ");
            sbH.Append("   @lab_code varchar(10), @template bit,  @echs_rate float, @ssf_rate float) ");
            sbH.Append(" as ");
            sbH.Append(" begin  ");
            // TRY/CATCH around an explicit transaction means any error in the max lookup or the
            // insert moves to the catch block, where the transaction is rolled back.
            sbH.Append("  begin try  ");
            sbH.Append(" begin transaction  ");
            sbH.Append(" declare @max_servid smallint  ");
            // The next id is the current maximum plus one. With servids 1001 to 1050 present, the
            // new row gets 1051. On an empty table MAX returns null, and the ISNULL on the next
            // line turns that into 1001.
            sbH.Append(" select @max_servid= max(servid)+1 from SERVICE ");
            sbH.Append(" set @max_servid=isnull(@max_servid,1001) ");
            sbH.Append(" insert into SERVICE( ");
            sbH.Append(" grpid, servid, servname, ratea, disc, patho, panel, status, formatted, lines, serial, method,  ");
            sbH.Append("  remarks, sdid, cons_code, pc, md_code, process, gpid, roomno, userid, refid, vat, registration, NewMember, external_code,  ");
            sbH.Append("  less_share_pc, er, insurance_rate, ref_code, insurance, echs, test_panel, rateb, ssf_code, nightcharge, lab_code, template ,echs_rate, ssf_rate ");
            sbH.Append(" ) ");
            sbH.Append(" values( ");
            sbH.Append(" @grpid, @max_servid, @servname, @ratea, @disc, @patho, @panel, @status, @formatted, @lines, @serial, @method,  ");
            sbH.Append("  @remarks, @sdid, @cons_code, @pc, @md_code, @process, @gpid, @roomno, @userid, @refid, @vat, @registration, @NewMember, @external_code,  ");
            sbH.Append("  @less_share_pc, @er, @insurance_rate, @ref_code, @insurance, @echs, @test_panel, @rateb, @ssf_code, @nightcharge, @lab_code, @template,@echs_rate , @ssf_rate  ");
            sbH.Append(" ) ");
            sbH.Append(" commit transaction ");
            sbH.Append(" end try  ");
            // The catch reads the original error text, raises it again at severity 16 so the
            // caller's ExecuteSqlStatement sees an error, and then rolls back. Severity 16 does
            // not end the batch, so the ROLLBACK still runs after RAISERROR. @errnunber and
            // @errstate are captured but not passed on.
            sbH.Append(" begin catch  ");
            sbH.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sbH.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            sbH.Append(" raiserror(@err_msg,16,1) ");
            sbH.Append(" rollback transaction ");
            sbH.Append(" end catch ");
            sbH.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sbH.ToString(), null);
                SharedModify.PostModifyLog("sp_SalesPanelInsert", 1, "Success", "api/ServicePanelInsert", 283);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_SalesPanelInsert", 0, e.Message, "api/ServicePanelInsert", 283);
            }
        }
        //Referer
        public void RefererGet()
        {
            // Creates sp_RefererSpecialitySelect, which returns up to 100 active referer rows with
            // their speciality detail, filtered by search text and three flags, ordered by referer
            // name.
            StringBuilder sbH = new StringBuilder();

            // The search matches referer name or regno. When @consultant is 1, only rows with
            // consult = 0 pass; when it is 0, consult is compared with itself, which passes any
            // non-null value. @referer filters refering the same way. Ambulance compares with
            // ISNULL on both sides, so a null or 0 @ambulance matches rows whose ambulance is null
            // or 0, and 1 matches only 1. The NOLOCK hints read without waiting on other
            // transactions' locks.
            sbH.Append(" create  proc sp_RefererSpecialitySelect @consultant bit,@referer bit, @ambulance bit ,@search varchar(50) \r\n" +
                            "                            as \r\n" +
                            "                            select top(100) a.*, b.detail from referer a with (nolock) left join speciality b  with (nolock)  on a.sp_id=b.sp_id  \r\n" +
                             "                             where ( a.referer like '%'+@search+'%' or a.regno like '%'+@search+'%' )  \r\n" +
                             "                             AND a.status='Active' \r\n" +
                             "                             and a.consult=case when @consultant=1 then 0 else a.consult end \r\n" +
                             "\t\t\t\t\t\t\t and a.refering=case when @referer=1 then 0 else a.refering end \r\n" +
                             "                             AND ISNULL(a.ambulance, 0) = ISNULL(@ambulance, 0)\r\n" +
                             "                             order by referer   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sbH.ToString(), null);
                SharedModify.PostModifyLog("sp_RefererSpecialitySelect", 1, "Success", "api/RefererSelect", 283);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_RefererSpecialitySelect", 0, e.Message, "api/RefererSelect", 283);
            }
        }

        //SbCode DEptSelect

        public void SbCodeGet()
        {
            // Creates sp_ServicePanelSelectCode, which searches ac_code_view by firm and by
            // account code or particular. SbDept repeats sbname under a second column name next to
            // a.*.
            StringBuilder sbH = new StringBuilder();

            sbH.Append(" create procedure sp_ServicePanelSelectCode @firm int,@search varchar(50)  ");
            sbH.Append(" as ");
            sbH.Append(" select a.*,a.sbname as SbDept from ac_code_view a  ");
            sbH.Append("  WHERE  ");
            // Rows with FIRM 0 always pass the firm test, and rows for the given @firm also pass.
            // For @firm = 3 the result mixes firm 0 and firm 3 accounts.
            sbH.Append("  (a.FIRM=0 OR a.FIRM=@firm) AND  ");
            sbH.Append("  (  ");
            // The search text is matched inside AC_CODE or upper(PARTICULAR). Results come back
            // ordered by type, then the sngr, snsb and snac columns, then code.
            sbH.Append("  a.AC_CODE LIKE '%'+@search+'%' or upper(a.PARTICULAR) LIKE '%'+@search+'%') ");
            sbH.Append("  order by a.ac_type, a.sngr, a.snsb, a.snac, a.ac_code  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sbH.ToString(), null);
                SharedModify.PostModifyLog("sp_ServicePanelSelectCode", 1, "Success", "api/ServicePanel/SelectExternalCode", 283);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_ServicePanelSelectCode", 0, e.Message, "api/ServicePanel/SelectExternalCode", 283);
            }
        }
        //User Get
        public void UserGet()
        {

            // Creates sp_UserlistSelect, which returns up to 100 userlist rows whose username
            // contains @search, ordered by userid. An empty search returns the first 100 users
            // with a non-null name.
            StringBuilder sbH = new StringBuilder();
            sbH.Append(" create procedure sp_UserlistSelect  @search varchar(50)   ");
            sbH.Append(" as ");
            sbH.Append(" select top 100 * from userlist where username like '%'+@search+'%' Order by userid  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sbH.ToString(), null);
                SharedModify.PostModifyLog("sp_UserlistSelect", 1, "Success", "api/SelectUser", 283);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_UserlistSelect", 0, e.Message, "api/SelectUser", 283);
            }
        }

        //ServicePanel Update

        public void ServicePanelUpdate()
        {
            // Creates sp_ServicePanelUpdate, which overwrites the listed SERVICE columns for one
            // service, with the same transaction and error handling as the insert procedure.
            StringBuilder sbH = new StringBuilder();

            sbH.Append(" create procedure sp_ServicePanelUpdate( ");
            sbH.Append("  @grpid smallint, @servid smallint, @servname varchar(50), @ratea numeric(18,2) , @disc float , @patho bit, @panel bit , ");
            sbH.Append("   @status varchar(10), @formatted bit, @lines int, @serial int, @method varchar(50),  ");
            sbH.Append("  @remarks varchar(255), @sdid int, @cons_code int, @pc float, @md_code int, @process numeric(16,2) , @gpid int, ");
            sbH.Append("   @roomno varchar(20), @userid int, @refid int, @vat numeric(12,2) , @registration bit, @NewMember bit,  ");
            sbH.Append("  @external_code int , @less_share_pc numeric(12,2), @er bit, @insurance_rate numeric(12,2) , @ref_code varchar(10),  ");
            sbH.Append("  @insurance bit , @echs bit, @test_panel bit , @rateb float, @ssf_code varchar(20) , @nightcharge bit, ");
            sbH.Append("   @lab_code varchar(10), @template bit ");
            sbH.Append(" ) ");
            sbH.Append(" as ");
            sbH.Append(" begin  ");
            sbH.Append("  begin try  ");
            sbH.Append(" begin transaction  ");
            // Every listed column is set from its parameter, so a caller that passes null for a
            // field clears it. The caller must send the full current row, not only the changed
            // fields.
            sbH.Append(" update SERVICE ");
            sbH.Append(" set ");
            sbH.Append(" grpid=@grpid,  servname=@servname, ratea=@ratea, disc=@disc, patho=@patho, panel=@panel, status=@status, formatted=@formatted, lines=@lines, serial=@serial, method=@method,  ");
            sbH.Append("  remarks=@remarks, sdid=@sdid, cons_code=@cons_code, pc=@pc, md_code=@md_code, process=@process, gpid=@gpid, roomno=@roomno, userid=@userid, refid=@refid, vat=@vat, registration=@registration, NewMember=@NewMember, external_code=@external_code,  ");
            sbH.Append("  less_share_pc=@less_share_pc, er=@er, insurance_rate=@insurance_rate, ref_code=@ref_code, insurance=@insurance, echs=@echs, test_panel=@test_panel, rateb=@rateb, ssf_code=@ssf_code, nightcharge=@nightcharge, lab_code=@lab_code, template=@template ");
            // servid selects the row and is not itself changed. If no row has that servid, the
            // update affects nothing and no error is raised.
            sbH.Append("  where servid=@servid ");
            sbH.Append(" commit transaction ");
            sbH.Append(" end try  ");
            sbH.Append(" begin catch  ");
            sbH.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sbH.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            sbH.Append(" raiserror(@err_msg,16,1) ");
            sbH.Append(" rollback transaction ");
            sbH.Append(" end catch ");
            sbH.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sbH.ToString(), null);
                SharedModify.PostModifyLog("sp_ServicePanelUpdate", 1, "Success", "api/ServicePanelUpdate", 283);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_ServicePanelUpdate", 0, e.Message, "api/ServicePanelUpdate", 283);
            }
        }
        //Panel Get
        public void PanelGet()
        {
            // Creates sp_ServicePanelGetByGrpid, which lists every service in one group ordered by
            // name. A grpid with no services returns an empty result.
            StringBuilder sbH = new StringBuilder();

            sbH.Append(" create procedure sp_ServicePanelGetByGrpid(@grpid smallint) ");
            sbH.Append(" as ");
            sbH.Append(" select * from service where grpid=@grpid order by servname ");




            try
            {
                DapperHelper.ExecuteSqlStatement(sbH.ToString(), null);
                SharedModify.PostModifyLog("sp_ServicePanelGetByGrpid", 1, "Success", "api/ServicePanelSelectByGrpid", 283);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_ServicePanelGetByGrpid", 0, e.Message, "api/ServicePanelSelectByGrpid", 283);
            }
        }
        //SERVICE PANELS END

        //SERVICE INCLUSION

        //Service Inclusion Select
        public void ServiceInclusionSelect()
        {
            // Creates sp_ServiceCheckSelect, which lists the service_check rows for one parent
            // service (servid1). The name of each included service (servid2) comes from SERVICE.
            // The left join keeps a row whose servid2 has no SERVICE match, with a null servname.
            StringBuilder sbH = new StringBuilder();

            sbH.Append(" create procedure sp_ServiceCheckSelect(@servid1 int) ");
            sbH.Append(" as ");
            sbH.Append(" select a.*, b.servname  ");
            sbH.Append(" from service_check a  left join service b on a.servid2=b.servid ");
            sbH.Append(" where a.servid1=@servid1 ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sbH.ToString(), null);
                SharedModify.PostModifyLog("sp_ServiceCheckSelect", 1, "Success", "api/ServiceCheckSelectByServid1", 283);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_ServiceCheckSelect", 0, e.Message, "api/ServiceCheckSelectByServid1", 283);
            }

        }
        //Service Inclusion Insert
        public void ServiceInclusionInsert()
        {
            // Creates sp_ServiceCheckInsert, which stores one servid1/servid2 pair in
            // service_check inside a transaction. A failure is raised again at severity 16 and
            // rolled back, as in the other write procedures.
            StringBuilder sbH = new StringBuilder();

            sbH.Append(" create procedure sp_ServiceCheckInsert(@servid1 int, @servid2 int) ");
            sbH.Append(" as ");
            sbH.Append(" begin ");
            sbH.Append("  begin try  ");
            sbH.Append(" begin transaction  ");
            sbH.Append(" insert into service_check (servid1, servid2) values (@servid1, @servid2)  ");
            sbH.Append(" commit transaction ");
            sbH.Append(" end try  ");
            sbH.Append(" begin catch  ");
            sbH.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sbH.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            sbH.Append(" raiserror(@err_msg,16,1) ");
            sbH.Append(" rollback transaction ");
            sbH.Append(" end catch ");
            sbH.Append(" end ");



            try
            {
                DapperHelper.ExecuteSqlStatement(sbH.ToString(), null);
                SharedModify.PostModifyLog("sp_ServiceCheckInsert", 1, "Success", "api/ServiceCheckInsert", 283);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_ServiceCheckInsert", 0, e.Message, "api/ServiceCheckInsert", 283);
            }
        }
        //Service SelectAll
        public void ServiceSelect()
        {


            // Creates sp_ServInclusionAddList, which lists all services with their group's account
            // code, discount code and PLID.
            StringBuilder sbH = new StringBuilder();

            sbH.Append(" create proc sp_ServInclusionAddList  ");
            sbH.Append(" as ");
            // The comma join with A.GRPID=B.GRPID in the WHERE clause acts as an inner join, so a
            // service whose grpid has no SERVGROUP row is left out, unlike the left joins used
            // elsewhere here.
            sbH.Append(" select A.*,B.AC_CODE, b.disc_code, B.PLID from service A, SERVGROUP B WHERE A.GRPID=B.GRPID ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sbH.ToString(), null);
                SharedModify.PostModifyLog("sp_ServInclusionAddList", 1, "Success", "api/ServicePanel/InclusionList", 283);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_ServInclusionAddList", 0, e.Message, "api/ServicePanel/InclusionList", 283);
            }

        }
        //Servid1Select
        public void ServidGet()
        {
            // Creates sp_ServiceCheckSelectServid1, which returns each parent servid1 once with
            // its service name. GROUP BY on both columns collapses the many rows a parent has in
            // service_check into one.
            StringBuilder sbH = new StringBuilder();

            sbH.Append(" create procedure sp_ServiceCheckSelectServid1 ");
            sbH.Append(" as ");
            sbH.Append(" select a.servid1, b.servname ");
            sbH.Append(" from service_check a left join service b on a.servid1=b.servid ");
            sbH.Append(" group by a.servid1, b.servname ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sbH.ToString(), null);
                SharedModify.PostModifyLog("sp_ServiceCheckSelectServid1", 1, "Success", "api/ServiceCheckSelect", 283);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_ServiceCheckSelectServid1", 0, e.Message, "api/ServiceCheckSelect", 283);
            }
        }
        //Servid2Select
        public void ServiceInclusionReport()
        {
            // Creates sp_ServiceCheckSelectServid2, which lists the included servid2 values and
            // names for one parent. Unlike sp_ServiceCheckSelect, it returns only these two
            // columns and not the whole service_check row.
            StringBuilder sbH = new StringBuilder();

            sbH.Append(" CREATE procedure sp_ServiceCheckSelectServid2(@servid1 int) ");
            sbH.Append(" as ");
            sbH.Append(" select  a.servid2, b.servname  from service_check a  ");
            sbH.Append(" left join service b on a.servid2=b.servid ");
            sbH.Append("  where a.servid1=@servid1  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sbH.ToString(), null);
                SharedModify.PostModifyLog("sp_ServiceCheckSelectServid2", 1, "Success", "api/ServiceCheckSelectServid2", 283);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_ServiceCheckSelectServid2", 0, e.Message, "api/ServiceCheckSelectServid2", 283);
            }
        }
        //Service Inclusion Delete
        public void ServiceInclusionDelete()
        {
            // Creates sp_ServiceCheckDelete, which removes the service_check rows that match both
            // ids. A pair that does not exist deletes nothing without error. The body is a
            // TRY/CATCH without an outer BEGIN/END, which T-SQL accepts because the procedure runs
            // to the end of the batch.
            StringBuilder sbH = new StringBuilder();

            sbH.Append("  create procedure sp_ServiceCheckDelete(@servid1 int, @servid2 int) ");
            sbH.Append("  as ");
            sbH.Append("  begin try  ");
            sbH.Append(" begin transaction  ");
            sbH.Append("  delete from service_check ");
            sbH.Append("  where servid1=@servid1 and servid2=@servid2 ");
            sbH.Append(" commit transaction ");
            sbH.Append(" end try  ");
            sbH.Append(" begin catch  ");
            sbH.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sbH.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            sbH.Append(" raiserror(@err_msg,16,1) ");
            sbH.Append(" rollback transaction ");
            sbH.Append(" end catch ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sbH.ToString(), null);
                SharedModify.PostModifyLog("sp_ServiceCheckDelete", 1, "Success", "api/ServiceCheck/Delete", 283);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_ServiceCheckDelete", 0, e.Message, "api/ServiceCheck/Delete", 283);
            }
        }

        /// <summary>
        /// Creates sp_ac_codeSelectbyGroupName, which returns every servgroup row ordered by
        /// groupname.
        /// </summary>
        public void AcCodeGet()
        {
            StringBuilder sbH = new StringBuilder();

            sbH.Append("  create procedure sp_ac_codeSelectbyGroupName ");
            sbH.Append("  as ");
            sbH.Append("  select * from servgroup  ");
            // LIKE '%%' matches any non-null text, so this condition only drops groups whose
            // groupname is null.
            sbH.Append("  where upper(groupname) like '%%' ");
            sbH.Append("  order by groupname  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sbH.ToString(), null);
                SharedModify.PostModifyLog("sp_ac_codeSelectbyGroupName", 1, "Success", "api/AccodeSelectbygroupname", 283);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_ac_codeSelectbyGroupName", 0, e.Message, "api/AccodeSelectbygroupname", 283);
            }
        }
        //To create report of servicename
        public void ServnameReport()
        {
            // Creates sp_ServnameReport, which turns each service_check pair into its two service
            // names. Both joins are left joins, so a pair that points to a missing service still
            // appears, with a null name on that side.
            StringBuilder sbH = new StringBuilder();

            sbH.Append(" CREATE proc sp_ServnameReport ");
            sbH.Append(" as ");
            sbH.Append(" select b.servname as service1,  c.servname as service2 from service_check a ");
            sbH.Append(" left join  service b on (a.servid1=b.servid) ");
            sbH.Append(" left join  service c on (a.servid2=c.servid) ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sbH.ToString(), null);
                SharedModify.PostModifyLog("sp_ServnameReport", 1, "Success", "api/ServicePanel/ServiceName/List", 283);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_ServnameReport", 0, e.Message, "api/ServicePanel/ServiceName/List", 283);
            }
        }
        //create report of ServicePanel setup
        public void ServicePanelSetupReport()
        {
            // Creates sp_ServicePanelSetupReport, which lists each service's group, id, name,
            // rate, discount and flags, ordered by group name.
            StringBuilder sbH = new StringBuilder();

            sbH.Append(" create procedure sp_ServicePanelSetupReport ");
            sbH.Append(" as ");
            sbH.Append(" begin ");
            // The left join keeps services whose grpid has no SERVGROUP row. Their groupname is
            // null, and SQL Server sorts nulls first in ascending order, so they lead the report.
            sbH.Append(" select b.grpid,b.groupname,a.servid,a.SERVNAME,a.ratea,a.DISC,a.patho,a.panel,a.status from service a left join SERVGROUP b on ");
            sbH.Append(" a.GRPID=b.grpid order by groupname  ");
            sbH.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sbH.ToString(), null);
                SharedModify.PostModifyLog("sp_ServicePanelSetupReport", 1, "Success", "api/ServicePanel/Report", 283);

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_ServicePanelSetupReport", 0, e.Message, "api/ServicePanel/Report", 283);
            }
        }
        //Insert into UserlistToCmplist
        public void UserlistToCmplistInsert()
        {
            // Creates sp_UserlistToCmplistInsert, which links a user to a company code by
            // inserting one UserlistToCmplist row inside a transaction, with the same error
            // handling as the other write procedures.
            StringBuilder sbH = new StringBuilder();

            sbH.Append(" create proc sp_UserlistToCmplistInsert(@userid int, @compcode int)   ");
            sbH.Append(" as   ");
            sbH.Append(" begin   ");
            sbH.Append("  begin try    ");
            sbH.Append("   begin transaction    ");
            sbH.Append(" insert into UserlistToCmplist (userid, compcode) values (@userid, @compcode)   ");
            sbH.Append("     commit transaction   ");
            sbH.Append("   end try    ");
            sbH.Append("  begin catch    ");
            sbH.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            sbH.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            sbH.Append("  raiserror(@err_msg,16,1)   ");
            sbH.Append(" rollback transaction   ");
            sbH.Append(" end catch   ");
            sbH.Append(" end   ");



            try
            {
                DapperHelper.ExecuteSqlStatement(sbH.ToString(), null);
                SharedModify.PostModifyLog("sp_UserlistToCmplistInsert", 1, "Success", "api/UserCmplistInsert", 283);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_UserlistToCmplistInsert", 0, e.Message, "api/UserCmplistInsert", 283);
            }
        }

        //Get UserCmplist
        public void UserCmpListGet()

        {
            // Creates sp_UserCmpListGet, which returns one user's company links with each
            // company's name and address from cmplist. A compcode with no cmplist row still
            // appears, with null name and address.
            StringBuilder sbH = new StringBuilder();

            sbH.Append(" CREATE proc sp_UserCmpListGet @userid int   ");
            sbH.Append(" as   ");
            sbH.Append(" select a.* , b.compname, b.address from UserlistToCmplist a   ");
            sbH.Append(" left join cmplist b on (a.compcode=b.compcode)   ");
            sbH.Append(" where a.userid=@userid   ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sbH.ToString(), null);
                SharedModify.PostModifyLog("sp_UserCmpListGet", 1, "Success", "api/UserCmplist/Get", 283);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_UserCmpListGet", 0, e.Message, "api/UserCmplist/Get", 283);
            }
        }
        //UserlistToCmplist delete by sn
        public void UserCmpListDeleteBySn()

        {
            // Creates sp_UserCmpListDeleteBySn, which removes a single user-company link by its
            // sn, inside a transaction with the same catch pattern. An unknown sn deletes nothing
            // and raises no error.
            StringBuilder sbH = new StringBuilder();

            sbH.Append(" create proc sp_UserCmpListDeleteBySn(@sn int )   ");
            sbH.Append(" as   ");
            sbH.Append(" begin    ");
            sbH.Append("  begin try    ");
            sbH.Append("    begin transaction   ");
            sbH.Append("    ");
            sbH.Append("    delete from UserlistToCmplist where sn=@sn    ");
            sbH.Append("    ");
            sbH.Append("    ");
            sbH.Append("     commit transaction   ");
            sbH.Append("   end try    ");
            sbH.Append("  begin catch    ");
            sbH.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            sbH.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            sbH.Append("  raiserror(@err_msg,16,1)   ");
            sbH.Append(" rollback transaction   ");
            sbH.Append(" end catch   ");
            sbH.Append(" end   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sbH.ToString(), null);
                SharedModify.PostModifyLog("sp_UserCmpListDeleteBySn", 1, "Success", "api/UserCmplistDelete", 283);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_UserCmpListDeleteBySn", 0, e.Message, "api/UserCmplistDelete", 283);
            }
        }

        //Organizational rate
        //Service Select
        public void ServicesSelect()
        {
            // Creates sp_ServicesSelect, which returns up to 100 services with their group
            // settings and a tax-inclusive NetFee, filtered by service id, two flags and search
            // text.
            StringBuilder sbH = new StringBuilder();

            sbH.Append("  CREATE procedure  sp_ServicesSelect @servid int ,@echs bit,@insurance bit, @search varchar(50)   ");
            sbH.Append("    ");
            sbH.Append("  as    ");
            sbH.Append("  select top 100 a.*,   ");
            // Group columns that clash with service column names are given aliases: grpAc_code,
            // group_disc, group_pc and gr_serial. This keeps them apart from the same-named
            // SERVICE columns returned by a.*.
            sbH.Append("  b.groupname,b.ac_code as grpAc_code ,b.disc as group_disc,b.tech_code,b.disc_code,b.amt,b.pc as group_pc,b.gross,b.plid,b.serial as gr_serial,b.dp_id,b.opddepart,b.referer,b.report,b.reporttitle ,   ");
            // NetFee is ratea plus ratea*vat/100; ratea 500 with vat 5 gives 500 + 25 = 525.
            sbH.Append("  a.ratea+(a.ratea*a.vat/100) as NetFee   ");
            sbH.Append("    ");
            sbH.Append("  from service a left join servgroup b on a.grpid=b.grpid   ");
            // @servid 0 means any service, because servid is compared with itself. Any other value
            // limits the result to that one servid.
            sbH.Append("  where a.servid=case when @servid=0 then a.servid else @servid end    ");
            // When @echs is 1, both CASE branches reduce to A.ECHS = 1, so only ECHS services
            // pass. When it is 0, both sides are '1' and every row passes. The insurance line on
            // the next row works the same way for A.insurance.
            sbH.Append("  AND case when @echs =1 then A.ECHS else '1' end=CASE WHEN @echs=1 then 1 else '1' end    ");
            sbH.Append("  AND case when @insurance =1 then A.insurance else '1' end=CASE WHEN @insurance=1 then 1 else '1' end    ");
            sbH.Append("  and   ");
            // The search matches the service name or the servid as text. An empty @search matches
            // every row whose name is not null.
            sbH.Append("  (a.SERVNAME like '%'+@search+'%' or a.SERVID like '%'+@search+'%')   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sbH.ToString(), null);
                SharedModify.PostModifyLog("sp_ServicesSelect", 1, "Success", "api/ServicesSelect", 283);

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_ServicesSelect", 0, e.Message, "api/ServicesSelect", 283);
            }
        }
        //Service select by Orgid

        public void ServicesSelectByOrgid()
        {
            // Creates sp_ServicesSelectByOrgid, which works like sp_ServicesSelect but can attach
            // one organization's rate row to each service. It searches by name only, not by
            // servid.
            StringBuilder sbH = new StringBuilder();

            // The OrganizServiceRate join condition includes @orgid>0, so for @orgid 0 no rate row
            // joins, c.* is null, and the orgid and status tests reduce to 1=1 and '1'='1'. For
            // @orgid 5, a service passes only if a rate row has orgid 5 and rate_status 'Active'.
            // A service without one has null c.orgid, fails the comparison and drops out. The ECHS
            // and insurance tests behave as in sp_ServicesSelect.
            sbH.Append("   create procedure   sp_ServicesSelectByOrgid @servid int ,@orgid int,@echs bit,@insurance bit, @search varchar(50)     \r\n" +
                           "                           as     \r\n" +
                           "                           select top 100 a.*,    \r\n" +
                           "                           b.groupname,b.ac_code as grpAc_code ,b.disc as group_disc,b.tech_code,b.disc_code,b.amt,b.pc as group_pc,b.gross,\r\n" +
                           "                           b.plid,b.serial as gr_serial,b.dp_id,b.opddepart,b.referer,b.report,b.reporttitle ,    \r\n" +
                           "                           a.ratea+(a.ratea*a.vat/100) as NetFee ,c.*   \r\n" +
                           "                           from service a left join servgroup b on a.grpid=b.grpid   \r\n" +
                           "                           left join OrganizServiceRate c on a.servid=c.servid and @orgid>0\r\n" +
                           "                           where a.servid=case when @servid=0 then a.servid else @servid end \r\n" +
                           "                           and case when @orgid=0 then 1 else c.orgid end =case when @orgid=0 then 1 else @orgid end\r\n" +
                           "                           and  case when @orgid=0 then '1' else c.rate_status end =case when @orgid=0 then '1' else 'Active' end  \r\n" +
                           "                           and a.SERVNAME like '%'+@search+'%'\r\n" +
                           "                           AND case when @echs =1 then A.ECHS else '1' end=CASE WHEN @echs=1 then 1 else '1' end   \r\n" +
                           "                           AND case when @insurance =1 then A.insurance else '1' end=CASE WHEN @insurance=1 then 1 else '1' end \r\n" +
                        "                        ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbH.ToString(), null);
                SharedModify.PostModifyLog("sp_ServicesSelectByOrgid", 1, "Success", "api/ServicesSelectByOrgid", 283);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_ServicesSelectByOrgid", 0, e.Message, "api/ServicesSelectByOrgid", 283);
            }
        }
        //Org Rate Insert
        public void OrganizServiceRateInsert()
        {
            // Creates sp_OrganizServiceRateInsert, which adds a rate for a service and
            // organization pair only when that pair has no row yet.
            StringBuilder sbH = new StringBuilder();
            // The existence check and the insert run in the same transaction. If the pair already
            // exists, RAISERROR at severity 16 inside TRY moves control to the catch block, which
            // raises 'Rate Already Exists for the Organization' again to the caller and rolls
            // back. The insert has no column list and relies on the table order servid, orgid,
            // org_rate, code, rate_status, with sn filled by the identity. A reordered or added
            // column in OrganizServiceRate would break this statement.
            sbH.Append(" create proc   sp_OrganizServiceRateInsert @sn int, @servid int,@orgid int,@org_rate numeric(12,2),@code varchar(20),@rate_status varchar(10)" +
                        @"
                         as
                         begin
                         begin try  
                         begin transaction 
                         IF NOT EXISTS (select SERVID from OrganizServiceRate
                         Where servid=@servid and orgid=@orgid
                         )
                         BEGIN
                         insert into OrganizServiceRate values(@servid,@orgid,@org_rate,@code,@rate_status)
                         END
                          ELSE 
                          RAISERROR('Rate Already Exists for the Organization', 16, 1) WITH NOWAIT; 
                         commit transaction 
                         end try  
                         begin catch  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)     
                         select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()  raiserror(@err_msg,16,1)  rollback transaction    
                         end catch     
                         end
                             ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbH.ToString(), null);
                SharedModify.PostModifyLog("sp_OrganizServiceRateInsert", 1, "Success", "api/OrganizServiceRateInsert", 283);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_OrganizServiceRateInsert", 0, e.Message, "api/OrganizServiceRateInsert", 283);
            }
        }

        //Org Rate Update
        public void OrganizServiceRateUpdate()
        {
            // Creates sp_OrganizServiceRateUpdate, which overwrites every column of the rate row
            // chosen by @sn, inside a transaction with the same catch pattern. An sn that matches
            // nothing changes no rows and raises no error.
            StringBuilder sbH = new StringBuilder();
            sbH.Append(" create proc  sp_OrganizServiceRateUpdate @sn int, @servid int,@orgid int,@org_rate numeric(12,2),@code varchar(20),@rate_status varchar(10)" +
                        @"
                         as
                         begin 
                          begin try  
                         begin transaction 
                         update OrganizServiceRate set servid=@servid,orgid=@orgid,org_rate=@org_rate,code=@code,rate_status=@rate_status
                         where sn=@sn
                          commit transaction 
                         end try  
                         begin catch  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)     
                         select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()  raiserror(@err_msg,16,1)  rollback transaction    
                         end catch    
                         end  
                        ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbH.ToString(), null);
                SharedModify.PostModifyLog("sp_OrganizServiceRateUpdate", 1, "Success", "api/OrganizServiceRateUpdate", 283);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_OrganizServiceRateUpdate", 0, e.Message, "api/OrganizServiceRateUpdate", 283);
            }
        }

        /// <summary>
        /// Creates sp_OrganizRateByServid, which lists every OrganizServiceRate row for one
        /// service, whatever its rate_status, with the organization name from ORGANIZ and the
        /// service name from SERVICE.
        /// </summary>
        public void OrganizRateByServid()
        {
            StringBuilder sbH = new StringBuilder();
            // Both joins are left joins, so a rate row whose orgid or servid has no match still
            // appears, with a null orgname or servname.
            sbH.Append(@" create proc sp_OrganizRateByServid @servid int
                            as
                            begin
                            select a.*,b.orgname,c.servname from OrganizServiceRate a 
                            left join ORGANIZ b on a.orgid=b.ORGID
                            left join SERVICE c on a.servid=c.servid
                            where a.servid=@servid 
                            end
                         ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbH.ToString(), null);
                SharedModify.PostModifyLog("sp_OrganizRateByServid", 1, "Success", "api/OrganizRateByServid", 283);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_OrganizRateByServid", 0, e.Message, "api/OrganizRateByServid", 283);
            }
        }

        /// <summary>
        /// Creates sp_ServiceRateByGrpid, which lists the active organization rates for every
        /// service in one group, with the service's base rate next to each organization rate.
        /// </summary>
        public void ServiceRateByGrpid()
        {
            StringBuilder sbH = new StringBuilder();
            // The rate table is left joined, but the WHERE test on b.rate_status = 'Active'
            // removes rows where no rate joined, because null is not 'Active'. Only services with
            // at least one active rate appear, once for each such rate. A service with active
            // rates for three organizations yields three rows.
            sbH.Append(@"  create proc sp_ServiceRateByGrpid  @grpid int
                          as
                          begin
                          select a.grpid,a.servname,a.ratea,b.*,c.orgname from service a
                          left join OrganizServiceRate b on a.servid=b.servid
                          left join ORGANIZ c on c.orgid=b.ORGID
                          where a.grpid=@grpid and b.rate_status='Active'
                          end
                         ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbH.ToString(), null);
                SharedModify.PostModifyLog("sp_ServiceRateByGrpid", 1, "Success", "api/ServiceRateByGrpid", 283);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_ServiceRateByGrpid", 0, e.Message, "api/ServiceRateByGrpid", 283);
            }
        }
    }
}
