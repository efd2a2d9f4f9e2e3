/*
 * Rebuilds a set of SQL Server stored procedures for prescriptions and adds a column to the
 * prescription table, all triggered by one GET endpoint. The controller creates one
 * PrescriptionGenerateModify and calls its methods in a fixed order. DropProc first removes the
 * procedures that are about to be recreated, and AlterPrescription then adds admission_id. Each
 * later method builds CREATE PROCEDURE text in a StringBuilder and passes it to
 * DapperHelper.ExecuteSqlStatement. Every method catches its own exceptions and writes them to the
 * console, and the procedure builders also record the outcome with SharedModify.PostModifyLog. The
 * methods share no fields; each step reaches the next only through the database.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Web.Http.Results;

using static belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure
{
    /// <summary>
    /// Holds one method per schema step. The class has no fields, so a single instance can run the
    /// steps one after another, and only the order of calls matters.
    /// </summary>
    public class PrescriptionGenerateModify
    {
        /// <summary>
        /// Removes every procedure that the controller recreates, so that each later CREATE
        /// PROCEDURE does not fail because the name is already taken. It runs one IF EXISTS block
        /// per procedure, each in its own try, so a failure on one name still lets the rest be
        /// dropped.
        /// </summary>
        public void DropProc()
        {
            // This builder is reused for all nine drop statements, and Clear empties it between
            // them so each statement is sent alone.
            StringBuilder str = new StringBuilder();
            #region Drop Proc before modify

            // The IF EXISTS guard turns the DROP into a no-op when the procedure is absent, as on
            // a first run against a fresh database. The same method can therefore run any number
            // of times.
            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_DoctorEventCheck%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc  sp_DoctorEventCheck  ");
            str.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                // Console.Write adds no line break, so consecutive error messages run together on
                // one console line.
                Console.Write("Error info:" + ex.Message);
            }


            // Clearing before each block matters: without it the next execute would resend the
            // earlier drop along with the new one.
            str.Clear();
            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_OpdbillGetdata%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc  sp_OpdbillGetdata  ");
            str.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }


            str.Clear();
            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_prescriptionselect%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc  sp_prescriptionselect  ");
            str.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }


            str.Clear();
            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_DeleteProcedure%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc sp_DeleteProcedure  ");
            str.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }



            str.Clear();
            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_PrescriptionTemplatesInsert%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc  sp_PrescriptionTemplatesInsert  ");
            str.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }



            str.Clear();
            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_PrescriptionInsert%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc  sp_PrescriptionInsert  ");
            str.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }


            str.Clear();
            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_PrescriptionUpdate%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc  sp_PrescriptionUpdate  ");
            str.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }


            str.Clear();
            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_PrescriptionTemplatesById%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc sp_PrescriptionTemplatesById  ");
            str.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }


            str.Clear();
            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_PrescriptionTemplatesSelect%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc sp_PrescriptionTemplatesSelect  ");
            str.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            #endregion
        }


        #region AlterTable
        /// <summary>
        /// Adds the nullable admission_id column to prescription. On a second run the column
        /// already exists and SQL Server raises an error. That error is caught and only written to
        /// the console, so running the endpoint again does not stop here.
        /// </summary>
        public void AlterPrescription()
        {
            StringBuilder str = new StringBuilder();
            // This must run before PrescriptionGet, PrescriptionInsert and PrescriptionUpdate.
            // Each of them names admission_id, and SQL Server rejects a procedure that references
            // an unknown column of an existing table at creation time.
            str.Append(" alter table prescription ");
            str.Append(" add admission_id varchar(20) ");
            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

        }
        #endregion



        #region Temp For Drug OPD Sales Selection
        public void TempDrugSelect()
        {
            StringBuilder str = new StringBuilder();

            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        #endregion

        #region Prescription Select

        /// <summary>
        /// Creates sp_prescriptionselect, which lists prescriptions with the patient name, calendar
        /// date, diagnosis text, referrer and consultant added through left joins. The left joins
        /// keep a prescription even when it has no matching member, calendar, icdcode or referer
        /// row; those columns then come back as NULL.
        /// </summary>
        public void PrescriptionGet()
        {
            StringBuilder str = new StringBuilder();

            str.Append(" CREATE procedure sp_prescriptionselect @Init datetime, @final datetime,  ");
            str.Append(" @prescription_no varchar(11), @search varchar(100) ");
            str.Append(" as ");
            str.Append("  ");
            str.Append(" select c.bs_date, b.pname,d.particular as disease,e.referer as referer, a.* ,f.referer as consultant From prescription a  ");
            str.Append(" left join member b on a.hospid=b.hospid ");
            str.Append(" left join calendar c on cast(a.ddate as date)=c.AD_DATE ");
            str.Append("  ");
            str.Append(" left join icdcode d on a.icdcode=d.icdcode ");
            str.Append(" left join referer e on a.refid=e.refid ");
            // The referer table is joined twice under different aliases. Alias e resolves refid to
            // the referrer name, and alias f resolves consid to the consultant name. Both names
            // come out of the same column, renamed as referer and consultant.
            str.Append(" left join referer f on f.refid=a.consid ");
            str.Append("  ");
            // The date bounds depend on the prescription number. When @prescription_no has length
            // 0, the row's date must fall between @Init and @final. Otherwise both CASE branches
            // put the row's own ddate in place of the bounds, and the exact number match on the
            // next condition does the filtering. For example, @prescription_no '' uses the date
            // range, and a non-empty value such as '00012' ignores @Init and @final.
            str.Append(" where cast(a.ddate as date) between  ");
            str.Append(" case when len(@prescription_no)=0 then @Init else a.ddate end  ");
            str.Append(" and  ");
            str.Append(" case when len(@prescription_no)=0 then @final else a.ddate end  ");
            // T-SQL LEN ignores trailing spaces, so a value of only spaces also counts as length 0
            // and takes the date-range branch.
            str.Append(" and a.prescription_no = case when len(@prescription_no)>0 then @prescription_no else a.prescription_no end ");
            // The search is a contains match on patient name, prescription number or admission id.
            // An empty @search gives '%%', which matches any non-null value. A NULL @search makes
            // each pattern NULL under the default concatenation setting, so no row passes.
            str.Append(" and ( b.pname like '%'+@search+'%' or a.prescription_no like '%'+@search+'%' or  a.admission_id like '%'+@search+'%'  ) ");
            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());
                // The second argument is 1 on success here and 0 in the catch, where the exception
                // message replaces "Success". If this success log call itself throws, the catch
                // below records a failure entry for the same procedure.
                SharedModify.PostModifyLog("sp_prescriptionselect", 1, "Success", "api/PrescriptionSelect", 139);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_prescriptionselect", 0, ex.Message, "api/PrescriptionSelect", 139);
            }
        }

        #endregion

        #region Prescription Detail By Prescription No
        public void PrescriptionDetail()
        {
            StringBuilder str = new StringBuilder();

            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }
        #endregion

        #region TempInsert

        public void TempInsert()
        {
            StringBuilder str = new StringBuilder();

            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        #endregion

        #region Doctor Event /Check Non operating date for doctor
        public void DoctorEvent()
        {
            StringBuilder str = new StringBuilder();

            str.Append("   CREATE procedure  sp_DoctorEventCheck @refid int, @init datetime   ");
            str.Append("  as   ");
            // Both ends of the range are inclusive: a row matches when startdate <= @init <=
            // enddate. Because the comparison uses full datetimes, an @init later in the day than
            // a midnight enddate falls outside that event. remarks1 is the first 100 characters of
            // remarks, returned in front of all the table's columns, and NULL remarks stay NULL.
            str.Append("  SELECT SUBSTRING( remarks,1,100) AS remarks1, * FROM doctor_event WHERE refid=@refid AND startdate<=@init AND enddate>=@init   ");
            str.Append("   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());
                SharedModify.PostModifyLog("sp_DoctorEventCheck", 1, "Success", "api/OpdSection/PrescriptionGeneration/DoctorEvent/Select ", 139);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DoctorEventCheck", 0, ex.Message, "api/OpdSection/PrescriptionGeneration/DoctorEvent/Select ", 139);
            }

        }

        #endregion

        #region Delete Process
        /// <summary>
        /// Creates sp_DeleteProcedure, which removes one prescription and the rows tied to it
        /// across five tables, keyed by the 11-character number.
        /// </summary>
        public void DeletePres()
        {
            StringBuilder str = new StringBuilder();
            str.Append("  create procedure sp_DeleteProcedure @prescription_no char(11)   ");
            str.Append("  as   ");
            // The related tables are cleared before the prescription header row is deleted last.
            // The examination table is matched on inv_no, not prescription_no, using the same
            // parameter value. The procedure opens no transaction of its own, so each delete
            // stands alone unless the caller wraps the call in one.
            str.Append("  delete from prescription_drug where prescription_no=@prescription_no    ");
            str.Append("  delete from prescription_examination_detail where inv_no=@prescription_no   ");
            str.Append("  delete from prescription_service where prescription_no=@prescription_no   ");
            str.Append("  delete from prescription_detail where prescription_no=@prescription_no   ");
            str.Append("  delete from prescription where prescription_no=@prescription_no   ");

            str.Append("   ");
            str.Append("   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());
                SharedModify.PostModifyLog("sp_DeleteProcedure", 1, "Success", "api/OpdSection/PrescriptionGeneration/Delete ", 139);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DeleteProcedure", 0, ex.Message, "api/OpdSection/PrescriptionGeneration/Delete    ", 139);
            }
        }
        #endregion

        #region PrescriptionTemplates Insert
        /// <summary>
        /// Creates sp_PrescriptionTemplatesInsert, which adds one row to PrescriptionTemplates from
        /// id, shortname and TemplateName inside a transaction.
        /// </summary>
        public void PrescriptionTemplatesInsert()
        {
            StringBuilder str = new StringBuilder();
            // The embedded \r\n sequences become real line breaks in the stored procedure text and
            // do not change how it runs. In the CATCH block the captured message is raised again
            // at severity 16, which reaches a .NET caller as a SqlException, and the open
            // transaction is then rolled back.
            str.Append(" CREATE procedure sp_PrescriptionTemplatesInsert @sn int, @id int, @shortname varchar(20),  @TemplateName varchar(8000)    \r\n                            as    \r\n                        \t  begin try     \r\n                                     begin transaction   \r\n                            insert into PrescriptionTemplates (id, shortname, TemplateName ) values (@id, @shortname, @TemplateName )    \r\n                                commit transaction    \r\n                                end try     \r\n                         begin catch     \r\n                             declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)    \r\n                             select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()     \r\n                             raiserror(@err_msg,16,1)    \r\n                                 rollback transaction    \r\n                         end catch    ");

            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());
                // An empty-looking route string is passed to the log call here, unlike the other
                // procedure builders.
                SharedModify.PostModifyLog("sp_PrescriptionTemplatesInsert", 1, "Success", " ", 139);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PrescriptionTemplatesInsert", 0, ex.Message, "    ", 139);
            }
        }

        #endregion

        #region Insert of Prescription
        /// <summary>
        /// Creates sp_PrescriptionInsert, which writes one prescription header row with eighteen
        /// values, admission_id among them.
        /// </summary>
        public void PrescriptionInsert()
        {
            StringBuilder str = new StringBuilder();
            // The parameter types limit the input: prescription_no and inv_no are CHAR(11), so
            // shorter values are padded with spaces. fy is a single character. A varchar or char
            // argument longer than its parameter is cut to the declared length without an error.
            str.Append(" CREATE PROCEDURE sp_PrescriptionInsert     @prescription_no CHAR(11),     @inv_no CHAR(11),     @firm INT,     @fy CHAR(1),     @userid INT,     @ddate DATETIME,     @billtime VARCHAR(15),     @servid INT,    ");
            str.Append(" @hospid INT,     @refid INT,     @ageday INT, ");
            str.Append("      @contact VARCHAR(100),     @note varchar(8000),     @followupdays int,     @followup_date datetime,     @icdcode varchar(20),     @consid int,     @admission_id varchar(20)  ");
            str.Append(" \t AS  ");
            str.Append(" \t begin try    ");
            str.Append(" begin transaction  ");
            // The column list and the VALUES list are in the same order, one parameter per column.
            // A column added to one list must be added at the same position in the other, or
            // values land in the wrong columns.
            str.Append(" INSERT INTO prescription (     prescription_no,     inv_no,     firm,     fy,     userid,     ddate,     billtime,     servid,     hospid,     refid,     ageday,     contact,     note,     followupdays,     followup_date,     icdcode,    ");
            str.Append("   consid,     admission_id ) VALUES (@prescription_no,  @inv_no,  @firm,  @fy,  @userid,  @ddate,  @billtime,  @servid,  @hospid,  @refid,  @ageday,  @contact,  @note,  @followupdays,  @followup_date,   ");
            // COMMIT runs only when the INSERT succeeds. If the INSERT fails, for example on a
            // duplicate key or a NULL into a required column, control jumps to the CATCH block and
            // the transaction is rolled back.
            str.Append("   @icdcode,  @consid,  @admission_id  ) commit transaction   ");
            str.Append(" end try    ");
            str.Append(" begin catch    ");
            str.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            str.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            // Severity 16 returns the original error text to the client as an error rather than an
            // informational message, so a caller using Dapper sees an exception instead of a
            // silent failure.
            str.Append("     raiserror(@err_msg,16,1)   ");
            str.Append("         rollback transaction   ");
            str.Append(" end catch  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());
                SharedModify.PostModifyLog("sp_PrescriptionInsert", 1, "Success", "api/OpdSection/PrescriptionGeneration/Prescription/Insert ", 139);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PrescriptionInsert", 0, ex.Message, "api/OpdSection/PrescriptionGeneration/Prescription/Insert    ", 139);
            }
        }
        #endregion

        #region Prescription Update
        /// <summary>
        /// Creates sp_PrescriptionUpdate, which overwrites every stored field of one prescription
        /// found by prescription_no. It takes the same parameter set as sp_PrescriptionInsert.
        /// </summary>
        public void PrescriptionUpdate()
        {
            StringBuilder str = new StringBuilder();
            str.Append("   CREATE PROCEDURE sp_PrescriptionUpdate     @prescription_no CHAR(11),     @inv_no CHAR(11),     @firm INT,     @fy CHAR(1),     @userid INT,     @ddate DATETIME,     @billtime VARCHAR(15),     @servid INT,   ");
            str.Append("   @hospid INT,     @refid INT,     @ageday INT,     @contact VARCHAR(100),     @note varchar(8000),     @followupdays int,     @followup_date datetime,     @icdcode varchar(20),      ");
            str.Append("   @consid int,     @admission_id varchar(20) ");
            str.Append("   AS ");
            str.Append("   begin try    ");
            str.Append(" begin transaction  ");
            // All seventeen non-key columns are set on each call, so a caller must pass every
            // current value, not just the changed ones. A NULL argument stores NULL.
            str.Append(" UPDATE prescription SET     inv_no = @inv_no,     firm = @firm,     fy = @fy,     userid = @userid,     ddate = @ddate,     billtime = @billtime,     servid = @servid,     hospid = @hospid,  ");
            str.Append(" refid = @refid,     ageday = @ageday,     contact = @contact,     note = @note,     followupdays = @followupdays,     followup_date = @followup_date,    ");
            // If no row has the given prescription_no, the UPDATE changes nothing, raises no
            // error, and the transaction still commits.
            str.Append(" icdcode = @icdcode,     consid = @consid,     admission_id = @admission_id WHERE prescription_no = @prescription_no ");
            str.Append(" commit transaction   ");
            str.Append(" end try    ");
            str.Append(" begin catch    ");
            str.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            str.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            str.Append("     raiserror(@err_msg,16,1)   ");
            str.Append("         rollback transaction   ");
            str.Append(" end catch  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());
                SharedModify.PostModifyLog("sp_PrescriptionUpdate", 1, "Success", "api/OpdSection/PrescriptionGeneration/Prescription/Update ", 139);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PrescriptionUpdate", 0, ex.Message, "api/OpdSection/PrescriptionGeneration/Prescription/Update    ", 139);

            }

        }


        #endregion

        #region prescriptionserviceInsert
        public void PrescriptionServiceInsert()
        {
            StringBuilder str = new StringBuilder();

            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

        }

        #endregion

        #region prescriptionDrugInsert
        public void PrescriptionDrugInsert()
        {
            StringBuilder str = new StringBuilder();

            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }
        #endregion

        #region Pres Service Select
        public void TempPresServiceSelect()
        {
            StringBuilder str = new StringBuilder();

            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }
        #endregion

        #region Prescription Templates ById

        /// <summary>
        /// Creates sp_PrescriptionTemplatesById, which returns every PrescriptionTemplates row
        /// carrying the given id, sorted by shortname. More than one row can come back if the table
        /// holds several rows with that id.
        /// </summary>
        public void PrescriptionTemplatesById()
        {
            StringBuilder str = new StringBuilder();
            str.Append("  CREATE procedure sp_PrescriptionTemplatesById @id int   ");
            str.Append("  as   ");
            str.Append("  select * from PrescriptionTemplates where id=@id order by shortname   ");
            str.Append("   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());
                SharedModify.PostModifyLog("sp_PrescriptionTemplatesById", 1, "Success", "api/OpdSection/PrescriptionGeneration/PrescriptionTemplate/Select ", 139);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PrescriptionTemplatesById", 0, ex.Message, "api/OpdSection/PrescriptionGeneration/PrescriptionTemplate/Select    ", 139);
            }
        }
        #endregion

        #region OPD BILL GeT DATA
        /// <summary>
        /// Creates sp_OpdbillGetdata, which returns the listed columns of the OPDBILL rows whose
        /// INV_NO equals the argument.
        /// </summary>
        public void OpdbillGetData()
        {
            StringBuilder str = new StringBuilder();

            str.Append(" CREATE procedure sp_OpdbillGetdata ");
            // The parameter is varchar(11), so a longer invoice number is cut to 11 characters
            // before the comparison.
            str.Append(" @INV_NO varchar(11) ");
            str.Append("  ");
            str.Append(" as ");
            str.Append(" begin ");
            str.Append(" select ");
            str.Append("  ");
            str.Append(" DDATE  , ");
            str.Append(" HOSPID  , ");
            str.Append(" AC_CODE  , ");
            str.Append(" REFID  , ");
            str.Append(" AMOUNT  , ");
            str.Append(" DISCOUNT  , ");
            str.Append(" VAT  , ");
            str.Append(" PAID  , ");
            str.Append(" TENDER  , ");
            // USER is a reserved word in T-SQL, so the column name must stay in brackets or the
            // CREATE fails.
            str.Append(" [USER]  , ");
            str.Append(" BILLTIME  , ");
            str.Append(" MEMBER  , ");
            str.Append(" DUE  , ");
            str.Append(" BILLMODE  , ");
            str.Append(" P_TYPE  , ");
            str.Append(" REMARKS  , ");
            str.Append(" POSTED  , ");
            str.Append(" CONTACT  , ");
            str.Append(" INV_NO   , ");
            str.Append(" FY  , ");
            str.Append(" AGEDAY  , ");
            str.Append(" FIRM  , ");
            str.Append(" canceled  , ");
            str.Append(" PostLedger  , ");
            str.Append(" ADVANCE  , ");
            str.Append(" ipd  , ");
            str.Append(" ipdno  , ");
            str.Append(" pathologist  , ");
            str.Append(" technician  , ");
            str.Append(" bedno  , ");
            str.Append(" labno  , ");
            str.Append(" collection_date  , ");
            str.Append(" report_date  , ");
            str.Append(" grpid  , ");
            str.Append(" scheme  , ");
            str.Append(" clinical  , ");
            str.Append(" footer  , ");
            str.Append(" er  , ");
            str.Append(" INV_NO1  , ");
            str.Append(" hospid1  , ");
            str.Append(" appointment_id , ");
            str.Append(" RegType  , ");
            str.Append(" MartialStatus  , ");
            str.Append(" Occupation  , ");
            str.Append(" REG  , ");
            str.Append(" email  , ");
            str.Append(" consid  , ");
            str.Append(" Assistant  , ");
            str.Append(" FOREIGNER  , ");
            str.Append(" appby  , ");
            str.Append(" telno  , ");
            str.Append(" reqby  , ");
            str.Append(" organization  , ");
            str.Append(" dpid  , ");
            str.Append(" xchange  , ");
            str.Append(" foreign_currenty  , ");
            str.Append(" foreign_amount  , ");
            str.Append(" foreign_discount  , ");
            str.Append(" foreign_vat  , ");
            str.Append(" barcode  , ");
            str.Append(" sms  , ");
            str.Append(" collection_time  , ");
            str.Append(" report_time  , ");
            str.Append(" prev_inv_no  , ");
            str.Append(" refund  , ");
            // Each appended piece ends with a comma except the last column, BARCODE1. A column
            // added at the end must take over that comma, or the SELECT becomes invalid.
            str.Append(" print_count   , ");
            str.Append(" cancel_id  , ");
            str.Append(" cancel_date  , ");
            str.Append(" EDITED  , ");
            str.Append(" nagar_vdc_id  , ");
            str.Append(" ethinic_code  , ");
            str.Append(" service_type_id  , ");
            str.Append(" note  , ");
            str.Append(" pathologist_pw   , ");
            str.Append(" Assistant_pw   , ");
            str.Append(" technician_pw   , ");
            str.Append(" freehealth_id   , ");
            str.Append(" salestype , ");
            str.Append(" roundoff  , ");
            str.Append(" sync_with_ird   , ");
            str.Append(" Is_realtime   , ");
            str.Append(" dailynumber  , ");
            str.Append(" pf  , ");
            str.Append(" speciality  , ");
            str.Append(" patienttype  , ");
            str.Append(" mrlocation  , ");
            str.Append(" patient_category  , ");
            str.Append(" IRD_DATETIME  , ");
            str.Append(" insurance  , ");
            str.Append(" night  , ");
            str.Append(" note1 , ");
            str.Append(" note2  , ");
            str.Append(" patient_type  , ");
            str.Append(" claim_code  , ");
            str.Append(" branch_center  , ");
            str.Append(" return_id  , ");
            str.Append(" labsms   , ");
            str.Append(" telemedicine   , ");
            str.Append(" telemedicineId, ");
            str.Append(" BARCODE1 ");
            // The column list is explicit rather than *, so OPDBILL columns added later do not
            // appear in the result until they are listed here. A listed column that does not exist
            // makes the CREATE fail, which is caught and logged as a failure.
            str.Append(" from OPDBILL ");
            str.Append(" where INV_NO=@INV_NO ");
            str.Append("  ");
            str.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());
                SharedModify.PostModifyLog("sp_OpdbillGetdata", 1, "Success", "api/OpdBill ", 139);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_OpdbillGetdata", 0, ex.Message, "api/OpdBill    ", 139);

            }
        }
        #endregion

        #region Prescription templatesselect

        public void PrescriptionTemplatesSelect()
        {
            StringBuilder str = new StringBuilder();

            // The leading tab and the embedded \r\n and \t characters only format the stored text.
            // @search is varchar(50), so longer search text is cut to 50 characters before
            // matching.
            str.Append(" \tcreate PROC  sp_PrescriptionTemplatesSelect @search varchar(50)\r\n\t                        AS\r\n\t                        SELECT * FROM PrescriptionTemplates where shortname like '%'+@search+'%' ");

            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());
                SharedModify.PostModifyLog("sp_PrescriptionTemplatesSelect", 1, "Success", "api/PrescriptionTemplatesSelect ", 139);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PrescriptionTemplatesSelect", 0, ex.Message, "api/PrescriptionTemplatesSelect    ", 139);

            }
        }
        #endregion
    }



    /// <summary>
    /// Exposes the whole schema update as one HTTP endpoint that runs the steps of
    /// PrescriptionGenerateModify in the order they depend on each other.
    /// </summary>
    public class PrescriptionGenerateModifyController : ApiController
    {
        /// <summary>
        /// Runs the drop, the column change, and then the ten procedure creations on one instance.
        /// DropProc must come before the creators so their names are free. AlterPrescription must
        /// come before the procedures that name admission_id. Each step swallows its own errors, so
        /// Ok is returned even when some steps failed, and the logged entries and console output
        /// record which ones did.
        /// </summary>
        [HttpGet]
        [Route("api/ModifyStructure/PrescriptionGenerateModify")]

        public IHttpActionResult Get()
        {
            try
            {
                PrescriptionGenerateModify prescriptionGenerateModify = new PrescriptionGenerateModify();
                prescriptionGenerateModify.DropProc();
                prescriptionGenerateModify.AlterPrescription();
                prescriptionGenerateModify.DoctorEvent();
                prescriptionGenerateModify.PrescriptionGet();
                prescriptionGenerateModify.DeletePres();
                prescriptionGenerateModify.PrescriptionTemplatesInsert();
                prescriptionGenerateModify.PrescriptionInsert();
                prescriptionGenerateModify.PrescriptionUpdate();
                prescriptionGenerateModify.PrescriptionTemplatesById();
                prescriptionGenerateModify.OpdbillGetData();
                prescriptionGenerateModify.PrescriptionTemplatesSelect();

                // Reaching this line means no exception escaped the steps. It does not mean every
                // SQL statement succeeded, because failures are caught inside each method.
                return Ok();
            }
            catch (Exception ex)
            {
                // Only exceptions that escape a step end up here, such as one thrown by a failure
                // log call inside a catch block. Steps after the failing one then do not run.
                var exception = ex.Message;
                // The body is a Tuple of false and the message. The Web API JSON formatter
                // serializes it by its property names, Item1 and Item2, alongside status 500.
                return this.ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, Tuple.Create(false, exception)));
            }

        }
    }
}
