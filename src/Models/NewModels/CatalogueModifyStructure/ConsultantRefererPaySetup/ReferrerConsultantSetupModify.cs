/*
 * Installs the referrer-setup stored procedures on SQL Server by sending T-SQL text through
 * DapperHelper.ExecuteSqlStatement. DropProc removes any existing copies of the eight procedures.
 * Each other method then runs one CREATE statement and records the result through
 * SharedModify.PostModifyLog. CREATE PROC fails if a procedure of that name already exists, so
 * DropProc has to run before the create methods for a rerun to succeed. No method rethrows:
 * DropProc only writes errors to the console, and the create methods also log them.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.ConsultantRefererPaySetup
{
    /// <summary>
    /// Groups the statements that manage the referrer, template, account-code, salesman, speciality
    /// and ambulance-export procedures. The class holds no fields, so its methods share no state
    /// and can be called individually.
    /// </summary>
    public class ReferrerConsultantSetupModify
    {
        /// <summary>
        /// Drops each procedure in its own guarded batch. A failure on one procedure is written to
        /// the console and the next one is still tried.
        /// </summary>
        public void DropProc()
        {
            // One builder is reused for all eight statements. Each region after the first clears
            // it first, so no batch carries text from the one before.
            StringBuilder StrB = new StringBuilder();
            #region sp_RefererSetupRefererSelect
            // The existence check against sys.procedures lets the batch run without error when the
            // procedure is not there yet, for example on a first install.
            StrB.Append("  if exists (select name from sys.procedures  ");
            StrB.Append("  where (name like '%sp_RefererSetupRefererSelect%' )  ");
            StrB.Append("  )  ");
            StrB.Append("  begin  ");
            StrB.Append("  drop proc sp_RefererSetupRefererSelect   ");
            StrB.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(StrB.ToString(), null, null);
            }
            catch (Exception ex)
            {
                // Drop errors go only to the console. Unlike the create methods, nothing is passed
                // to PostModifyLog here.
                Console.Write(" Error info:" + ex.Message);
            } 
            #endregion

            #region sp_RefererInsert
            // Without this Clear, the second batch would also contain the first drop statement.
            StrB.Clear();
            StrB.Append("  if exists (select name from sys.procedures  ");
            StrB.Append("  where (name like '%sp_RefererInsert%' )  ");
            StrB.Append("  )  ");
            StrB.Append("  begin  ");
            StrB.Append("  drop proc sp_RefererInsert   ");
            StrB.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(StrB.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            } 
            #endregion

            #region sp_TemplateIdGetByTypeid
            StrB.Clear();
            StrB.Append("  if exists (select name from sys.procedures  ");
            StrB.Append("  where (name like '%sp_TemplateIdGetByTypeid%' )  ");
            StrB.Append("  )  ");
            StrB.Append("  begin  ");
            StrB.Append("  drop proc sp_TemplateIdGetByTypeid   ");
            StrB.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(StrB.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            } 
            #endregion

            #region sp_RefererSetupUpdate
            StrB.Clear();
            StrB.Append("  if exists (select name from sys.procedures  ");
            StrB.Append("  where (name like '%sp_RefererSetupUpdate%' )  ");
            StrB.Append("  )  ");
            StrB.Append("  begin  ");
            StrB.Append("  drop proc sp_RefererSetupUpdate   ");
            StrB.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(StrB.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            } 
            #endregion

            #region sp_RefererSetupAcCodeSelect
            StrB.Clear();
            StrB.Append("  if exists (select name from sys.procedures  ");
            StrB.Append("  where (name like '%sp_RefererSetupAcCodeSelect%' )  ");
            StrB.Append("  )  ");
            StrB.Append("  begin  ");
            StrB.Append("  drop proc sp_RefererSetupAcCodeSelect   ");
            StrB.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(StrB.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            } 
            #endregion

            #region sp_SalesmanGet
            StrB.Clear();
            StrB.Append("  if exists (select name from sys.procedures  ");
            StrB.Append("  where (name like '%sp_SalesmanGet%' )  ");
            StrB.Append("  )  ");
            StrB.Append("  begin  ");
            StrB.Append("  drop proc sp_SalesmanGet   ");
            StrB.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(StrB.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            } 
            #endregion

            #region sp_SpecialityGet
            StrB.Clear();
            StrB.Append("  if exists (select name from sys.procedures  ");
            StrB.Append("  where (name like '%sp_SpecialityGet%' )  ");
            StrB.Append("  )  ");
            StrB.Append("  begin  ");
            StrB.Append("  drop proc sp_SpecialityGet   ");
            StrB.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(StrB.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            } 
            #endregion

            #region sp_AmbulanceExport
            StrB.Clear();
            StrB.Append("  if exists (select name from sys.procedures  ");
            StrB.Append("  where (name like '%sp_AmbulanceExport%' )  ");
            StrB.Append("  )  ");
            StrB.Append("  begin  ");
            StrB.Append("  drop proc sp_AmbulanceExport   ");
            StrB.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(StrB.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            } 
            #endregion
        }

        /// <summary>
        /// Creates the referrer search procedure. It returns every referer column plus lookup text
        /// from six left joins.
        /// </summary>
        public void ReferrerGet()
        {
            StringBuilder StrB = new StringBuilder();

            StrB.Append("  create proc sp_RefererSetupRefererSelect  @search varchar(50)  ");
            StrB.Append("  as  ");
            // referer_analysis_template is joined twice: as d through templateid and as g through
            // consultid. The second name is aliased Consult_TemplateName so the two templatename
            // columns do not collide.
            StrB.Append("  select a.*, b.detail, c.particular, d.templatename, e.salesman, f.referer_type as referer_type_detail, g.templatename as Consult_TemplateName  ");
            // Left joins keep a referer whose foreign key has no match; the joined columns are
            // then null instead of the row being dropped.
            StrB.Append("  from referer a left join speciality b on a.sp_id=b.sp_id  ");
            StrB.Append("  left join ac_code c on a.ac_code=c.ac_code  ");
            StrB.Append("  left join referer_analysis_template d on a.templateid=d.sn  ");
            StrB.Append("  left join salesman e on a.sm_code=e.sm_code  ");
            StrB.Append("  left join referer_type f on a.referer_type=f.sn  ");
            StrB.Append("  left join referer_analysis_template g on a.consultid=g.sn  ");
            // The search matches the text anywhere in the name. An empty @search gives '%%' and
            // returns every referer with a non-null name. A null @search makes the pattern null
            // under default concatenation settings, so no rows match.
            StrB.Append("  where a.referer like '%'+@search+'%' ");
            try
            {
                DapperHelper.ExecuteSqlStatement(StrB.ToString(), null, null);
                // PostModifyLog receives the procedure name, status 1 with "Success", the API
                // route and the shared number passed by every method in this class.
                SharedModify.PostModifyLog("sp_RefererSetupRefererSelect", 1, "Success", "api/RefererSetup/Referer/Select", 292);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                // On failure the same call records status 0 with the SQL Server message. The
                // exception is swallowed, so later creates still run.
                SharedModify.PostModifyLog("sp_RefererSetupRefererSelect", 0, ex.Message, "api/RefererSetup/Referer/Select", 292);
            }
        }
        /// <summary>
        /// Creates the procedure that adds one referer row inside a transaction.
        /// </summary>
        public void ReferrerInsert()
        {
            StringBuilder StrB = new StringBuilder();

            StrB.Append("  CREATE proc sp_RefererInsert(");
            // The parameter list mirrors the referer columns in the insert list below. A column
            // added to one must be added to both lists, in matching positions.
            StrB.Append("  @refid int, @sp_id int,@referer varchar(50),@regno varchar(20),@ac_code int,@qualification varchar(100),@present varchar(100), ");
            StrB.Append("  @professional varchar(100),@specialized varchar(100),@publication varchar(100),@other varchar(100),@oncall bit, ");
            StrB.Append("  @min int,@password varchar(20),@address varchar(50),@telephone varchar(25),@status varchar(8),@template_id int,@templateid int, ");
            StrB.Append("  @sm_code int,@referer_type int,@consultid tinyint,@patho bit,@refering bit,@consult bit,@doctor bit,@intime varchar(5), ");
            StrB.Append("  @outtime varchar(5),@appointment bit,@image varchar(1),@rate numeric,@email varchar(100),@zoom_user varchar(200),@zoom_apikey varchar(200), ");
            StrB.Append("  @zoom_secretkey varchar(200),@radiologist bit ");
            StrB.Append("  )  ");
            StrB.Append("  as  ");
            StrB.Append("  begin  ");
            StrB.Append(" \tbegin try  ");
            StrB.Append(" \t\tbegin transaction  ");
            StrB.Append(" \t\tdeclare @max_refid int  ");
            // The new refid is computed rather than taken from the @refid parameter. For example,
            // with a largest existing refid of 250 the new row gets 251.
            StrB.Append(" \t\tselect @max_refid=  max(refid)+1 from referer  ");
            // max() over an empty table yields null, so the first referer receives refid 101.
            StrB.Append(" \t\tSET @max_refid=ISNULL(@max_refid,101)  ");
            StrB.Append("  insert into referer (  ");
            // min, password, address, status and image are bracketed in both the column list and
            // the values to keep the column names unambiguous to the parser.
            StrB.Append("  refid,sp_id,referer,regno,ac_code,qualification,present,professional,specialized,publication,other,oncall,[min],[password],[address], ");
            StrB.Append("  telephone,[status],template_id,templateid,sm_code,referer_type,consultid,patho,refering,consult,doctor,intime,outtime, ");
            StrB.Append("  appointment,[image],rate,email,zoom_user,zoom_apikey,zoom_secretkey,radiologist ");
            StrB.Append("  ) ");
            StrB.Append("  values(");
            StrB.Append("  @max_refid,@sp_id,@referer,@regno,@ac_code,@qualification,@present,@professional,@specialized,@publication,@other,@oncall,@min,@password,@address,  ");
            StrB.Append("  @telephone,@status,@template_id,@templateid,@sm_code,@referer_type,@consultid,@patho,@refering,@consult,@doctor,@intime,@outtime,  ");
            StrB.Append("  @appointment,@image,@rate,@email,@zoom_user,@zoom_apikey,@zoom_secretkey,@radiologist  ");
            StrB.Append("  )  ");
            StrB.Append(" \t\tcommit transaction  ");
            StrB.Append(" \tend try  ");
            StrB.Append(" \tbegin catch  ");
            StrB.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)  ");
            StrB.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            // Severity 16 raises an error to the caller but does not end the batch, so the
            // rollback on the next line still runs.
            StrB.Append("     raiserror(@err_msg,16,1)  ");
            StrB.Append(" \t\t rollback transaction  ");
            StrB.Append(" \tend catch  ");
            StrB.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(StrB.ToString(), null, null);
                SharedModify.PostModifyLog("sp_RefererInsert", 1, "Success", "api/Billing/Catalogue/Referer/Insert", 292);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_RefererInsert", 0, ex.Message, "api/Billing/Catalogue/Referer/Insert", 292);
            }
        }
        /// <summary>
        /// Creates the procedure that returns template rows from referer_analysis_template.
        /// </summary>
        public void ReferrerFormClick()
        {
            StringBuilder StrB = new StringBuilder();

            StrB.Append("  create proc sp_TemplateIdGetByTypeid(@typeid int) ");
            StrB.Append("  as ");
            // The query compares typeid with the constant 0, so the result does not depend on the
            // value passed as @typeid.
            StrB.Append("  select * from referer_analysis_template  where typeid=0 ");

            try
            {
                DapperHelper.ExecuteSqlStatement(StrB.ToString(), null, null);
                SharedModify.PostModifyLog("sp_TemplateIdGetByTypeid", 1, "Success", "api/RefererSetup/TemplateId/Get", 292);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_TemplateIdGetByTypeid", 0, ex.Message, "api/RefererSetup/TemplateId/Get", 292);
            }
        }
        public void ReferrerUpdate()
        {
            StringBuilder StrB = new StringBuilder();

            StrB.Append(" create procedure sp_RefererSetupUpdate  ");
            StrB.Append(" (");
            // The parameter set differs from sp_RefererInsert: it has no @template_id, @doctor,
            // @image or @rate.
            StrB.Append(" @refid int , @sp_id int,@referer varchar(50),@regno varchar(20),@ac_code int,@qualification varchar(100),@present varchar(100), ");
            StrB.Append(" @professional varchar(100),@specialized varchar(100),@publication varchar(100),@other varchar(100),@oncall bit, ");
            StrB.Append(" @min int,@password varchar(20),@status varchar(8),@address varchar(50),@telephone varchar(25),@templateid int, ");
            StrB.Append(" @sm_code int,@referer_type int,@consultid tinyint,@patho bit,@refering bit,@consult bit,@intime varchar(5), ");
            StrB.Append(" @outtime varchar(5),@appointment bit,@email varchar(100),@zoom_user varchar(200),@zoom_apikey varchar(200), ");
            StrB.Append(" @zoom_secretkey varchar(200),@radiologist bit ");
            StrB.Append("  ");
            StrB.Append(" ) ");
            StrB.Append(" as ");
            StrB.Append(" begin  ");
            StrB.Append(" \tbegin try  ");
            StrB.Append(" \t\tbegin transaction ");
            StrB.Append(" update referer  ");
            StrB.Append(" set ");
            // Columns not named in this set list, such as template_id, doctor, image and rate,
            // keep their stored values on update.
            StrB.Append(" sp_id =@sp_id,referer =@referer,regno =@regno,ac_code =@ac_code,qualification =@qualification,present =@present, ");
            StrB.Append(" professional =@professional,specialized =@specialized,publication =@publication,other =@other,oncall =@oncall,min =@min, ");
            StrB.Append(" password =@password,address =@address,telephone =@telephone,status =@status,templateid =@templateid,sm_code =@sm_code, ");
            StrB.Append(" referer_type =@referer_type,consultid =@consultid,patho =@patho,refering =@refering,consult =@consult,intime =@intime,outtime =@outtime, ");
            StrB.Append(" appointment =@appointment,email =@email,zoom_user =@zoom_user,zoom_apikey =@zoom_apikey,zoom_secretkey =@zoom_secretkey, ");
            StrB.Append(" radiologist =@radiologist ");
            // If no row has the given refid, the update affects zero rows and still commits
            // without error.
            StrB.Append(" where refid=@refid ");
            StrB.Append(" \t\tcommit transaction ");
            StrB.Append(" \tend try ");
            StrB.Append(" \tbegin catch ");
            StrB.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            StrB.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            // As in the insert, the error is reported to the caller before the transaction is
            // rolled back.
            StrB.Append("     raiserror(@err_msg,16,1) ");
            StrB.Append(" \t\t rollback transaction ");
            StrB.Append(" \tend catch ");
            StrB.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(StrB.ToString(), null, null);
                SharedModify.PostModifyLog("sp_RefererSetupUpdate", 1, "Success", "api/RefererSetup/Update", 292);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_RefererSetupUpdate", 0, ex.Message, "api/RefererSetup/Update", 292);
            }
        }
        /// <summary>
        /// Creates the account lookup used by referrer setup. It reads ac_code_view filtered by
        /// search text and firm.
        /// </summary>
        public void AcCodeGet()
        {
            StringBuilder StrB = new StringBuilder();

            StrB.Append(" CREATE proc sp_RefererSetupAcCodeSelect @firm int , @search varchar(50) ");
            StrB.Append(" as ");
            // reg_no1 shows the registration number when pan is null or 0. Otherwise it shows pan
            // as text, so a pan of 12345 produces '12345'.
            StrB.Append(" select case when ( isnull( a.pan,0))=0 then a.reg_no else CAST( a.pan as varchar) end as reg_no1,  ");
            StrB.Append(" a.group_show,a.sbname,a.details,a.depriciation,a.snsb,a.sbname_nepali,a.grname,a.ac_type,a.sngr,a.grname_nepali,a.snac,a.billmode,a.groupname, ");
            StrB.Append(" a.groups,a.groupdetail,a.grdetail,a.sbdetail,a.contra_ac_type,a.contra_sb_code,a.contra_group_show,a.contra_sbname,a.contra_snsb, ");
            StrB.Append(" a.contra_gr_code,a.contra_groupname,a.contra_grname,a.contra_sngr,a.activity_code,a.sch,a.fund,a.contra_activity_code,a.contra_sch, ");
            StrB.Append(" a.contra_fund,a.personal_account,a.AC_CODE,a.Ref_code,a.GR_CODE,a.SB_CODE,a.FIRM,a.PARTICULAR,a.C_PERSON,a.REG_NO,a.ADDRESS,a.TELEPHONE, ");
            StrB.Append(" a.CR_LIMIT,a.SECT_CODE,a.LOCKED,a.WITHHELD,a.BOSS,a.CR_DAYS,a.TDS_CODE,a.dep_code,a.Main_Code,a.serial,a.inactive,a.DP_ID,a.tds, ");
            StrB.Append(" a.disc,a.bank_code,a.bankno,a.paymode,a.u_category,a.category,a.debtor,a.supplier,a.shortname,a.BANK,a.CrCard,a.PRINT_DATE,a.term,a.mobileno, ");
            StrB.Append(" a.pan,a.dda,a.ncda,a.subledger,a.email,a.email1,a.mobile1,a.sect_code1,a.created_date,a.FIXED as fixed2, ");
            StrB.Append(" a.nepali_particular ");
            // sbname is returned a second time under the name SbDept, next to the plain sbname
            // column.
            StrB.Append(" ,a.sbname as SbDept  ");
            StrB.Append("  from ac_code_view a  ");
            StrB.Append("  WHERE   ");
            // The search text can match the reference code, the account code or the upper-cased
            // particular. Any one of the three is enough to include the row.
            StrB.Append("  (a.ref_code like '%'+@search+'%' or a.AC_CODE LIKE '%'+@search+'%' or  ");
            StrB.Append("  UPPER(a.PARTICULAR) LIKE '%'+@search+'%' ");
            StrB.Append("  ) ");
            // Rows with firm 0 are returned for every @firm value, in addition to rows belonging
            // to the requested firm.
            StrB.Append("  and (a.firm=0 or a.firm=@firm ) ");
            // The sort runs by account type, then group, subgroup and account serials, then
            // account code, so accounts come back in hierarchy order.
            StrB.Append("  order by a.ac_type, a.sngr, a.snsb, a.snac, a.ac_code  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(StrB.ToString(), null, null);
                SharedModify.PostModifyLog("sp_RefererSetupAcCodeSelect", 1, "Success", "api/RefererSetup/AcCodeGet", 292);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_RefererSetupAcCodeSelect", 0, ex.Message, "api/RefererSetup/AcCodeGet", 292);
            }
        }
        /// <summary>
        /// Creates a parameterless procedure that returns every salesman row and column.
        /// </summary>
        public void SalesmanGet()
        {
            StringBuilder StrB = new StringBuilder();

            StrB.Append(" create procedure sp_SalesmanGet ");
            StrB.Append(" as ");
            StrB.Append(" select * from salesman  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(StrB.ToString(), null, null);
                SharedModify.PostModifyLog("sp_SalesmanGet", 1, "Success", "api/salesman/Select", 292);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SalesmanGet", 0, ex.Message, "api/salesman/Select", 292);
            }
        }
        public void SpecialitySelect()
        {
            StringBuilder StrB = new StringBuilder();
            StrB.Append(" create proc sp_SpecialityGet @search varchar(50) ");
            StrB.Append(" as ");
            StrB.Append("  Select * from Speciality where detail like '%'+@search+'%' ");
            try
            {
                DapperHelper.ExecuteSqlStatement(StrB.ToString(), null, null);
                SharedModify.PostModifyLog("sp_SpecialityGet", 1, "Success", "api/Speciality/Select", 292);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SpecialityGet", 0, ex.Message, "api/Speciality/Select", 292);
            }
        }

        /// <summary>
        /// Creates the procedure that lists ambulance referers. It returns the speciality name,
        /// referer type and template name through left joins.
        /// </summary>
        public void AmbulanceExport()
        {
            StringBuilder StrB = new StringBuilder();

            // The whole definition is one string with embedded line breaks. Only rows with
            // ambulance equal to 1 are returned; c.referer_type holds the type text from
            // referer_type and replaces the referer's numeric code.
            StrB.Append(" \r\n                         create proc sp_AmbulanceExport\r\n                         as\r\n                         begin\r\n                          select a.refid, a.referer, b.detail as speciality, a.regno, a.qualification,  a.present,\r\n                          a.professional, a.specialized, a.publication, a.other,  a.address,  a.telephone, c.referer_type , a.templateid, d.TemplateName  \r\n                          from referer a  left join speciality b on a.sp_id=b.sp_id  left join referer_type c on a.referer_type=c.sn  \r\n                          left join referer_analysis_template d on a.templateid=d.sn  where a.ambulance=1 \r\n                         end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(StrB.ToString(), null, null);
                // The log entry follows the same success and failure pattern as the other create
                // methods.
                SharedModify.PostModifyLog("sp_AmbulanceExport", 1, "Success", "api/AmbulanceExport", 292);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_AmbulanceExport", 0, ex.Message, "api/AmbulanceExport", 292);
            }
        }
    }
}
