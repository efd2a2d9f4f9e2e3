/*
 * Creates the SQL Server objects behind a maternal and newborn health card: five tables
 * (prev_pregnancy, lab_test, preg_details, childbirth_details, pnc_details) plus stored procedures
 * that insert rows, fetch rows by hospid and, for childbirth_details, update them. Each public
 * method builds one T-SQL batch in a StringBuilder and runs it through
 * DapperHelper.ExecuteSqlStatement. Errors are caught and written to the console, and procedure
 * creation is also recorded through SharedModify.PostModifyLog. DropProc has to run before the
 * procedure-creating methods, because CREATE PROCEDURE fails on an existing name. The table
 * methods have no existence check and succeed only the first time.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.HMISModifyStructure.FamilyHealth
{
    /// <summary>
    /// The class has no fields and shares no state between calls: every method makes its own
    /// StringBuilder and sends its own batch. The order of calls is left to the caller. Procedures
    /// that already exist must be dropped through DropProc before their create method runs again. A
    /// table must be created before rows can be inserted through its procedure, even though SQL
    /// Server accepts a procedure that names a table not yet created.
    /// </summary>
    public class MaternalNewbornHealthCardModify
    {

        /// <summary>
        /// Sends eleven separate guarded drop batches, one for each procedure name the create
        /// methods below use, so all of them can be recreated afterwards. A procedure that does not
        /// exist is simply skipped by its IF EXISTS test. Failures here reach only the console, not
        /// PostModifyLog, so a drop that fails leaves no entry in the modify log and the matching
        /// create later logs status 0.
        /// </summary>
        public void DropProc()
        {
            // One builder serves all eleven batches; it is emptied with Clear before each new
            // batch is appended.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("  if exists (select name from sys.procedures  ");
            // The % on both sides turns the existence test into a contains-match on the procedure
            // name, and in LIKE the underscore matches any single character. The DROP below names
            // the procedure exactly, so only the procedure with exactly that name is removed.
            sbSql.Append("  where (name like '%sp_PreviousPregnancyDetailsInsert%' )  ");
            sbSql.Append("  )  ");
            sbSql.Append("  begin  ");
            sbSql.Append("  drop proc sp_PreviousPregnancyDetailsInsert   ");
            sbSql.Append("  end  ");
            // Each drop has its own try block so that an error in one batch does not stop the
            // batches that follow it.
            try
            {
                // No parameter object is passed because the batch has no placeholders; all names
                // are literal text in the SQL.
                DapperHelper.ExecuteSqlStatement(sbSql.ToString(), null);
            }
            catch (Exception ex)
            {
                // The exception is swallowed after writing its message, so the caller of DropProc
                // cannot tell that a drop failed.
                Console.Write(" Error info:" + ex.Message);
            }
            // Without Clear the next ToString would still contain the previous IF EXISTS block, so
            // that earlier drop would be sent again together with the new one.
            sbSql.Clear();
            sbSql.Append("  if exists (select name from sys.procedures  ");
            sbSql.Append("  where (name like '%sp_PreviousPregnancyDetailsGet%' )  ");
            sbSql.Append("  )  ");
            sbSql.Append("  begin  ");
            sbSql.Append("  drop proc sp_PreviousPregnancyDetailsGet   ");
            sbSql.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            sbSql.Clear();
            sbSql.Append("  if exists (select name from sys.procedures  ");
            sbSql.Append("  where (name like '%sp_LabTestInsert%' )  ");
            sbSql.Append("  )  ");
            sbSql.Append("  begin  ");
            sbSql.Append("  drop proc sp_LabTestInsert   ");
            sbSql.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            sbSql.Clear();
            sbSql.Append("  if exists (select name from sys.procedures  ");
            sbSql.Append("  where (name like '%sp_LabTestGet%' )  ");
            sbSql.Append("  )  ");
            sbSql.Append("  begin  ");
            sbSql.Append("  drop proc sp_LabTestGet   ");
            sbSql.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            sbSql.Clear();
            sbSql.Append("  if exists (select name from sys.procedures  ");
            sbSql.Append("  where (name like '%sp_PregnancyDetailsInsert%' )  ");
            sbSql.Append("  )  ");
            sbSql.Append("  begin  ");
            sbSql.Append("  drop proc sp_PregnancyDetailsInsert   ");
            sbSql.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            sbSql.Clear();
            sbSql.Append("  if exists (select name from sys.procedures  ");
            sbSql.Append("  where (name like '%sp_PregnancyDetailsGet%' )  ");
            sbSql.Append("  )  ");
            sbSql.Append("  begin  ");
            sbSql.Append("  drop proc sp_PregnancyDetailsGet   ");
            sbSql.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            sbSql.Clear();
            sbSql.Append("  if exists (select name from sys.procedures  ");
            sbSql.Append("  where (name like '%sp_ChildbirthDetailsInsert%' )  ");
            sbSql.Append("  )  ");
            sbSql.Append("  begin  ");
            sbSql.Append("  drop proc sp_ChildbirthDetailsInsert   ");
            sbSql.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            // The name here uses a capital B, matching the exact name created in
            // ChildbirthDetailsUpdate, unlike the insert and get procedures for the same table.
            sbSql.Clear();
            sbSql.Append("  if exists (select name from sys.procedures  ");
            sbSql.Append("  where (name like '%sp_ChildBirthDetailsUpdate%' )  ");
            sbSql.Append("  )  ");
            sbSql.Append("  begin  ");
            sbSql.Append("  drop proc sp_ChildBirthDetailsUpdate   ");
            sbSql.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            sbSql.Clear();
            sbSql.Append("  if exists (select name from sys.procedures  ");
            sbSql.Append("  where (name like '%sp_ChildbirthDetailsGet%' )  ");
            sbSql.Append("  )  ");
            sbSql.Append("  begin  ");
            sbSql.Append("  drop proc sp_ChildbirthDetailsGet   ");
            sbSql.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            // The last two drops cover the post-natal procedures created by PNCDetailsInsert and
            // PNCDetailsGet.
            sbSql.Clear();
            sbSql.Append("  if exists (select name from sys.procedures  ");
            sbSql.Append("  where (name like '%sp_PNCDetailsInsert%' )  ");
            sbSql.Append("  )  ");
            sbSql.Append("  begin  ");
            sbSql.Append("  drop proc sp_PNCDetailsInsert   ");
            sbSql.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            sbSql.Clear();
            sbSql.Append("  if exists (select name from sys.procedures  ");
            sbSql.Append("  where (name like '%sp_PNCDetailsGet%' )  ");
            sbSql.Append("  )  ");
            sbSql.Append("  begin  ");
            sbSql.Append("  drop proc sp_PNCDetailsGet   ");
            sbSql.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates prev_pregnancy, one row per earlier pregnancy of a member. The table has no
        /// primary key; its sn value is filled in by sp_PreviousPregnancyDetailsInsert. A second
        /// call fails because the table already exists, and that error only reaches the console.
        /// </summary>
        public void PrevPregnancyCreate()
        {
            StringBuilder sbSql = new StringBuilder();
            // Plain CREATE TABLE with no existence check, so re-running the setup leaves the
            // existing table and its rows untouched and reports an error instead.
            sbSql.Append(" create table  prev_pregnancy " );
            sbSql.Append(" ( " );
            // sn is an ordinary int with no identity or uniqueness rule; uniqueness depends on
            // every insert going through the procedure's max-plus-one numbering.
            sbSql.Append(" sn int , " );
            // The foreign key needs a member table whose hospid is a primary or unique key to
            // exist before this runs; otherwise the whole CREATE TABLE fails.
            sbSql.Append(" hospid int foreign key references member(hospid), " );
            // alive, dead, premature, twins and abortion are separate bit columns with no check
            // constraint, so the table keeps whatever combination the insert procedure receives.
            sbSql.Append(" alive  bit, " );
            sbSql.Append(" dead bit, " );
            sbSql.Append(" premature bit, " );
            sbSql.Append(" twins bit, " );
            sbSql.Append(" abortion bit, " );
            sbSql.Append(" gender varchar(10), " );
            sbSql.Append(" age int, " );
            sbSql.Append(" complication varchar(100), " );
            sbSql.Append(" delivery_type varchar(15) " );
            sbSql.Append(" ); " );
            sbSql.Append("  " );
            // Table creation is not recorded with PostModifyLog, only written to the console on
            // failure.
            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates lab_test, one row per set of test results for a member on a date. There is no sn
        /// or key column, so rows are distinguished only by hospid and ddate, and two inserts with
        /// the same pair produce two rows.
        /// </summary>
        public void LabTestCreate()
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("  " );
            sbSql.Append(" create table  lab_test " );
            sbSql.Append(" ( " );
            // Like prev_pregnancy, this table needs the member table with a key on hospid to exist
            // first.
            sbSql.Append(" hospid int foreign key references member(hospid), " );
            sbSql.Append(" ddate datetime, " );
            // Every result column is varchar(20), so values are stored as text exactly as passed
            // and longer input is rejected or cut off by SQL Server rather than converted.
            sbSql.Append(" hb varchar(20), " );
            sbSql.Append(" albumin varchar(20), " );
            sbSql.Append(" protein varchar(20), " );
            sbSql.Append(" sugar varchar(20), " );
            sbSql.Append(" blood_sugar varchar(20), " );
            sbSql.Append(" hbsag varchar(20), " );
            sbSql.Append(" vdrl varchar(20), " );
            sbSql.Append(" retro_virus varchar(20), " );
            sbSql.Append(" other varchar(20) " );
            sbSql.Append(" ); " );
            sbSql.Append("  " );
            sbSql.Append("  " );
            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates preg_details, one row per pregnancy check-up, numbered by sn through
        /// sp_PregnancyDetailsInsert. It references member(hospid) in the same way as the two
        /// tables above.
        /// </summary>
        public void PregDetailsCreate()
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("  " );
            sbSql.Append(" create table  preg_details " );
            sbSql.Append(" ( " );
            // sn here is numbered independently of prev_pregnancy: each insert procedure reads the
            // maximum of its own table only.
            sbSql.Append(" sn int, " );
            sbSql.Append(" hospid int foreign key references member(hospid), " );
            sbSql.Append(" ddate datetime, " );
            sbSql.Append(" weight float, " );
            sbSql.Append(" blood_deficiency bit, " );
            sbSql.Append(" hand_swell bit, " );
            sbSql.Append(" face_swell bit, " );
            sbSql.Append(" bp float, " );
            sbSql.Append(" duration int, " );
            sbSql.Append(" uterus_height float, " );
            sbSql.Append(" pregestation varchar(20), " );
            sbSql.Append(" heart_rate int, " );
            sbSql.Append(" preg_complication varchar(200), " );
            // return_date is stored as varchar(200) rather than datetime, so any text is accepted
            // and no date arithmetic or date comparison is possible without conversion.
            sbSql.Append(" return_date varchar(200), " );
            sbSql.Append(" iron_tab int, " );
            sbSql.Append(" calcium int, " );
            sbSql.Append(" consultant_name varchar(50), " );
            sbSql.Append(" orgname varchar(50) " );
            sbSql.Append(" ); " );
            sbSql.Append("  " );
            sbSql.Append("  " );
            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }
        /// <summary>
        /// Creates childbirth_details, one wide row holding pregnancy history, vaccination dates,
        /// delivery details, newborn outcomes and card data. Unlike the tables above, hospid here
        /// has no foreign key and no key at all, so rows for unknown members are accepted and
        /// several rows may share one hospid.
        /// </summary>
        public void ChildbirthdDetailsCreate()
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("  " );
            sbSql.Append(" create table  childbirth_details " );
            sbSql.Append(" ( " );
            sbSql.Append(" hospid int, " );
            sbSql.Append(" ddate datetime, " );
            sbSql.Append(" preg_count  int, " );
            sbSql.Append(" lmp_date datetime, " );
            sbSql.Append(" edd datetime, " );
            sbSql.Append(" previous_td_count int, " );
            sbSql.Append(" health_problems varchar(200), " );
            sbSql.Append(" vitamin_date datetime, " );
            sbSql.Append(" iron int, " );
            sbSql.Append(" td_regno int, " );
            sbSql.Append(" td_firstdate datetime, " );
            sbSql.Append(" td_seconddate datetime, " );
            sbSql.Append(" td_thirddate datetime, " );
            sbSql.Append(" wormmedicine_date datetime, " );
            sbSql.Append(" admit_date datetime,  " );
            sbSql.Append(" childbirth_date datetime, " );
            sbSql.Append(" discharge_date datetime, " );
            // delivery_condition, presentation, delivery_location and delivery_type are int codes
            // here, while prev_pregnancy stores delivery_type as varchar(15) and pnc_details
            // stores delivery_location as nvarchar(10), so values cannot be copied between these
            // tables unchanged.
            sbSql.Append(" delivery_condition int, " );
            sbSql.Append(" presentation int, " );
            sbSql.Append(" delivery_location int, " );
            sbSql.Append(" delivery_orgname varchar(50), " );
            sbSql.Append(" delivery_type int, " );
            sbSql.Append(" delivery_complication varchar(50), " );
            sbSql.Append(" treatment varchar(200), " );
            sbSql.Append(" fresh_stillbirth int, " );
            sbSql.Append(" macerated_stillbirth int, " );
            sbSql.Append(" premature_birth_count int, " );
            sbSql.Append(" full_term_count int, " );
            // son and daughter are int counts, each with a single float weight column, so one
            // weight is held per sex rather than per child.
            sbSql.Append(" son int, " );
            sbSql.Append(" son_weight float, " );
            sbSql.Append(" daughter int, " );
            sbSql.Append(" daughter_weight float, " );
            sbSql.Append(" infection bit, " );
            sbSql.Append(" asphyxia bit, " );
            sbSql.Append(" hypothermia bit, " );
            sbSql.Append(" jaundice bit,  " );
            sbSql.Append(" other bit, " );
            sbSql.Append(" anomalies_major bit, " );
            sbSql.Append(" anomalies_minor bit, " );
            sbSql.Append(" anomalies_other bit, " );
            sbSql.Append(" pregnancy_allowance float, " );
            sbSql.Append(" delivery_personnel varchar(50), " );
            sbSql.Append(" delivery_personnel_designation int, " );
            sbSql.Append(" orgname varchar(50), " );
            sbSql.Append(" card_prepared_by varchar(50), " );
            sbSql.Append(" designation varchar(50), " );
            sbSql.Append(" card_date datetime, " );
            sbSql.Append(" org_number varchar(15), " );
            sbSql.Append(" ambulance_number varchar(15) " );
            sbSql.Append(" ); " );
            sbSql.Append("  " );
            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }
        /// <summary>
        /// Creates pnc_details for post-natal check-ups. hospid has no foreign key or key, and
        /// there is no sn column, so every call to sp_PNCDetailsInsert adds a new row.
        /// </summary>
        public void PNCDetailsCreate()
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("  " );
            sbSql.Append("  " );
            sbSql.Append(" create table  pnc_details( " );
            sbSql.Append(" hospid int, " );
            // checkup_type and delivery_location are nvarchar while the other text columns are
            // varchar; the insert procedure declares its parameters with the same types.
            sbSql.Append(" checkup_type nvarchar(100), " );
            sbSql.Append(" ddate datetime, " );
            sbSql.Append(" delivery_location nvarchar(10), " );
            sbSql.Append(" mother_condition varchar(100), " );
            sbSql.Append(" child_condition varchar(100), " );
            sbSql.Append(" treatment varchar(100), " );
            sbSql.Append(" contraceptive varchar(50), " );
            sbSql.Append(" personnel_name varchar(50), " );
            sbSql.Append(" ); " );
            sbSql.Append("  " );
            sbSql.Append("  " );
            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }
        /// <summary>
        /// Defines sp_PreviousPregnancyDetailsInsert but does not run it; the procedure numbers and
        /// inserts one prev_pregnancy row inside its own transaction. The outcome of the CREATE is
        /// logged through PostModifyLog with status 1 and "Success" or status 0 and the error text.
        /// If the procedure already exists the CREATE fails, so DropProc must run first.
        /// </summary>
        public void PrevPregDetailsInsert()
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("    " );
            // CREATE PROCEDURE must be the first statement in its batch, which is why it is sent
            // alone here and not appended to the drop batch; leading spaces do not count as a
            // statement.
            sbSql.Append(" CREATE PROCEDURE  sp_PreviousPregnancyDetailsInsert    " );
            sbSql.Append(" @sn int,   " );
            sbSql.Append("     @hospid INT,   " );
            sbSql.Append("     @alive BIT,   " );
            sbSql.Append("     @dead BIT,   " );
            sbSql.Append("     @premature BIT,   " );
            sbSql.Append("     @twins BIT,   " );
            sbSql.Append("     @abortion BIT,   " );
            sbSql.Append("     @gender VARCHAR(10),   " );
            sbSql.Append("     @age INT,   " );
            sbSql.Append("     @complication VARCHAR(100),   " );
            sbSql.Append("     @delivery_type VARCHAR(15)   " );
            sbSql.Append(" AS   " );
            sbSql.Append(" BEGIN   " );
            // The transaction covers both reading the current maximum sn and the insert, so they
            // commit or roll back together.
            sbSql.Append(" begin try    " );
            sbSql.Append("    begin transaction    " );
            sbSql.Append(" declare @max_sn int   " );
            // The maximum is taken over the whole table, not per hospid. With sn values 1, 2 and 3
            // stored for any members, the next row gets 4.
            sbSql.Append(" select @max_sn=max(sn)+1 from prev_pregnancy   " );
            // On an empty table max(sn) is NULL and NULL + 1 stays NULL, so ISNULL turns it into 1
            // and numbering starts at 1.
            sbSql.Append(" set @max_sn=isnull(@max_sn,1)    " );
            sbSql.Append("     INSERT INTO prev_pregnancy (sn, hospid, alive, dead, premature, twins, abortion, gender, age, complication, delivery_type)   " );
            sbSql.Append("     VALUES (@max_sn, @hospid, @alive, @dead, @premature, @twins, @abortion, @gender, @age, @complication, @delivery_type);   " );
            sbSql.Append("  commit transaction   " );
            sbSql.Append(" end try    " );
            sbSql.Append("  begin catch    " );
            // The error number and state are captured but only the message is raised again.
            // RAISERROR with a message string uses error number 50000, so the caller sees the
            // original text under that number at severity 16.
            sbSql.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   " );
            sbSql.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    " );
            sbSql.Append("     raiserror(@err_msg,16,1)   " );
            sbSql.Append("     " );
            // A severity-16 RAISERROR inside CATCH does not leave the block, so this rollback
            // still runs after the error has been raised to the caller.
            sbSql.Append("  rollback transaction   " );
            sbSql.Append("     " );
            sbSql.Append(" end catch   " );
            sbSql.Append(" END   " );
            try
            {
                // Executing the batch only stores the procedure definition; no rows are inserted
                // at this point.
                DapperHelper.ExecuteSqlStatement(sbSql.ToString(), null);
                // The first argument is the procedure name, the second is 1 for success, then the
                // message and an api route string; the same trailing number is passed in every log
                // call in this class.
                SharedModify.PostModifyLog("sp_PreviousPregnancyDetailsInsert", 1, "Success", "api/HMIS/PrevPregDetailsInsert", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                // The exception is not rethrown, so a failed creation is visible only through the
                // console and the status-0 log entry.
                SharedModify.PostModifyLog("sp_PreviousPregnancyDetailsInsert", 0, ex.Message, "api/HMIS/PrevPregDetailsInsert", 560);
            }
        }
        /// <summary>
        /// Defines sp_PreviousPregnancyDetailsGet, which returns every prev_pregnancy row for one
        /// hospid. There is no ORDER BY, so the order of rows returned is not fixed.
        /// </summary>
        public void PrevPregDetailsGet()
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append(" create proc sp_PreviousPregnancyDetailsGet @hospid int   " );
            sbSql.Append(" as   " );
            sbSql.Append(" begin   " );
            // SELECT * means the result columns follow the table definition, so adding a column to
            // prev_pregnancy changes what callers receive without changing this procedure.
            sbSql.Append(" select * from prev_pregnancy where hospid=@hospid   " );
            sbSql.Append(" end " );
            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString(), null);
                SharedModify.PostModifyLog("sp_PreviousPregnancyDetailsGet", 1, "Success", "api/HMIS/PrevPregDetailsGet", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PreviousPregnancyDetailsGet", 0, ex.Message, "api/HMIS/PrevPregDetailsGet", 560);
            }
        }
        /// <summary>
        /// Defines sp_LabTestInsert, which adds one lab_test row inside a transaction. No number is
        /// assigned and nothing is checked against existing rows, so repeated calls with the same
        /// values add duplicate rows. Creation is logged the same way as the other procedures.
        /// </summary>
        public void LabTestInsert()
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("    " );
            sbSql.Append(" CREATE PROCEDURE  sp_LabTestInsert    " );
            sbSql.Append("     @hospid INT,   " );
            sbSql.Append("     @ddate DATETIME,   " );
            sbSql.Append("     @hb VARCHAR(20),   " );
            sbSql.Append("     @albumin VARCHAR(20),   " );
            sbSql.Append("     @protein VARCHAR(20),   " );
            sbSql.Append("     @sugar VARCHAR(20),   " );
            sbSql.Append("     @blood_sugar VARCHAR(20),   " );
            sbSql.Append("     @hbsag VARCHAR(20),   " );
            sbSql.Append("     @vdrl VARCHAR(20),   " );
            sbSql.Append("     @retro_virus VARCHAR(20),   " );
            sbSql.Append("     @other VARCHAR(20)   " );
            sbSql.Append(" AS   " );
            sbSql.Append(" BEGIN   " );
            sbSql.Append(" begin try    " );
            sbSql.Append("    begin transaction    " );
            // Columns and values are matched by position; the two lists must stay in the same
            // order when a column is added.
            sbSql.Append("     INSERT INTO lab_test (hospid, ddate, hb, albumin, protein, sugar, blood_sugar, hbsag, vdrl, retro_virus, other)   " );
            sbSql.Append("     VALUES (@hospid, @ddate, @hb, @albumin, @protein, @sugar, @blood_sugar, @hbsag, @vdrl, @retro_virus, @other);   " );
            sbSql.Append("  commit transaction   " );
            sbSql.Append(" end try    " );
            sbSql.Append("  begin catch    " );
            sbSql.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   " );
            sbSql.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    " );
            sbSql.Append("     raiserror(@err_msg,16,1)   " );
            sbSql.Append("     " );
            sbSql.Append("  rollback transaction   " );
            sbSql.Append("     " );
            sbSql.Append(" end catch   " );
            sbSql.Append(" END   " );
            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString(), null);
                SharedModify.PostModifyLog("sp_LabTestInsert", 1, "Success", "api/HMIS/LabTestInsert", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_LabTestInsert", 0, ex.Message, "api/HMIS/LabTestInsert", 560);
            }
        }
        /// <summary>
        /// Defines sp_LabTestGet, returning all lab_test rows for one hospid in no fixed order.
        /// </summary>
        public void LabTestGet()
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append(" create proc sp_LabTestGet @hospid int   " );
            sbSql.Append(" as   " );
            sbSql.Append(" begin   " );
            sbSql.Append(" select * from lab_test where hospid=@hospid   " );
            sbSql.Append(" end   " );
            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString(), null);
                SharedModify.PostModifyLog("sp_LabTestGet", 1, "Success", "api/HMIS/LabTestGet", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_LabTestGet", 0, ex.Message, "api/HMIS/LabTestGet", 560);
            }
        }
        /// <summary>
        /// Defines sp_PregnancyDetailsInsert, which numbers and inserts one preg_details row using
        /// the same max-plus-one scheme and transaction handling as the previous-pregnancy insert.
        /// </summary>
        public void PregnancyDetailsInsert()
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("    " );
            sbSql.Append(" CREATE PROCEDURE  sp_PregnancyDetailsInsert    " );
            sbSql.Append(" @sn int,   " );
            sbSql.Append("     @hospid INT,   " );
            sbSql.Append("     @ddate DATETIME,   " );
            sbSql.Append("     @weight FLOAT,   " );
            sbSql.Append("     @blood_deficiency BIT,   " );
            sbSql.Append("     @hand_swell BIT,   " );
            sbSql.Append("     @face_swell BIT,   " );
            sbSql.Append("     @bp FLOAT,   " );
            sbSql.Append("     @duration INT,   " );
            sbSql.Append("     @uterus_height FLOAT,   " );
            sbSql.Append("     @pregestation VARCHAR(20),   " );
            sbSql.Append("     @heart_rate INT,   " );
            sbSql.Append("     @preg_complication VARCHAR(200),   " );
            sbSql.Append("     @return_date VARCHAR(200),   " );
            sbSql.Append("     @iron_tab INT,   " );
            sbSql.Append("     @calcium INT,   " );
            sbSql.Append("     @consultant_name VARCHAR(50),   " );
            sbSql.Append("     @orgname VARCHAR(50)   " );
            sbSql.Append(" AS   " );
            sbSql.Append(" BEGIN   " );
            sbSql.Append(" begin try    " );
            sbSql.Append("    begin transaction    " );
            sbSql.Append(" declare @max_sn int   " );
            // Reads only preg_details, so this numbering is separate from prev_pregnancy: an empty
            // preg_details gets sn 1 even if prev_pregnancy already holds rows 1 to 10.
            sbSql.Append(" select @max_sn=max(sn)+1 from preg_details   " );
            sbSql.Append(" set @max_sn=isnull(@max_sn,1)    " );
            sbSql.Append("     INSERT INTO preg_details (sn, hospid, ddate, weight, blood_deficiency, hand_swell, face_swell, bp, duration, uterus_height, pregestation, heart_rate, preg_complication, return_date, iron_tab, calcium, consultant_name, orgname)   " );
            // The values list runs over two appended lines and holds eighteen entries, matching
            // the eighteen columns listed above, starting with the computed @max_sn for sn.
            sbSql.Append("     VALUES (@max_sn, @hospid, @ddate, @weight, @blood_deficiency, @hand_swell, @face_swell, @bp, @duration, @uterus_height, @pregestation, @heart_rate,    " );
            sbSql.Append("  @preg_complication, @return_date, @iron_tab, @calcium, @consultant_name, @orgname);   " );
            sbSql.Append("  commit transaction   " );
            sbSql.Append(" end try    " );
            sbSql.Append("  begin catch    " );
            sbSql.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   " );
            sbSql.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    " );
            sbSql.Append("     raiserror(@err_msg,16,1)   " );
            sbSql.Append("     " );
            sbSql.Append("  rollback transaction   " );
            sbSql.Append("     " );
            sbSql.Append(" end catch   " );
            sbSql.Append(" END " );
            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString(), null);
                SharedModify.PostModifyLog("sp_PregnancyDetailsInsert", 1, "Success", "api/HMIS/PregnancyDetailsInsert", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PregnancyDetailsInsert", 0, ex.Message, "api/HMIS/PregnancyDetailsInsert", 560);
            }
        }
        /// <summary>
        /// Defines sp_PregnancyDetailsGet, returning every preg_details row for one hospid as
        /// SELECT *, with no ORDER BY.
        /// </summary>
        public void PregnancyDetailsGet()
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append(" create proc sp_PregnancyDetailsGet @hospid int   " );
            sbSql.Append(" as   " );
            sbSql.Append(" begin   " );
            sbSql.Append(" select * from preg_details where hospid=@hospid   " );
            sbSql.Append(" end   " );
            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString(), null);
                SharedModify.PostModifyLog("sp_PregnancyDetailsGet", 1, "Success", "api/HMIS/PregnancyDetailsGet", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PregnancyDetailsGet", 0, ex.Message, "api/HMIS/PregnancyDetailsGet", 560);
            }
        }
        /// <summary>
        /// Defines sp_ChildbirthDetailsInsert, which adds one childbirth_details row with every
        /// column supplied as a parameter. Nothing stops a second row for the same hospid, and any
        /// such rows are all affected by sp_ChildBirthDetailsUpdate.
        /// </summary>
        public void ChildbirthDetailsInsert()
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("    " );
            sbSql.Append(" CREATE PROCEDURE  sp_ChildbirthDetailsInsert    " );
            sbSql.Append("     @hospid INT,   " );
            sbSql.Append("     @ddate DATETIME,   " );
            sbSql.Append("     	@preg_count int,   " );
            sbSql.Append("     @lmp_date DATETIME,   " );
            sbSql.Append("     @edd DATETIME,   " );
            sbSql.Append("     @previous_td_count INT,   " );
            sbSql.Append("  @health_problems varchar(200),   " );
            sbSql.Append("     @vitamin_date DATETIME,   " );
            sbSql.Append("     @iron INT,   " );
            sbSql.Append("  @td_regno int,   " );
            sbSql.Append("  @td_firstdate datetime,   " );
            sbSql.Append("  @td_seconddate datetime,   " );
            sbSql.Append("  @td_thirddate datetime,   " );
            sbSql.Append("  @wormmedicine_date datetime,   " );
            sbSql.Append("     @admit_date DATETIME,    " );
            sbSql.Append("     @childbirth_date DATETIME,   " );
            sbSql.Append("     @discharge_date DATETIME,   " );
            sbSql.Append("     @delivery_condition INT,   " );
            sbSql.Append("     @presentation INT,   " );
            sbSql.Append("     @delivery_location INT,   " );
            sbSql.Append("     @delivery_orgname VARCHAR(50),   " );
            sbSql.Append("     @delivery_type INT,   " );
            sbSql.Append("     @delivery_complication VARCHAR(50),   " );
            sbSql.Append("     @treatment VARCHAR(200),   " );
            sbSql.Append("     @fresh_stillbirth INT,   " );
            sbSql.Append("     @macerated_stillbirth INT,   " );
            sbSql.Append("     @premature_birth_count INT,   " );
            sbSql.Append("     @full_term_count INT,   " );
            sbSql.Append("     @son INT,   " );
            sbSql.Append("     @son_weight FLOAT,   " );
            sbSql.Append("     @daughter INT,   " );
            sbSql.Append("     @daughter_weight FLOAT,   " );
            sbSql.Append("     @infection BIT,   " );
            sbSql.Append("     @asphyxia BIT,   " );
            sbSql.Append("     @hypothermia BIT,   " );
            sbSql.Append("     @jaundice BIT,    " );
            sbSql.Append("     @other BIT,   " );
            sbSql.Append("     @anomalies_major BIT,   " );
            sbSql.Append("     @anomalies_minor BIT,   " );
            sbSql.Append("     @anomalies_other BIT,   " );
            sbSql.Append("     @pregnancy_allowance FLOAT,   " );
            sbSql.Append("     @delivery_personnel VARCHAR(50),   " );
            sbSql.Append("     @delivery_personnel_designation INT,   " );
            sbSql.Append("     @orgname VARCHAR(50),   " );
            sbSql.Append("     @card_prepared_by VARCHAR(50),   " );
            sbSql.Append("     @designation VARCHAR(50),   " );
            sbSql.Append("     @card_date DATETIME,   " );
            sbSql.Append("     @org_number VARCHAR(15),   " );
            sbSql.Append("     @ambulance_number VARCHAR(15)   " );
            sbSql.Append(" AS   " );
            sbSql.Append(" BEGIN   " );
            sbSql.Append(" begin try    " );
            sbSql.Append("    begin transaction    " );
            // Adding a column to childbirth_details means changing the table in
            // ChildbirthdDetailsCreate, the parameter list, this column list, the values list
            // below and the SET list in ChildbirthDetailsUpdate, keeping the positional order of
            // the columns and values in step.
            sbSql.Append("     INSERT INTO childbirth_details (   " );
            sbSql.Append("         hospid,ddate,preg_count, lmp_date, edd, previous_td_count,health_problems, vitamin_date, iron,td_regno ,   " );
            sbSql.Append("   td_firstdate ,td_seconddate ,td_thirddate ,wormmedicine_date , admit_date, childbirth_date, discharge_date,   " );
            sbSql.Append("         delivery_condition, presentation, delivery_location, delivery_orgname, delivery_type, delivery_complication,   " );
            sbSql.Append("         treatment, fresh_stillbirth, macerated_stillbirth, premature_birth_count, full_term_count,   " );
            sbSql.Append("         son, son_weight, daughter, daughter_weight, infection, asphyxia, hypothermia, jaundice, other,   " );
            sbSql.Append("         anomalies_major, anomalies_minor, anomalies_other, pregnancy_allowance, delivery_personnel,   " );
            sbSql.Append("         delivery_personnel_designation, orgname, card_prepared_by, designation, card_date, org_number, ambulance_number   " );
            sbSql.Append("     )   " );
            sbSql.Append("     VALUES (   " );
            sbSql.Append("         @hospid, @ddate,@preg_count , @lmp_date, @edd, @previous_td_count,@health_problems, @vitamin_date, @iron,    " );
            sbSql.Append("   @td_regno ,@td_firstdate ,@td_seconddate ,@td_thirddate ,@wormmedicine_date ,   " );
            sbSql.Append("   @admit_date, @childbirth_date, @discharge_date,   " );
            sbSql.Append("         @delivery_condition, @presentation, @delivery_location, @delivery_orgname, @delivery_type, @delivery_complication,   " );
            sbSql.Append("         @treatment, @fresh_stillbirth, @macerated_stillbirth, @premature_birth_count, @full_term_count,   " );
            sbSql.Append("         @son, @son_weight, @daughter, @daughter_weight, @infection, @asphyxia, @hypothermia, @jaundice, @other,   " );
            sbSql.Append("         @anomalies_major, @anomalies_minor, @anomalies_other, @pregnancy_allowance, @delivery_personnel,   " );
            sbSql.Append("         @delivery_personnel_designation, @orgname, @card_prepared_by, @designation, @card_date, @org_number, @ambulance_number   " );
            sbSql.Append("     );   " );
            sbSql.Append("  commit transaction   " );
            sbSql.Append(" end try    " );
            sbSql.Append("  begin catch    " );
            sbSql.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   " );
            sbSql.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    " );
            sbSql.Append("     raiserror(@err_msg,16,1)   " );
            sbSql.Append("     " );
            sbSql.Append("  rollback transaction   " );
            sbSql.Append("     " );
            sbSql.Append(" end catch   " );
            sbSql.Append(" END   " );
            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString(), null);
                SharedModify.PostModifyLog("sp_ChildbirthDetailsInsert", 1, "Success", "api/HMIS/ChildbirthDetailsInsert", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ChildbirthDetailsInsert", 0, ex.Message, "api/HMIS/ChildbirthDetailsInsert", 560);
            }
        }
        /// <summary>
        /// Defines sp_ChildBirthDetailsUpdate, which takes the same parameters as the insert and
        /// overwrites every column except hospid and ddate for the rows matching hospid. Parameters
        /// passed as NULL write NULL, so callers must send the full record rather than only the
        /// changed fields.
        /// </summary>
        public void ChildbirthDetailsUpdate()
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("    " );
            // The capital B in this name is the one DropProc drops, so the two must be changed
            // together.
            sbSql.Append(" CREATE PROCEDURE sp_ChildBirthDetailsUpdate   " );
            sbSql.Append("     @hospid INT,   " );
            sbSql.Append("     @ddate DATETIME,   " );
            sbSql.Append("     	@preg_count int,  " );
            sbSql.Append("     @lmp_date DATETIME,   " );
            sbSql.Append("     @edd DATETIME,   " );
            sbSql.Append("     @previous_td_count INT,   " );
            sbSql.Append("  @health_problems varchar(200),   " );
            sbSql.Append("     @vitamin_date DATETIME,   " );
            sbSql.Append("     @iron INT,   " );
            sbSql.Append("  @td_regno int,   " );
            sbSql.Append("  @td_firstdate datetime,   " );
            sbSql.Append("  @td_seconddate datetime,   " );
            sbSql.Append("  @td_thirddate datetime,   " );
            sbSql.Append("  @wormmedicine_date datetime,   " );
            sbSql.Append("     @admit_date DATETIME,    " );
            sbSql.Append("     @childbirth_date DATETIME,   " );
            sbSql.Append("     @discharge_date DATETIME,   " );
            sbSql.Append("     @delivery_condition INT,   " );
            sbSql.Append("     @presentation INT,   " );
            sbSql.Append("     @delivery_location INT,   " );
            sbSql.Append("     @delivery_orgname VARCHAR(50),   " );
            sbSql.Append("     @delivery_type INT,   " );
            sbSql.Append("     @delivery_complication VARCHAR(50),   " );
            sbSql.Append("     @treatment VARCHAR(200),   " );
            sbSql.Append("     @fresh_stillbirth INT,   " );
            sbSql.Append("     @macerated_stillbirth INT,   " );
            sbSql.Append("     @premature_birth_count INT,   " );
            sbSql.Append("     @full_term_count INT,   " );
            sbSql.Append("     @son INT,   " );
            sbSql.Append("     @son_weight FLOAT,   " );
            sbSql.Append("     @daughter INT,   " );
            sbSql.Append("     @daughter_weight FLOAT,   " );
            sbSql.Append("     @infection BIT,   " );
            sbSql.Append("     @asphyxia BIT,   " );
            sbSql.Append("     @hypothermia BIT,   " );
            sbSql.Append("     @jaundice BIT,    " );
            sbSql.Append("     @other BIT,   " );
            sbSql.Append("     @anomalies_major BIT,   " );
            sbSql.Append("     @anomalies_minor BIT,   " );
            sbSql.Append("     @anomalies_other BIT,   " );
            sbSql.Append("     @pregnancy_allowance FLOAT,   " );
            sbSql.Append("     @delivery_personnel VARCHAR(50),   " );
            sbSql.Append("     @delivery_personnel_designation INT,   " );
            sbSql.Append("     @orgname VARCHAR(50),   " );
            sbSql.Append("     @card_prepared_by VARCHAR(50),   " );
            sbSql.Append("     @designation VARCHAR(50),   " );
            sbSql.Append("     @card_date DATETIME,   " );
            sbSql.Append("     @org_number VARCHAR(15),   " );
            sbSql.Append("     @ambulance_number VARCHAR(15)   " );
            sbSql.Append(" AS   " );
            sbSql.Append(" BEGIN   " );
            sbSql.Append(" begin try    " );
            sbSql.Append("    begin transaction    " );
            sbSql.Append("     UPDATE childbirth_details   " );
            sbSql.Append("     SET  preg_count=@preg_count,lmp_date = @lmp_date,   " );
            sbSql.Append("         edd = @edd,   " );
            sbSql.Append("         previous_td_count = @previous_td_count,   " );
            sbSql.Append("   health_problems=@health_problems,   " );
            sbSql.Append("         vitamin_date = @vitamin_date,   " );
            sbSql.Append("         iron = @iron,   " );
            sbSql.Append("   td_regno =@td_regno,   " );
            sbSql.Append("   td_firstdate =@td_firstdate,   " );
            sbSql.Append("   td_seconddate =@td_seconddate,   " );
            sbSql.Append("   td_thirddate =@td_thirddate,   " );
            sbSql.Append("   wormmedicine_date =@wormmedicine_date,   " );
            sbSql.Append("         admit_date = @admit_date,   " );
            sbSql.Append("         childbirth_date = @childbirth_date,   " );
            sbSql.Append("         discharge_date = @discharge_date,   " );
            sbSql.Append("         delivery_condition = @delivery_condition,   " );
            sbSql.Append("         presentation = @presentation,   " );
            sbSql.Append("         delivery_location = @delivery_location,   " );
            sbSql.Append("         delivery_orgname = @delivery_orgname,   " );
            sbSql.Append("         delivery_type = @delivery_type,   " );
            sbSql.Append("         delivery_complication = @delivery_complication,   " );
            sbSql.Append("         treatment = @treatment,   " );
            sbSql.Append("         fresh_stillbirth = @fresh_stillbirth,   " );
            sbSql.Append("         macerated_stillbirth = @macerated_stillbirth,   " );
            sbSql.Append("         premature_birth_count = @premature_birth_count,   " );
            sbSql.Append("         full_term_count = @full_term_count,   " );
            sbSql.Append("         son = @son,   " );
            sbSql.Append("         son_weight = @son_weight,   " );
            sbSql.Append("         daughter = @daughter,   " );
            sbSql.Append("         daughter_weight = @daughter_weight,   " );
            sbSql.Append("         infection = @infection,   " );
            sbSql.Append("         asphyxia = @asphyxia,   " );
            sbSql.Append("         hypothermia = @hypothermia,   " );
            sbSql.Append("         jaundice = @jaundice,   " );
            sbSql.Append("         other = @other,   " );
            sbSql.Append("         anomalies_major = @anomalies_major,   " );
            sbSql.Append("         anomalies_minor = @anomalies_minor,   " );
            sbSql.Append("         anomalies_other = @anomalies_other,   " );
            sbSql.Append("         pregnancy_allowance = @pregnancy_allowance,   " );
            sbSql.Append("         delivery_personnel = @delivery_personnel,   " );
            sbSql.Append("         delivery_personnel_designation = @delivery_personnel_designation,   " );
            sbSql.Append("         orgname = @orgname,   " );
            sbSql.Append("         card_prepared_by = @card_prepared_by,   " );
            sbSql.Append("         designation = @designation,   " );
            sbSql.Append("         card_date = @card_date,   " );
            sbSql.Append("         org_number = @org_number,   " );
            sbSql.Append("         ambulance_number = @ambulance_number   " );
            // Matching on hospid alone means every row with that hospid is overwritten. With no
            // match the UPDATE changes nothing, raises no error and the transaction commits.
            sbSql.Append("     WHERE hospid = @hospid;   " );
            sbSql.Append("  commit transaction   " );
            sbSql.Append(" end try    " );
            sbSql.Append("  begin catch    " );
            sbSql.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   " );
            sbSql.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    " );
            sbSql.Append("     raiserror(@err_msg,16,1)   " );
            sbSql.Append("     " );
            sbSql.Append("  rollback transaction   " );
            sbSql.Append("     " );
            sbSql.Append(" end catch   " );
            sbSql.Append(" END   " );
            sbSql.Append("    " );
            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString(), null);
                SharedModify.PostModifyLog("sp_ChildBirthDetailsUpdate", 1, "Success", "api/HMIS/ChildbirthDetailsUpdate", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ChildBirthDetailsUpdate", 0, ex.Message, "api/HMIS/ChildbirthDetailsUpdate", 560);
            }
        }
        /// <summary>
        /// Defines sp_ChildbirthDetailsGet, returning every childbirth_details row for one hospid
        /// with no ORDER BY.
        /// </summary>
        public void ChildbirthDetailsGet()
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append(" create proc sp_ChildbirthDetailsGet @hospid int   " );
            sbSql.Append(" as   " );
            sbSql.Append(" begin   " );
            sbSql.Append(" select * from childbirth_details where hospid=@hospid   " );
            sbSql.Append(" end   " );
            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString(), null);
                SharedModify.PostModifyLog("sp_ChildbirthDetailsGet", 1, "Success", "api/HMIS/ChildbirthDetailsGet", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ChildbirthDetailsGet", 0, ex.Message, "api/HMIS/ChildbirthDetailsGet", 560);
            }
        }
        /// <summary>
        /// Defines sp_PNCDetailsInsert, which adds one pnc_details row inside a transaction, with
        /// the same error handling as the other insert procedures and no numbering or duplicate
        /// check.
        /// </summary>
        public void PNCDetailsInsert()
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("    " );
            sbSql.Append(" CREATE PROCEDURE   sp_PNCDetailsInsert    " );
            sbSql.Append("     @hospid INT,   " );
            sbSql.Append(" @checkup_type nvarchar(100),   " );
            sbSql.Append("     @ddate DATETIME,   " );
            sbSql.Append("     @delivery_location NVARCHAR(10),   " );
            sbSql.Append("     @mother_condition VARCHAR(100),   " );
            sbSql.Append("     @child_condition VARCHAR(100),   " );
            sbSql.Append("     @treatment VARCHAR(100),   " );
            sbSql.Append("     @contraceptive VARCHAR(50),   " );
            sbSql.Append("     @personnel_name VARCHAR(50)   " );
            sbSql.Append(" AS   " );
            sbSql.Append(" BEGIN   " );
            sbSql.Append(" begin try    " );
            sbSql.Append("    begin transaction    " );
            // The nine columns and nine values are matched by position, in the same order as the
            // table definition.
            sbSql.Append("     INSERT INTO pnc_details (   " );
            sbSql.Append("         hospid, checkup_type , ddate, delivery_location, mother_condition, child_condition, treatment, contraceptive, personnel_name   " );
            sbSql.Append("     )   " );
            sbSql.Append("     VALUES (   " );
            sbSql.Append("         @hospid, @checkup_type, @ddate, @delivery_location, @mother_condition, @child_condition, @treatment, @contraceptive, @personnel_name   " );
            sbSql.Append("     );   " );
            sbSql.Append("  commit transaction   " );
            sbSql.Append(" end try    " );
            sbSql.Append("  begin catch    " );
            sbSql.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   " );
            sbSql.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    " );
            sbSql.Append("     raiserror(@err_msg,16,1)   " );
            sbSql.Append("     " );
            sbSql.Append("  rollback transaction   " );
            sbSql.Append("     " );
            sbSql.Append(" end catch   " );
            sbSql.Append(" END   " );
            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString(), null);
                SharedModify.PostModifyLog("sp_PNCDetailsInsert", 1, "Success", "api/HMIS/PNCDetailsInsert", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PNCDetailsInsert", 0, ex.Message, "api/HMIS/PNCDetailsInsert", 560);
            }
        }
        /// <summary>
        /// Defines sp_PNCDetailsGet, returning all pnc_details rows for one hospid in no fixed
        /// order.
        /// </summary>
        public void PNCDetailsGet()
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append(" create proc sp_PNCDetailsGet @hospid int   " );
            sbSql.Append(" as   " );
            sbSql.Append(" begin   " );
            // SELECT * makes the result follow the pnc_details definition in PNCDetailsCreate.
            sbSql.Append(" select * from pnc_details where hospid=@hospid   " );
            sbSql.Append(" end   " );
            try
            {
                DapperHelper.ExecuteSqlStatement(sbSql.ToString(), null);
                SharedModify.PostModifyLog("sp_PNCDetailsGet", 1, "Success", "api/HMIS/PNCDetailsGet", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PNCDetailsGet", 0, ex.Message, "api/HMIS/PNCDetailsGet", 560);
            }
        }
    }
}
