/*
 * Builds SQL Server DDL as text and runs it through DapperHelper.ExecuteSqlStatement to set up
 * storage for a face sheet record and its treatment visits, keyed by hospid. The storage is two
 * tables and four stored procedures that insert and read rows. DropProc removes the four
 * procedures first so the creation methods can run again, because CREATE PROCEDURE fails when a
 * procedure of that name already exists. TableCreate has no drop step, so it only succeeds on a
 * database that lacks both tables. Every method catches its own exceptions and writes them to the
 * console, and the procedure methods also post a log entry through SharedModify.PostModifyLog, so
 * no failure reaches the caller.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.HMISModifyStructure.FamilyHealth
{
    /// <summary>
    /// Holds no state: each method builds and runs its own StringBuilder, so the only ordering that
    /// matters is drop before create, and tables before the procedures that read or write them are
    /// called.
    /// </summary>
    public class FaceSheetModify
    {
        /// <summary>
        /// Sends four separate conditional drop batches, one per procedure, each guarded by a
        /// lookup in sys.procedures so that a procedure that is not there is skipped instead of
        /// raising an error.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();

            // sys.procedures lists only the procedures of the database the batch runs in, so both
            // the check and the drop act on that database.
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_FaceSheetDetailsGet%' )  ");
            #region 
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_FaceSheetDetailsGet   ");
            sb.Append("  end  ");
            // Each batch has its own try, so a failed drop is written to the console and the
            // remaining drops still run; no PostModifyLog entry is written for drops.
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            } 
            #endregion
            // Clear empties the builder so the next batch does not also carry the previous drop
            // statement.
            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_FaceSheetInsert%' )  ");
            #region 
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_FaceSheetInsert   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            } 
            #endregion
            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_FaceSheetTreatmentDetailsGet%' )  ");
            #region 
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_FaceSheetTreatmentDetailsGet   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            } 
            #endregion
            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_FaceSheetTreatmentInsert%' )  ");
            #region
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_FaceSheetTreatmentInsert   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            } 
            #endregion
        }

        /// <summary>
        /// Creates face_sheet and face_sheet_treatment in a single batch. Neither table has a
        /// primary key or unique constraint, so the insert procedures can store several rows for
        /// one hospid and the get procedures return all of them. A failure here, for example when a
        /// table already exists, is only printed and is not logged.
        /// </summary>
        public void TableCreate()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create table face_sheet( "); 
            // hospid is the only column the procedures filter on, and it ties a face sheet to its
            // treatment rows by equal value only, because no foreign key is declared between the
            // two tables.
            sb.Append(" hospid int, ");
            sb.Append(" son_count int, ");
            sb.Append(" daughter_count int, ");
            // Ages are kept in four fixed columns per sex, so at most four sons and four daughters
            // have an age stored, whatever son_count or daughter_count holds; a son_count of 6
            // still leaves room for only son1_age to son4_age.
            sb.Append(" son1_age int, ");
            sb.Append(" son2_age int, ");
            sb.Append(" son3_age int, ");
            sb.Append(" son4_age int, ");
            sb.Append(" daughter1_age int, ");
            sb.Append(" daughter2_age int, ");
            sb.Append(" daughter3_age int, ");
            sb.Append(" daughter4_age int, ");
            sb.Append(" birth_remarks varchar(200), ");
            // last_menstruation and start_date are datetime, and the insert procedure uses the
            // same type for their parameters, so any time part passed in is stored as given.
            sb.Append(" last_menstruation datetime, ");
            sb.Append(" pills bit, ");
            sb.Append(" depoprovera bit, ");
            sb.Append(" iucd bit, ");
            sb.Append(" implant bit, ");
            sb.Append(" sayanapress bit, ");
            sb.Append(" others_contraceptive varchar(50), ");
            sb.Append(" contraceptive_not_used bit, ");
            sb.Append(" child_birth bit, ");
            sb.Append(" health_problems bit, ");
            sb.Append(" unnecessary bit, ");
            sb.Append(" others varchar(100), ");
            sb.Append(" leg_swell_and_fast_breathing bit, ");
            sb.Append(" leg_swell_and_pain bit, ");
            sb.Append(" monthly_menstruation bit, ");
            sb.Append(" bleeding bit, ");
            // bleeding_qty holds at most 5 characters; the matching procedure parameter is
            // VARCHAR(5), so longer text passed to sp_FaceSheetInsert is cut to 5 characters when
            // it is assigned to the parameter.
            sb.Append(" bleeding_qty varchar(5), ");
            sb.Append(" jaundice bit, ");
            sb.Append(" diabetes bit, ");
            sb.Append(" severe_headache bit, ");
            sb.Append(" breasts_lumps bit, ");
            sb.Append(" lower_abdominal_pain bit, ");
            sb.Append(" water_discharge bit, ");
            sb.Append(" uterus_checkup bit, ");
            sb.Append(" contraceptive_name varchar(50), ");
            sb.Append(" start_date datetime, ");
            sb.Append(" doctor_name varchar(50), ");
            // The last column has no trailing comma because the closing parenthesis follows; the
            // blank appends after it only add spaces to the batch.
            sb.Append(" contraceptive_remarks varchar(100) "); 
            sb.Append(" ); ");
            sb.Append("  ");
            sb.Append("  ");
            sb.Append("  ");
            // The second CREATE TABLE runs in the same batch as the first, separated only by the
            // semicolon and whitespace.
            sb.Append(" create table   face_sheet_treatment( ");
            sb.Append(" hospid int, ");
            sb.Append(" ddate datetime, ");
            sb.Append(" complain varchar(max), ");
            sb.Append(" treatment varchar(max), ");
            sb.Append(" return_date datetime ");
            sb.Append(" ); ");
            sb.Append("  ");
            sb.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates sp_FaceSheetDetailsGet, which returns every face_sheet column for the given
        /// hospid; because the table has no key, the result can hold zero, one or several rows.
        /// </summary>
        public void FaceSheetDetailsGet()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("    ");
            // Each procedure is sent in its own call because SQL Server requires CREATE PROCEDURE
            // to be the only statement in its batch; the leading spaces do not count as a
            // statement.
            sb.Append(" create proc sp_FaceSheetDetailsGet @hospid int   ");
            sb.Append(" as   ");
            sb.Append(" begin    ");
            sb.Append(" select * from face_sheet where hospid=@hospid   ");
            sb.Append(" end ");

            try
            {
                // On success the log gets status 1 with "Success", and in the catch it gets status
                // 0 with the exception text; the procedure name, route text and the number 560 are
                // the same in both branches.
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_FaceSheetDetailsGet", 1, "Success", "api/HMIS/FaceSheetDetailsGet", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_FaceSheetDetailsGet", 0, ex.Message, "api/HMIS/FaceSheetDetailsGet", 560);
            }
        }

        /// <summary>
        /// Creates sp_FaceSheetInsert, which takes one parameter per face_sheet column in table
        /// order and always adds a new row; it never replaces an existing row for the same hospid.
        /// </summary>
        public void FaceSheetInsert()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("    ");
            sb.Append(" CREATE PROCEDURE sp_FaceSheetInsert    ");
            sb.Append("     @hospid INT,   ");
            sb.Append("     @son_count INT,   ");
            sb.Append("     @daughter_count INT,   ");
            sb.Append("     @son1_age INT,   ");
            sb.Append("     @son2_age INT,   ");
            sb.Append("     @son3_age INT,   ");
            sb.Append("     @son4_age INT,   ");
            sb.Append("     @daughter1_age INT,   ");
            sb.Append("     @daughter2_age INT,   ");
            sb.Append("     @daughter3_age INT,   ");
            sb.Append("     @daughter4_age INT,   ");
            sb.Append("     @birth_remarks VARCHAR(200),   ");
            sb.Append("     @last_menstruation DATETIME,   ");
            sb.Append("     @pills BIT,   ");
            sb.Append("     @depoprovera BIT,   ");
            sb.Append("     @iucd BIT,   ");
            sb.Append("     @implant BIT,   ");
            sb.Append("     @sayanapress BIT,   ");
            sb.Append("     @others_contraceptive VARCHAR(50),   ");
            sb.Append("     @contraceptive_not_used BIT,   ");
            sb.Append("     @child_birth BIT,   ");
            sb.Append("     @health_problems BIT,   ");
            sb.Append("     @unnecessary BIT,   ");
            sb.Append("     @others VARCHAR(100),   ");
            sb.Append("     @leg_swell_and_fast_breathing BIT,   ");
            sb.Append("     @leg_swell_and_pain BIT,   ");
            sb.Append("     @monthly_menstruation BIT,   ");
            sb.Append("     @bleeding BIT,   ");
            sb.Append("     @bleeding_qty VARCHAR(5),   ");
            sb.Append("     @jaundice BIT,   ");
            sb.Append("     @diabetes BIT,   ");
            sb.Append("     @severe_headache BIT,   ");
            sb.Append("     @breasts_lumps BIT,   ");
            sb.Append("     @lower_abdominal_pain BIT,   ");
            sb.Append("     @water_discharge BIT,   ");
            sb.Append("     @uterus_checkup BIT,   ");
            sb.Append("     @contraceptive_name VARCHAR(50),   ");
            sb.Append("     @start_date DATETIME,   ");
            sb.Append("     @doctor_name VARCHAR(50),   ");
            sb.Append("     @contraceptive_remarks VARCHAR(100)   ");
            sb.Append(" AS   ");
            sb.Append(" BEGIN   ");

            // The insert runs inside TRY with an explicit transaction; on failure the CATCH block
            // re-raises the original message at severity 16, which reaches the client as an error,
            // and rolls the transaction back.
            sb.Append(" begin try ");
            sb.Append(" begin transaction ");
            sb.Append("     INSERT INTO face_sheet (   ");
            sb.Append("         hospid, son_count, daughter_count, son1_age, son2_age, son3_age, son4_age,   ");
            sb.Append("         daughter1_age, daughter2_age, daughter3_age, daughter4_age, birth_remarks,   ");
            sb.Append("         last_menstruation, pills, depoprovera, iucd, implant, sayanapress,   ");
            sb.Append("         others_contraceptive, contraceptive_not_used, child_birth, health_problems,   ");
            sb.Append("         unnecessary, others, leg_swell_and_fast_breathing, leg_swell_and_pain,   ");
            sb.Append("         monthly_menstruation, bleeding, bleeding_qty, jaundice, diabetes,   ");
            sb.Append("         severe_headache, breasts_lumps, lower_abdominal_pain, water_discharge,   ");
            sb.Append("         uterus_checkup, contraceptive_name, start_date, doctor_name, contraceptive_remarks   ");
            sb.Append("     )   ");
            sb.Append("     VALUES (   ");
            sb.Append("         @hospid, @son_count, @daughter_count, @son1_age, @son2_age, @son3_age, @son4_age,   ");
            sb.Append("         @daughter1_age, @daughter2_age, @daughter3_age, @daughter4_age, @birth_remarks,   ");
            sb.Append("         @last_menstruation, @pills, @depoprovera, @iucd, @implant, @sayanapress,   ");
            sb.Append("         @others_contraceptive, @contraceptive_not_used, @child_birth, @health_problems,   ");
            sb.Append("         @unnecessary, @others, @leg_swell_and_fast_breathing, @leg_swell_and_pain,   ");
            sb.Append("         @monthly_menstruation, @bleeding, @bleeding_qty, @jaundice, @diabetes,   ");
            sb.Append("         @severe_headache, @breasts_lumps, @lower_abdominal_pain, @water_discharge,   ");
            sb.Append("         @uterus_checkup, @contraceptive_name, @start_date, @doctor_name, @contraceptive_remarks   ");
            sb.Append("     );   ");
            sb.Append(" commit transaction ");
            sb.Append(" end try ");
            sb.Append(" begin catch ");
            // ERROR_NUMBER and ERROR_STATE are read into variables, but only the message is passed
            // to raiserror, which reports a plain message string under error number 50000 with
            // state 1 instead of the original number and state.
            sb.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sb.Append(" select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE() ");
            sb.Append(" raiserror(@err_msg,16,1) ");
            sb.Append(" rollback transaction ");
            sb.Append(" end catch ");
            sb.Append(" END ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_FaceSheetInsert", 1, "Success", "api/HMIS/FaceSheetInsert", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_FaceSheetInsert", 0, ex.Message, "api/HMIS/FaceSheetInsert", 560);
            }
        }

        /// <summary>
        /// Creates sp_FaceSheetTreatmentDetailsGet, which returns all treatment rows for a hospid;
        /// the select has no ORDER BY, so the rows come back in no guaranteed order.
        /// </summary>
        public void FaceSheetTreatmentGet()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("    ");
            sb.Append(" create proc sp_FaceSheetTreatmentDetailsGet @hospid int   ");
            sb.Append(" as   ");
            sb.Append(" begin    ");
            sb.Append(" select * from face_sheet_treatment where hospid=@hospid   ");
            sb.Append(" end   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_FaceSheetTreatmentDetailsGet", 1, "Success", "api/HMIS/FaceSheetTreatmentDetailsGet", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_FaceSheetTreatmentDetailsGet", 0, ex.Message, "api/HMIS/FaceSheetTreatmentDetailsGet", 560);
            }
        }

        /// <summary>
        /// Creates sp_FaceSheetTreatmentInsert, which adds one treatment row per call using the
        /// same TRY/CATCH and transaction pattern as sp_FaceSheetInsert; complain and treatment are
        /// VARCHAR(MAX), so their text is not cut to a fixed length.
        /// </summary>
        public void FaceSheetTreatmentInsert()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(" create proc sp_FaceSheetTreatmentInsert    ");
            sb.Append("     @hospid INT,   ");
            sb.Append("     @ddate DATETIME,   ");
            sb.Append("     @complain VARCHAR(MAX),   ");
            sb.Append("     @treatment VARCHAR(MAX),   ");
            sb.Append("     @return_date DATETIME   ");
            sb.Append(" AS   ");
            sb.Append(" BEGIN   ");
            sb.Append(" begin try ");
            sb.Append(" begin transaction ");
            sb.Append("     INSERT INTO face_sheet_treatment (   ");
            sb.Append("         hospid, ddate, complain, treatment, return_date   ");
            sb.Append("     )   ");
            sb.Append("     VALUES (   ");
            sb.Append("         @hospid, @ddate, @complain, @treatment, @return_date   ");
            sb.Append("     );   ");
            sb.Append(" commit transaction ");
            sb.Append(" end try ");
            sb.Append(" begin catch ");
            sb.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sb.Append(" select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE() ");
            sb.Append(" raiserror(@err_msg,16,1) ");
            sb.Append(" rollback transaction ");
            sb.Append(" end catch ");
            sb.Append(" END   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_FaceSheetTreatmentInsert", 1, "Success", "api/HMIS/FaceSheetTreatmentInsert", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_FaceSheetTreatmentInsert", 0, ex.Message, "api/HMIS/FaceSheetTreatmentInsert", 560);
            }
        }
    }
}
