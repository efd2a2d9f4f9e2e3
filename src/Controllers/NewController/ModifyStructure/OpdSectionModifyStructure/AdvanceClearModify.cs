/*
 * Brings a SQL Server schema up to date by running DDL batches through
 * DapperHelper.ExecuteSqlStatement. AdvanceClearModify builds each batch in a StringBuilder and
 * runs it in its own call. It catches and prints any error, so one failed statement does not halt
 * the rest. AdvanceClearModifyController's GET action calls the methods in a fixed order: add
 * columns, drop old views and procedures, create sb_code_view_ and then ac_code_view on top of it,
 * then create three procedures. The view and procedure steps also record their outcome through
 * SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure
{
    /// <summary>
    /// Holds no state, so every method can run on its own instance. Each method writes any SQL
    /// error to the console and swallows it, so a failing statement does not propagate to the
    /// caller.
    /// </summary>
    public class AdvanceClearModify
    {
       
        /// <summary>
        /// Adds columns to sb_code, gr_code, ORGANIZ, ac_code, service, discount_name and referer
        /// in one batch. Several of them, such as sbname_nepali, contra_sb_code, group_show and
        /// grname_nepali, are read by the views that CreateView and ViewCreate build, so this must
        /// run before those methods.
        /// </summary>
        public void AlterTable()
        {
            StringBuilder sb = new StringBuilder();
            // Each fragment carries leading and trailing spaces so that tokens stay apart once
            // appended. Within one ALTER TABLE the added columns are comma-separated and the last
            // has no comma, and the next ALTER TABLE starts a new statement in the same batch.
            sb.Append(" alter table sb_code ");
            sb.Append(" add contra_sb_code int, ");
            sb.Append(" sbname_nepali varchar(200), ");
            sb.Append(" personal_account bit, ");
            sb.Append(" sch varchar(10), ");
            sb.Append(" fund varchar(30), ");
            sb.Append(" group_show bit, ");
            sb.Append(" activity_code varchar(20) ");
            sb.Append("  ");
            sb.Append("  ");
            sb.Append(" alter table gr_code ");
            sb.Append(" add grname_nepali varchar(200) ");
            sb.Append(" alter table ORGANIZ ");
            sb.Append(" add insurance_product bit, ");
            sb.Append(" ssf_member bit ");
            sb.Append("  ");
            sb.Append(" alter table ac_code  ");
            sb.Append(" add FIXED1 bit, ");
            sb.Append(" created_date datetime, ");
            sb.Append(" nepali_particular varchar(250) ");
            sb.Append("  ");
            sb.Append("  ");
            sb.Append(" alter table service  ");
            sb.Append(" add lab_code varchar(10), ");
            sb.Append(" template bit, ");
            sb.Append(" echs_rate numeric(12,2), ");
            sb.Append(" ssf_rate numeric(12,2) ");
            sb.Append("  ");
            sb.Append(" alter table discount_name  ");
            sb.Append(" add minimum_amount numeric(12,2), ");
            sb.Append(" pharmacy_amount numeric(12,2) ");
            sb.Append("  ");
            sb.Append(" alter table  referer  ");
            sb.Append(" add radiologist bit ");
            sb.Append("  ");

            try
            {
                // The SQL has no parameters, hence the null argument.
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                // The error only reaches the console; execution continues and the caller is not
                // told.
                Console.Write("Error info:" + ex.Message);
            }
        }

        public void AlterMember()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  ");
            sb.Append(" alter table member ");
            sb.Append("  add pcode varchar(20) ");
            sb.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Adds the four note columns plus salute, nominee and refid to death in one ALTER
        /// statement.
        /// </summary>
        public void AlterDeath()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  ");
            sb.Append(" alter table death  ");
            sb.Append(" add note2 varchar(200), ");
            sb.Append(" note3 varchar(200), ");
            sb.Append(" note4 varchar(200), ");
            sb.Append(" salute varchar(100), ");
            sb.Append(" nominee varchar(200), ");
            sb.Append(" refid int, ");
            sb.Append(" note1 varchar(200) ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Issues three separate ALTER TABLE statements against opdbill in the same batch, one per
        /// added column.
        /// </summary>
        public void AlterOpdbill()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(" alter table opdbill ");
            sb.Append(" add nagar_vdc_id int ");
            sb.Append("  ");
            sb.Append(" alter table opdbill ");
            sb.Append(" add ethinic_code int ");
            sb.Append("  ");
            sb.Append(" alter table opdbill ");
            sb.Append(" add BARCODE1 bigint ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Must run before CreateView and ViewCreate, because CREATE VIEW fails when a view of that
        /// name already exists. Each view is dropped in its own batch and try block, so a failure
        /// on the first does not skip the second. The existence test matches sys.views names by
        /// substring, while the DROP names the exact view.
        /// </summary>
        public void DropView()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(" if exists (select name from sys.views   ");
            sb.Append(" where (name like '%sb_code_view_%' )   ");
            sb.Append(" )   ");
            sb.Append(" begin   ");
            sb.Append(" drop  view sb_code_view_ ");
            sb.Append(" end   ");
            sb.Append("  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            // Clear empties the reused builder; without it the second batch would be appended to
            // the first.
            sb.Clear();
            sb.Append(" if exists (select name from sys.views   ");
            sb.Append(" where (name like '%ac_code_view%' )   ");
            sb.Append(" )   ");
            sb.Append(" begin   ");
            sb.Append(" drop  view ac_code_view ");
            sb.Append(" end   ");
            sb.Append("  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }


        /// <summary>
        /// Repeats the two view drops from DropView, then drops the three procedures that
        /// AdvanceClearSelect, AdvanceClearUpdate and GetCurrentFullDateTime recreate. When this
        /// runs right after DropView, the two views are already gone.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();


            sb.Append(" if exists (select name from sys.views   ");
            sb.Append(" where (name like '%sb_code_view_%' )   ");
            sb.Append(" )   ");
            sb.Append(" begin   ");
            sb.Append(" drop  view sb_code_view_ ");
            sb.Append(" end   ");
            sb.Append("  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sb.Clear();
            sb.Append(" if exists (select name from sys.views   ");
            sb.Append(" where (name like '%ac_code_view%' )   ");
            sb.Append(" )   ");
            sb.Append(" begin   ");
            sb.Append(" drop  view ac_code_view ");
            sb.Append(" end   ");
            sb.Append("  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }


            sb.Clear();
            // This check reads sys.procedures rather than sys.views. The pattern matches any
            // procedure whose name contains sp_AdvanceClearSelect.
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_AdvanceClearSelect%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_AdvanceClearSelect  ");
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
            sb.Append(" where (name like '%sp_AdvanceClearUpdate%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_AdvanceClearUpdate  ");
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
            sb.Append(" where (name like '%sp_GetCurrentFullDateTime%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_GetCurrentFullDateTime  ");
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

        /// <summary>
        /// Creates sb_code_view_, which joins each sb_code row to its gr_code group and sub_type.
        /// It also joins through contra_sb_code to a second sb_code row, whose own group and
        /// sub_type are exposed under contra_ names. Left joins keep sb_code rows that have no
        /// group or contra code, with the joined columns null.
        /// </summary>
        public void CreateView()
        {
            StringBuilder sb = new StringBuilder();

            // CREATE VIEW must be the first statement in its batch, which is why this batch holds
            // nothing else.
            sb.Append("  create view sb_code_view_ ");
            sb.Append("  as  ");
            sb.Append("  select b.AC_TYPE, a.sb_code, a.particular, a.sbname_nepali, a.fixed, a.serial, a.inactive,\ta.personal_account,  ");
            sb.Append("  a.activity_code, a.sch,  a.fund,a.details, a.billmode, a.depriciation, a.sbdetail, a.group_show,  ");
            sb.Append("  b.gr_code,  ");
            sb.Append("  b.PARTICULAR as grname, b.serial as sngr , e.particular as groupname,  ");
            sb.Append("  d.AC_TYPE as contra_ac_type,  ");
            sb.Append("  c.activity_code as contra_activity_code, c.sch as contra_sch,  c.fund as contra_fund, c.group_show as contra_group_show,  ");
            sb.Append("  a.contra_sb_code, c.PARTICULAR as contra_sbname, c.serial as contra_snsb,  ");
            sb.Append("  c.gr_code as contra_gr_code, d.particular as contra_grname, d.serial as contra_sngr, f.particular as contra_groupname  ");
            sb.Append("  From sb_code a  ");
            sb.Append("  left join gr_code b on a.gr_code=b.GR_CODE  ");
            sb.Append("  left join sub_type e on e.sn=b.groups   ");
            sb.Append("  left join sb_code c on a.contra_sb_code=c.sb_code  ");
            sb.Append("  left join gr_code d on c.gr_code=d.GR_CODE   ");
            sb.Append("  left join sub_type f on f.sn=d.groups   ");
            sb.Append("  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                // Logs status 1 and "Success" under the view name; the catch logs status 0 with
                // the error message instead.
                SharedModify.PostModifyLog("sb_code_view_", 1, "Success", "", 118);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sb_code_view_", 0, ex.Message, "", 118);
            }
        }

        /// <summary>
        /// Creates ac_code_view over ac_code and reads its sub-ledger, group and contra columns
        /// from sb_code_view_, so CreateView must have succeeded first. The listed columns that
        /// share a name across the joined sources are renamed with aliases, because a view's output
        /// column names must be unique.
        /// </summary>
        public void ViewCreate()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("  ");
            sb.Append("  create view ac_code_view  ");
            sb.Append("   as  ");
            sb.Append("    select  ");
            sb.Append("    b.group_show, b.particular as sbname, b.details, b.depriciation, b.serial as snsb, b.sbname_nepali,  ");
            sb.Append("    c.particular as grname, c.ac_type,  c.serial as sngr, c.grname_nepali, a.serial as snac, b.billmode,  ");
            sb.Append("    d.particular as groupname, c.groups, d.details as groupdetail, c.details as grdetail, b.sbdetail,  ");
            sb.Append("    b.contra_ac_type, b.contra_sb_code, b.contra_group_show, b.contra_sbname, b.contra_snsb,  contra_gr_code, b.contra_groupname, b.contra_grname, b.contra_sngr,  ");
            sb.Append("    b.activity_code, b.sch, b.fund,  ");
            sb.Append("    b.contra_activity_code, b.contra_sch, b.contra_fund, b.personal_account,  ");
            sb.Append("    a.*  ");
            sb.Append("    from ac_code a  ");
            // Joining to the view rather than to sb_code brings in the contra columns already
            // resolved there. gr_code is then joined again on the view's gr_code to add ac_type,
            // grname_nepali and groups.
            sb.Append("    left join sb_code_view_ b on a.sb_code=b.sb_code  ");
            sb.Append("    left join gr_code c on b.gr_code=c.gr_code  ");
            sb.Append("    left join sub_type d on d.sn=c.groups   ");
            sb.Append("  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("ac_code_view", 1, "Success", "", 118);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("ac_code_view", 0, ex.Message, "", 118);
            }
        }

        /// <summary>
        /// Creates sp_AdvanceClearSelect, which returns each Advance row whose Amount differs from
        /// paid, together with pname from member matched by hospid. LIKE '%%' matches any non-null
        /// value, so the name-or-sn condition drops only rows where both pname and sn are null.
        /// </summary>
        public void AdvanceClearSelect()
        {

            StringBuilder sb = new StringBuilder();

            sb.Append(" create procedure sp_AdvanceClearSelect ");
            sb.Append(" as ");
            sb.Append(" select a.*,b.pname from Advance a left join member b on a.hospid=b.hospid ");
            sb.Append(" where a.Amount<>a.paid and ( B.PNAME LIKE '%%' OR a.sn LIKE '%%' ) ");



            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_AdvanceClearSelect", 1, "Success", "api/OpdSection/AdvanceClear/Select", 118);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_AdvanceClearSelect", 0, ex.Message, "api/OpdSection/AdvanceClear/Select", 118);
            }
        }

        public void AdvanceClearUpdate()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(" create procedure sp_AdvanceClearUpdate (@sn int,@amount float, @user1 int, @clear_date datetime) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(" begin try ");
            sb.Append(" begin transaction ");
            sb.Append(" Update Advance ");
            // paid is incremented rather than replaced, so repeated calls accumulate, while User1
            // and clear_date keep only the latest call's values.
            sb.Append(" set paid=paid+(@amount) , User1=@user1, clear_date=@clear_date where sn=@sn ");
            sb.Append(" commit transaction ");
            sb.Append(" end try ");
            // On error, the message is re-raised at severity 16 so the caller receives it as an
            // exception, and the open transaction is then rolled back.
            sb.Append(" begin catch ");
            sb.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sb.Append(" select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE() ");
            sb.Append(" raiserror(@err_msg,16,1) ");
            sb.Append(" rollback transaction ");
            sb.Append(" end catch ");
            sb.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_AdvanceClearUpdate", 1, "Success", "api/OpdSection/AdvanceClear/Update", 118);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_AdvanceClearUpdate", 0, ex.Message, "api/OpdSection/AdvanceClear/Update", 118);
            }
        }

        /// <summary>
        /// Creates sp_GetCurrentFullDateTime, which returns the database server's current time as
        /// servertime. Selecting TOP 1 from config yields one row only when config has at least one
        /// row; an empty table returns no rows. NOLOCK keeps the read from waiting on locks held on
        /// config.
        /// </summary>
        public void GetCurrentFullDateTime()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(" create proc sp_GetCurrentFullDateTime as ");
            sb.Append("\r\n                        select top 1 getdate() as servertime from config with (nolock)\r\n                         ");
                            


            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_GetCurrentFullDateTime", 1, "Success", "api/GetCurrentFullDateTime", 118);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_GetCurrentFullDateTime", 0, ex.Message, "api/GetCurrentFullDateTime", 118);
            }
        }

    }



    /// <summary>
    /// Exposes the whole schema update as a single GET request.
    /// </summary>
    public class AdvanceClearModifyController : ApiController
    {
        [HttpGet]
        [Route("api/ModifyStructure/AdvanceClearModify")]
        public IHttpActionResult Get()
        {
            try
            {
                AdvanceClearModify m = new AdvanceClearModify();
                {
                    // The order matters: columns are added before the views that read them, and
                    // old objects are dropped before they are recreated. sb_code_view_ is created
                    // before ac_code_view, which selects from it. Because each method catches its
                    // own SQL errors, a failed statement does not reach this catch and Ok is still
                    // returned.
                    m.AlterTable();
                    m.AlterMember();
                    m.AlterDeath();
                    m.AlterOpdbill();
                    m.DropView();
                    m.DropProc();
                    m.CreateView();
                    m.ViewCreate();
                    m.AdvanceClearSelect();
                    m.AdvanceClearUpdate();
                    m.GetCurrentFullDateTime();
                }

                return Ok();
            }
            catch (Exception ex)
            {
                // An exception that escapes the calls is reported as HTTP 500 with success false
                // and its message.
                String exception = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = exception }));
            }
        }
    }
}
