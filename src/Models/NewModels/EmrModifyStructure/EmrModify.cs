/*
 * Builds the T-SQL for a set of SQL Server stored procedures over admission_records,
 * admission_records_detail and several EMR tables, and sends each text to the database through
 * DapperHelper.ExecuteSqlStatement. DropProc removes those procedures if they exist, and each
 * other method issues one CREATE. CREATE PROCEDURE fails when the name already exists, so DropProc
 * has to run before the create methods for a rerun to succeed. Each create method catches its own
 * exception, prints the message to the console and reports to SharedModify.PostModifyLog: status 1
 * with "Success", or status 0 with the exception message. No state is shared between calls,
 * because every method builds its own StringBuilder.
 */
using System;
using System.Linq;
using System.Text;
namespace belmedor.api.Belmedor.Models.NewModels.EmrModifyStructure
{
    /// <summary>
    /// Has no fields. DropProc removes all nine procedures in one call, so after it runs, each of
    /// the nine create methods must be called to restore them.
    /// </summary>
    public class EmrModify
    {
        /// <summary>
        /// Runs nine separate drop batches, one for each procedure the create methods below define.
        /// Each batch has its own try, so a failure on one name still lets the later drops run.
        /// Failures here are only written to the console and never reach PostModifyLog.
        /// </summary>
        public void DropProc()
        {
            // Reused for all nine statements and emptied with Clear between them.
            StringBuilder sb = new StringBuilder();

            // The EXISTS test on sys.procedures makes the batch do nothing when the procedure is
            // absent, instead of raising a drop error. LIKE with % on both sides is true for any
            // procedure whose name contains the text. Every fragment keeps leading and trailing
            // spaces because the appends are joined with no separator.
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_admissionRecord_InsertOrUpdate%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_admissionRecord_InsertOrUpdate   ");
            sb.Append("  end  ");


            try
            {
                // The name dropped here must match the name the matching create method uses;
                // otherwise that CREATE meets an existing object and is logged with status 0.
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            // Clear empties the builder so the next batch does not still contain the previous drop
            // statement.
            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_admissionRecord_Select%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_admissionRecord_Select   ");
            sb.Append("  end  ");
            try
            {
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_EmrAdmissionRecordsDetailInsert%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_EmrAdmissionRecordsDetailInsert   ");
            sb.Append("  end  ");
            try
            {
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_EmrAdmissionRecordsDetailSelect%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_EmrAdmissionRecordsDetailSelect   ");
            sb.Append("  end  ");
            try
            {
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_EmrAdmissionRecordsDetailSelectByIpdno%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_EmrAdmissionRecordsDetailSelectByIpdno   ");
            sb.Append("  end  ");
            try
            {
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_EmrAdmissionRecordsDetailGet%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_EmrAdmissionRecordsDetailGet   ");
            sb.Append("  end  ");
            try
            {
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_UpdateAdmissionDetails%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_UpdateAdmissionDetails   ");
            sb.Append("  end  ");
            try
            {
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_DeleteAdmissionDetails%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_DeleteAdmissionDetails   ");
            sb.Append("  end  ");
            try
            {
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }


            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_EMRPatientHistoryByHospid%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_EMRPatientHistoryByHospid     ");
            sb.Append("  end  ");
            try
            {
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

        }
        /// <summary>
        /// Creates a find-or-insert procedure. It returns the existing admission_records rows for
        /// the key, or inserts a row and returns it, so the caller reads a result set from either
        /// branch.
        /// </summary>
        public void AdmissionInsertOrUpdate()
        {
            StringBuilder sb = new StringBuilder();

            // The parameters feed the INSERT column list below. The new row is read back through
            // SCOPE_IDENTITY() rather than from @admission_id.
            sb.Append(" CREATE PROCEDURE sp_admissionRecord_InsertOrUpdate   ");
            sb.Append("    @admission_id INT,   ");
            sb.Append("    @fy varchar,   ");
            sb.Append("    @ddate DATETIME,   ");
            sb.Append("    @userid INT,   ");
            sb.Append("    @ipdno INT,   ");
            sb.Append("    @hospid INT,   ");
            sb.Append("    @refid INT,   ");
            sb.Append("    @firm INT,   ");
            sb.Append("    @inv_no varchar(11),  ");
            sb.Append("    @ipd bit  ");
            sb.Append(" AS   ");
            sb.Append(" BEGIN   ");
            // SET NOCOUNT ON suppresses the rows-affected messages from the INSERT, so the SELECT
            // results are what the caller reads.
            sb.Append("    SET NOCOUNT ON;   ");
            sb.Append("     ");
            // @ipd chooses the key. When it is 1, ipdno and @ipdno are both converted to
            // VARCHAR(11), so the two CASE branches yield one string type; otherwise inv_no is
            // compared with @inv_no. Example: with @ipd = 1 and @ipdno = 42, each row's ipdno is
            // compared as '42', and @inv_no plays no part.
            sb.Append("    IF EXISTS (SELECT 1 FROM admission_records WHERE  ");
            sb.Append("                CASE WHEN @ipd = 1 THEN CONVERT(VARCHAR(11), ipdno) ELSE inv_no END =  ");
            sb.Append("                CASE WHEN @ipd = 1 THEN CONVERT(VARCHAR(11), @ipdno) ELSE @inv_no END)   ");
            sb.Append("    BEGIN   ");
            // The same key test is repeated, so when several rows share the key, all of them are
            // returned and nothing is inserted.
            sb.Append("       SELECT * FROM admission_records WHERE  ");
            sb.Append("          CASE WHEN @ipd = 1 THEN CONVERT(VARCHAR(11), ipdno) ELSE inv_no END =  ");
            sb.Append("          CASE WHEN @ipd = 1 THEN CONVERT(VARCHAR(11), @ipdno) ELSE @inv_no END;   ");
            sb.Append("    END   ");
            sb.Append("    ELSE   ");
            sb.Append("    BEGIN   ");
            // admission_id is not in the column list. The SELECT after the insert finds the new
            // row by SCOPE_IDENTITY(), the last identity value generated in this procedure's
            // scope.
            sb.Append("       INSERT INTO admission_records (fy, ddate, userid, ipdno, hospid, refid, firm, inv_no, ipd)   ");
            sb.Append("       VALUES (@fy, @ddate, @userid, @ipdno, @hospid, @refid, @firm, @inv_no, @ipd);   ");
            sb.Append("     ");
            sb.Append("       SELECT * FROM admission_records WHERE admission_id = SCOPE_IDENTITY();   ");
            sb.Append("    END   ");
            sb.Append(" END ");
            sb.Append("  ");


            // Errors from the CREATE, such as the procedure already existing, are caught here and
            // do not propagate to the caller.
            try
            {
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString());


                // The log call receives the procedure name, status 1, "Success", the route string
                // and 601, exactly as written.
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_admissionRecord_InsertOrUpdate", 1, "Success", "api/AdmissionRecord/InsertOrUpdate", 601);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

                // Status 0 with ex.Message records the failed create. The method returns normally
                // either way, so the caller cannot tell success from failure by its return.
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_admissionRecord_InsertOrUpdate", 0, ex.Message, "api/AdmissionRecord/InsertOrUpdate", 601);
            }
        }
        /// <summary>
        /// Creates a lookup that reads admission_records by one key chosen from the two parameters.
        /// </summary>
        public void AdmissionSelect()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  ");
            sb.Append(" create PROCEDURE  sp_admissionRecord_Select   ");
            // Neither parameter has a default, so callers must pass both, even though only one is
            // used. Example: @ipdno = 0 with @inv_no = 'X' returns rows whose inv_no is 'X';
            // @ipdno = 7 returns rows whose ipdno is 7, whatever @inv_no holds.
            sb.Append("  @ipdno INT , @inv_no varchar(11) AS  BEGIN      ");
            sb.Append("  IF @ipdno = 0 ");
            sb.Append("     BEGIN ");
            sb.Append("        ");
            sb.Append("         SELECT * ");
            sb.Append("         FROM admission_records ");
            sb.Append("         WHERE inv_no = @inv_no;  ");
            sb.Append("     END ");
            sb.Append("     ELSE ");
            sb.Append("     BEGIN ");
            sb.Append("       ");
            sb.Append("         SELECT * ");
            sb.Append("         FROM admission_records ");
            sb.Append("         WHERE ipdno = @ipdno; ");
            sb.Append("     END   ");
            sb.Append("     END ");
            sb.Append("  ");
            sb.Append("  ");
            try
            {
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString());
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_admissionRecord_Select", 1, "Success", "api/AdmissionForm/Select", 601);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_admissionRecord_Select", 0, ex.Message, "api/AdmissionForm/Select", 601);
            }
        }
        /// <summary>
        /// Creates a plain insert of one admission_records_detail row from the passed values. The
        /// procedure returns no result set and does no existence check of its own.
        /// </summary>
        public void AdmissionDetailsInsert()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE PROCEDURE  sp_EmrAdmissionRecordsDetailInsert     ");
            sb.Append(" ( @sn int,     ");
            sb.Append("     @admission_id int,     ");
            // title and result are varchar(MAX), so long text is taken in whole. form_type is
            // capped at 255 characters and inv_no at 11, the same sizes the other detail
            // procedures here use.
            sb.Append("     @title varchar(MAX),     ");
            sb.Append("     @result varchar(MAX),     ");
            sb.Append("     @ddate datetime,     ");
            sb.Append("     @userid int,     ");
            sb.Append("  @ipdno int,     ");
            sb.Append("  @form_type varchar(255)  ,@inv_no varchar(11)   ");
            sb.Append(" )     ");
            sb.Append(" AS     ");
            sb.Append(" BEGIN     ");
            sb.Append("      ");
            sb.Append("      ");
            sb.Append("         INSERT INTO admission_records_detail (admission_id,title, result, ddate, userid,ipdno,form_type,inv_no)      ");
            sb.Append("         VALUES (@admission_id,@title, @result, @ddate, @userid,@ipdno,@form_type,@inv_no)     ");
            sb.Append("     END ");



            try
            {
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString());
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrAdmissionRecordsDetailInsert", 1, "Success", "api/AdmissionRecord/InsertAdmissionRecordDetail", 601);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrAdmissionRecordsDetailInsert", 0, ex.Message, "api/AdmissionRecord/InsertAdmissionRecordDetail", 601);
            }
        }
        /// <summary>
        /// Creates a select on admission_records_detail filtered by one optional key.
        /// </summary>
        public void AdmissionDetailsSelect()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(" CREATE proc  sp_EmrAdmissionRecordsDetailSelect  @admission_id int ");
            sb.Append(" as  ");
            sb.Append(" begin ");
            sb.Append("  ");
            // The CASE makes 0 a wildcard. With @admission_id = 0 the test becomes admission_id =
            // admission_id, which holds for every row whose admission_id is not NULL. Any other
            // value, such as 5, returns only rows with admission_id 5. The END on the next
            // fragment closes this CASE, and the lowercase end after it closes the procedure body.
            sb.Append("   select * from admission_records_detail where admission_id=case when @admission_id=0 then admission_id else @admission_id ");
            sb.Append("   END ");
            sb.Append(" end ");
            sb.Append("  ");

            try
            {
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString());
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrAdmissionRecordsDetailSelect", 1, "Success", "api/AdmissionRecord/GetAdmissionRecordDetail", 601);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrAdmissionRecordsDetailSelect", 0, ex.Message, "api/AdmissionRecord/GetAdmissionRecordDetail", 601);
            }
        }
        /// <summary>
        /// Creates a query that lists detail rows together with a serial number taken from
        /// dynamic_forms.
        /// </summary>
        public void AdmissionDetailsSelectByIpdno()
        {
            StringBuilder sb = new StringBuilder();
            // Both parameters are required because neither has a default. Passing 0 or '' turns
            // the matching filter off.
            sb.Append(" create proc  sp_EmrAdmissionRecordsDetailSelectByIpdno @ipdno int , @inv_no varchar(11)   ");
            sb.Append("  as    ");
            sb.Append("  begin   ");
            sb.Append("     ");
            // Both joins are LEFT, so detail rows are kept even when no dynamic_forms or
            // webmenusys row matches. In that case serial is NULL for titles with no dynamic_forms
            // entry.
            sb.Append("     select b.serial,a.* from  admission_records_detail a  ");
            sb.Append("     left join dynamic_forms b on a.title=b.name   ");
            sb.Append("     left join webmenusys c on a.form_type=c.name ");
            sb.Append("      ");
            // Example: @ipdno = 0 and @inv_no = 'A' keep rows with inv_no 'A' and any non-NULL
            // ipdno. A NULL @inv_no matches no rows, because the CASE then yields NULL and inv_no
            // = NULL is never true.
            sb.Append("     where ipdno= case when @ipdno= 0 then ipdno else @ipdno end    ");
            sb.Append("    AND inv_no = case when @inv_no = '' then inv_no else @inv_no end   ");
            // Sorting by form_id, then admission_id, then serial keeps each form's rows together,
            // in serial order within an admission.
            sb.Append("     order by  ");
            sb.Append("     form_id, ");
            sb.Append("     admission_id, ");
            sb.Append("     serial ");
            sb.Append("       ");
            sb.Append("    END ");

            try
            {
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString());
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrAdmissionRecordsDetailSelectByIpdno", 1, "Success", "api/AdmissionRecord/GetAdmissionRecordDetailsByIpdno", 601);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrAdmissionRecordsDetailSelectByIpdno", 0, ex.Message, "api/AdmissionRecord/GetAdmissionRecordDetailsByIpdno", 601);
            }


        }

        /// <summary>
        /// Creates a general filter over admission_records_detail. Its four keys are combined with
        /// AND; 0 turns off an int key and '' turns off a string key.
        /// </summary>
        public void AdmissionRecordsDetailGet()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("  ");
            // All four parameters are required because none has a default, so callers pass 0 or ''
            // for each key they do not filter on.
            sb.Append(" create  proc   sp_EmrAdmissionRecordsDetailGet  ");
            sb.Append("                       @admission_id int , ");
            sb.Append("                       @ipdno int, ");
            sb.Append("                       @inv_no varchar(11), ");
            sb.Append("                       @form_type varchar(255)   ");
            sb.Append("                       as  begin   ");
            sb.Append("                       select * from admission_records_detail where    ");
            // Example: @admission_id = 0, @ipdno = 12, @inv_no = '' and @form_type = 'F' return
            // rows with ipdno 12 and form_type 'F'. Those rows must also have non-NULL
            // admission_id and inv_no, since a turned-off key still compares the column with
            // itself.
            sb.Append("                      admission_id=case when @admission_id= 0 then admission_id else @admission_id end   ");
            sb.Append("                      AND ipdno= case when @ipdno= 0 then ipdno else @ipdno end  ");
            sb.Append("                      AND inv_no= case when @inv_no= '' then inv_no else @inv_no end ");
            sb.Append("                       and   form_type= case when @form_type= '' then form_type else @form_type end     ");
            sb.Append("                       end  ");
            sb.Append("  ");

            try
            {
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString());
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrAdmissionRecordsDetailGet", 1, "Success", "api/AdmissionRecord/GetAdmissionRecordDetails", 601);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrAdmissionRecordsDetailGet", 0, ex.Message, "api/AdmissionRecord/GetAdmissionRecordDetails", 601);
            }
        }

        /// <summary>
        /// Creates an update on admission_records_detail that finds rows by admission_id, title and
        /// form_type together. When no row matches, nothing changes and no error is raised.
        /// </summary>
        public void AdmissionDetailsUpdate()
        {
            StringBuilder sb = new StringBuilder();

            // @title and @result are declared as varchar(MAX), as in the insert procedure, so
            // values are passed in whole.
            sb.Append(" CREATE proc  sp_UpdateAdmissionDetails @admission_id int,@title varchar(MAX),@form_type varchar(255),@result varchar(MAX),@ddate datetime,@userid int ");
            sb.Append(" as ");
            sb.Append(" begin ");
            // Only result, ddate and userid are rewritten; ipdno, inv_no and the three match
            // columns keep their inserted values. Every row matching all three keys is updated,
            // not just one.
            sb.Append(" update admission_records_detail set result=@result,ddate=@ddate, userid=@userid where admission_id=@admission_id and title=@title and ");
            sb.Append("  form_type=@form_type ");
            sb.Append(" end ");
            sb.Append("  ");


            try
            {
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString());
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_UpdateAdmissionDetails", 1, "Success", "api/AdmissionRecord/UpdateAdmissionRecordDetail", 601);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_UpdateAdmissionDetails", 0, ex.Message, "api/AdmissionRecord/UpdateAdmissionRecordDetail", 601);
            }
        }


        /// <summary>
        /// Creates a delete that removes the detail rows of one form type for one admission,
        /// whatever their titles.
        /// </summary>
        public void AdmissionDelete()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create proc sp_DeleteAdmissionDetails  @admission_id int,@form_type varchar(255) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            // Both keys must match, and neither has a 0 or '' wildcard. So @admission_id = 0
            // deletes only rows whose admission_id is actually 0.
            sb.Append(" delete from admission_records_detail where  admission_id=@admission_id and form_type=@form_type ");
            sb.Append(" end ");

            try
            {
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString());
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_DeleteAdmissionDetails", 1, "Success", "api/AdmissionRecord/DeleteAdmissionRecordDetail", 601);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_DeleteAdmissionDetails", 0, ex.Message, "api/AdmissionRecord/DeleteAdmissionRecordDetail", 601);
            }
        }


        /// <summary>
        /// Creates a history query for one hospid. It returns one row for each registration entry
        /// and one for each Inpatient entry, each with a count of linked EMR records, all ordered
        /// by date.
        /// </summary>
        public void EMRPatientHistoryByHospid()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("   ");
            sb.Append(" create proc  sp_EMRPatientHistoryByHospid @hospid int  ");
            sb.Append(" as ");
            sb.Append(" begin ");
            // The first half builds rows from registration. ipdno, ipd and discharge are fixed at
            // 0 and inv_no comes from registration, so callers can recognise these rows by ipd =
            // 0.
            sb.Append(" select b.ddate,a.hospid,b.inv_no,0 as ipdno,0 as ipd ,0 as discharge,   (select count(*)  from  ");
            // counts is a correlated subquery. For each registration row it gathers the rows of
            // every listed table that carry that row's inv_no, and counts them. UNION, unlike
            // UNION ALL, merges identical rows before they are counted.
            sb.Append(" (select * from admission_records where inv_no=b.inv_no ");
            sb.Append(" union ");
            sb.Append(" select * from emr_clinicalprogress_records where inv_no=b.inv_no ");
            sb.Append(" union ");
            sb.Append(" select * from emr_emergency_records where inv_no=b.inv_no ");
            sb.Append(" union ");
            sb.Append(" select * from emr_evaluation_records where inv_no=b.inv_no ");
            sb.Append(" union ");
            sb.Append(" select * from emr_nursing_records where inv_no=b.inv_no ");
            sb.Append(" union ");
            sb.Append(" select * from emr_history_records where inv_no=b.inv_no ");
            sb.Append(" union ");
            sb.Append(" select * from emr_anesthesia_records where inv_no=b.inv_no ");
            sb.Append(" union ");
            sb.Append(" select * from emr_IntakeOutput_records where inv_no=b.inv_no ");
            sb.Append(" union ");
            sb.Append(" select * from emr_Billing_records where inv_no=b.inv_no ");
            sb.Append(" union ");
            sb.Append(" select * from emr_Treatment_records where inv_no=b.inv_no ");
            sb.Append(" union ");
            sb.Append(" select * from emr_Operation_records where inv_no=b.inv_no ");
            sb.Append(" union ");
            sb.Append(" select * from emr_Histopathology_records where inv_no=b.inv_no ");
            sb.Append(" union ");
            sb.Append(" select * from emr_Bsi_records where inv_no=b.inv_no ");
            sb.Append(" union ");
            sb.Append(" select * from emr_Checklist_records where inv_no=b.inv_no ");
            sb.Append(" union ");
            sb.Append(" select * from emr_emergency_examination_sheets where inv_no=b.inv_no ");
            sb.Append(" union ");
            sb.Append(" select * from emr_doctors_round where inv_no=b.inv_no ");
            sb.Append(" union ");
            sb.Append(" select * from emr_icu_nursing_records where inv_no=b.inv_no ");
            sb.Append(" union ");
            sb.Append(" select * from emr_consent_form_records where inv_no=b.inv_no ");
            sb.Append(" union ");
            sb.Append(" select * from emr_consultation_note where inv_no=b.inv_no ");
            sb.Append(" union ");
            sb.Append(" select * from emr_pain_scoring_chart where inv_no=b.inv_no ");
            sb.Append(" union ");
            sb.Append(" select * from emr_encounter_form where inv_no=b.inv_no ");
            sb.Append(" )a)as counts ");
            // member is joined to registration on hospid, and the WHERE on a.hospid keeps only the
            // requested patient's rows.
            sb.Append(" from member a   ");
            sb.Append(" right join registration b on a.hospid=b.hospid  ");
            sb.Append(" where a.hospid=@hospid ");
            // UNION ALL appends the second half without removing duplicates. UNION ALL pairs
            // columns by position, so both halves must list their columns in the same order.
            sb.Append(" union all ");
            // The second half builds rows from Inpatient. inv_no is set to '', ipd to 1, and
            // discharge comes from the Inpatient row. counts uses the same table list but matches
            // on ipdno instead of inv_no.
            sb.Append(" select c.ddate,a.hospid,'',c.ipdno,1 as ipd,c.discharge as discharge,(select count(*)  from  ");
            sb.Append(" (select * from admission_records where ipdno=c.ipdno ");
            sb.Append(" union ");
            sb.Append(" select * from emr_clinicalprogress_records where ipdno=c.ipdno ");
            sb.Append(" union ");
            sb.Append(" select * from emr_emergency_records where ipdno=c.ipdno ");
            sb.Append(" union ");
            sb.Append(" select * from emr_evaluation_records where ipdno=c.ipdno ");
            sb.Append(" union ");
            sb.Append(" select * from emr_nursing_records where ipdno=c.ipdno ");
            sb.Append(" union ");
            sb.Append(" select * from emr_history_records where ipdno=c.ipdno ");
            sb.Append(" union ");
            sb.Append(" select * from emr_anesthesia_records where ipdno=c.ipdno ");
            sb.Append(" union ");
            sb.Append(" select * from emr_IntakeOutput_records where ipdno=c.ipdno ");
            sb.Append(" union ");
            sb.Append(" select * from emr_Billing_records where ipdno=c.ipdno ");
            sb.Append(" union ");
            sb.Append(" select * from emr_Treatment_records where ipdno=c.ipdno ");
            sb.Append(" union ");
            sb.Append(" select * from emr_Operation_records where ipdno=c.ipdno ");
            sb.Append(" union ");
            sb.Append(" select * from emr_Histopathology_records where ipdno=c.ipdno ");
            sb.Append(" union ");
            sb.Append(" select * from emr_Bsi_records where ipdno=c.ipdno ");
            sb.Append(" union ");
            sb.Append(" select * from emr_Checklist_records where ipdno=c.ipdno ");
            sb.Append(" union ");
            sb.Append(" select * from emr_emergency_examination_sheets where ipdno=c.ipdno ");
            sb.Append(" union ");
            sb.Append(" select * from emr_doctors_round where ipdno=c.ipdno ");
            sb.Append(" union ");
            sb.Append(" select * from emr_icu_nursing_records where ipdno=c.ipdno ");
            sb.Append(" union ");
            sb.Append(" select * from emr_consent_form_records where ipdno=c.ipdno ");
            sb.Append(" union ");
            sb.Append(" select * from emr_consultation_note where ipdno=c.ipdno ");
            sb.Append(" union ");
            sb.Append(" select * from emr_pain_scoring_chart where ipdno=c.ipdno ");
            sb.Append(" union ");
            sb.Append(" select * from emr_encounter_form where ipdno=c.ipdno ");
            sb.Append(" )a)as counts from member a   ");
            // Inpatient is joined the same way registration is above, and the hospid filter below
            // limits these rows to the same patient.
            sb.Append(" right join Inpatient c on  a.hospid=c.hospid  ");
            sb.Append(" where a.hospid=@hospid ");
            // ORDER BY applies to the whole combined result, so registration and Inpatient rows
            // are interleaved by date. The name ddate comes from the first half's column list.
            sb.Append(" order by ddate ");
            sb.Append(" end ");
            sb.Append("  ");


            try
            {
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString());
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EMRPatientHistoryByHospid", 1, "Success", "api/EMRPatientHistoryByHospid", 601);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EMRPatientHistoryByHospid", 0, ex.Message, "api/EMRPatientHistoryByHospid", 601);
            }
        }
    }
}
