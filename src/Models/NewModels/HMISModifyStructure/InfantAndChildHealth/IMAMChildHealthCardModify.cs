/*
 * Sets up the database side of one child health card: two tables and four stored procedures that
 * insert and read its rows, all built as SQL text and run through
 * DapperHelper.ExecuteSqlStatement. DropProc removes the procedures first, because CREATE
 * PROCEDURE fails in SQL Server when a procedure of that name already exists, so it must run
 * before the create methods. TableCreate only needs to run once, and the member table with its
 * hospid column must already exist. Every failure is caught in the method itself: the drop and
 * table steps only write to the console, while each create step also posts a success or failure
 * entry through SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.UI;

namespace belmedor.api.Belmedor.Models.NewModels.HMISModifyStructure.InfantAndChildHealth
{
    /// <summary>
    /// Holds no fields; each method builds its own SQL in a fresh StringBuilder, so the methods
    /// share no state and only their call order matters.
    /// </summary>
    public class IMAMChildHealthCardModify
    {

        #region drop procedures

        /// <summary>
        /// Sends five separate if-exists/drop batches, one per procedure, so a failure on one does
        /// not stop the rest from being tried.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  if exists (select name from sys.procedures  ");
            // LIKE with % on both sides makes the test true for any procedure whose name contains
            // this text, not only an exact match.
            sb.Append("  where (name like '%sp_ImamChildInsert%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_ImamChildInsert   ");
            sb.Append("  end  ");
            // A failed drop is only written to the console; no log entry is posted and the method
            // carries on with the next batch.
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            // Clear empties the builder so the next batch does not carry the previous drop
            // statement along with it.
            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_ImamChildGet%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_ImamChildGet   ");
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
            sb.Append("  where (name like '%sp_ImamChildDetailsInsert%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_ImamChildDetailsInsert   ");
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
            sb.Append("  where (name like '%sp_ImamChildDetailsUpdate%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_ImamChildDetailsUpdate   ");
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
            sb.Append("  where (name like '%sp_ImamChildDetailsGet%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_ImamChildDetailsGet   ");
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
        #endregion

        #region tables
        /// <summary>
        /// Both CREATE TABLE statements go in one batch and one try, so if either table already
        /// exists the error only reaches the console.
        /// </summary>
        public void TableCreate()
        {
            StringBuilder sb = new StringBuilder();


            sb.Append("  ");
            sb.Append(" create table imam_child( ");
            // The foreign key means each hospid inserted later must already exist in
            // member.hospid, or the insert procedure raises an error.
            sb.Append(" hospid int foreign key references member(hospid), ");
            // No primary key or unique constraint is declared, so one hospid can hold several rows
            // in either table.
            sb.Append(" ddate datetime, ");
            sb.Append(" swelling_2leg bit, ");
            sb.Append(" muac bit, ");
            sb.Append(" z_score bit, ");
            sb.Append(" height_in_cm float, ");
            sb.Append(" weight_in_kg float, ");
            sb.Append(" rutf varchar(20) ");
            sb.Append(" ); ");


            sb.Append("  ");
            sb.Append(" create table imam_child_details( ");
            sb.Append(" hospid int foreign key references member(hospid), ");
            sb.Append(" vaccine_refer int, ");
            sb.Append(" vaccine_date datetime, ");
            sb.Append(" discharge_result int, ");
            sb.Append(" discharge_date datetime ");
            sb.Append(" ); ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

        }

        #endregion

        #region create procedure
        /// <summary>
        /// Creates sp_ImamChildInsert, which adds one row to imam_child inside a transaction, then
        /// logs the outcome.
        /// </summary>
        public void ImamChildInsert()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE PROCEDURE sp_ImamChildInsert   ");
            sb.Append(" (   ");
            sb.Append("     @hospid INT,   ");
            sb.Append("     @ddate DATETIME,   ");
            sb.Append("     @swelling_2leg BIT,   ");
            sb.Append("     @muac BIT,   ");
            sb.Append("     @z_score BIT,   ");
            sb.Append("     @height_in_cm FLOAT,   ");
            sb.Append("     @weight_in_kg FLOAT,   ");
            sb.Append("     @rutf VARCHAR(20)   ");
            sb.Append(" )   ");
            sb.Append(" AS   ");
            sb.Append(" BEGIN   ");
            sb.Append(" begin try  ");
            // Wrapping the single INSERT in a transaction lets the catch block roll back whatever
            // the failed statement left open.
            sb.Append("    begin transaction  ");
            sb.Append("    ");
            sb.Append("        ");
            sb.Append("     INSERT INTO imam_child (hospid, ddate, swelling_2leg, muac, z_score, height_in_cm, weight_in_kg, rutf)   ");
            sb.Append("     VALUES (@hospid, @ddate, @swelling_2leg, @muac, @z_score, @height_in_cm, @weight_in_kg, @rutf);   ");
            sb.Append("        ");
            sb.Append("  commit transaction  ");
            sb.Append(" end try  ");
            sb.Append("  begin catch  ");
            sb.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sb.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            // Severity 16 passes the original error message back to the caller as an error; it
            // does not end the batch, so the rollback below still runs.
            sb.Append("     raiserror(@err_msg,16,1)   ");
            sb.Append("     ");
            sb.Append("  rollback transaction ");
            sb.Append("     ");
            sb.Append(" end catch ");
            sb.Append(" END;   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                // The log call gets status 1 with "Success" here and 0 with the exception text in
                // the catch below, along with the procedure name and its API route.
                SharedModify.PostModifyLog("sp_ImamChildInsert", 1, "Success", "api/HMIS/IMAMChildAdmissionInsert",560);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ImamChildInsert", 0, ex.Message, "api/HMIS/IMAMChildAdmissionInsert", 560);
            }
        }

        /// <summary>
        /// Creates sp_ImamChildGet, which returns every imam_child column and row for one hospid,
        /// or an empty result when none match.
        /// </summary>
        public void ImamChildGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_ImamChildGet @hospid int ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(" select * from imam_child where hospid=@hospid ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_ImamChildGet", 1, "Success", "api/HMIS/IMAMChildAdmissionGet", 560);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ImamChildGet", 0, ex.Message, "api/HMIS/IMAMChildAdmissionGet", 560);
            }

        }

        /// <summary>
        /// Creates sp_ImamChildDetailsInsert; since imam_child_details has no key, calling it twice
        /// for one hospid stores two rows.
        /// </summary>
        public void ImamChildDetailsInsert()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE PROCEDURE sp_ImamChildDetailsInsert   ");
            sb.Append(" (   ");
            sb.Append("     @hospid INT,   ");
            sb.Append("     @vaccine_refer INT,   ");
            sb.Append("     @vaccine_date DATETIME,   ");
            sb.Append("     @discharge_result INT,   ");
            sb.Append("     @discharge_date DATETIME   ");
            sb.Append(" )   ");
            sb.Append(" AS   ");
            sb.Append(" BEGIN   ");
            sb.Append(" begin try  ");
            sb.Append("    begin transaction  ");
            sb.Append("    ");
            sb.Append("       ");
            // Column order in the INSERT list matches the VALUES list one to one; both must change
            // together if a column is added.
            sb.Append("     INSERT INTO imam_child_details (hospid, vaccine_refer, vaccine_date, discharge_result, discharge_date)   ");
            sb.Append("     VALUES (@hospid, @vaccine_refer, @vaccine_date, @discharge_result, @discharge_date);   ");
            sb.Append("    ");
            sb.Append("  commit transaction  ");
            sb.Append(" end try  ");
            sb.Append("  begin catch  ");
            sb.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sb.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            sb.Append("     raiserror(@err_msg,16,1)   ");
            sb.Append("     ");
            sb.Append("  rollback transaction ");
            sb.Append("     ");
            sb.Append(" end catch ");
            sb.Append(" END; ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_ImamChildDetailsInsert", 1, "Success", "api/HMIS/ChildVaccineandDischargeInsert", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ImamChildDetailsInsert", 0, ex.Message, "api/HMIS/ChildVaccineandDischargeInsert", 560);
            }
        }

        /// <summary>
        /// Creates sp_ImamChildDetailsUpdate, which overwrites the four detail columns on every row
        /// whose hospid matches.
        /// </summary>
        public void ImamChildDetailsUpdate()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("    ");
            sb.Append(" CREATE PROCEDURE sp_ImamChildDetailsUpdate   ");
            sb.Append(" (   ");
            sb.Append("     @hospid INT,   ");
            sb.Append("     @vaccine_refer INT,   ");
            sb.Append("     @vaccine_date DATETIME,   ");
            sb.Append("     @discharge_result INT,   ");
            sb.Append("     @discharge_date DATETIME   ");
            sb.Append(" )   ");
            sb.Append(" AS   ");
            sb.Append(" BEGIN   ");
            sb.Append(" begin try  ");
            sb.Append("    begin transaction  ");
            sb.Append("    ");
            sb.Append("        ");
            sb.Append("    ");
            sb.Append("     UPDATE imam_child_details   ");
            sb.Append("     SET vaccine_refer = @vaccine_refer,   ");
            sb.Append("         vaccine_date = @vaccine_date,   ");
            sb.Append("         discharge_result = @discharge_result,   ");
            sb.Append("         discharge_date = @discharge_date   ");
            // If no row has this hospid the UPDATE touches zero rows, raises no error and the
            // transaction still commits.
            sb.Append("     WHERE hospid = @hospid;   ");
            sb.Append("        ");
            sb.Append("    ");
            sb.Append("  commit transaction  ");
            sb.Append(" end try  ");
            sb.Append("  begin catch  ");
            sb.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sb.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            sb.Append("     raiserror(@err_msg,16,1)   ");
            sb.Append("     ");
            sb.Append("  rollback transaction ");
            sb.Append("     ");
            sb.Append(" end catch ");
            sb.Append(" END;   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_ImamChildDetailsUpdate", 1, "Success", "api/HMIS/ChildVaccineandDischargeUpdate", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ImamChildDetailsUpdate", 0, ex.Message, "api/HMIS/ChildVaccineandDischargeUpdate", 560);
            }
        }

        /// <summary>
        /// Creates sp_ImamChildDetailsGet, which returns all imam_child_details rows for one
        /// hospid.
        /// </summary>
        public void ImamChildDetailsGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_ImamChildDetailsGet @hospid int ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(" select * from imam_child_details where hospid=@hospid ");
            sb.Append(" end ");
            sb.Append("    ");
            sb.Append("    ");
            // As with the other create methods, an existing procedure of this name makes the
            // CREATE fail and is reported only through the console and the log.
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_ImamChildDetailsGet", 1, "Success", "api/HMIS/ChildVaccineandDischargeGet", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ImamChildDetailsGet", 0, ex.Message, "api/HMIS/ChildVaccineandDischargeGet", 560);
            }
        }
        #endregion


    }
}
