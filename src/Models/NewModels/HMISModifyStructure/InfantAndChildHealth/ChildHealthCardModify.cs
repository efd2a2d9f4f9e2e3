/*
 * Builds SQL Server DDL as text with StringBuilder and sends each piece to the database through
 * DapperHelper.ExecuteSqlStatement. The DDL creates the child health tables and the stored
 * procedures that insert, update and read rows in them. DropProc removes the existing procedures
 * so that the CREATE PROCEDURE methods can run again. The table methods and DropProc only write
 * failures to the console. Each procedure method also posts its outcome through
 * SharedModify.PostModifyLog, with status 1 on success and 0 with the exception message on
 * failure. The class holds no state, so the only ordering that matters is in the database: member
 * must exist before any table, and a procedure must be dropped before it is created again.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.HMISModifyStructure.InfantAndChildHealth
{
    /// <summary>
    /// The class has no fields, and every method builds its own StringBuilder, so calls on one
    /// instance do not affect each other and any instance behaves the same. No method returns a
    /// value or rethrows a database error. A caller learns about a failure only from the console,
    /// or from the log entry that the procedure methods post.
    /// </summary>
    public class ChildHealthCardModify
    {
        /// <summary>
        /// Removes the sixteen stored procedures that the Insert, Update and Get methods below
        /// create. It works through them in the same order as those methods appear. Each drop is a
        /// separate statement with its own try/catch, so one failed drop is written to the console
        /// and the remaining drops still run. This method writes nothing through PostModifyLog.
        /// </summary>
        public void DropProc()
        {
            // One builder is reused for every drop in this method. Clear() before each new block
            // is what keeps the statements from running together. Without it, the second call
            // would send both the first and second IF blocks as one batch.
            StringBuilder CreateProc = new StringBuilder();

            // The test is a LIKE substring match on sys.procedures. It is true when any procedure
            // name contains this text, and the DROP that follows then names the exact procedure.
            // If no such name exists, the IF is false and the batch does nothing, so running this
            // method twice is harmless.
            CreateProc.Append("  if exists (select name from sys.procedures  ");
            CreateProc.Append("  where (name like '%sp_ChildHealthCardInsert%' )  ");
            CreateProc.Append("  )  ");
            CreateProc.Append("  begin  ");
            CreateProc.Append("  drop proc sp_ChildHealthCardInsert   ");
            CreateProc.Append("  end  ");

            // A failure here, such as a lost connection, is caught locally. Control then falls
            // through to the next Clear() and block instead of leaving the method.
            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
            }
            catch (Exception ex)
            {
                // Console.Write adds no line break. When several drops fail in a row, their
                // messages follow one another on one line, each starting with " Error info:".
                Console.Write(" Error info:" + ex.Message);
            }

            // Resets the builder to empty text before the next procedure's IF block is appended.
            // The same Clear-then-Append pattern repeats for every procedure below.
            CreateProc.Clear();
            CreateProc.Append("  if exists (select name from sys.procedures  ");
            CreateProc.Append("  where (name like '%sp_ChildHealthCardGet%' )  ");
            CreateProc.Append("  )  ");
            CreateProc.Append("  begin  ");
            CreateProc.Append("  drop proc sp_ChildHealthCardGet   ");
            CreateProc.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            CreateProc.Clear();
            CreateProc.Append("  if exists (select name from sys.procedures  ");
            CreateProc.Append("  where (name like '%sp_ChildManagementInsert%' )  ");
            CreateProc.Append("  )  ");
            CreateProc.Append("  begin  ");
            CreateProc.Append("  drop proc sp_ChildManagementInsert   ");
            CreateProc.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            CreateProc.Clear();
            CreateProc.Append("  if exists (select name from sys.procedures  ");
            CreateProc.Append("  where (name like '%sp_ChildManagementGet%' )  ");
            CreateProc.Append("  )  ");
            CreateProc.Append("  begin  ");
            CreateProc.Append("  drop proc sp_ChildManagementGet   ");
            CreateProc.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
 CreateProc.Clear();
 // The child_vaccine procedures come next. Their pattern does not occur inside
 // sp_ChildVaccineEffectInsert or sp_ChildVaccineDetailsInsert, because the text after
 // "ChildVaccine" differs. Each IF therefore reacts only to names containing this exact text.
 CreateProc.Append("  if exists (select name from sys.procedures  ");
            CreateProc.Append("  where (name like '%sp_ChildVaccineInsert%' )  ");
            CreateProc.Append("  )  ");
            CreateProc.Append("  begin  ");
            CreateProc.Append("  drop proc sp_ChildVaccineInsert   ");
            CreateProc.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            CreateProc.Clear();
            CreateProc.Append("  if exists (select name from sys.procedures  ");
            CreateProc.Append("  where (name like '%sp_ChildVaccineGet%' )  ");
            CreateProc.Append("  )  ");
            CreateProc.Append("  begin  ");
            CreateProc.Append("  drop proc sp_ChildVaccineGet   ");
            CreateProc.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            CreateProc.Clear();
            CreateProc.Append("  if exists (select name from sys.procedures  ");
            CreateProc.Append("  where (name like '%sp_ChildVaccineEffectInsert%' )  ");
            CreateProc.Append("  )  ");
            CreateProc.Append("  begin  ");
            CreateProc.Append("  drop proc sp_ChildVaccineEffectInsert   ");
            CreateProc.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            CreateProc.Clear();
            CreateProc.Append("  if exists (select name from sys.procedures  ");
            CreateProc.Append("  where (name like '%sp_ChildVaccineEffectGet%' )  ");
            CreateProc.Append("  )  ");
            CreateProc.Append("  begin  ");
            CreateProc.Append("  drop proc sp_ChildVaccineEffectGet   ");
            CreateProc.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
 CreateProc.Clear();
 // The intake info group has three procedures: Insert, Update and Get. Vaccine details is the only
 // other group with an Update, so these two groups each get three drop blocks while the other
 // groups get two.
 CreateProc.Append("  if exists (select name from sys.procedures  ");
            CreateProc.Append("  where (name like '%sp_ChildIntakeInfoInsert%' )  ");
            CreateProc.Append("  )  ");
            CreateProc.Append("  begin  ");
            CreateProc.Append("  drop proc sp_ChildIntakeInfoInsert   ");
            CreateProc.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            CreateProc.Clear();
            CreateProc.Append("  if exists (select name from sys.procedures  ");
            CreateProc.Append("  where (name like '%sp_ChildIntakeInfoUpdate%' )  ");
            CreateProc.Append("  )  ");
            CreateProc.Append("  begin  ");
            CreateProc.Append("  drop proc sp_ChildIntakeInfoUpdate   ");
            CreateProc.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }


             // Same guarded drop as above, with its own try/catch. A failure on the Update drop
             // before it does not stop this one.
             CreateProc.Clear();
             CreateProc.Append("  if exists (select name from sys.procedures  ");
            CreateProc.Append("  where (name like '%sp_ChildIntakeInfoGet%' )  ");
            CreateProc.Append("  )  ");
            CreateProc.Append("  begin  ");
            CreateProc.Append("  drop proc sp_ChildIntakeInfoGet   ");
            CreateProc.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            CreateProc.Clear();
            CreateProc.Append("  if exists (select name from sys.procedures  ");
            CreateProc.Append("  where (name like '%sp_ChildNutritionInsert%' )  ");
            CreateProc.Append("  )  ");
            CreateProc.Append("  begin  ");
            CreateProc.Append("  drop proc sp_ChildNutritionInsert   ");
            CreateProc.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            CreateProc.Clear();
            CreateProc.Append("  if exists (select name from sys.procedures  ");
            CreateProc.Append("  where (name like '%sp_ChildNutritionGet%' )  ");
            CreateProc.Append("  )  ");
            CreateProc.Append("  begin  ");
            CreateProc.Append("  drop proc sp_ChildNutritionGet   ");
            CreateProc.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            // The last three blocks drop the vaccine details procedures. After the final catch the
            // method returns, whether the drops succeeded or not.
            CreateProc.Clear();
            CreateProc.Append("  if exists (select name from sys.procedures  ");
            CreateProc.Append("  where (name like '%sp_ChildVaccineDetailsInsert%' )  ");
            CreateProc.Append("  )  ");
            CreateProc.Append("  begin  ");
            CreateProc.Append("  drop proc sp_ChildVaccineDetailsInsert   ");
            CreateProc.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            CreateProc.Clear();
            CreateProc.Append("  if exists (select name from sys.procedures  ");
            CreateProc.Append("  where (name like '%sp_ChildVaccineDetailsUpdate%' )  ");
            CreateProc.Append("  )  ");
            CreateProc.Append("  begin  ");
            CreateProc.Append("  drop proc sp_ChildVaccineDetailsUpdate   ");
            CreateProc.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            CreateProc.Clear();
            CreateProc.Append("  if exists (select name from sys.procedures  ");
            CreateProc.Append("  where (name like '%sp_ChildVaccineDetailsGet%' )  ");
            CreateProc.Append("  )  ");
            CreateProc.Append("  begin  ");
            CreateProc.Append("  drop proc sp_ChildVaccineDetailsGet   ");
            CreateProc.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates the ChildHealthCard table in one CREATE TABLE statement. The statement fails if
        /// a table of that name already exists, or if member has no hospid column usable as a
        /// foreign key target. In either case the exception message goes to the console and the
        /// method returns normally. No log entry is posted for table creation.
        /// </summary>
        public void ChildHealthCardTableCreate()
        {
            StringBuilder CreateTable = new StringBuilder();

            CreateTable.Append(" create table ChildHealthCard");
            CreateTable.Append(" (");
            // For the foreign key to be accepted, SQL Server needs member.hospid to be a primary
            // key or carry a unique constraint. At insert time every non-NULL hospid must already
            // exist in member. A NULL hospid skips the check, because no NOT NULL is given.
            CreateTable.Append(" hospid int foreign key references member(hospid),");
            CreateTable.Append(" ddate datetime,");
            // numeric(12,2) keeps two decimal places and at most ten digits before the point. A
            // weight of 3250.456 is stored as 3250.46, and a value of 10,000,000,000 or more
            // overflows and fails the insert.
            CreateTable.Append(" weight_gram numeric(12,2),");
            CreateTable.Append(" mother_name varchar(50),");
            CreateTable.Append(" father_name varchar(50),");
            // nagarvdc is declared varchar(10) here, the same width the insert procedure accepts.
            CreateTable.Append(" nagarvdc varchar(10),");
            CreateTable.Append(" nagarvdc_specify varchar(50),");
            CreateTable.Append(" ward varchar(50),");
            CreateTable.Append(" tole varchar(50),");
            CreateTable.Append(" refid int,");
            // The last column has no trailing comma, and the closing ");" is appended two lines
            // later. The statement is one long line of space-separated fragments, so each
            // fragment's leading space is what separates it from the previous one.
            CreateTable.Append(" referer varchar(50)");
            CreateTable.Append(" ");
            CreateTable.Append(" );");
            try
            {
                // The whole table definition goes to the database as a single statement.
                DapperHelper.ExecuteSqlStatement(CreateTable.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }


        }

        /// <summary>
        /// Creates five tables in one batch string: ChildManagement, child_vaccine,
        /// child_vaccine_effect, child_intake_info and child_nutritions. None of them declares a
        /// primary key. Rows are linked to member only through the hospid foreign key, and several
        /// rows may share one hospid.
        /// </summary>
        public void TableCreate()
        {
            StringBuilder CreateTable = new StringBuilder();

            // The blank fragments only add spaces between the CREATE statements. The semicolons,
            // not these spaces, end each statement.
            CreateTable.Append("  ");
            // complain, treatment and remarks are varchar(max), so these three text fields have no
            // length limit short of the varchar(max) storage maximum. sp_ChildManagementInsert
            // declares its parameters as varchar(max) as well, so nothing is cut on the way in.
            CreateTable.Append(" create table ChildManagement( ");
            CreateTable.Append(" hospid int foreign key references member(hospid), ");
            CreateTable.Append(" complain varchar(max), ");
            CreateTable.Append(" ddate datetime, ");
            CreateTable.Append(" treatment varchar(max), ");
            CreateTable.Append(" remarks varchar(max), ");
            CreateTable.Append(" age_in_months int ");
            CreateTable.Append(" ); ");
            CreateTable.Append("  ");
            CreateTable.Append("  ");
            CreateTable.Append("  ");
            // child_vaccine holds one row per recorded vaccine. It stores only the member id, a
            // date and a name of up to 50 characters.
            CreateTable.Append(" create table child_vaccine( ");
            CreateTable.Append(" hospid int foreign key references member(hospid), ");
            CreateTable.Append(" ddate datetime, ");
            CreateTable.Append(" vaccine_name varchar(50), ");
            CreateTable.Append(" ); ");
            CreateTable.Append("  ");
            CreateTable.Append("  ");
            CreateTable.Append("  ");
            CreateTable.Append("  ");
            // symptoms and remarks are limited to 200 characters each. sp_ChildVaccineEffectInsert
            // declares the same widths for its parameters.
            CreateTable.Append(" create table child_vaccine_effect( ");
            CreateTable.Append(" hospid int foreign key references member(hospid), ");
            CreateTable.Append(" ddate datetime, ");
            CreateTable.Append(" vaccine_name varchar(50), ");
            CreateTable.Append(" symptoms varchar(200), ");
            CreateTable.Append(" remarks varchar(200) ");
            CreateTable.Append(" ); ");
            CreateTable.Append("  ");
            CreateTable.Append("  ");
            CreateTable.Append("  ");
            CreateTable.Append("  ");
            // The ten vitamin dates and three balbitta dates are declared null explicitly, so a
            // row can be inserted with any of them left empty.
            CreateTable.Append(" create table child_intake_info( ");
            CreateTable.Append(" hospid int foreign key references member(hospid), ");
            CreateTable.Append(" vitamin_date1 datetime null, ");
            CreateTable.Append(" vitamin_date2 datetime null, ");
            CreateTable.Append(" vitamin_date3 datetime null, ");
            CreateTable.Append(" vitamin_date4 datetime null, ");
            CreateTable.Append(" vitamin_date5 datetime null, ");
            CreateTable.Append(" vitamin_date6 datetime null, ");
            CreateTable.Append(" vitamin_date7 datetime null, ");
            CreateTable.Append(" vitamin_date8 datetime null, ");
            CreateTable.Append(" vitamin_date9 datetime null, ");
            CreateTable.Append(" vitamin_date10 datetime null, ");
            // These seven columns are bit. An integer sent to them is stored as 1 for any non-zero
            // value and 0 for zero, so 2 is stored as 1.
            CreateTable.Append(" brstfeed_within_hr bit, ");
            CreateTable.Append(" breastfeed_1month bit, ");
            CreateTable.Append(" breastfeed_2month bit, ");
            CreateTable.Append(" breastfeed_3month bit, ");
            CreateTable.Append(" breastfeed_4month bit, ");
            CreateTable.Append(" breastfeed_5month bit, ");
            CreateTable.Append(" breastfeed_6month bit, ");
            // Unlike the bit columns around it, breastfeed_and_nutritions is a plain int and keeps
            // whatever whole number is passed.
            CreateTable.Append(" breastfeed_and_nutritions int, ");
            CreateTable.Append(" balbitta_date1 datetime null, ");
            CreateTable.Append(" balbitta_date2 datetime null, ");
            CreateTable.Append(" balbitta_date3 datetime null ");
            CreateTable.Append(" ); ");
            CreateTable.Append("  ");
            CreateTable.Append("  ");
            // child_nutritions stores age_in_months and five int columns per row. Inserting for
            // the same hospid at different ages gives one row per age, because nothing here
            // enforces uniqueness.
            CreateTable.Append(" create table child_nutritions( ");
            CreateTable.Append(" hospid int foreign key references member(hospid), ");
            CreateTable.Append(" age_in_months int, ");
            CreateTable.Append(" breastfeed int, ");
            CreateTable.Append(" food1 int, ");
            CreateTable.Append(" food2 int, ");
            CreateTable.Append(" food3 int, ");
            CreateTable.Append(" food4 int,); ");
            CreateTable.Append("  ");
            CreateTable.Append("  ");

            try
            {
                // All five CREATE TABLE statements go in one call, and one catch covers them. A
                // failure is reported as a single console message that does not say which table
                // caused it.
                DapperHelper.ExecuteSqlStatement(CreateTable.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }
        /// <summary>
        /// Creates child_vaccine_details, a single wide row of dates for each child's vaccination
        /// schedule, plus two free-text vaccine names and a doctor name. As with the other tables,
        /// a repeated call fails once the table exists, and the message goes to the console.
        /// </summary>
        public void VaccineTableCreate()
        {
            StringBuilder CreateTable = new StringBuilder();


            CreateTable.Append(" create table  child_vaccine_details ( ");
            CreateTable.Append(" hospid int foreign key references member(hospid), ");
            CreateTable.Append(" ddate datetime, ");
            // None of the datetime columns states NULL or NOT NULL. Their nullability therefore
            // follows the session's ANSI null default at creation time.
            CreateTable.Append(" bcg datetime, ");
            CreateTable.Append(" rota_6w datetime, ");
            CreateTable.Append(" rota_10w datetime, ");
            CreateTable.Append(" opv_6w datetime, ");
            CreateTable.Append(" opv_10w datetime, ");
            CreateTable.Append(" opv_14w datetime, ");
            CreateTable.Append(" fipv_6w datetime, ");
            CreateTable.Append(" fipv_14w datetime, ");
            CreateTable.Append(" pcv_6w datetime, ");
            CreateTable.Append(" pcv_10w datetime, ");
            CreateTable.Append(" pcv_9m datetime, ");
            CreateTable.Append(" dpt_hepatitis_6w datetime, ");
            CreateTable.Append(" dpt_hepatitis_10w datetime, ");
            CreateTable.Append(" dpt_hepatitis_14w datetime, ");
            CreateTable.Append(" measles_9m datetime, ");
            CreateTable.Append(" measles_15m datetime, ");
            CreateTable.Append(" je datetime, ");
            CreateTable.Append(" tcv datetime, ");
            // others_vaccine1 and others_vaccine2 hold names of up to 20 characters. The
            // vaccine1_* and vaccine2_* date columns further down store seven dates for each of
            // these two named vaccines.
            CreateTable.Append(" others_vaccine1 varchar(20), ");
            CreateTable.Append(" others_vaccine2 varchar(20), ");
            CreateTable.Append(" vaccine1_1day datetime, ");
            CreateTable.Append(" vaccine1_6w datetime, ");
            CreateTable.Append(" vaccine1_10w datetime, ");
            CreateTable.Append(" vaccine1_14w datetime, ");
            CreateTable.Append(" vaccine1_9m datetime, ");
            CreateTable.Append(" vaccine1_12m datetime, ");
            CreateTable.Append(" vaccine1_15m datetime, ");
            CreateTable.Append(" vaccine2_1day datetime, ");
            CreateTable.Append(" vaccine2_6w datetime, ");
            CreateTable.Append(" vaccine2_10w datetime, ");
            CreateTable.Append(" vaccine2_14w datetime, ");
            CreateTable.Append(" vaccine2_9m datetime, ");
            CreateTable.Append(" vaccine2_12m datetime, ");
            CreateTable.Append(" vaccine2_15m datetime, ");
            CreateTable.Append(" followup1 datetime, ");
            CreateTable.Append(" followup2 datetime, ");
            CreateTable.Append(" followup3 datetime, ");
            CreateTable.Append(" followup4 datetime, ");
            CreateTable.Append(" followup5 datetime, ");
            CreateTable.Append(" followup6 datetime, ");
            CreateTable.Append(" followup7 datetime, ");
            // doctor_name matches the 50-character width of the procedure parameter that fills it.
            CreateTable.Append(" doctor_name varchar(50), ");
            CreateTable.Append(" completion_date datetime ");
            CreateTable.Append(" ); ");
        
            CreateTable.Append("  ");

            try
            {
                // Sent as one statement, with no log entry posted on success or failure.
                DapperHelper.ExecuteSqlStatement(CreateTable.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }


        }
        /// <summary>
        /// Creates sp_ChildHealthCardInsert, which adds one row to ChildHealthCard from its eleven
        /// parameters. The procedure has no TRY/CATCH or explicit transaction. A failing insert,
        /// such as a hospid missing from member, fails only that statement and returns the database
        /// error straight to the caller of the procedure.
        /// </summary>
        public void ChildHealthCardInsert()
        {
            StringBuilder CreateProc = new StringBuilder();

            // CREATE PROCEDURE must be the first statement in its batch. The builder therefore
            // starts with whitespace only, and placing any other statement before it would make
            // SQL Server reject the text.
            CreateProc.Append("   ");
            // CREATE fails when a procedure with this name already exists, so DropProc has to run
            // before this method when the procedures are rebuilt. Otherwise the catch below posts
            // a status-0 entry with the "already exists" message.
            CreateProc.Append(" CREATE PROCEDURE  sp_ChildHealthCardInsert  ");
            CreateProc.Append(" (  ");
            CreateProc.Append("     @hospid INT,  ");
            CreateProc.Append("     @ddate DATETIME,  ");
            CreateProc.Append("     @weight_gram NUMERIC(12,2),  ");
            CreateProc.Append("     @mother_name VARCHAR(50),  ");
            CreateProc.Append("     @father_name VARCHAR(50),  ");
            // Declared varchar(10), the same width as the column, so a longer value is cut to 10
            // characters instead of failing the insert.
            CreateProc.Append("     @nagarvdc VARCHAR(10),  ");
            CreateProc.Append("  @nagarvdc_specify varchar(50),  ");
            CreateProc.Append("     @ward VARCHAR(50),  ");
            CreateProc.Append("     @tole VARCHAR(50),  ");
            CreateProc.Append("     @refid INT,  ");
            CreateProc.Append("  @referer varchar(50)  ");
            CreateProc.Append(" )  ");
            CreateProc.Append(" AS  ");
            CreateProc.Append(" BEGIN  ");
            // Every call appends a new row, even for a hospid that already has one.
            // sp_ChildHealthCardGet then returns all of them.
            CreateProc.Append("     INSERT INTO ChildHealthCard  ");
            CreateProc.Append("     (  ");
            CreateProc.Append("         hospid,  ");
            CreateProc.Append("         ddate,  ");
            CreateProc.Append("         weight_gram,  ");
            CreateProc.Append("         mother_name,  ");
            CreateProc.Append("         father_name,  ");
            CreateProc.Append("         nagarvdc,  ");
            CreateProc.Append("   nagarvdc_specify,  ");
            CreateProc.Append("         ward,  ");
            CreateProc.Append("         tole,  ");
            CreateProc.Append("         refid,  ");
            CreateProc.Append("   referer   ");
            CreateProc.Append("     )  ");
            CreateProc.Append("     VALUES  ");
            CreateProc.Append("     (  ");
            CreateProc.Append("         @hospid,  ");
            CreateProc.Append("         @ddate,  ");
            CreateProc.Append("         @weight_gram,  ");
            CreateProc.Append("         @mother_name,  ");
            CreateProc.Append("         @father_name,  ");
            CreateProc.Append("         @nagarvdc,  ");
            CreateProc.Append("   @nagarvdc_specify,  ");
            CreateProc.Append("         @ward,  ");
            CreateProc.Append("         @tole,  ");
            CreateProc.Append("         @refid,  ");
            CreateProc.Append("   @referer   ");
            CreateProc.Append("     )  ");
            // The procedure body runs to the end of the batch. Anything appended after END would
            // become part of the procedure instead of a separate statement.
            CreateProc.Append(" END;");

            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
                // This runs only after ExecuteSqlStatement returns without throwing. If
                // PostModifyLog itself throws here, the catch below also runs and posts a status-0
                // entry carrying that exception's message.
                SharedModify.PostModifyLog("sp_ChildHealthCardInsert", 1, "Success", "api/HMIS/ChildHealthCardInsert", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                // Failure entry: status 0 and the exception text in place of "Success". An
                // exception thrown by this call is not caught and leaves the method.
                SharedModify.PostModifyLog("sp_ChildHealthCardInsert", 0, ex.Message, "api/HMIS/ChildHealthCardInsert", 560);
            }
        }

        public void ChildHealthCardGet()
        {
            StringBuilder CreateProc = new StringBuilder();
            CreateProc.Append("   ");
            CreateProc.Append(" create proc sp_ChildHealthCardGet @hospid int  ");
            CreateProc.Append(" as  ");
            CreateProc.Append(" begin  ");
            // select * returns the columns in table order. A column added to ChildHealthCard later
            // also appears in this procedure's results, without any change to the procedure.
            CreateProc.Append(" select * from ChildHealthCard where hospid=@hospid  ");
            CreateProc.Append(" end");
            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
                SharedModify.PostModifyLog("sp_ChildHealthCardGet", 1, "Success", "api/HMIS/ChildHealthCardGet", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ChildHealthCardGet", 0, ex.Message, "api/HMIS/ChildHealthCardGet", 560);
            }
        }

        /// <summary>
        /// Creates sp_ChildManagementInsert. The procedure wraps its single insert in an explicit
        /// transaction inside TRY/CATCH, and the later insert and update procedures repeat this
        /// pattern.
        /// </summary>
        public void ChildManagementInsert()
        {
            StringBuilder CreateProc = new StringBuilder();

            // The whole parameter list is on one line. The order here does not have to match the
            // column order, because the INSERT below names both its columns and its values
            // explicitly.
            CreateProc.Append(" CREATE proc sp_ChildManagementInsert @hospid int,@complain varchar(max),@ddate datetime,@treatment varchar(max) ,@remarks varchar(max),@age_in_months int   ");
            CreateProc.Append(" as   ");
            CreateProc.Append(" begin   ");
            CreateProc.Append(" begin try    ");
            // The transaction starts inside TRY. Any error raised by the insert therefore jumps to
            // CATCH while the transaction is still open.
            CreateProc.Append("    begin transaction    ");
            CreateProc.Append(" insert into ChildManagement(hospid,complain,ddate,treatment,remarks,age_in_months) values   ");
            CreateProc.Append(" (@hospid,@complain,@ddate,@treatment,@remarks,@age_in_months)   ");
            CreateProc.Append("  commit transaction   ");
            CreateProc.Append(" end try    ");
            CreateProc.Append("  begin catch    ");
            CreateProc.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            // ERROR_MESSAGE, ERROR_NUMBER and ERROR_STATE return values only inside a CATCH block.
            // The values are read here, at the start of it.
            CreateProc.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            // Severity 16 inside CATCH sends the original message back to the caller as a new
            // error but does not end the block. Control continues to the rollback below. The
            // caller sees the message text, but the error number is 50000 rather than the original
            // number.
            CreateProc.Append("     raiserror(@err_msg,16,1)   ");
            CreateProc.Append("     ");
            // The rollback ends the transaction opened in TRY, so a failed insert leaves no
            // partial row and no open transaction.
            CreateProc.Append("  rollback transaction   ");
            CreateProc.Append("     ");
            CreateProc.Append(" end catch   ");
            CreateProc.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
                // Logged exactly like the other procedure methods, with the procedure name and a
                // route string identifying this procedure.
                SharedModify.PostModifyLog("sp_ChildManagementInsert", 1, "Success", "api/HMIS/ChildManagementInsert", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ChildManagementInsert", 0, ex.Message, "api/HMIS/ChildManagementInsert", 560);
            }
        }

        /// <summary>
        /// Creates sp_ChildManagementGet, which returns all ChildManagement rows for a hospid. It
        /// returns an empty set when the member has none.
        /// </summary>
        public void ChildManagementGet()
        {
            StringBuilder CreateProc = new StringBuilder();

            CreateProc.Append("    ");
            CreateProc.Append(" create proc sp_ChildManagementGet @hospid int   ");
            CreateProc.Append(" as   ");
            CreateProc.Append(" begin   ");
            CreateProc.Append(" select * from ChildManagement where hospid=@hospid   ");
            CreateProc.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
                SharedModify.PostModifyLog("sp_ChildManagementGet", 1, "Success", "api/HMIS/ChildManagementGet", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ChildManagementGet", 0, ex.Message, "api/HMIS/ChildManagementGet", 560);
            }
        }
        /// <summary>
        /// Creates sp_ChildVaccineInsert. It adds one child_vaccine row per call, so recording
        /// three vaccines for a child takes three calls and produces three rows with the same
        /// hospid.
        /// </summary>
        public void ChildVaccineInsert()
        {
            StringBuilder CreateProc = new StringBuilder();

            CreateProc.Append(" CREATE PROCEDURE sp_ChildVaccineInsert   ");
            CreateProc.Append("     @hospid INT,   ");
            CreateProc.Append("     @ddate DATETIME,   ");
            CreateProc.Append("     @vaccine_name VARCHAR(50)   ");
            CreateProc.Append(" AS   ");
            CreateProc.Append(" BEGIN   ");
            CreateProc.Append(" begin try    ");
            CreateProc.Append("    begin transaction    ");
            CreateProc.Append("     INSERT INTO child_vaccine (hospid, ddate, vaccine_name)   ");
            // The statement ends with a semicolon before commit. This is optional here and does
            // not change behaviour.
            CreateProc.Append("     VALUES (@hospid, @ddate, @vaccine_name);   ");
            CreateProc.Append("  commit transaction   ");
            CreateProc.Append(" end try    ");
            CreateProc.Append("  begin catch    ");
            CreateProc.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            CreateProc.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            CreateProc.Append("     raiserror(@err_msg,16,1)   ");
            CreateProc.Append("     ");
            CreateProc.Append("  rollback transaction   ");
            CreateProc.Append("     ");
            CreateProc.Append(" end catch   ");
            CreateProc.Append(" END; ");

            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
                SharedModify.PostModifyLog("sp_ChildVaccineInsert", 1, "Success", "api/HMIS/ChildVaccineInsert", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ChildVaccineInsert", 0, ex.Message, "api/HMIS/ChildVaccineInsert", 560);
            }
        }


        /// <summary>
        /// Creates sp_ChildVaccineGet, returning every child_vaccine row for the given hospid in
        /// whatever order SQL Server reads them. There is no ORDER BY, so callers must not rely on
        /// date order.
        /// </summary>
        public void ChildVaccineGet()
        {
            StringBuilder CreateProc = new StringBuilder();

            CreateProc.Append(" create proc sp_ChildVaccineGet @hospid int   ");
            CreateProc.Append(" as   ");
            CreateProc.Append(" begin   ");
            CreateProc.Append(" select * from child_vaccine where hospid=@hospid   ");
            CreateProc.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
                SharedModify.PostModifyLog("sp_ChildVaccineGet", 1, "Success", "api/HMIS/ChildVaccineGet", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ChildVaccineGet", 0, ex.Message, "api/HMIS/ChildVaccineGet", 560);
            }
        }
        /// <summary>
        /// Creates sp_ChildVaccineEffectInsert. Parameter widths match the table: 50 characters for
        /// the vaccine name and 200 for symptoms and remarks. The same transaction and
        /// error-handling pattern applies.
        /// </summary>
        public void ChildVaccineEffectInsert()
        {
            StringBuilder CreateProc = new StringBuilder();
            CreateProc.Append("    ");
            CreateProc.Append(" CREATE PROCEDURE  sp_ChildVaccineEffectInsert   ");
            CreateProc.Append("     @hospid INT,   ");
            CreateProc.Append("  @ddate datetime,   ");
            CreateProc.Append("     @vaccine_name VARCHAR(50),   ");
            CreateProc.Append("     @symptoms VARCHAR(200),   ");
            CreateProc.Append("     @remarks VARCHAR(200)   ");
            CreateProc.Append(" AS   ");
            CreateProc.Append(" BEGIN   ");
            CreateProc.Append(" begin try    ");
            CreateProc.Append("    begin transaction    ");
            // Columns and values are listed in matching order. When adding a column, add it to the
            // parameter list, this column list and the VALUES list together.
            CreateProc.Append("     INSERT INTO child_vaccine_effect (hospid, ddate,vaccine_name, symptoms, remarks)   ");
            CreateProc.Append("     VALUES (@hospid, @ddate,@vaccine_name, @symptoms, @remarks);   ");
            CreateProc.Append("  commit transaction   ");
            CreateProc.Append(" end try    ");
            CreateProc.Append("  begin catch    ");
            CreateProc.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            CreateProc.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            CreateProc.Append("     raiserror(@err_msg,16,1)   ");
            CreateProc.Append("     ");
            CreateProc.Append("  rollback transaction   ");
            CreateProc.Append("     ");
            CreateProc.Append(" end catch   ");
            CreateProc.Append(" END;   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
                SharedModify.PostModifyLog("sp_ChildVaccineEffectInsert", 1, "Success", "api/HMIS/ChildVaccineEffectInsert", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ChildVaccineEffectInsert", 0, ex.Message, "api/HMIS/ChildVaccineEffectInsert", 560);
            }
        }

        /// <summary>
        /// Creates sp_ChildVaccineEffectGet, returning all child_vaccine_effect rows for one
        /// hospid, or none.
        /// </summary>
        public void ChildVaccineEffectGet()
        {
            StringBuilder CreateProc = new StringBuilder();

            CreateProc.Append(" create proc sp_ChildVaccineEffectGet @hospid int   ");
            CreateProc.Append(" as   ");
            CreateProc.Append(" begin   ");
            CreateProc.Append(" select * from child_vaccine_effect where hospid=@hospid   ");
            CreateProc.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
                SharedModify.PostModifyLog("sp_ChildVaccineEffectGet", 1, "Success", "api/HMIS/ChildVaccineEffectGet", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ChildVaccineEffectGet", 0, ex.Message, "api/HMIS/ChildVaccineEffectGet", 560);
            }
        }
        /// <summary>
        /// Creates sp_ChildIntakeInfoInsert. It writes one full child_intake_info row from
        /// twenty-two parameters: hospid, ten vitamin dates, six bit flags, one int and three
        /// balbitta dates.
        /// </summary>
        public void ChildIntakeInfoInsert()
        {
            StringBuilder CreateProc = new StringBuilder();

            CreateProc.Append("    ");
            CreateProc.Append(" CREATE PROCEDURE  sp_ChildIntakeInfoInsert   ");
            // None of the parameters has a default. Every call must therefore supply all
            // twenty-two, passing NULL for dates that are not yet known.
            CreateProc.Append(" @hospid INT,@vitamin_date1 DATETIME,@vitamin_date2 DATETIME,@vitamin_date3 DATETIME,@vitamin_date4 DATETIME,@vitamin_date5 DATETIME,@vitamin_date6 DATETIME,   ");
            CreateProc.Append(" @vitamin_date7 DATETIME,@vitamin_date8 DATETIME,@vitamin_date9 DATETIME,@vitamin_date10 DATETIME,@brstfeed_within_hr BIT,@breastfeed_1month BIT,   ");
            CreateProc.Append(" @breastfeed_2month BIT,@breastfeed_3month BIT,@breastfeed_4month BIT,@breastfeed_5month BIT,@breastfeed_6month BIT,@breastfeed_and_nutritions INT,   ");
            CreateProc.Append(" @balbitta_date1 DATETIME,@balbitta_date2 DATETIME,@balbitta_date3 DATETIME   ");
            CreateProc.Append(" AS   ");
            CreateProc.Append(" BEGIN   ");
            CreateProc.Append(" begin try    ");
            CreateProc.Append("    begin transaction    ");
            // The column list and the VALUES list below follow the same order, line for line.
            CreateProc.Append("     INSERT INTO child_intake_info (   ");
            CreateProc.Append("         hospid,   ");
            CreateProc.Append("         vitamin_date1, vitamin_date2, vitamin_date3, vitamin_date4, vitamin_date5,   ");
            CreateProc.Append("         vitamin_date6, vitamin_date7, vitamin_date8, vitamin_date9, vitamin_date10,   ");
            CreateProc.Append("         brstfeed_within_hr, breastfeed_1month, breastfeed_2month, breastfeed_3month,   ");
            CreateProc.Append("         breastfeed_4month, breastfeed_5month, breastfeed_6month, breastfeed_and_nutritions,   ");
            CreateProc.Append("         balbitta_date1, balbitta_date2, balbitta_date3   ");
            CreateProc.Append("     )   ");
            CreateProc.Append("     VALUES (   ");
            CreateProc.Append("         @hospid,   ");
            CreateProc.Append("         @vitamin_date1, @vitamin_date2, @vitamin_date3, @vitamin_date4, @vitamin_date5,   ");
            CreateProc.Append("         @vitamin_date6, @vitamin_date7, @vitamin_date8, @vitamin_date9, @vitamin_date10,   ");
            CreateProc.Append("         @brstfeed_within_hr, @breastfeed_1month, @breastfeed_2month, @breastfeed_3month,   ");
            CreateProc.Append("         @breastfeed_4month, @breastfeed_5month, @breastfeed_6month, @breastfeed_and_nutritions,   ");
            CreateProc.Append("         @balbitta_date1, @balbitta_date2, @balbitta_date3   ");
            CreateProc.Append("     );   ");
            CreateProc.Append("  commit transaction   ");
            CreateProc.Append(" end try    ");
            CreateProc.Append("  begin catch    ");
            CreateProc.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            CreateProc.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            CreateProc.Append("     raiserror(@err_msg,16,1)   ");
            CreateProc.Append("     ");
            CreateProc.Append("  rollback transaction   ");
            CreateProc.Append("     ");
            CreateProc.Append(" end catch   ");
            CreateProc.Append(" END; ");

            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
                SharedModify.PostModifyLog("sp_ChildIntakeInfoInsert", 1, "Success", "api/HMIS/ChildIntakeInfoInsert", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ChildIntakeInfoInsert", 0, ex.Message, "api/HMIS/ChildIntakeInfoInsert", 560);
            }
        }

        /// <summary>
        /// Creates sp_ChildIntakeInfoUpdate. It takes the same twenty-two parameters as the insert
        /// and rewrites the intake row or rows for one hospid.
        /// </summary>
        public void ChildIntakeInfoUpdate()
        {
            StringBuilder CreateProc = new StringBuilder();

            CreateProc.Append(" CREATE PROCEDURE sp_ChildIntakeInfoUpdate   ");
            CreateProc.Append(" @hospid INT,@vitamin_date1 DATETIME,@vitamin_date2 DATETIME,@vitamin_date3 DATETIME,@vitamin_date4 DATETIME,@vitamin_date5 DATETIME,@vitamin_date6 DATETIME,   ");
            CreateProc.Append(" @vitamin_date7 DATETIME,@vitamin_date8 DATETIME,@vitamin_date9 DATETIME,@vitamin_date10 DATETIME,@brstfeed_within_hr BIT,@breastfeed_1month BIT,@breastfeed_2month BIT,   ");
            CreateProc.Append(" @breastfeed_3month BIT,@breastfeed_4month BIT,@breastfeed_5month BIT,@breastfeed_6month BIT,@breastfeed_and_nutritions INT,@balbitta_date1 DATETIME,   ");
            CreateProc.Append(" @balbitta_date2 DATETIME,@balbitta_date3 DATETIME   ");
            CreateProc.Append(" AS   ");
            CreateProc.Append(" BEGIN   ");
            CreateProc.Append(" begin try    ");
            CreateProc.Append("    begin transaction    ");
            // SET assigns every column except hospid from its parameter. A NULL passed for a date
            // clears that stored date, so callers must send the complete current values, not only
            // the fields that changed.
            CreateProc.Append("     UPDATE child_intake_info   ");
            CreateProc.Append("     SET   ");
            CreateProc.Append(" vitamin_date1 = @vitamin_date1,vitamin_date2 = @vitamin_date2,vitamin_date3 = @vitamin_date3,vitamin_date4 = @vitamin_date4,vitamin_date5 = @vitamin_date5,   ");
            CreateProc.Append(" vitamin_date6 = @vitamin_date6,vitamin_date7 = @vitamin_date7,vitamin_date8 = @vitamin_date8,vitamin_date9 = @vitamin_date9,vitamin_date10 = @vitamin_date10,   ");
            CreateProc.Append(" brstfeed_within_hr = @brstfeed_within_hr,breastfeed_1month = @breastfeed_1month,breastfeed_2month = @breastfeed_2month,breastfeed_3month = @breastfeed_3month,   ");
            CreateProc.Append(" breastfeed_4month = @breastfeed_4month,breastfeed_5month = @breastfeed_5month,breastfeed_6month = @breastfeed_6month,breastfeed_and_nutritions = @breastfeed_and_nutritions,   ");
            CreateProc.Append(" balbitta_date1 = @balbitta_date1,balbitta_date2 = @balbitta_date2,balbitta_date3 = @balbitta_date3   ");
            // The update touches every row whose hospid matches. If the insert procedure was
            // called twice for one child, both rows are rewritten. If no row matches, zero rows
            // change, no error is raised, and the transaction still commits.
            CreateProc.Append("     WHERE hospid = @hospid;   ");
            CreateProc.Append("  commit transaction   ");
            CreateProc.Append(" end try    ");
            CreateProc.Append("  begin catch    ");
            CreateProc.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            CreateProc.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            CreateProc.Append("     raiserror(@err_msg,16,1)   ");
            CreateProc.Append("     ");
            CreateProc.Append("  rollback transaction   ");
            CreateProc.Append("     ");
            CreateProc.Append(" end catch   ");
            CreateProc.Append(" END;   ");
            CreateProc.Append("    ");

            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
                SharedModify.PostModifyLog("sp_ChildIntakeInfoUpdate", 1, "Success", "api/HMIS/ChildIntakeInfoUpdate", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ChildIntakeInfoUpdate", 0, ex.Message, "api/HMIS/ChildIntakeInfoUpdate", 560);
            }
        }

        /// <summary>
        /// Creates sp_ChildIntakeInfoGet, which returns the child_intake_info rows for one hospid.
        /// Reading this result is how callers get the current values they must pass back to the
        /// update procedure.
        /// </summary>
        public void ChildIntakeInfoGet()
        {
            StringBuilder CreateProc = new StringBuilder();
            CreateProc.Append("    ");
            CreateProc.Append(" CREATE proc sp_ChildIntakeInfoGet @hospid int   ");
            CreateProc.Append(" as   ");
            CreateProc.Append(" begin   ");
            CreateProc.Append(" select * from child_intake_info where hospid=@hospid   ");
            CreateProc.Append(" end   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
                SharedModify.PostModifyLog("sp_ChildIntakeInfoGet", 1, "Success", "api/HMIS/ChildIntakeInfoGet", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ChildIntakeInfoGet", 0, ex.Message, "api/HMIS/ChildIntakeInfoGet", 560);
            }
        }
        /// <summary>
        /// Creates sp_ChildNutritionInsert. It adds one child_nutritions row with the age in months
        /// and five integer values. Calling it again for another age adds another row.
        /// </summary>
        public void ChildNutritionInsert()
        {
            StringBuilder CreateProc = new StringBuilder();

            CreateProc.Append("    ");
            CreateProc.Append(" CREATE PROCEDURE sp_ChildNutritionInsert   ");
            CreateProc.Append("     @hospid INT,   ");
            CreateProc.Append("     @age_in_months INT,   ");
            CreateProc.Append("     @breastfeed INT,   ");
            CreateProc.Append("     @food1 INT,   ");
            CreateProc.Append("     @food2 INT,   ");
            CreateProc.Append("     @food3 INT,   ");
            CreateProc.Append("     @food4 INT   ");
            CreateProc.Append(" AS   ");
            CreateProc.Append(" BEGIN   ");
            CreateProc.Append(" begin try    ");
            CreateProc.Append("    begin transaction    ");
            // All seven columns are ints. A value passed from outside the int range fails the
            // insert, and the error reaches the caller through the CATCH block.
            CreateProc.Append("     INSERT INTO child_nutritions (hospid, age_in_months, breastfeed, food1, food2, food3, food4)   ");
            CreateProc.Append("     VALUES (@hospid, @age_in_months, @breastfeed, @food1, @food2, @food3, @food4);   ");
            CreateProc.Append("  commit transaction   ");
            CreateProc.Append(" end try    ");
            CreateProc.Append("  begin catch    ");
            CreateProc.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            CreateProc.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            CreateProc.Append("     raiserror(@err_msg,16,1)   ");
            CreateProc.Append("     ");
            CreateProc.Append("  rollback transaction   ");
            CreateProc.Append("     ");
            CreateProc.Append(" end catch   ");
            CreateProc.Append(" END;   ");
            CreateProc.Append("    ");

            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
                SharedModify.PostModifyLog("sp_ChildNutritionInsert", 1, "Success", "api/HMIS/ChildNutritionInsert", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ChildNutritionInsert", 0, ex.Message, "api/HMIS/ChildNutritionInsert", 560);
            }
        }




        /// <summary>
        /// Creates sp_ChildNutritionGet, returning every child_nutritions row for a hospid, which
        /// may be one per recorded age.
        /// </summary>
        public void ChildNutritionGet()
        {
            StringBuilder CreateProc = new StringBuilder();

            CreateProc.Append("    ");
            CreateProc.Append(" create proc sp_ChildNutritionGet @hospid int   ");
            CreateProc.Append(" as   ");
            CreateProc.Append(" begin   ");
            CreateProc.Append(" select * from child_nutritions where hospid=@hospid   ");
            CreateProc.Append(" end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
                SharedModify.PostModifyLog("sp_ChildNutritionGet", 1, "Success", "api/HMIS/ChildNutritionGet", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ChildNutritionGet", 0, ex.Message, "api/HMIS/ChildNutritionGet", 560);
            }
        }
        /// <summary>
        /// Creates sp_ChildVaccineDetailsInsert. It writes a whole child_vaccine_details row from
        /// forty-six parameters, most of them dates. A row is normally inserted once per child, and
        /// the update procedure then changes that row.
        /// </summary>
        public void ChildVaccineDetailsInsert()
        {
            StringBuilder CreateProc = new StringBuilder();
            CreateProc.Append("    ");
            CreateProc.Append(" CREATE PROCEDURE sp_ChildVaccineDetailsInsert    ");
            CreateProc.Append("     @hospid INT,   ");
            CreateProc.Append("     @ddate DATETIME,   ");
            CreateProc.Append("     @bcg DATETIME,   ");
            CreateProc.Append("     @rota_6w DATETIME,   ");
            CreateProc.Append("     @rota_10w DATETIME,   ");
            CreateProc.Append("     @opv_6w DATETIME,   ");
            CreateProc.Append("     @opv_10w DATETIME,   ");
            CreateProc.Append("     @opv_14w DATETIME,   ");
            CreateProc.Append("     @fipv_6w DATETIME,   ");
            CreateProc.Append("     @fipv_14w DATETIME,   ");
            CreateProc.Append("     @pcv_6w DATETIME,   ");
            CreateProc.Append("     @pcv_10w DATETIME,   ");
            CreateProc.Append("     @pcv_9m DATETIME,   ");
            CreateProc.Append("     @dpt_hepatitis_6w DATETIME,   ");
            CreateProc.Append("     @dpt_hepatitis_10w DATETIME,   ");
            CreateProc.Append("     @dpt_hepatitis_14w DATETIME,   ");
            CreateProc.Append("     @measles_9m DATETIME,   ");
            CreateProc.Append("     @measles_15m DATETIME,   ");
            CreateProc.Append("     @je DATETIME,   ");
            CreateProc.Append("     @tcv DATETIME,   ");
            // These two parameters are varchar(20), the same width as their columns.
            CreateProc.Append("     @others_vaccine1 VARCHAR(20),   ");
            CreateProc.Append("     @others_vaccine2 VARCHAR(20),   ");
            CreateProc.Append("     @vaccine1_1day DATETIME,   ");
            CreateProc.Append("     @vaccine1_6w DATETIME,   ");
            CreateProc.Append("     @vaccine1_10w DATETIME,   ");
            CreateProc.Append("     @vaccine1_14w DATETIME,   ");
            CreateProc.Append("     @vaccine1_9m DATETIME,   ");
            CreateProc.Append("     @vaccine1_12m DATETIME,   ");
            CreateProc.Append("     @vaccine1_15m DATETIME,   ");
            CreateProc.Append("     @vaccine2_1day DATETIME,   ");
            CreateProc.Append("     @vaccine2_6w DATETIME,   ");
            CreateProc.Append("     @vaccine2_10w DATETIME,   ");
            CreateProc.Append("     @vaccine2_14w DATETIME,   ");
            CreateProc.Append("     @vaccine2_9m DATETIME,   ");
            CreateProc.Append("     @vaccine2_12m DATETIME,   ");
            CreateProc.Append("     @vaccine2_15m DATETIME,   ");
            CreateProc.Append("     @followup1 DATETIME,   ");
            CreateProc.Append("     @followup2 DATETIME,   ");
            CreateProc.Append("     @followup3 DATETIME,   ");
            CreateProc.Append("     @followup4 DATETIME,   ");
            CreateProc.Append("     @followup5 DATETIME,   ");
            CreateProc.Append("     @followup6 DATETIME,   ");
            CreateProc.Append("     @followup7 DATETIME,   ");
            CreateProc.Append("     @doctor_name VARCHAR(50),   ");
            CreateProc.Append("     @completion_date DATETIME   ");
            CreateProc.Append(" AS   ");
            CreateProc.Append(" BEGIN   ");
            CreateProc.Append(" begin try    ");
            CreateProc.Append("    begin transaction    ");
            // Column and value lists are split across the same seven lines in the same order.
            // Keeping them aligned is what maps each parameter to its column.
            CreateProc.Append("     INSERT INTO child_vaccine_details (   ");
            CreateProc.Append("         hospid, ddate,bcg, rota_6w, rota_10w, opv_6w, opv_10w, opv_14w, fipv_6w, fipv_14w, pcv_6w,   ");
            CreateProc.Append("         pcv_10w, pcv_9m, dpt_hepatitis_6w, dpt_hepatitis_10w, dpt_hepatitis_14w, measles_9m,   ");
            CreateProc.Append("         measles_15m, je, tcv, others_vaccine1, others_vaccine2, vaccine1_1day, vaccine1_6w,   ");
            CreateProc.Append("         vaccine1_10w, vaccine1_14w, vaccine1_9m, vaccine1_12m, vaccine1_15m, vaccine2_1day,   ");
            CreateProc.Append("         vaccine2_6w, vaccine2_10w, vaccine2_14w, vaccine2_9m, vaccine2_12m, vaccine2_15m,   ");
            CreateProc.Append("         followup1, followup2, followup3, followup4, followup5, followup6, followup7,   ");
            CreateProc.Append("         doctor_name, completion_date   ");
            CreateProc.Append("     )   ");
            CreateProc.Append("     VALUES (   ");
            CreateProc.Append("         @hospid,@ddate, @bcg, @rota_6w, @rota_10w, @opv_6w, @opv_10w, @opv_14w, @fipv_6w, @fipv_14w, @pcv_6w,   ");
            CreateProc.Append("         @pcv_10w, @pcv_9m, @dpt_hepatitis_6w, @dpt_hepatitis_10w, @dpt_hepatitis_14w, @measles_9m,   ");
            CreateProc.Append("         @measles_15m, @je, @tcv, @others_vaccine1, @others_vaccine2, @vaccine1_1day, @vaccine1_6w,   ");
            CreateProc.Append("         @vaccine1_10w, @vaccine1_14w, @vaccine1_9m, @vaccine1_12m, @vaccine1_15m, @vaccine2_1day,   ");
            CreateProc.Append("         @vaccine2_6w, @vaccine2_10w, @vaccine2_14w, @vaccine2_9m, @vaccine2_12m, @vaccine2_15m,   ");
            CreateProc.Append("         @followup1, @followup2, @followup3, @followup4, @followup5, @followup6, @followup7,   ");
            CreateProc.Append("         @doctor_name, @completion_date   ");
            CreateProc.Append("     );   ");
            CreateProc.Append("  commit transaction   ");
            CreateProc.Append(" end try    ");
            CreateProc.Append("  begin catch    ");
            CreateProc.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            CreateProc.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            CreateProc.Append("     raiserror(@err_msg,16,1)   ");
            CreateProc.Append("     ");
            CreateProc.Append("  rollback transaction   ");
            CreateProc.Append("     ");
            CreateProc.Append(" end catch   ");
            // This END has no semicolon, unlike some other procedures. Either form ends the
            // procedure body the same way.
            CreateProc.Append(" END   ");
            CreateProc.Append("    ");

            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
                SharedModify.PostModifyLog("sp_ChildVaccineDetailsInsert", 1, "Success", "api/HMIS/ChildVaccineDetailsInsert", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ChildVaccineDetailsInsert", 0, ex.Message, "api/HMIS/ChildVaccineDetailsInsert", 560);
            }
        }

        /// <summary>
        /// Creates sp_ChildVaccineDetailsUpdate. It accepts the same forty-six parameters as the
        /// insert and overwrites the matching child_vaccine_details row or rows.
        /// </summary>
        public void ChildVaccineDetailsUpdate()
        {
            StringBuilder CreateProc = new StringBuilder();
            CreateProc.Append("    ");
            CreateProc.Append(" CREATE PROCEDURE sp_ChildVaccineDetailsUpdate    ");
            CreateProc.Append("     @hospid INT,   ");
            CreateProc.Append("     @ddate DATETIME,   ");
            CreateProc.Append("     @bcg DATETIME,   ");
            CreateProc.Append("     @rota_6w DATETIME,   ");
            CreateProc.Append("     @rota_10w DATETIME,   ");
            CreateProc.Append("     @opv_6w DATETIME,   ");
            CreateProc.Append("     @opv_10w DATETIME,   ");
            CreateProc.Append("     @opv_14w DATETIME,   ");
            CreateProc.Append("     @fipv_6w DATETIME,   ");
            CreateProc.Append("     @fipv_14w DATETIME,   ");
            CreateProc.Append("     @pcv_6w DATETIME,   ");
            CreateProc.Append("     @pcv_10w DATETIME,   ");
            CreateProc.Append("     @pcv_9m DATETIME,   ");
            CreateProc.Append("     @dpt_hepatitis_6w DATETIME,   ");
            CreateProc.Append("     @dpt_hepatitis_10w DATETIME,   ");
            CreateProc.Append("     @dpt_hepatitis_14w DATETIME,   ");
            CreateProc.Append("     @measles_9m DATETIME,   ");
            CreateProc.Append("     @measles_15m DATETIME,   ");
            CreateProc.Append("     @je DATETIME,   ");
            CreateProc.Append("     @tcv DATETIME,   ");
            CreateProc.Append("     @others_vaccine1 VARCHAR(20),   ");
            CreateProc.Append("     @others_vaccine2 VARCHAR(20),   ");
            CreateProc.Append("     @vaccine1_1day DATETIME,   ");
            CreateProc.Append("     @vaccine1_6w DATETIME,   ");
            CreateProc.Append("     @vaccine1_10w DATETIME,   ");
            CreateProc.Append("     @vaccine1_14w DATETIME,   ");
            CreateProc.Append("     @vaccine1_9m DATETIME,   ");
            CreateProc.Append("     @vaccine1_12m DATETIME,   ");
            CreateProc.Append("     @vaccine1_15m DATETIME,   ");
            CreateProc.Append("     @vaccine2_1day DATETIME,   ");
            CreateProc.Append("     @vaccine2_6w DATETIME,   ");
            CreateProc.Append("     @vaccine2_10w DATETIME,   ");
            CreateProc.Append("     @vaccine2_14w DATETIME,   ");
            CreateProc.Append("     @vaccine2_9m DATETIME,   ");
            CreateProc.Append("     @vaccine2_12m DATETIME,   ");
            CreateProc.Append("     @vaccine2_15m DATETIME,   ");
            CreateProc.Append("     @followup1 DATETIME,   ");
            CreateProc.Append("     @followup2 DATETIME,   ");
            CreateProc.Append("     @followup3 DATETIME,   ");
            CreateProc.Append("     @followup4 DATETIME,   ");
            CreateProc.Append("     @followup5 DATETIME,   ");
            CreateProc.Append("     @followup6 DATETIME,   ");
            CreateProc.Append("     @followup7 DATETIME,   ");
            CreateProc.Append("     @doctor_name VARCHAR(50),   ");
            CreateProc.Append("     @completion_date DATETIME   ");
            CreateProc.Append(" AS   ");
            CreateProc.Append(" BEGIN   ");
            CreateProc.Append(" begin try    ");
            CreateProc.Append("    begin transaction    ");
            // Each assigned column receives its parameter's value as given, including NULL. To
            // mark one more dose as given, a caller reads the row with sp_ChildVaccineDetailsGet,
            // changes that one date and passes every value back.
            CreateProc.Append("     UPDATE child_vaccine_details   ");
            CreateProc.Append("     SET   ");
            CreateProc.Append("         bcg = @bcg,   ");
            CreateProc.Append("         rota_6w = @rota_6w,   ");
            CreateProc.Append("         rota_10w = @rota_10w,   ");
            CreateProc.Append("         opv_6w = @opv_6w,   ");
            CreateProc.Append("         opv_10w = @opv_10w,   ");
            CreateProc.Append("         opv_14w = @opv_14w,   ");
            CreateProc.Append("         fipv_6w = @fipv_6w,   ");
            CreateProc.Append("         fipv_14w = @fipv_14w,   ");
            CreateProc.Append("         pcv_6w = @pcv_6w,   ");
            CreateProc.Append("         pcv_10w = @pcv_10w,   ");
            CreateProc.Append("         pcv_9m = @pcv_9m,   ");
            CreateProc.Append("         dpt_hepatitis_6w = @dpt_hepatitis_6w,   ");
            CreateProc.Append("         dpt_hepatitis_10w = @dpt_hepatitis_10w,   ");
            CreateProc.Append("         dpt_hepatitis_14w = @dpt_hepatitis_14w,   ");
            CreateProc.Append("         measles_9m = @measles_9m,   ");
            CreateProc.Append("         measles_15m = @measles_15m,   ");
            CreateProc.Append("         je = @je,   ");
            CreateProc.Append("         tcv = @tcv,   ");
            CreateProc.Append("         others_vaccine1 = @others_vaccine1,   ");
            CreateProc.Append("         others_vaccine2 = @others_vaccine2,   ");
            CreateProc.Append("         vaccine1_1day = @vaccine1_1day,   ");
            CreateProc.Append("         vaccine1_6w = @vaccine1_6w,   ");
            CreateProc.Append("         vaccine1_10w = @vaccine1_10w,   ");
            CreateProc.Append("         vaccine1_14w = @vaccine1_14w,   ");
            CreateProc.Append("         vaccine1_9m = @vaccine1_9m,   ");
            CreateProc.Append("         vaccine1_12m = @vaccine1_12m,   ");
            CreateProc.Append("         vaccine1_15m = @vaccine1_15m,   ");
            CreateProc.Append("         vaccine2_1day = @vaccine2_1day,   ");
            CreateProc.Append("         vaccine2_6w = @vaccine2_6w,   ");
            CreateProc.Append("         vaccine2_10w = @vaccine2_10w,   ");
            CreateProc.Append("         vaccine2_14w = @vaccine2_14w,   ");
            CreateProc.Append("         vaccine2_9m = @vaccine2_9m,   ");
            CreateProc.Append("         vaccine2_12m = @vaccine2_12m,   ");
            CreateProc.Append("         vaccine2_15m = @vaccine2_15m,   ");
            CreateProc.Append("         followup1 = @followup1,   ");
            CreateProc.Append("         followup2 = @followup2,   ");
            CreateProc.Append("         followup3 = @followup3,   ");
            CreateProc.Append("         followup4 = @followup4,   ");
            CreateProc.Append("         followup5 = @followup5,   ");
            CreateProc.Append("         followup6 = @followup6,   ");
            CreateProc.Append("         followup7 = @followup7,   ");
            CreateProc.Append("         doctor_name = @doctor_name,   ");
            CreateProc.Append("         completion_date = @completion_date   ");
            // All rows sharing this hospid are updated. A hospid with no row changes nothing and
            // still commits without error.
            CreateProc.Append("     WHERE hospid = @hospid;   ");
            CreateProc.Append("  commit transaction   ");
            CreateProc.Append(" end try    ");
            CreateProc.Append("  begin catch    ");
            CreateProc.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            CreateProc.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            CreateProc.Append("     raiserror(@err_msg,16,1)   ");
            CreateProc.Append("     ");
            CreateProc.Append("  rollback transaction   ");
            CreateProc.Append("     ");
            CreateProc.Append(" end catch   ");
            CreateProc.Append(" END   ");
            CreateProc.Append("    ");

            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
                SharedModify.PostModifyLog("sp_ChildVaccineDetailsUpdate", 1, "Success", "api/HMIS/ChildVaccineDetailsUpdate", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ChildVaccineDetailsUpdate", 0, ex.Message, "api/HMIS/ChildVaccineDetailsUpdate", 560);
            }
        }



        /// <summary>
        /// Creates sp_ChildVaccineDetailsGet, the last procedure here. It returns the
        /// child_vaccine_details rows for one hospid, and an empty set when none has been inserted.
        /// </summary>
        public void ChildVaccineDetailsGet()
        {
            StringBuilder CreateProc = new StringBuilder();

            CreateProc.Append(" create proc sp_ChildVaccineDetailsGet @hospid int   ");
            CreateProc.Append(" as   ");
            CreateProc.Append(" begin   ");
            CreateProc.Append(" select * from child_vaccine_details where hospid=@hospid   ");
            CreateProc.Append(" end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(CreateProc.ToString());
                // Like every other procedure method, this posts status 1 and "Success" only when
                // the CREATE statement did not throw.
                SharedModify.PostModifyLog("sp_ChildVaccineDetailsGet", 1, "Success", "api/HMIS/ChildVaccineDetailsGet", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ChildVaccineDetailsGet", 0, ex.Message, "api/HMIS/ChildVaccineDetailsGet", 560);
            }
        }


    }
}
