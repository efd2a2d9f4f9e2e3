/*
 * Installs the stored procedures for insurance claim codes and insurance registration on the SQL
 * Server database. Each method builds one DROP or CREATE statement as text and runs it through
 * DapperHelper.ExecuteSqlStatement. DropProc removes the nine procedures and must run before the
 * create methods, because CREATE PROC fails when the name already exists. Each create method
 * records success (status 1) or the SQL error text (status 0) through SharedModify.PostModifyLog,
 * and errors from running the SQL are caught and printed rather than thrown. The two registration
 * procedures call the claim-code insert procedures inside a transaction, so an error in either
 * step rolls back both rows.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Web;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure
{
    /// <summary>
    /// Holds no fields. Each method uses its own local StringBuilder, so the create methods can run
    /// in any order once the old procedures have been dropped.
    /// </summary>
    public class InsuranceRegistrationModify
    {
        /// <summary>
        /// Drops each of the nine procedures when sys.procedures has a matching name. Each drop has
        /// its own try block, so a failing drop is printed and the remaining drops still run.
        /// Unlike the create methods, this method writes nothing through PostModifyLog.
        /// </summary>
        public void DropProc()
        {

            // One builder is reused for all nine statements. Clear is called between them so each
            // batch holds a single IF EXISTS ... DROP and none of the previous text.
            StringBuilder sqlBuilder = new StringBuilder();

            // LIKE with % on both sides matches any procedure whose name contains this text, not
            // only the exact name.
            sqlBuilder.Append(" if exists (select name from sys.procedures ");
            sqlBuilder.Append(" where (name like '%sp_ClaimCodeMax%' ) ");
            sqlBuilder.Append(" ) ");
            // The begin...end holds only the drop, so nothing runs and no error is raised when no
            // matching procedure exists.
            sqlBuilder.Append(" begin ");
            sqlBuilder.Append(" drop proc sp_ClaimCodeMax  ");
            sqlBuilder.Append(" end ");


            try
            {
                // No parameters are passed; the statement text is complete on its own.
                DapperHelper.ExecuteSqlStatement(
                    sqlBuilder.ToString(),
                    null,
                    null
                    );

            }
            catch (Exception e)
            {
                // The error goes only to the console, and control continues to the next drop.
                Console.Write("Error info:" + e.Message);
            }


            sqlBuilder.Clear();
            sqlBuilder.Append(" if exists (select name from sys.procedures ");
            // This pattern also matches sp_InsuranceClaimCodeInsertNew, so the existence test
            // passes when either procedure is present.
            sqlBuilder.Append(" where (name like '%sp_InsuranceClaimCodeInsert%' ) ");
            sqlBuilder.Append(" ) ");
            sqlBuilder.Append(" begin ");
            sqlBuilder.Append(" drop proc sp_InsuranceClaimCodeInsert  ");
            sqlBuilder.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(
                    sqlBuilder.ToString(),
                    null,
                    null
                    );

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            sqlBuilder.Clear();
            sqlBuilder.Append(" if exists (select name from sys.procedures ");
            sqlBuilder.Append(" where (name like '%sp_InsuranceClaimCodeInsertNew%' ) ");
            sqlBuilder.Append(" ) ");
            sqlBuilder.Append(" begin ");
            sqlBuilder.Append(" drop proc sp_InsuranceClaimCodeInsertNew  ");
            sqlBuilder.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(
                    sqlBuilder.ToString(),
                    null,
                    null
                    );

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            sqlBuilder.Clear();
            sqlBuilder.Append(" if exists (select name from sys.procedures ");
            // This pattern also matches sp_InsuranceRegistrationNew, in the same way the
            // claim-insert pattern above matches its New variant.
            sqlBuilder.Append(" where (name like '%sp_InsuranceRegistration%' ) ");
            sqlBuilder.Append(" ) ");
            sqlBuilder.Append(" begin ");
            sqlBuilder.Append(" drop proc sp_InsuranceRegistration  ");
            sqlBuilder.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(
                    sqlBuilder.ToString(),
                    null,
                    null
                    );

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }




            sqlBuilder.Clear();
            sqlBuilder.Append(" if exists (select name from sys.procedures ");
            sqlBuilder.Append(" where (name like '%sp_InsuranceRegistrationNew%' ) ");
            sqlBuilder.Append(" ) ");
            sqlBuilder.Append(" begin ");
            sqlBuilder.Append(" drop proc sp_InsuranceRegistrationNew  ");
            sqlBuilder.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(
                    sqlBuilder.ToString(),
                    null,
                    null
                    );

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            sqlBuilder.Clear();
            sqlBuilder.Append(" if exists (select name from sys.procedures ");
            sqlBuilder.Append(" where (name like '%sp_InsuranceClaimCodeSelect%' ) ");
            sqlBuilder.Append(" ) ");
            sqlBuilder.Append(" begin ");
            sqlBuilder.Append(" drop proc sp_InsuranceClaimCodeSelect  ");
            sqlBuilder.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(
                    sqlBuilder.ToString(),
                    null,
                    null
                    );

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }







            sqlBuilder.Clear();
            sqlBuilder.Append(" if exists (select name from sys.procedures ");
            sqlBuilder.Append(" where (name like '%sp_ClaimCodeMasterSelect%' ) ");
            sqlBuilder.Append(" ) ");
            sqlBuilder.Append(" begin ");
            sqlBuilder.Append(" drop proc sp_ClaimCodeMasterSelect  ");
            sqlBuilder.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(
                    sqlBuilder.ToString(),
                    null,
                    null
                    );

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

            sqlBuilder.Clear();
            sqlBuilder.Append(" if exists (select name from sys.procedures ");
            sqlBuilder.Append(" where (name like '%sp_ssf_insurance_schemeSelect%' ) ");
            sqlBuilder.Append(" ) ");
            sqlBuilder.Append(" begin ");
            sqlBuilder.Append(" drop proc sp_ssf_insurance_schemeSelect  ");
            sqlBuilder.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(
                    sqlBuilder.ToString(),
                    null,
                    null
                    );

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            sqlBuilder.Clear();
            sqlBuilder.Append(" if exists (select name from sys.procedures ");
            sqlBuilder.Append(" where (name like '%sp_ssf_insurance_scheme_productSelect%' ) ");
            sqlBuilder.Append(" ) ");
            sqlBuilder.Append(" begin ");
            sqlBuilder.Append(" drop proc sp_ssf_insurance_scheme_productSelect  ");
            sqlBuilder.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(
                    sqlBuilder.ToString(),
                    null,
                    null
                    );

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }















        }




        /// <summary>
        /// Creates sp_ClaimCodeMax, which returns the next claim number for a prefix as the largest
        /// stored claim_code plus one.
        /// </summary>
        public void ClaimCodeMax()
        {


            StringBuilder sqlBuilder = new StringBuilder();

            // @prefix scopes the numbering, so each prefix value has its own sequence of claim
            // codes in InsuranceClaimCode.
            sqlBuilder.Append(" CREATE proc sp_ClaimCodeMax @prefix int ");
            sqlBuilder.Append(" as ");
            sqlBuilder.Append(" begin ");
            // Example: if InsuranceClaimCode holds claim codes 100 and 101 for prefix 5, calling
            // with @prefix=5 returns 102. When no row has that prefix, MAX yields NULL and NULL+1
            // is NULL, so claim_code comes back NULL.
            sqlBuilder.Append(" select max(claim_Code)+1 as claim_code from  InsuranceClaimCode where prefix=@prefix ");
            sqlBuilder.Append(" end ");

            // The CREATE must be the first statement of its batch, so it is sent alone. It fails
            // if the procedure still exists, which is why DropProc runs first; that error lands in
            // the catch.
            try
            {
                DapperHelper.ExecuteSqlStatement(
                    sqlBuilder.ToString(),
                    null,
                    null
                    );
                // Logs status 1 under the procedure name and route. The catch logs status 0 with
                // the SQL error text under the same name.
                SharedModify.PostModifyLog("sp_ClaimCodeMax", 1, "Success", "api/OpdSection/ClaimCodeMax",103);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_ClaimCodeMax", 0, e.Message, "api/OpdSection/ClaimCodeMax", 103);
            }
        }



        /// <summary>
        /// Creates sp_InsuranceClaimCodeInsert, which writes one InsuranceClaimCode row for a
        /// hospid unless that hospid still has a claim with ssf_claim_post=0.
        /// </summary>
        public void ClaimCodeInsert()
        {

              StringBuilder sqlBuilder = new StringBuilder();

                    // Each parameter fills the InsuranceClaimCode column of the same name. The one
                    // exception is billtime, which the body takes from the server clock.
                    sqlBuilder.Append(" CREATE procedure  sp_InsuranceClaimCodeInsert @prefix int, @claim_code bigint , @hospid int, @ddate datetime  , @inv_no char(11), @userid int, ");
                    sqlBuilder.Append("   @insurance_balance numeric(12,2),  ");
                    sqlBuilder.Append("  @ipd bit, @emergency bit, @ageday int, @exp_date varchar(10), @last_visit varchar(10), @scheme_id int, @schemeName varchar(200), ");
                    sqlBuilder.Append("   @ssf bit, @ssf_pc numeric(12,2),  @scheme_product_id int, @servid int, @grpid int, @refid int   ");


                    sqlBuilder.Append("  as  ");
                    sqlBuilder.Append("  BEGIN ");

                    // When an unposted row exists for the hospid, the insert is skipped without
                    // raising any error. A caller such as sp_InsuranceRegistration therefore
                    // carries on as if the row had been written.
                    sqlBuilder.Append(" If Not Exists(select * from InsuranceClaimCode where hospid=@hospid and ssf_claim_post=0) ");
                    sqlBuilder.Append(" begin ");
                    sqlBuilder.Append("  insert into InsuranceClaimCode (prefix, claim_code, hospid, ddate, inv_no, userid, insurance_balance, ipd, emergency,  ");
                    sqlBuilder.Append("  ageday, exp_date, last_visit, scheme_id, schemename, ssf, ssf_pc, scheme_product_id, servid, grpid, billtime, refid )  ");
                    sqlBuilder.Append("  values (@prefix, @claim_code, @hospid, @ddate, @inv_no, @userid, @insurance_balance, @ipd, @emergency,  ");
                    sqlBuilder.Append("  @ageday, @exp_date, @last_visit, @scheme_id, @schemename, @ssf, @ssf_pc, @scheme_product_id, @servid,  ");
                    // CONVERT style 108 formats the current time as hh:mi:ss, so billtime records
                    // when the insert ran rather than a value from the caller.
                    sqlBuilder.Append("  @grpid, convert(  varchar, getdate(), 108 ), @refid )  ");
                    sqlBuilder.Append(" end ");
                    sqlBuilder.Append("  ");
                    sqlBuilder.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(
                    sqlBuilder.ToString(),
                    null,
                    null
                    );
                SharedModify.PostModifyLog("sp_InsuranceClaimCodeInsert", 1, "Success", "api/OpdSection/Insurance/ClaimCodeInsert   ", 103);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_InsuranceClaimCodeInsert", 0, e.Message, "api/OpdSection/Insurance/ClaimCodeInsert    ", 103);
            }
        }

        /// <summary>
        /// Creates sp_InsuranceClaimCodeInsertNew. It does the same insert as ClaimCodeInsert and
        /// also fills icdcode, but it raises an error instead of skipping when the hospid has an
        /// unposted claim.
        /// </summary>
        public void ClaimCodeInsertNew()
        {

            StringBuilder sqlBuilder = new StringBuilder();

            // The RAISERROR with severity 16 reaches the caller as an error.
            // sp_InsuranceRegistrationNew calls this procedure inside its TRY, so the error jumps
            // to that CATCH, which rolls back the transaction and no registration row is kept.
            // Each piece ends with CRLF so the stored procedure text keeps its line breaks.
            sqlBuilder.Append("  create procedure  sp_InsuranceClaimCodeInsertNew @prefix int, @claim_code bigint , @hospid int, @ddate datetime  , @inv_no char(11), @userid int, \r\n"
                    + "   @insurance_balance numeric(12,2),  \r\n"
                    + "  @ipd bit, @emergency bit, @ageday int, @exp_date varchar(10), @last_visit varchar(10), @scheme_id int, @schemeName varchar(200), \r\n"
                    + "   @ssf bit, @ssf_pc numeric(12,2),  @scheme_product_id int, @servid int, @grpid int, @refid int,@icdcode varchar(10)   \r\n"


                    + "  as  \r\n"
                    + "  BEGIN \r\n"

                    + " If Not Exists(select * from InsuranceClaimCode where hospid=@hospid and ssf_claim_post=0) \r\n"
                    + " begin \r\n"
                    + "  insert into InsuranceClaimCode (prefix, claim_code, hospid, ddate, inv_no, userid, insurance_balance, ipd, emergency,  \r\n"
                    + "  ageday, exp_date, last_visit, scheme_id, schemename, ssf, ssf_pc, scheme_product_id, servid, grpid, billtime, refid ,icdcode)  \r\n"
                    + "  values (@prefix, @claim_code, @hospid, @ddate, @inv_no, @userid, @insurance_balance, @ipd, @emergency,  \r\n"
                    + "  @ageday, @exp_date, @last_visit, @scheme_id, @schemename, @ssf, @ssf_pc, @scheme_product_id, @servid,  \r\n"
                    + "  @grpid, convert(  varchar, getdate(), 108 ), @refid,@icdcode )  \r\n"
                    + " end \r\n"
                    + "else\r\n"
                    + "  RAISERROR('Pending Previous Claim Post!!', 16, 1) WITH NOWAIT; \r\n"
                    + " end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(
                    sqlBuilder.ToString(),
                    null,
                    null
                    );
                SharedModify.PostModifyLog("sp_InsuranceClaimCodeInsertNew", 1, "Success", "api/OpdSection/Insurance/ClaimCodeInsertNew   ", 103);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_InsuranceClaimCodeInsertNew", 0, e.Message, "api/OpdSection/Insurance/ClaimCodeInsertNew    ", 103);
            }
        }




        /// <summary>
        /// Creates sp_InsuranceRegistration, which inserts the claim row via
        /// sp_InsuranceClaimCodeInsert and the OPD registration via sp_OpdRegistrationInsert in one
        /// transaction, handing both the shared values such as hospid, servid, grpid, refid and
        /// claim_code.
        /// </summary>
        public void InsuranceRegistration()
        {

            StringBuilder sqlBuilder = new StringBuilder();
            // The parameters up to @refid match sp_InsuranceClaimCodeInsert's list in the same
            // order. Those from @fy onward are passed only to sp_OpdRegistrationInsert.
            sqlBuilder.Append(" CREATE proc  sp_InsuranceRegistration  @prefix int, @claim_code bigint , @hospid int, @ddate datetime  , @inv_no char(11), @userid int, ");
            sqlBuilder.Append(" @insurance_balance numeric(12,2),  ");
            sqlBuilder.Append(" @ipd bit, @emergency bit, @ageday int, @exp_date varchar(10), @last_visit varchar(10), @scheme_id int, @schemeName varchar(200), ");
            sqlBuilder.Append(" @ssf bit, @ssf_pc numeric(12,2),  @scheme_product_id int, @servid int, @grpid int,@refid int  , ");

            sqlBuilder.Append("  ");
            // @fy is declared as char with no length, which T-SQL treats as char(1), so only the
            // first character of a longer value is kept.
            sqlBuilder.Append(" @fy char, @firm int,@reg_inv_no char(11), ");
            sqlBuilder.Append(" @er bit, ");
            sqlBuilder.Append(" @insurance bit,@member bit,@salestype char(2), ");
            sqlBuilder.Append(" @amount numeric(12,2),@billtime varchar(15),@billmode varchar(10) ,@p_type varchar(6),@remarks varchar(100), ");
            sqlBuilder.Append(" @consid int,@service_type_id int,@dailynumber int, ");
            sqlBuilder.Append(" @ipdno int, @ac_code int, @discount numeric(19,2), @vat numeric(19,2), @paid numeric(19,2), @advance numeric(19,2), @tender numeric(19,2), @due numeric(19,2),    ");
            sqlBuilder.Append(" @posted bit, @contact varchar(100) , @opdbill_inv_no varchar(11), @canceled bit, @PostLedger bit, @bedno varchar(15) , @labno varchar(20), @scheme int , ");
            sqlBuilder.Append(" @clinical varchar(100),  ");
            sqlBuilder.Append(" @technician int, @pathologist int, ");
            sqlBuilder.Append(" @appointment_id varchar(11), @RegType varchar(11), ");
            sqlBuilder.Append(" @MartialStatus varchar(7), @Occupation varchar(25), @reg bit, @email varchar(50) , @FOREIGNER bit, @appby varchar(30) , @telno varchar(30) , @reqby varchar(30),  ");
            sqlBuilder.Append(" @organization varchar(50), @dpid int, @xchange numeric(12,2) , @foreign_currenty varchar(3), @barcode char(12) , @prev_inv_no varchar(11), @refund bit, @freehealth_id int, ");
            sqlBuilder.Append(" @roundoff numeric(12,2),@pf varchar(50) , @speciality varchar(50), @patienttype varchar(50), @mrlocation varchar(50), @patient_category varchar(50), @night bit,  ");
            sqlBuilder.Append(" @patient_type varchar(20), @branch_center varchar(20), @return_id int, @ssf_scheme_id int, @insurance_amount numeric(12,2), ");
            sqlBuilder.Append(" @QTY int, @RATE numeric(19, 2), @DISC numeric(19, 2), @DONE bit, @PANEL bit,@formatted bit,@lines int,@disc_amt numeric(12, 2), ");
            sqlBuilder.Append(" @vatamt numeric(16, 2),@dueamt numeric(16, 2),@process numeric(16, 2), ");
            sqlBuilder.Append(" @r_no varchar (11),  @SerialNo   int , @rebate   numeric (12, 2),  @receipt_due varchar(3) ");
            sqlBuilder.Append("  ");
            sqlBuilder.Append("  ");
            sqlBuilder.Append("  ");
            sqlBuilder.Append(" as ");

            sqlBuilder.Append(" begin ");
            sqlBuilder.Append("  \tbegin try  ");
            // Both exec calls sit between begin transaction and commit. An error in either one
            // jumps to the catch, whose rollback discards the claim row and the registration row
            // alike.
            sqlBuilder.Append(" \t\tbegin transaction   ");
            // Arguments are positional, so their order must match sp_InsuranceClaimCodeInsert's
            // parameter list exactly. Adding a parameter there means updating this call too.
            sqlBuilder.Append(" exec sp_InsuranceClaimCodeInsert @prefix, @claim_code, @hospid, @ddate, @inv_no, @userid, @insurance_balance, @ipd, @emergency,  ");
            sqlBuilder.Append(" @ageday, @exp_date, @last_visit, @scheme_id, @schemename, @ssf, @ssf_pc, @scheme_product_id, @servid, @grpid,  ");
            sqlBuilder.Append(" @refid  ");
            sqlBuilder.Append("    ");
            // The caller's @claim_code goes straight into the registration, and @opdbill_inv_no
            // fills the invoice slot. If the claim insert skipped its row because of a pending
            // claim, this registration still runs and commits.
            sqlBuilder.Append(" exec sp_OpdRegistrationInsert @fy,@firm,@reg_inv_no,@er,@insurance,@member,@salestype,@servid,@ddate,@hospid,@refid,@amount,@userid,@billtime,@billmode, ");
            sqlBuilder.Append(" @p_type,@remarks,@ageday,@grpid,@consid,@service_type_id,@claim_code,@dailynumber,@ipdno,@ac_code,@discount,@vat,@paid,@advance,@tender,@due,@posted,@contact, ");
            sqlBuilder.Append(" @opdbill_inv_no,@canceled,@PostLedger,@IPD,@bedno,@labno,@scheme,@clinical,@technician,@pathologist,@appointment_id,@RegType,@MartialStatus,@Occupation,@reg, ");
            sqlBuilder.Append(" @email,@FOREIGNER,@appby,@telno,@reqby,@organization,@dpid,@xchange,@foreign_currenty,@barcode,@prev_inv_no,@refund,@freehealth_id,@roundoff, ");
            sqlBuilder.Append(" @pf,@speciality,@patienttype,@mrlocation,@patient_category,@night,@patient_type,@branch_center,@return_id,@ssf,@ssf_scheme_id,@ssf_pc,@insurance_amount,@QTY, ");
            sqlBuilder.Append(" @RATE,@DISC,@DONE,@PANEL,@formatted,@lines,@disc_amt,@vatamt,@dueamt,@process,@r_no,@SerialNo,@rebate,@receipt_due ");
            sqlBuilder.Append("  ");
            sqlBuilder.Append("  ");
            sqlBuilder.Append(" \t\tcommit transaction ");
            sqlBuilder.Append(" \tend try ");
            sqlBuilder.Append(" \tbegin catch ");
            sqlBuilder.Append("  ");
            sqlBuilder.Append("  ");
            sqlBuilder.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            // Captures the error details inside the CATCH so the original message can be re-raised
            // to the client.
            sqlBuilder.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            sqlBuilder.Append("  ");
            // RAISERROR with severity 16 does not end the batch, so the rollback on the following
            // line still runs after the error is raised.
            sqlBuilder.Append("     raiserror(@err_msg,16,1) ");
            sqlBuilder.Append("  ");
            sqlBuilder.Append(" \t\t rollback transaction ");
            sqlBuilder.Append(" \tend catch ");
            sqlBuilder.Append(" end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(
                    sqlBuilder.ToString(),
                    null,
                    null
                    );
                SharedModify.PostModifyLog("sp_InsuranceRegistration", 1, "Success", "api/OpdSection/Insurance/Registration    ", 103);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_InsuranceRegistration", 0, e.Message, "api/OpdSection/Insurance/Registration    ", 103);
            }
        }

        /// <summary>
        /// Creates sp_InsuranceRegistrationNew, which allows one registration per hospid per server
        /// day. It stamps rows with today's date, inserts the claim through
        /// sp_InsuranceClaimCodeInsertNew, reads back the stored claim code and passes it to
        /// sp_OpdRegistrationInsertNew.
        /// </summary>
        public void InsuranceRegistrationNew()
        {

            // Both inserts get @serverdate in their date slot. This is GETDATE() cast to DATE,
            // read with TOP 1 from config, so it has no time part and the same-day test can use
            // equality. If config has no rows, the assignment never runs and @serverdate stays
            // NULL.
            StringBuilder sqlBuilder = new StringBuilder();
            // Example: a second call for hospid 42 on the same day finds the row written by the
            // first call. It raises 'Cannot Register...' inside the TRY, and the CATCH re-raises
            // the message and rolls back, so commit is skipped. @new_claim_code is re-read from
            // InsuranceClaimCode for that hospid and day, so the registration gets the code
            // actually stored rather than @claim_code. @inv_no fills the invoice slot.
            sqlBuilder.Append(" CREATE proc  sp_InsuranceRegistrationNew  @prefix int, @claim_code bigint , @hospid int, @ddate datetime  , @inv_no char(11), @userid int, \r\n"
            + " @insurance_balance numeric(12,2),  \r\n"
            + " @ipd bit, @emergency bit, @ageday int, @exp_date varchar(10), @last_visit varchar(10), @scheme_id int, @schemeName varchar(200), \r\n"
            + " @ssf bit, @ssf_pc numeric(12,2),  @scheme_product_id int, @servid int, @grpid int,@refid int  , \r\n"

            + "  \r\n @fy char, @firm int,@reg_inv_no char(11), \r\n"
            + " @er bit, \r\n"
            + " @insurance bit,@member bit,@salestype char(2), \r\n"
            + " @amount numeric(12,2),@billtime varchar(15),@billmode varchar(10) ,@p_type varchar(6),@remarks varchar(100), \r\n"
            + " @consid int,@service_type_id int,@dailynumber int, \r\n"
            + " @ipdno int, @ac_code int, @discount numeric(19,2), @vat numeric(19,2), @paid numeric(19,2), @advance numeric(19,2), @tender numeric(19,2), @due numeric(19,2),    \r\n"
            + " @posted bit, @contact varchar(100) , @canceled bit, @PostLedger bit, @bedno varchar(15) , @labno varchar(20), @scheme int , \r\n"
            + " @clinical varchar(100),  \r\n"
            + " @technician int, @pathologist int, \r\n"
            + " @appointment_id varchar(11), @RegType varchar(11), \r\n"
            + " @MartialStatus varchar(7), @Occupation varchar(25), @reg bit, @email varchar(50) , @FOREIGNER bit, @appby varchar(30) , @telno varchar(30) , @reqby varchar(30),  \r\n"
            + " @organization varchar(50), @dpid int, @xchange numeric(12,2) , @foreign_currenty varchar(3), @barcode char(12) , @prev_inv_no varchar(11), @refund bit, @freehealth_id int, \r\n"
            + " @roundoff numeric(12,2),@pf varchar(50) , @speciality varchar(50), @patienttype varchar(50), @mrlocation varchar(50), @patient_category varchar(50), @night bit,  \r\n"
            + " @patient_type varchar(20), @branch_center varchar(20), @return_id int, @ssf_scheme_id int, @insurance_amount numeric(12,2), \r\n"
            + " @QTY int, @RATE numeric(19, 2), @DISC numeric(19, 2), @DONE bit, @PANEL bit,@formatted bit,@lines int,@disc_amt numeric(12, 2), \r\n"
            + " @vatamt numeric(16, 2),@dueamt numeric(16, 2),@process numeric(16, 2), \r\n"
            + " @r_no varchar (11),  @SerialNo   int , @rebate   numeric (12, 2),  @receipt_due varchar(3) ,@icdcode varchar(10),@ambulance int,\r\n"
            + " @icdcode1 varchar(10),@icdcode2 varchar(10)\r\n"
            + "\r\n"

            + " as \r\n"
            + " begin \r\n"
            + "  \tbegin try  \r\n"
            + " \t\tbegin transaction\r\n"
            + "DECLARE @serverdate DATE;\r\n"
            + "SELECT TOP 1 @serverdate = CAST(GETDATE() AS DATE) \r\n"
            + "FROM config WITH (NOLOCK);\r\n"
            + "\r\n"
            + "IF NOT EXISTS (select hospid from InsuranceClaimCode\r\n"
            + "Where ddate=@serverdate and hospid=@hospid  )\r\n"
            + "\r\n"
            + "  BEGIN\r\n"
            + " exec sp_InsuranceClaimCodeInsertNew @prefix, @claim_code, @hospid, @serverdate, @inv_no, @userid, @insurance_balance, @ipd, @emergency,  \r\n"
            + " @ageday, @exp_date, @last_visit, @scheme_id, @schemename, @ssf, @ssf_pc, @scheme_product_id, @servid, @grpid,  \r\n"
            + " @refid,@icdcode  \r\n"
            + "\r\n"
            + " declare @new_claim_code  bigint\r\n"
            + " select @new_claim_code=claim_code from InsuranceClaimCode where hospid=@hospid and ddate=@serverdate\r\n"
            + "\r\n"
            + "\r\n"
            + " exec sp_OpdRegistrationInsertNew @fy,@firm,@reg_inv_no,@er,@insurance,@member,@salestype,@servid,@serverdate,@hospid,@refid,@amount,@userid,@billtime,@billmode, \r\n"
            + " @p_type,@remarks,@ageday,@grpid,@consid,@service_type_id,@new_claim_code,@dailynumber,@ipdno,@ac_code,@discount,@vat,@paid,@advance,@tender,@due,@posted,@contact, \r\n"
            + " @inv_no,@canceled,@PostLedger,@IPD,@bedno,@labno,@scheme,@clinical,@technician,@pathologist,@appointment_id,@RegType,@MartialStatus,@Occupation,@reg, \r\n"
            + " @email,@FOREIGNER,@appby,@telno,@reqby,@organization,@dpid,@xchange,@foreign_currenty,@barcode,@prev_inv_no,@refund,@freehealth_id,@roundoff, \r\n"
            + " @pf,@speciality,@patienttype,@mrlocation,@patient_category,@night,@patient_type,@branch_center,@return_id,@ssf,@ssf_scheme_id,@ssf_pc,@insurance_amount,@QTY, \r\n"
            + " @RATE,@DISC,@DONE,@PANEL,@formatted,@lines,@disc_amt,@vatamt,@dueamt,@process,@r_no,@SerialNo,@rebate,@receipt_due,@icdcode,@ambulance ,@icdcode1,@icdcode2\r\n"
            + "  end\r\n"
            + "  else \r\n"
            + "   RAISERROR('Cannot Register. Patient was already registered today!!', 16, 1) WITH NOWAIT; \r\n"
            + "  \r\n"
            + " \t\tcommit transaction \r\n"
            + " \tend try \r\n"
            + " \tbegin catch \r\n"
            + "  \r\n"
            + "  \r\n"
            + "     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) \r\n"
            + "   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  \r\n"
            + "  \r\n"
            + "     raiserror(@err_msg,16,1) \r\n"
            + "  \r\n"
            + " \t\t rollback transaction \r\n"
            + " \tend catch \r\n"
            + " end  \r\n"
            + "\r\n"
            + " "
                );
            try
            {
                DapperHelper.ExecuteSqlStatement(
                    sqlBuilder.ToString(),
                    null,
                    null
                    );
                SharedModify.PostModifyLog("sp_InsuranceRegistrationNew", 1, "Success", "api/OpdSection/Insurance/RegistrationNew    ", 103);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_InsuranceRegistrationNew", 0, e.Message, "api/OpdSection/Insurance/RegistrationNew    ", 103);
            }
        }



        /// <summary>
        /// Creates sp_InsuranceClaimCodeSelect, which returns the claim row for one claim code and
        /// hospid together with looked-up names: service group, referer, and descriptions for both
        /// icdcode and new_icdcode.
        /// </summary>
        public void InsuranceClaimCodeSelect()
        {

            StringBuilder sqlBuilder = new StringBuilder();

            // Left joins keep the claim row when a lookup has no match, and the extra columns are
            // then NULL. icdcode is joined twice, as d and e, so each code gets its own
            // description column.
            sqlBuilder.Append("  create procedure   sp_InsuranceClaimCodeSelect @clam_code int, @hospid int   \r\n"
                + "   as   \r\n"
                + "   select a.*, b.groupname, c.referer, d.particular as disease, e.particular as new_disease From InsuranceClaimCode a   \r\n"
                + "   left join servgroup b on a.grpid=b.grpid left join referer c on a.refid=c.refid   \r\n"
                + "   left join icdcode d on a.icdcode=d.icdcode   \r\n"
                + "   left join icdcode e on a.new_icdcode=e.icdcode   \r\n"
                + "   where claim_code=@clam_code and hospid=@hospid   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(
                    sqlBuilder.ToString(),
                    null,
                    null
                    );

                SharedModify.PostModifyLog("sp_InsuranceClaimCodeSelect", 1, "Success", "api/InsuranceClaimCodeSelect", 103);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_InsuranceClaimCodeSelect", 0, e.Message, "api/InsuranceClaimCodeSelect", 103);
            }

        }


        /// <summary>
        /// Creates sp_ClaimCodeMasterSelect, which returns only ClaimCodeMaster rows with status=1,
        /// ordered by code_start.
        /// </summary>
        public void ClaimCodeMasterselect()
        {

            StringBuilder sqlBuilder = new StringBuilder();

            sqlBuilder.Append("  create procedure sp_ClaimCodeMasterSelect  ");
            sqlBuilder.Append("   as  ");
            sqlBuilder.Append("   select * from ClaimCodeMaster where status=1 order by code_start  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(
                    sqlBuilder.ToString(),
                    null,
                    null
                    );

                SharedModify.PostModifyLog("sp_ClaimCodeMasterSelect", 1, "Success", "api/OpdSection/ClaimCodeMaster/Select    ", 103);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_ClaimCodeMasterSelect", 0, e.Message, "api/OpdSection/ClaimCodeMaster/Select   ", 103);
            }

        }

        /// <summary>
        /// Creates sp_ssf_insurance_schemeSelect, which returns the schemes whose hib flag matches
        /// the argument, ordered by scheme_id.
        /// </summary>
        public void SsfInsuranceSchemeSelect()
        {

            StringBuilder sqlBuilder = new StringBuilder();

            sqlBuilder.Append("  create procedure [dbo].[sp_ssf_insurance_schemeSelect] @hib bit    ");
            sqlBuilder.Append("  as    ");
            // isnull treats a NULL hib as 0. With @hib=0 the query returns rows with hib 0 or
            // NULL; with @hib=1 it returns only rows with hib 1.
            sqlBuilder.Append("  select * From ssf_insurance_scheme where isnull(hib,0)=@hib order by scheme_id     ");

            try
            {
                DapperHelper.ExecuteSqlStatement(
                    sqlBuilder.ToString(),
                    null,
                    null
                    );

                SharedModify.PostModifyLog("sp_ssf_insurance_schemeSelect", 1, "Success", "api/SsfInsuranceSchemeSelect    ", 103);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_ssf_insurance_schemeSelect", 0, e.Message, "api/SsfInsuranceSchemeSelect  ", 103);
            }

        }

        /// <summary>
        /// Creates sp_ssf_insurance_scheme_productSelect, which returns the products of one scheme
        /// filtered by the ipd and hib flags.
        /// </summary>
        public void SsfInsuranceSchemeProductSelect()
        {

            StringBuilder sqlBuilder = new StringBuilder();

            sqlBuilder.Append("  ");
            sqlBuilder.Append("  create procedure  sp_ssf_insurance_scheme_productSelect @scheme_id int, @ipd bit, @hib bit    ");
            sqlBuilder.Append("  as    ");
            sqlBuilder.Append("  select a.* From  ssf_insurance_scheme_product a    ");
            // ipd is compared directly, so a row with NULL ipd matches neither @ipd value. A NULL
            // hib counts as 0, as in the scheme list.
            sqlBuilder.Append("  where a.scheme_id=@scheme_id and a.ipd=@ipd and isnull(a.hib,0)=@hib    ");

            try
            {
                DapperHelper.ExecuteSqlStatement(
                    sqlBuilder.ToString(),
                    null,
                    null
                    );

                SharedModify.PostModifyLog("sp_ssf_insurance_scheme_productSelect", 1, "Success", "api/SsfInsuranceSchemeProductSelect    ", 103);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_ssf_insurance_scheme_productSelect", 0, e.Message, "api/SsfInsuranceSchemeProductSelect  ", 103);
            }

        }
    }

}
