/*
 * Installs the SQL Server stored procedures for organization search, insert and update, a full
 * organization listing, and a per-organization member report. Each batch is sent through
 * DapperHelper.ExecuteSqlStatement. DropProc removes the five procedures when they exist, and it
 * has to run before the create methods on a database that already has them, because each of those
 * sends a bare CREATE statement. Every create method builds its text in a StringBuilder, executes
 * it, and then reports to SharedModify.PostModifyLog: status 1 with "Success" when the batch ran,
 * or status 0 with the exception message when it threw. No method returns a value or rethrows, so
 * callers learn of failures only through the console and that log.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;


namespace belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.OrganizationMemberMaster
{
    /// <summary>
    /// Has no fields, so one instance can be reused, and each method stands alone: a failed create
    /// does not stop later creates from being attempted.
    /// </summary>
    public class MemberOrganizationModify
    {

        /// <summary>
        /// DropProc
        /// </summary>
        public void DropProc()
        {
            // One builder is reused for all five drop batches and cleared between them, so each
            // batch holds a single IF EXISTS ... DROP statement.
            StringBuilder sb = new StringBuilder();
            // The existence test uses LIKE with % on both sides against sys.procedures, so it is
            // true when any procedure name contains the text; the DROP that follows names the
            // procedure exactly.
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_ORGANIZ_Select%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_ORGANIZ_Select  ");
            sb.Append(" end ");

            // Each drop has its own try, so a failure on one procedure is only written to the
            // console and the remaining drops still run; drop outcomes are not sent to
            // PostModifyLog.
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);

            }
            // Clear resets the length to zero so the next batch does not start with the previous
            // statement.
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_ORGANIZ_Insert%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_ORGANIZ_Insert  ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);

            }
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_ORGANIZ_Update%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_ORGANIZ_Update  ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);

            }
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_MemberOrgSelect%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_MemberOrgSelect  ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);

            }
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_MemberOrgnameReport%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_MemberOrgnameReport  ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);

            }
        }

        /// <summary>
        /// OrgGet
        /// </summary>
        public void OrgGet()
        {
           
            // The created procedure returns every organiz column plus particular from ac_code; the
            // left join keeps organizations whose ac_code has no ac_code row, with particular as
            // NULL.
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE procedure sp_ORGANIZ_Select ");
        sb.Append(" @search varchar(50) ");
        sb.Append(" as ");
        sb.Append(" begin  ");
        sb.Append(" select a.*, b.particular  from organiz a left join ac_code b on a.ac_code=b.ac_code  ");
        // The term is wrapped in % and compared to the uppercased ORGNAME, so @search 'MED'
        // matches a name stored as 'North Medical Centre', because UPPER gives 'NORTH MEDICAL
        // CENTRE', which contains 'MED'.
        sb.Append("  where upper(a.ORGNAME) like '%'+@search+'%' ");
        sb.Append(" end ");

            try
            {
                // The whole procedure text goes as one batch; the success log on the next line
                // runs only when this call does not throw.
                DapperHelper.ExecuteSqlStatement(sb.ToString());

                SharedModify.PostModifyLog("sp_ORGANIZ_Select", 1, "Success", "api/Organiz/select", 311);
            }
            catch (Exception ex)
            {
                // Failure path: the message goes to the console and to the modify log with status
                // 0, and the exception is swallowed here.
                System.Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_ORGANIZ_Select", 0, ex.Message, "api/Organiz/select", 311);
            }
        }


        /// <summary>
        /// OrgInsert
        /// </summary>

        public void OrgInsert()
        {
            
            // The procedure's parameter list mirrors the ORGANIZ columns in the same order as the
            // insert column list below, which matters when a column is added to one list and not
            // the other.
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE procedure sp_ORGANIZ_Insert( ");
            sb.Append(" \t @ORGID int , ");
            sb.Append(" \t@ORGNAME varchar(50) , ");
            sb.Append(" \t@ADDRESS varchar(50) , ");
            sb.Append(" \t@TELEPHONE varchar(20) , ");
            sb.Append(" \t@FAX varchar(20) , ");
            sb.Append(" \t@EMAIL varchar(50) , ");
            sb.Append(" \t@CONTACT varchar(50) , ");
            sb.Append(" \t@LOCKED bit , ");
            sb.Append(" \t@EXP_DATE smalldatetime , ");
            sb.Append(" \t@AC_CODE int , ");
            sb.Append(" \t@DISCOUNT varchar(1) , ");
            sb.Append(" \t@P_TYPE varchar(10) , ");
            sb.Append(" \t@ORG_TYPE varchar(20) , ");
            sb.Append(" \t@pharma_disc1 numeric(16, 2) , ");
            sb.Append(" \t@pharma_disc2 numeric(16, 2) , ");
            sb.Append(" \t@insurance bit , ");
            sb.Append(" \t@ref_code varchar(10) , ");
            sb.Append(" \t@insurance_product bit, ");
            sb.Append(" \t @ssf_member bit ");
            sb.Append(" ) ");
            sb.Append(" as ");
            sb.Append(" begin  ");
            // The insert runs in TRY with an explicit transaction; CATCH reads ERROR_MESSAGE,
            // ERROR_NUMBER and ERROR_STATE, raises the message at severity 16, then rolls back.
            sb.Append(" \tbegin try  ");
            sb.Append(" \t\tbegin transaction  ");
            sb.Append(" declare @max_orgid int ");
            // The new id is one above the current maximum. On an empty table MAX gives NULL, and
            // ISNULL makes the first id 101; with a highest orgid of 245, the next row gets 246.
            sb.Append(" select @max_orgid = max(orgid)+1 from organiz ");
            sb.Append(" set @max_orgid=isnull(@max_orgid,101) ");
            sb.Append(" insert into ORGANIZ( ");
            sb.Append("  \tORGID  , ");
            sb.Append(" \tORGNAME  , ");
            sb.Append(" \tADDRESS  , ");
            sb.Append(" \tTELEPHONE  , ");
            sb.Append(" \tFAX  , ");
            sb.Append(" \tEMAIL  , ");
            sb.Append(" \tCONTACT  , ");
            sb.Append(" \tLOCKED , ");
            sb.Append(" \tEXP_DATE  , ");
            sb.Append(" \tAC_CODE , ");
            sb.Append(" \tDISCOUNT  , ");
            sb.Append(" \tP_TYPE , ");
            sb.Append(" \tORG_TYPE , ");
            sb.Append(" \tpharma_disc1 , ");
            sb.Append(" \tpharma_disc2 , ");
            sb.Append(" \tinsurance  , ");
            sb.Append(" \tref_code , ");
            sb.Append(" \tinsurance_product , ");
            sb.Append(" \t ssf_member  ");
            sb.Append(" ) ");
            sb.Append(" values( ");
            // The values list takes @max_orgid rather than @ORGID, so the id passed by the caller
            // does not become the new row's ORGID.
            sb.Append("  \t@max_orgid  , ");
            sb.Append(" \t@ORGNAME  , ");
            sb.Append(" \t@ADDRESS  , ");
            sb.Append(" \t@TELEPHONE  , ");
            sb.Append(" \t@FAX  , ");
            sb.Append(" \t@EMAIL  , ");
            sb.Append(" \t@CONTACT  , ");
            sb.Append(" \t@LOCKED , ");
            sb.Append(" \t@EXP_DATE  , ");
            sb.Append(" \t@AC_CODE , ");
            sb.Append(" \t@DISCOUNT  , ");
            sb.Append(" \t@P_TYPE , ");
            sb.Append(" \t@ORG_TYPE , ");
            sb.Append(" \t@pharma_disc1 , ");
            sb.Append(" \t@pharma_disc2 , ");
            sb.Append(" \t@insurance  , ");
            sb.Append(" \t@ref_code, ");
            sb.Append(" \t@insurance_product , ");
            sb.Append(" \t@ssf_member ");
            sb.Append(" ) ");
            sb.Append(" \t\tcommit transaction ");
            sb.Append(" \tend try ");
            sb.Append(" \tbegin catch ");
            sb.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sb.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            sb.Append("     raiserror(@err_msg,16,1) ");
            sb.Append(" \t\t rollback transaction ");
            sb.Append(" \tend catch ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                // Logged only after the CREATE succeeded; the same procedure name and route are
                // reused on the failure branch with status 0.
                SharedModify.PostModifyLog("sp_ORGANIZ_Insert", 1, "Success", "api/Organiz/Insert", 311);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ORGANIZ_Insert", 0, ex.Message, "api/Organiz/Insert", 311);
            }
        }

        /// <summary>
        /// OrgUpdate
        /// </summary>

        public void OrgUpdate()
        {
          
            StringBuilder sb = new StringBuilder();
            // Takes the same nineteen parameters, in the same order, as sp_ORGANIZ_Insert, so a
            // caller can pass one parameter set to either procedure.
            sb.Append(" CREATE procedure sp_ORGANIZ_Update( ");
            sb.Append("  ");
            sb.Append(" \t@ORGID int , ");
            sb.Append(" \t@ORGNAME varchar(50) , ");
            sb.Append(" \t@ADDRESS varchar(50) , ");
            sb.Append(" \t@TELEPHONE varchar(20) , ");
            sb.Append(" \t@FAX varchar(20) , ");
            sb.Append(" \t@EMAIL varchar(50) , ");
            sb.Append(" \t@CONTACT varchar(50) , ");
            sb.Append(" \t@LOCKED bit , ");
            sb.Append(" \t@EXP_DATE smalldatetime , ");
            sb.Append(" \t@AC_CODE int , ");
            sb.Append(" \t@DISCOUNT varchar(1) , ");
            sb.Append(" \t@P_TYPE varchar(10) , ");
            sb.Append(" \t@ORG_TYPE varchar(20) , ");
            sb.Append(" \t@pharma_disc1 numeric(16, 2) , ");
            sb.Append(" \t@pharma_disc2 numeric(16, 2) , ");
            sb.Append(" \t@insurance bit , ");
            sb.Append(" \t@ref_code varchar(10) , ");
            sb.Append(" \t@insurance_product bit, ");
            sb.Append(" \t@ssf_member bit ");
            sb.Append(" ) ");
            sb.Append(" as ");
            sb.Append(" begin  ");
            sb.Append("  ");
            sb.Append(" \tbegin try  ");
            sb.Append(" \t\tbegin transaction  ");
            sb.Append("  ");
            // Every column except ORGID is overwritten, so callers must send all current values
            // and not only changed ones; a parameter passed as NULL stores NULL.
            sb.Append(" update ORGANIZ ");
            sb.Append("  ");
            sb.Append(" set  ");
            sb.Append("  ");
            sb.Append("  \t ");
            sb.Append(" \tORGNAME=@ORGNAME  , ");
            sb.Append(" \tADDRESS=@ADDRESS  , ");
            sb.Append(" \tTELEPHONE=@TELEPHONE  , ");
            sb.Append(" \tFAX  =@FAX, ");
            sb.Append(" \tEMAIL=@EMAIL  , ");
            sb.Append(" \tCONTACT=@CONTACT  , ");
            sb.Append(" \tLOCKED =@LOCKED, ");
            sb.Append(" \tEXP_DATE=@EXP_DATE  , ");
            sb.Append(" \tAC_CODE =@AC_CODE, ");
            sb.Append(" \tDISCOUNT=@DISCOUNT  , ");
            sb.Append(" \tP_TYPE =@P_TYPE, ");
            sb.Append(" \tORG_TYPE=@ORG_TYPE , ");
            sb.Append(" \tpharma_disc1=@pharma_disc1 , ");
            sb.Append(" \tpharma_disc2=@pharma_disc2 , ");
            sb.Append(" \tinsurance =@insurance , ");
            sb.Append(" \tref_code =@ref_code, ");
            sb.Append(" \tinsurance_product=@insurance_product, ");
            sb.Append(" \tssf_member=@ssf_member ");
            sb.Append("  ");
            sb.Append(" where  ");
            // @ORGID only selects the row; an id with no matching row updates nothing, and the
            // transaction still commits without an error.
            sb.Append(" \tORGID  =@ORGID ");
            sb.Append("  ");
            sb.Append(" \t\tcommit transaction ");
            sb.Append(" \tend try ");
            sb.Append(" \tbegin catch ");
            sb.Append("  ");
            sb.Append("  ");
            sb.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sb.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            sb.Append("  ");
            sb.Append("     raiserror(@err_msg,16,1) ");
            sb.Append("  ");
            sb.Append(" \t\t rollback transaction ");
            sb.Append(" \tend catch ");
            sb.Append("  ");
            sb.Append(" end ");
            try
            {
                // Runs the CREATE; if sp_ORGANIZ_Update already exists because DropProc was not
                // called first, this throws and the failure branch logs status 0.
                DapperHelper.ExecuteSqlStatement(sb.ToString());

                SharedModify.PostModifyLog("sp_ORGANIZ_Update", 1, "Success", "api/Organiz/Update", 311);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_ORGANIZ_Update", 0, ex.Message, "api/Organiz/Update", 311);
            }
        }



        /// <summary>
        /// MemberOrg
        /// </summary>
        public void MemberOrgSelect()
        {
           
            StringBuilder sb = new StringBuilder();
            // A parameterless procedure with no BEGIN/END, so its body runs to the end of the
            // batch. b.ac_code is exposed again as accode, and it is NULL when no ac_Code row
            // matches, while a.ac_code still carries organiz's own value.
            sb.Append(" CREATE proc sp_MemberOrgSelect ");
            sb.Append(" as ");
            sb.Append(" select a.*, b.ac_code as accode, b.particular from organiz a left join ac_Code b ");
            sb.Append(" on a.ac_code=b.ac_code ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

                SharedModify.PostModifyLog("sp_MemberOrgSelect", 1, "Success", "api/OrganizationMember/MemberOrgSelect", 311);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_MemberOrgSelect", 0, ex.Message, "api/OrganizationMember/MemberOrgSelect", 311);
            }
        }

        /// <summary>
        /// MemberOrg
        /// </summary>
        public void MemberOrgReport()
        {
            
            StringBuilder sb = new StringBuilder();
            // Takes one @orgid and lists ORGID, ORGNAME, HOSPID and PNAME for that organization,
            // sorted by HOSPID.
            sb.Append(" CREATE procedure sp_MemberOrgnameReport @orgid int  ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(" SELECT A.ORGID,A.ORGNAME,B.HOSPID,B.PNAME FROM organiz A LEFT JOIN  ");
            // The m_type='P' test sits in WHERE after the left join, so only rows whose m_type is
            // 'P' survive; the organization appears once per matching member row.
            sb.Append(" MEMBER B ON A.ORGID=B.ORGID WHERE A.orgid=@orgid AND m_type='P' ORDER BY B.HOSPID ");
            sb.Append(" end ");
            try
            {
                // Same execute-then-log pattern as the other create methods, logged under the
                // OrganizationMember route rather than the Organiz one.
                DapperHelper.ExecuteSqlStatement(sb.ToString());

                SharedModify.PostModifyLog("sp_MemberOrgnameReport", 1, "Success", "api/OrganizationMember/MemberOrgReport", 311);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_MemberOrgnameReport", 0, ex.Message, "api/OrganizationMember/MemberOrgReport", 311);
            }
        }

    }
}
