/*
 * Creates the SQL Server objects behind pac_details records: the table and three stored procedures
 * that insert, update and select rows by hospid. Each method builds a T-SQL batch in a
 * StringBuilder and runs it through DapperHelper.ExecuteSqlStatement with no parameters. DropProc
 * has to run before the three CREATE PROCEDURE methods, because CREATE PROCEDURE fails when a
 * procedure of that name already exists. Failures never reach the caller: each method catches the
 * exception and writes it to the console, and the procedure methods also send a status record
 * through SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.HMISModifyStructure.FamilyHealth
{
    /// <summary>
    /// Holds no state, so each public method can be called on its own, as long as the order in the
    /// overview is kept.
    /// </summary>
    public class PostAbortionCareClientCardModify
    {
        /// <summary>
        /// Removes the three procedures so the create methods can rebuild them; this method posts
        /// no log entry.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();

            // The LIKE pattern matches any procedure whose name contains the text, but the DROP
            // names the exact procedure. If only sp_PACDetailsInsertOld existed, the check would
            // pass, the drop would fail, and the catch below would print the error.
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_PACDetailsInsert%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_PACDetailsInsert   ");
            sb.Append("  end  ");

            // Each drop has its own try, so a failure on one procedure does not stop the next one
            // from being dropped.
            try
            {
                global::belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);
            }
            catch (Exception e)
            {
                Console.Write(" Error info:" + e.Message);
            }

            // Clears the builder before it is reused, so the next batch does not carry the
            // previous drop statement.
            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_PACDetailsUpdate%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_PACDetailsUpdate   ");
            sb.Append("  end  ");

            try
            {
                global::belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);
            }
            catch (Exception e)
            {
                Console.Write(" Error info:" + e.Message);
            }

            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_PACDetailsSelctByHospid%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_PACDetailsSelctByHospid   ");
            sb.Append("  end  ");

            try
            {
                global::belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);
            }
            catch (Exception e)
            {
                Console.Write(" Error info:" + e.Message);
            }

       }

        /// <summary>
        /// Creates the table with no existence check, so a second run raises an error that the
        /// catch only writes to the console. The statement does not define a primary key, so
        /// several rows may share one hospid.
        /// </summary>
        public void TableCreate()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(" create table  pac_details( ");
            // The foreign key needs a member table with hospid as a key to exist already, or the
            // CREATE fails.
            sb.Append(" hospid int foreign key references member(hospid), ");
            sb.Append(" medical_surgical_history varchar(200), ");
            sb.Append(" medication_allergy varchar(200), ");
            sb.Append(" complaint varchar(200), ");
     
            sb.Append(" diagnosis varchar(max), ");
            sb.Append(" treatment varchar(max), ");
            sb.Append(" pain_management varchar(50), ");
            sb.Append(" misoprostol varchar(50), ");
            sb.Append(" discharge_date datetime, ");
            sb.Append(" discharge_instruction varchar(max), ");
            sb.Append(" followup_date datetime, ");
            sb.Append(" ); ");
            sb.Append("  ");



            // Swallows the error, so callers cannot tell whether the table now exists.
            try
            {
                global::belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);
            }
            catch (Exception e)
            {
                Console.Write(" Error info:" + e.Message);
            }

       }

        /// <summary>
        /// Creates a procedure that adds one pac_details row from eleven parameters, given in the
        /// same order as the column list.
        /// </summary>
        public void PACDetailsInsert()
        {
            StringBuilder sb = new StringBuilder();

            // CREATE PROCEDURE has to be the first statement in its batch, so the text starts with
            // only whitespace before it.
            sb.Append("    ");
            sb.Append(" CREATE PROCEDURE   sp_PACDetailsInsert    ");
            sb.Append("     @hospid INT,   ");
            sb.Append("  @medical_surgical_history varchar(200),   ");
            sb.Append("  @medication_allergy varchar(200),   ");
            sb.Append("  @complaint varchar(200),   ");

        
            sb.Append("     @diagnosis VARCHAR(MAX),   ");
            sb.Append("     @treatment VARCHAR(MAX),   ");
            sb.Append("     @pain_management VARCHAR(50),   ");
            sb.Append("     @misoprostol VARCHAR(50),   ");
            sb.Append("     @discharge_date DATETIME,   ");
            sb.Append("     @discharge_instruction VARCHAR(MAX),   ");
            sb.Append("     @followup_date DATETIME   ");
            sb.Append(" AS   ");
            sb.Append(" BEGIN   ");
            // The single INSERT runs inside an explicit transaction that is committed only when it
            // succeeds.
            sb.Append(" begin try    ");
            sb.Append("    begin transaction    ");
            sb.Append("     INSERT INTO pac_details (   ");
            sb.Append("         hospid, medical_surgical_history,medication_allergy,complaint,diagnosis, treatment, pain_management, misoprostol, discharge_date, discharge_instruction, followup_date   ");
            sb.Append("     )   ");
            sb.Append("     VALUES (   ");
            sb.Append("         @hospid,@medical_surgical_history,@medication_allergy,@complaint, @diagnosis, @treatment, @pain_management, @misoprostol, @discharge_date, @discharge_instruction, @followup_date   ");
            sb.Append("     );   ");
            

            sb.Append("  commit transaction   ");
            sb.Append(" end try    ");
            // Reads the error details, then RAISERROR re-raises the message at severity 16, so the
            // calling client gets an error, and then the transaction is rolled back. The number
            // and state are captured but not used in the raised error.
            sb.Append("  begin catch    ");
            sb.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            sb.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            sb.Append("     raiserror(@err_msg,16,1)   ");
            sb.Append("     ");
            sb.Append("  rollback transaction   ");
            sb.Append("     ");
            sb.Append(" end catch   ");
            sb.Append(" END   ");

            // The log entry carries the procedure name, status 1 with "Success" or status 0 with
            // the exception message, and a route string.
            try
            {
                global::belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);
                SharedModify.PostModifyLog("sp_PACDetailsInsert", 1, "Success", "api/HMIS/PACDetailsInsert", 560);
            }
            catch (Exception e)
            {
                // The exception is written to the console and logged, but it is not rethrown.
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_PACDetailsInsert", 0, e.Message, "api/HMIS/PACDetailsInsert", 560);
            }

        }

        /// <summary>
        /// Creates a procedure that overwrites every column except hospid, using the parameters, on
        /// rows whose hospid matches.
        /// </summary>
        public void PACDetailsUpdate()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("    ");
            sb.Append(" CREATE PROCEDURE  sp_PACDetailsUpdate    ");
            sb.Append("     @hospid INT,   ");
            sb.Append("  @medical_surgical_history varchar(200),   ");
            sb.Append("  @medication_allergy varchar(200),   ");
            sb.Append("  @complaint varchar(200),   ");
    
            sb.Append("     @diagnosis VARCHAR(MAX),   ");
            sb.Append("     @treatment VARCHAR(MAX),   ");
            sb.Append("     @pain_management VARCHAR(50),   ");
            sb.Append("     @misoprostol VARCHAR(50),   ");
            sb.Append("     @discharge_date DATETIME,   ");
            sb.Append("     @discharge_instruction VARCHAR(MAX),   ");
            sb.Append("     @followup_date DATETIME   ");
            sb.Append(" AS   ");
            sb.Append(" BEGIN   ");
            sb.Append(" begin try    ");
            sb.Append("    begin transaction    ");
            // Every column is set, so a NULL argument clears the stored value instead of leaving
            // it as it was.
            sb.Append("     UPDATE pac_details   ");
            sb.Append("     SET    ");
            sb.Append("   medical_surgical_history=@medical_surgical_history,   ");
            sb.Append("   medication_allergy=@medication_allergy,   ");
            sb.Append("   complaint=@complaint,   ");
        
            sb.Append("   diagnosis = @diagnosis,   ");
            sb.Append("         treatment = @treatment,   ");
            sb.Append("         pain_management = @pain_management,   ");
            sb.Append("         misoprostol = @misoprostol,   ");
            sb.Append("         discharge_date = @discharge_date,   ");
            sb.Append("         discharge_instruction = @discharge_instruction,   ");
            sb.Append("         followup_date = @followup_date   ");
            // Updates all rows with this hospid. If none match, the procedure changes nothing and
            // raises no error.
            sb.Append("     WHERE hospid = @hospid;   ");
            sb.Append("  commit transaction   ");
            sb.Append(" end try    ");
            sb.Append("  begin catch    ");
            sb.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            sb.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            sb.Append("     raiserror(@err_msg,16,1)   ");
            sb.Append("     ");
            sb.Append("  rollback transaction   ");
            sb.Append("     ");
            sb.Append(" end catch   ");
            sb.Append(" END ");

            // Logging follows the same pattern as the insert procedure, under this procedure's own
            // name and route.
            try
            {
                global::belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);
                SharedModify.PostModifyLog("sp_PACDetailsUpdate", 1, "Success", "api/HMIS/PACDetailsUpdate", 560);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_PACDetailsUpdate", 0, e.Message, "api/HMIS/PACDetailsUpdate", 560);

            }

        }

        /// <summary>
        /// Creates the read procedure, keeping the name spelling that DropProc checks for and
        /// drops.
        /// </summary>
        public void PACDetailsSelctByHospid()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("    ");
            sb.Append(" CREATE PROCEDURE sp_PACDetailsSelctByHospid    ");
            sb.Append("     @hospid INT   ");
            sb.Append(" AS   ");
            sb.Append(" BEGIN   ");
            // SELECT * returns every column, and every row for the hospid, because the table does
            // not stop duplicate hospid values.
            sb.Append("     SELECT *   ");
            sb.Append("     FROM pac_details   ");
            sb.Append("     WHERE hospid = @hospid;   ");
            sb.Append(" END   ");
            sb.Append("    ");

            try
            {
                // This procedure has no transaction or TRY/CATCH, so a read error goes straight
                // back to the caller when the procedure runs.
                global::belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);
                SharedModify.PostModifyLog("sp_PACDetailsSelctByHospid", 1, "Success", "api/HMIS/PACDetailsGet", 560);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_PACDetailsSelctByHospid", 0, e.Message, "api/HMIS/PACDetailsGet", 560);

            }

        }



    }
}
