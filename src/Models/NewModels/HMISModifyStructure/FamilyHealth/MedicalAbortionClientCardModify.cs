/*
 * Sets up the database side of a medical-abortion client card. TableCreate builds three tables,
 * each tied to member by hospid, and nine methods each create one insert, update or get stored
 * procedure over those tables. DropProc removes the same nine procedures so that the create
 * methods can run again. Every statement goes through Helpers.DapperHelper.ExecuteSqlStatement,
 * and exceptions from that call are caught and written to the console. The procedure-creating
 * methods also post a success (1) or failure (0) entry through SharedModify.PostModifyLog under an
 * api/HMIS route. All methods return void, so callers learn of a failure only from the console or
 * that log.
 */
using System;
using System.Linq;
using System.Web;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.HMISModifyStructure.FamilyHealth
{
    /// <summary>
    /// Holds no fields. Each public method builds its own SQL text in a local StringBuilder and
    /// sends it straight away, so an instance can be reused. The only ordering that matters is the
    /// one the database imposes: procedures must be dropped before they are created again, and the
    /// tables must exist before the procedures are called.
    /// </summary>
    public class MedicalAbortionClientCardModify
    {
        /// <summary>
        /// Drops the nine stored procedures that the create methods below make, so those methods
        /// can run again, since CREATE PROC fails when a procedure of that name already exists.
        /// Each drop has its own try block, so a failed drop is printed and the next drop is still
        /// attempted. Unlike the create methods, nothing here is posted to PostModifyLog.
        /// </summary>
        public void DropProc()
        {
            // One builder serves all nine statements. The Clear call before each new statement
            // keeps the earlier drop text out of the next batch.
            StringBuilder myQuery = new StringBuilder();
            // The existence check turns the drop into a no-op when no such procedure exists, so
            // DropProc also succeeds on a database that never had these procedures. The LIKE
            // pattern matches any procedure whose name contains the given text.
            myQuery.Append("  if exists (select name from sys.procedures  ");
            myQuery.Append("  where (name like '%sp_AbortionDetailsInsert%' )  ");
            myQuery.Append("  )  ");
            myQuery.Append("  begin  ");
            // The drop names the exact procedure, unlike the LIKE pattern in the check above.
            myQuery.Append("  drop proc sp_AbortionDetailsInsert   ");
            myQuery.Append("  end  ");

            // This call sends only the conditional drop for one procedure as its own batch.
            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(myQuery.ToString());

            }
            catch (Exception ex)
            {

                // Only the exception message is printed. Console.Write adds no newline, so
                // successive errors run together on one console line.
                Console.Write(" Error info:" + ex.Message);
            }

            // Without this Clear, the second batch would repeat the first drop ahead of this one.
            // The same reset comes before each later drop.
            myQuery.Clear();
            myQuery.Append("  if exists (select name from sys.procedures  ");
            myQuery.Append("  where (name like '%sp_AbortionDetailsUpdate%' )  ");
            myQuery.Append("  )  ");
            myQuery.Append("  begin  ");
            myQuery.Append("  drop proc sp_AbortionDetailsUpdate   ");
            myQuery.Append("  end  ");

            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(myQuery.ToString());

            }
            catch (Exception ex)
            {

                Console.Write(" Error info:" + ex.Message);
            }
            myQuery.Clear();
            myQuery.Append("  if exists (select name from sys.procedures  ");
            myQuery.Append("  where (name like '%sp_AbortionDetailsGet%' )  ");
            myQuery.Append("  )  ");
            myQuery.Append("  begin  ");
            myQuery.Append("  drop proc sp_AbortionDetailsGet   ");
            myQuery.Append("  end  ");

            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(myQuery.ToString());

            }
            catch (Exception ex)
            {

                Console.Write(" Error info:" + ex.Message);
            }

            myQuery.Clear();
            myQuery.Append("  if exists (select name from sys.procedures  ");
            myQuery.Append("  where (name like '%sp_MedicalAbortionInsert%' )  ");
            myQuery.Append("  )  ");
            myQuery.Append("  begin  ");
            myQuery.Append("  drop proc sp_MedicalAbortionInsert   ");
            myQuery.Append("  end  ");

            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(myQuery.ToString());

            }
            catch (Exception ex)
            {

                Console.Write(" Error info:" + ex.Message);
            }

            myQuery.Clear();
            myQuery.Append("  if exists (select name from sys.procedures  ");
            myQuery.Append("  where (name like '%sp_MedicalAbortionUpdate%' )  ");
            myQuery.Append("  )  ");
            myQuery.Append("  begin  ");
            myQuery.Append("  drop proc sp_MedicalAbortionUpdate   ");
            myQuery.Append("  end  ");

            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(myQuery.ToString());

            }
            catch (Exception ex)
            {

                Console.Write(" Error info:" + ex.Message);
            }

            myQuery.Clear();
            myQuery.Append("  if exists (select name from sys.procedures  ");
            myQuery.Append("  where (name like '%sp_MedicalAbortionGet%' )  ");
            myQuery.Append("  )  ");
            myQuery.Append("  begin  ");
            myQuery.Append("  drop proc sp_MedicalAbortionGet   ");
            myQuery.Append("  end  ");

            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(myQuery.ToString());

            }
            catch (Exception ex)
            {

                Console.Write(" Error info:" + ex.Message);
            }

            myQuery.Clear();
            myQuery.Append("  if exists (select name from sys.procedures  ");
            myQuery.Append("  where (name like '%sp_AbortionFollowupInsert%' )  ");
            myQuery.Append("  )  ");
            myQuery.Append("  begin  ");
            myQuery.Append("  drop proc sp_AbortionFollowupInsert   ");
            myQuery.Append("  end  ");

            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(myQuery.ToString());

            }
            catch (Exception ex)
            {

                Console.Write(" Error info:" + ex.Message);
            }

            myQuery.Clear();
            myQuery.Append("  if exists (select name from sys.procedures  ");
            myQuery.Append("  where (name like '%sp_AbortionFollowupUpdate%' )  ");
            myQuery.Append("  )  ");
            myQuery.Append("  begin  ");
            myQuery.Append("  drop proc sp_AbortionFollowupUpdate   ");
            myQuery.Append("  end  ");

            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(myQuery.ToString());

            }
            catch (Exception ex)
            {

                Console.Write(" Error info:" + ex.Message);
            }
            // This is the last of the nine drops. None of these procedures calls another, so the
            // order of the drops does not matter.
            myQuery.Clear();
            myQuery.Append("  if exists (select name from sys.procedures  ");
            myQuery.Append("  where (name like '%sp_AbortionFollowupGet%' )  ");
            myQuery.Append("  )  ");
            myQuery.Append("  begin  ");
            myQuery.Append("  drop proc sp_AbortionFollowupGet   ");
            myQuery.Append("  end  ");

            try
            {
                // This is the same single-statement send as the earlier drops. A failure here is
                // printed and then the method returns.
                Helpers.DapperHelper.ExecuteSqlStatement(myQuery.ToString());

            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates the three tables that the procedures work on, all in one call. abortion_details
        /// holds history, examination and contraception columns. medical_abortion holds the
        /// mifepristone and misoprostol dates and times. abortion_followup holds visit findings.
        /// Nothing here drops existing tables, so a call on a database that already has them fails,
        /// and that failure is only printed.
        /// </summary>
        public void TableCreate()
        {
            System.Text.StringBuilder myQuery = new System.Text.StringBuilder();
            myQuery.Append("  ");
            // The leading spaces of each appended piece keep keywords and identifiers from running
            // together when the pieces are joined.
            myQuery.Append(" create table abortion_details( ");
            // The foreign key needs member and its hospid key to exist before this batch runs, and
            // it refuses inserts whose hospid has no member row. No primary or unique key is
            // declared, so one hospid may have several rows in each table.
            myQuery.Append(" hospid int foreign key references member(hospid), ");
            myQuery.Append(" asthma bit, ");
            myQuery.Append(" porphyria bit, ");
            myQuery.Append(" tb bit, ");
            myQuery.Append(" diabetes bit, ");
            myQuery.Append(" others_complications bit, ");
            myQuery.Append(" others_problems varchar(100), ");
            myQuery.Append(" medicine bit, ");
            myQuery.Append(" medicine_name varchar(100), ");
            myQuery.Append(" medicine_allergy bit, ");
            myQuery.Append(" allergic_medicine varchar(100), ");
            myQuery.Append(" ectopic_preg bit, ");
            myQuery.Append(" cs_surgery bit, ");
            // The year is stored as text of at most five characters, not as a number.
            myQuery.Append(" cs_year varchar(5), ");
            myQuery.Append(" others_surgery bit, ");
            myQuery.Append(" surgery_details varchar(50), ");
            myQuery.Append(" complains varchar(200), ");
            myQuery.Append(" contraceptive bit, ");
            myQuery.Append(" contraceptive_name varchar(50), ");
            // lmp_date is a datetime. The insert and update procedures declare the matching
            // parameter as DATETIME too, so the value passes through without conversion.
            myQuery.Append(" lmp_date datetime, ");
            myQuery.Append(" gestation_weeks int, ");
            myQuery.Append(" gravida  int, ");
            // The tab inside the string is whitespace to SQL Server, so the column is still named
            // preterm. The same holds for living, pills, condom and the other tab-separated
            // columns.
            myQuery.Append(" preterm\t int, ");
            myQuery.Append(" abortion int, ");
            myQuery.Append(" living\t int, ");
            myQuery.Append(" menstrual_cycle varchar(10), ");
            myQuery.Append(" preg_symptoms bit, ");
            myQuery.Append(" bp varchar(10), ");
            myQuery.Append(" pulse varchar(10), ");
            myQuery.Append(" temperature varchar(10), ");
            myQuery.Append(" resp_rate varchar(10), ");
            myQuery.Append(" jaundice bit, ");
            myQuery.Append(" pallor bit, ");
            myQuery.Append(" lungs_sound varchar(10), ");
            myQuery.Append(" heart_sound varchar(10), ");
            myQuery.Append(" abdominal_tender bit, ");
            myQuery.Append(" abdominal_mass bit, ");
            myQuery.Append(" uterus_palpable bit, ");
            myQuery.Append(" uterus_size varchar(10), ");
            myQuery.Append(" urine_test varchar(50), ");
            myQuery.Append(" hb_blood_group varchar(10), ");
            myQuery.Append(" vulva varchar(10), ");
            myQuery.Append(" vaginal_discharge varchar(10), ");
            myQuery.Append(" foul_smelling bit, ");
            myQuery.Append(" cervix varchar(10), ");
            myQuery.Append(" unhealthy_cervix bit, ");
            myQuery.Append(" uterine_size varchar(5), ");
            myQuery.Append(" position varchar(5), ");
            myQuery.Append(" fornix_clear bit, ");
            // One bit column per option follows, then free text in others_contra_details.
            // abortion_followup repeats this group with the same names, types and sizes.
            myQuery.Append(" implant bit, ");
            myQuery.Append(" depo_provera bit, ");
            myQuery.Append(" pills\tbit, ");
            myQuery.Append(" condom \tbit, ");
            myQuery.Append(" minilap bit, ");
            myQuery.Append(" nsv bit, ");
            myQuery.Append(" iucd bit, ");
            myQuery.Append(" no_contraceptive  \tbit, ");
            myQuery.Append(" others_contraceptive\tbit, ");
            myQuery.Append(" others_contra_details varchar(20), ");
            myQuery.Append(" no_contraceptive_reason varchar(50), ");
            myQuery.Append(" service_provider varchar(50), ");
            // provider_listedno is the only int column among the provider fields. Both
            // abortion_details procedures take it as INT as well.
            myQuery.Append(" provider_listedno int, ");
            myQuery.Append(" assistant_name varchar(50), ");
            // Closes the first table. The blank appends that follow only add spaces; the
            // semicolons alone separate the three CREATE TABLE statements.
            myQuery.Append(" ); ");
            myQuery.Append("  ");
            myQuery.Append("  ");
            myQuery.Append("  ");
            myQuery.Append("  ");
            // There is one datetime column and one varchar(10) time column for each of
            // mifepristone and misoprostol. Times are therefore stored as text, in whatever form
            // the caller supplies.
            myQuery.Append(" create table medical_abortion( ");
            // Same member reference as the other two tables. No key here stops several
            // medical_abortion rows for one hospid.
            myQuery.Append(" hospid int foreign key references member(hospid), ");
            myQuery.Append(" mifepristone_date datetime, ");
            myQuery.Append(" mifepristone_time varchar(10), ");
            myQuery.Append(" misoprostol_location varchar(10), ");
            myQuery.Append(" misoprostol_date datetime, ");
            myQuery.Append(" misoprostol_time varchar(10), ");
            myQuery.Append(" painkiller bit, ");
            myQuery.Append(" ); ");
            myQuery.Append("  ");
            myQuery.Append("  ");
            myQuery.Append("  ");
            myQuery.Append("  ");
            // One row per follow-up visit. The same hospid can appear on several rows, and
            // AbortionFollowupUpdate picks a row by hospid together with followup_type.
            myQuery.Append(" create table abortion_followup( ");
            myQuery.Append(" hospid int foreign key references member(hospid), ");
            // followup_type is at most ten characters. It takes part in the update's row match, so
            // its value must be passed exactly as it was stored.
            myQuery.Append(" followup_type varchar(10), ");
            myQuery.Append(" ddate datetime, ");
            myQuery.Append(" ma_checklist bit, ");
            myQuery.Append(" bp varchar(10), ");
            myQuery.Append(" pulse varchar(10), ");
            myQuery.Append(" temperature varchar(10), ");
            myQuery.Append(" resp_rate varchar(10), ");
            myQuery.Append(" pa_tender bit, ");
            // This column is varchar(15), wider than the varchar(10) column of the same name in
            // abortion_details.
            myQuery.Append(" vaginal_discharge varchar(15), ");
            myQuery.Append(" bleeding bit, ");
            myQuery.Append(" hanging_poc bit, ");
            myQuery.Append(" uterine_size varchar(5), ");
            myQuery.Append(" fornix_clear bit, ");
            myQuery.Append(" os_closed bit, ");
            myQuery.Append(" others_finding varchar(100), ");
            myQuery.Append(" followup_status varchar(20), ");
            myQuery.Append(" complication bit, ");
            myQuery.Append(" heavy_bleeding bit, ");
            myQuery.Append(" infection bit, ");
            myQuery.Append(" uterine bit, ");
            // complication_outcome and referred_facility are free text of up to 50 characters. No
            // check ties them to the complication bit above.
            myQuery.Append(" complication_outcome varchar(50), ");
            myQuery.Append(" referred_facility varchar(50), ");
            myQuery.Append(" implant bit, ");
            myQuery.Append(" depo_provera bit, ");
            myQuery.Append(" pills\tbit, ");
            myQuery.Append(" condom \tbit, ");
            myQuery.Append(" minilap bit, ");
            myQuery.Append(" nsv bit, ");
            myQuery.Append(" iucd bit, ");
            myQuery.Append(" no_contraceptive  \tbit, ");
            myQuery.Append(" others_contraceptive\tbit, ");
            myQuery.Append(" others_contra_details varchar(20), ");
            myQuery.Append(" service_provider varchar(50), ");
            myQuery.Append("  ");

            myQuery.Append(" ); ");
            myQuery.Append("  ");


            try
            {
                // All three CREATE TABLE statements go out in one call, so they share one batch
                // and one try block.
                Helpers.DapperHelper.ExecuteSqlStatement(myQuery.ToString());

            }
            catch (Exception ex)
            {

                // The failure is only printed. No log entry is posted, and the caller is not told.
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates sp_AbortionDetailsInsert, which adds one abortion_details row from one parameter
        /// per column. Creation success is posted to PostModifyLog with status 1 and "Success".
        /// Creation failure is posted with status 0 and the exception message.
        /// </summary>
        public void AbortionDetailsInsert()
        {
            System.Text.StringBuilder myQuery = new System.Text.StringBuilder();
            myQuery.Append("    ");
            // CREATE PROC must be the only statement in its batch, which is why each procedure is
            // built and sent by its own method.
            myQuery.Append(" CREATE proc  sp_AbortionDetailsInsert    ");
            // Parameter names and sizes mirror the columns. SQL Server cuts a longer string down
            // to the declared size of a varchar parameter, so over-long input is stored truncated
            // rather than refused.
            myQuery.Append(" @hospid INT,@asthma BIT,@porphyria BIT,@TB BIT,@diabetes BIT,@others_complications BIT,@others_problems VARCHAR(100),@medicine BIT,@medicine_name VARCHAR(100),  ");
            myQuery.Append(" @medicine_allergy BIT,@allergic_medicine VARCHAR(100),@ectopic_preg BIT,@cs_surgery BIT,@cs_year VARCHAR(5),@others_surgery BIT,@surgery_details VARCHAR(50),  ");
            myQuery.Append(" @complains VARCHAR(200),@contraceptive BIT,@contraceptive_name VARCHAR(50),@lmp_date DATETIME,@gestation_weeks INT,@gravida INT,@preterm INT,@abortion INT,  ");
            myQuery.Append(" @living INT,@menstrual_cycle VARCHAR(10),@preg_symptoms BIT,@bp VARCHAR(10),@pulse VARCHAR(10),@temperature VARCHAR(10),@resp_rate VARCHAR(10),@jaundice BIT,  ");
            myQuery.Append(" @pallor BIT,@lungs_sound VARCHAR(10),@heart_sound VARCHAR(10),@abdominal_tender BIT,@abdominal_mass BIT,@uterus_palpable BIT,@uterus_size VARCHAR(10),  ");
            myQuery.Append(" @urine_test VARCHAR(50),@hb_blood_group VARCHAR(10),@vulva VARCHAR(10),@vaginal_discharge VARCHAR(10),@foul_smelling BIT,@cervix VARCHAR(10),  ");
            myQuery.Append(" @unhealthy_cervix bit,@uterine_size VARCHAR(5),@position VARCHAR(5),@fornix_clear BIT,@implant BIT,@depo_provera BIT,@pills BIT,@condom BIT,@minilap BIT,  ");
            myQuery.Append(" @nsv BIT,@iucd BIT,@no_contraceptive BIT,@others_contraceptive BIT,@others_contra_details VARCHAR(20),@no_contraceptive_reason VARCHAR(50),  ");
            myQuery.Append(" @service_provider VARCHAR(50),@provider_listedno INT,@assistant_name VARCHAR(50)  ");
            myQuery.Append(" AS  ");
            myQuery.Append(" BEGIN  ");
            // TRY/CATCH wraps an explicit transaction. A failing insert, such as one whose hospid
            // has no member row, jumps to the catch block.
            myQuery.Append(" begin try   ");
            myQuery.Append("    begin transaction   ");
            // The column list and the value list are in the same order. A new column has to be
            // added to the table, the parameter list and both lists here, at the same position in
            // each.
            myQuery.Append("     INSERT INTO abortion_details (  ");
            myQuery.Append("         hospid, asthma, porphyria, TB, diabetes, others_complications, others_problems,  ");
            myQuery.Append("         medicine, medicine_name, medicine_allergy, allergic_medicine, ectopic_preg,  ");
            myQuery.Append("         cs_surgery, cs_year, others_surgery, surgery_details, complains, contraceptive,  ");
            myQuery.Append("         contraceptive_name, lmp_date, gestation_weeks, gravida, preterm, abortion,  ");
            myQuery.Append("         living, menstrual_cycle, preg_symptoms, bp, pulse, temperature, resp_rate,  ");
            myQuery.Append("         jaundice, pallor, lungs_sound, heart_sound, abdominal_tender, abdominal_mass,  ");
            myQuery.Append("         uterus_palpable, uterus_size, urine_test, hb_blood_group, vulva, vaginal_discharge,  ");
            myQuery.Append("         foul_smelling, cervix, unhealthy_cervix, uterine_size, position, fornix_clear,  ");
            myQuery.Append("         implant, depo_provera, pills, condom, minilap, nsv, iucd, no_contraceptive,  ");
            myQuery.Append("         others_contraceptive, others_contra_details, no_contraceptive_reason, service_provider,  ");
            myQuery.Append("         provider_listedno, assistant_name  ");
            myQuery.Append("     )  ");
            myQuery.Append("     VALUES (  ");
            myQuery.Append("         @hospid, @asthma, @porphyria, @TB, @diabetes, @others_complications, @others_problems,  ");
            myQuery.Append("         @medicine, @medicine_name, @medicine_allergy, @allergic_medicine, @ectopic_preg,  ");
            myQuery.Append("         @cs_surgery, @cs_year, @others_surgery, @surgery_details, @complains, @contraceptive,  ");
            myQuery.Append("         @contraceptive_name, @lmp_date, @gestation_weeks, @gravida, @preterm, @abortion,  ");
            myQuery.Append("         @living, @menstrual_cycle, @preg_symptoms, @bp, @pulse, @temperature, @resp_rate,  ");
            myQuery.Append("         @jaundice, @pallor, @lungs_sound, @heart_sound, @abdominal_tender, @abdominal_mass,  ");
            myQuery.Append("         @uterus_palpable, @uterus_size, @urine_test, @hb_blood_group, @vulva, @vaginal_discharge,  ");
            myQuery.Append("         @foul_smelling, @cervix, @unhealthy_cervix, @uterine_size, @position, @fornix_clear,  ");
            myQuery.Append("         @implant, @depo_provera, @pills, @condom, @minilap, @nsv, @iucd, @no_contraceptive,  ");
            myQuery.Append("         @others_contraceptive, @others_contra_details, @no_contraceptive_reason, @service_provider,  ");
            myQuery.Append("         @provider_listedno, @assistant_name  ");
            myQuery.Append("     );  ");
            // Reached only when the insert raised no error.
            myQuery.Append("  commit transaction  ");
            myQuery.Append(" end try   ");
            myQuery.Append("  begin catch   ");
            myQuery.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)  ");
            // Captures the error details while still inside the catch block, where ERROR_MESSAGE
            // and the related functions report the caught error.
            myQuery.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()   ");
            // Re-raises the original message at severity 16, so the caller of the procedure
            // receives it as an error.
            myQuery.Append("     raiserror(@err_msg,16,1)  ");
            myQuery.Append("    ");
            // Undoes the transaction that the try block opened.
            myQuery.Append("  rollback transaction  ");
            myQuery.Append("    ");
            myQuery.Append(" end catch  ");
            myQuery.Append(" END");

            // This C# try covers only the creation of the procedure, not later calls to it.
            try
            {
                // Fails if sp_AbortionDetailsInsert already exists, which is why DropProc has to
                // run first when the procedures are rebuilt.
                Helpers.DapperHelper.ExecuteSqlStatement(myQuery.ToString());
                // Posts the procedure name, status 1, "Success", the route string and the trailing
                // value 560 that every log call in this class passes.
                global::belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_AbortionDetailsInsert", 1, "Success", "api/HMIS/AbortionDetailsInsert", 560);
            }
            catch (Exception ex)
            {

                Console.Write("Error info:" + ex.Message);
                // On failure, for example when the procedure already exists, the exception message
                // is posted with status 0 under the same name and route.
                global::belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_AbortionDetailsInsert", 0, ex.Message, "api/HMIS/AbortionDetailsInsert", 560);

            }


        }
        /// <summary>
        /// Creates sp_AbortionDetailsUpdate. It takes the same parameters as the insert procedure
        /// and overwrites every column except hospid, which only selects the rows.
        /// </summary>
        public void AbortionDetailsUpdate()
        {
            System.Text.StringBuilder myQuery = new System.Text.StringBuilder();
            myQuery.Append("    ");
            myQuery.Append(" create proc sp_AbortionDetailsUpdate  ");
            myQuery.Append(" @hospid INT,@asthma BIT,@porphyria BIT,@TB BIT,@diabetes BIT,@others_complications BIT,@others_problems VARCHAR(100),@medicine BIT,@medicine_name VARCHAR(100),  ");
            myQuery.Append(" @medicine_allergy BIT,@allergic_medicine VARCHAR(100),@ectopic_preg BIT,@cs_surgery BIT,@cs_year VARCHAR(5),@others_surgery BIT,@surgery_details VARCHAR(50),  ");
            myQuery.Append(" @complains VARCHAR(200),@contraceptive BIT,@contraceptive_name VARCHAR(50),@lmp_date DATETIME,@gestation_weeks INT,@gravida INT,@preterm INT,@abortion INT,  ");
            myQuery.Append(" @living INT,@menstrual_cycle VARCHAR(10),@preg_symptoms BIT,@bp VARCHAR(10),@pulse VARCHAR(10),@temperature VARCHAR(10),@resp_rate VARCHAR(10),@jaundice BIT,  ");
            myQuery.Append(" @pallor BIT,@lungs_sound VARCHAR(10),@heart_sound VARCHAR(10),@abdominal_tender BIT,@abdominal_mass BIT,@uterus_palpable BIT,@uterus_size VARCHAR(10),  ");
            myQuery.Append(" @urine_test VARCHAR(50),@hb_blood_group VARCHAR(10),@vulva VARCHAR(10),@vaginal_discharge VARCHAR(10),@foul_smelling BIT,@cervix VARCHAR(10),  ");
            myQuery.Append(" @unhealthy_cervix bit,@uterine_size VARCHAR(5),@position VARCHAR(5),@fornix_clear BIT,@implant BIT,@depo_provera BIT,@pills BIT,@condom BIT,@minilap BIT,  ");
            myQuery.Append(" @nsv BIT,@iucd BIT,@no_contraceptive BIT,@others_contraceptive BIT,@others_contra_details VARCHAR(20),@no_contraceptive_reason VARCHAR(50),  ");
            myQuery.Append(" @service_provider VARCHAR(50),@provider_listedno INT,@assistant_name VARCHAR(50)  ");
            myQuery.Append(" as  ");
            myQuery.Append(" begin  ");
            myQuery.Append(" begin try   ");
            myQuery.Append("    begin transaction   ");
            myQuery.Append("   ");
            // Every column is assigned, so the caller must send the whole record. A parameter
            // passed as null clears its column instead of keeping the old value.
            myQuery.Append(" update abortion_details set asthma = @asthma,porphyria = @porphyria,tb = @tb,diabetes = @diabetes,others_complications = @others_complications,  ");
            myQuery.Append(" others_problems = @others_problems,medicine = @medicine,medicine_name = @medicine_name,medicine_allergy = @medicine_allergy,allergic_medicine = @allergic_medicine,  ");
            myQuery.Append(" ectopic_preg = @ectopic_preg,cs_surgery = @cs_surgery,cs_year = @cs_year,others_surgery = @others_surgery,surgery_details = @surgery_details,  ");
            myQuery.Append(" complains = @complains,contraceptive = @contraceptive,contraceptive_name = @contraceptive_name,lmp_date = @lmp_date,gestation_weeks = @gestation_weeks,  ");
            myQuery.Append(" gravida = @gravida,preterm = @preterm,abortion = @abortion,living = @living,menstrual_cycle = @menstrual_cycle,preg_symptoms = @preg_symptoms,  ");
            myQuery.Append(" bp = @bp,pulse = @pulse,temperature = @temperature,resp_rate = @resp_rate,jaundice = @jaundice,pallor = @pallor,lungs_sound = @lungs_sound,  ");
            myQuery.Append(" heart_sound = @heart_sound,abdominal_tender = @abdominal_tender,abdominal_mass = @abdominal_mass,uterus_palpable = @uterus_palpable,uterus_size = @uterus_size,  ");
            myQuery.Append(" urine_test = @urine_test,hb_blood_group = @hb_blood_group,vulva = @vulva,vaginal_discharge = @vaginal_discharge,foul_smelling = @foul_smelling,  ");
            myQuery.Append(" cervix = @cervix,unhealthy_cervix = @unhealthy_cervix,uterine_size = @uterine_size,position = @position,fornix_clear = @fornix_clear,  ");
            myQuery.Append(" implant = @implant,depo_provera = @depo_provera,pills = @pills,condom = @condom,minilap = @minilap,nsv = @nsv,iucd = @iucd,  ");
            myQuery.Append(" no_contraceptive = @no_contraceptive,others_contraceptive = @others_contraceptive,others_contra_details = @others_contra_details,  ");
            myQuery.Append(" no_contraceptive_reason = @no_contraceptive_reason,service_provider = @service_provider,provider_listedno = @provider_listedno,assistant_name=@assistant_name  ");
            // Matches on hospid alone. With no unique key, every abortion_details row for that
            // member is overwritten. A hospid with no row updates nothing and raises no error.
            myQuery.Append(" where hospid=@hospid  ");
            myQuery.Append("   ");
            myQuery.Append("   ");
            // Commits even when no row matched, so the caller sees success in that case as well.
            myQuery.Append(" commit transaction  ");
            myQuery.Append(" end try   ");
            myQuery.Append("  begin catch   ");
            myQuery.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)  ");
            myQuery.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()   ");
            myQuery.Append("     raiserror(@err_msg,16,1)  ");
            myQuery.Append("    ");
            myQuery.Append("  rollback transaction  ");
            myQuery.Append("    ");
            myQuery.Append(" end catch  ");
            myQuery.Append(" END  ");
            myQuery.Append("   ");

            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(myQuery.ToString());
                // Same logging pattern as the insert, under the update procedure's name and route.
                global::belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_AbortionDetailsUpdate", 1, "Success", "api/HMIS/AbortionDetailsUpdate", 560);
            }
            catch (Exception ex)
            {

                Console.Write("Error info:" + ex.Message);
                global::belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_AbortionDetailsUpdate", 0, ex.Message, "api/HMIS/AbortionDetailsUpdate", 560);

            }

        }
        /// <summary>
        /// Creates sp_AbortionDetailsGet, which returns every abortion_details row for one hospid.
        /// It has no transaction or error handling, and a hospid with no rows gives an empty
        /// result.
        /// </summary>
        public void AbortionDetailsGet()
        {
            System.Text.StringBuilder myQuery = new System.Text.StringBuilder();
            myQuery.Append(" create proc sp_AbortionDetailsGet @hospid int  ");
            myQuery.Append(" as  ");
            myQuery.Append(" begin   ");
            // select * returns the columns in the order TableCreate defines them, so a column
            // added there also changes what this procedure returns.
            myQuery.Append(" select * from  abortion_details where hospid=@hospid  ");
            myQuery.Append(" end  ");

            try
            {
                // Uses the same send-and-log pattern as the other create methods. The procedure is
                // only created here, not run.
                Helpers.DapperHelper.ExecuteSqlStatement(myQuery.ToString());
                global::belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_AbortionDetailsGet", 1, "Success", "api/HMIS/AbortionDetailsGet", 560);
            }
            catch (Exception ex)
            {

                Console.Write("Error info:" + ex.Message);
                global::belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_AbortionDetailsGet", 0, ex.Message, "api/HMIS/AbortionDetailsGet", 560);

            }

        }

        /// <summary>
        /// Creates sp_MedicalAbortionInsert, which adds one medical_abortion row using the same
        /// try, commit, re-raise and rollback pattern as the details insert.
        /// </summary>
        public void MedicalAbortionInsert()
        {
            System.Text.StringBuilder myQuery = new System.Text.StringBuilder();
            myQuery.Append(" CREATE proc  sp_MedicalAbortionInsert   ");
            myQuery.Append("     @hospid INT,  ");
            myQuery.Append("     @mifepristone_date DATETIME,  ");
            myQuery.Append("     @mifepristone_time VARCHAR(10),  ");
            // misoprostol_location is text of at most ten characters, and its value is not checked
            // here.
            myQuery.Append("     @misoprostol_location VARCHAR(10),  ");
            myQuery.Append("     @misoprostol_date DATETIME,  ");
            myQuery.Append("     @misoprostol_time VARCHAR(10),  ");
            myQuery.Append("     @painkiller BIT  ");
            myQuery.Append(" AS  ");
            myQuery.Append(" BEGIN  ");
            myQuery.Append(" begin try   ");
            myQuery.Append("    begin transaction   ");
            // The column list follows the table definition, and the value list follows the same
            // order.
            myQuery.Append("     INSERT INTO medical_abortion (  ");
            myQuery.Append("         hospid, mifepristone_date, mifepristone_time, misoprostol_location, misoprostol_date, misoprostol_time, painkiller  ");
            myQuery.Append("     )  ");
            myQuery.Append("     VALUES (  ");
            myQuery.Append("         @hospid, @mifepristone_date, @mifepristone_time, @misoprostol_location, @misoprostol_date, @misoprostol_time, @painkiller  ");
            myQuery.Append("     );  ");
            myQuery.Append("  commit transaction  ");
            myQuery.Append(" end try   ");
            myQuery.Append("  begin catch   ");
            myQuery.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)  ");
            myQuery.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()   ");
            myQuery.Append("     raiserror(@err_msg,16,1)  ");
            myQuery.Append("    ");
            myQuery.Append("  rollback transaction  ");
            myQuery.Append("    ");
            myQuery.Append(" end catch  ");
            myQuery.Append(" END");

            try
            {
                // Creating the procedure fails if it already exists; that failure is posted with
                // status 0.
                Helpers.DapperHelper.ExecuteSqlStatement(myQuery.ToString());
                global::belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_MedicalAbortionInsert", 1, "Success", "api/HMIS/MedicalAbortionInsert", 560);
            }
            catch (Exception ex)
            {

                Console.Write("Error info:" + ex.Message);
                global::belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_MedicalAbortionInsert", 0, ex.Message, "api/HMIS/MedicalAbortionInsert", 560);

            }
        }
        /// <summary>
        /// Creates sp_MedicalAbortionUpdate, which overwrites the six data columns of every
        /// medical_abortion row for the given hospid. hospid itself is never changed.
        /// </summary>
        public void MedicalAbortionUpdate()
        {
            System.Text.StringBuilder myQuery = new System.Text.StringBuilder();
            myQuery.Append("    ");
            myQuery.Append(" CREATE proc  sp_MedicalAbortionUpdate  ");
            myQuery.Append("     @hospid INT,  ");
            myQuery.Append("     @mifepristone_date DATETIME,  ");
            myQuery.Append("     @mifepristone_time VARCHAR(10),  ");
            myQuery.Append("     @misoprostol_location VARCHAR(10),  ");
            myQuery.Append("     @misoprostol_date DATETIME,  ");
            myQuery.Append("     @misoprostol_time VARCHAR(10),  ");
            myQuery.Append("     @painkiller BIT  ");
            myQuery.Append(" AS  ");
            myQuery.Append(" BEGIN  ");
            myQuery.Append(" begin try   ");
            myQuery.Append(" begin transaction  ");
            // All six columns are set every time, so a null parameter clears the stored value.
            myQuery.Append(" update  medical_abortion set  ");
            myQuery.Append("   ");
            myQuery.Append(" mifepristone_date=@mifepristone_date,  ");
            myQuery.Append(" mifepristone_time=@mifepristone_time,  ");
            myQuery.Append(" misoprostol_location=@misoprostol_location,  ");
            myQuery.Append(" misoprostol_date=@misoprostol_date,  ");
            myQuery.Append(" misoprostol_time=@misoprostol_time,  ");
            myQuery.Append(" painkiller=@painkiller  ");
            // As with the details update, a hospid with no matching row changes zero rows and
            // still commits normally.
            myQuery.Append(" where hospid=@hospid  ");
            myQuery.Append("  commit transaction  ");
            myQuery.Append(" end try   ");
            myQuery.Append("  begin catch   ");
            myQuery.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)  ");
            myQuery.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()   ");
            myQuery.Append("     raiserror(@err_msg,16,1)  ");
            myQuery.Append("    ");
            myQuery.Append("  rollback transaction  ");
            myQuery.Append("    ");
            myQuery.Append(" end catch  ");
            myQuery.Append(" END  ");

            try
            {
                // Same send-and-log pattern, under the medical-abortion update name and route.
                Helpers.DapperHelper.ExecuteSqlStatement(myQuery.ToString());
                global::belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_MedicalAbortionUpdate", 1, "Success", "api/HMIS/MedicalAbortionUpdate", 560);
            }
            catch (Exception ex)
            {

                Console.Write("Error info:" + ex.Message);
                global::belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_MedicalAbortionUpdate", 0, ex.Message, "api/HMIS/MedicalAbortionUpdate", 560);

            }
        }
        /// <summary>
        /// Creates sp_MedicalAbortionGet, which returns every medical_abortion row for one hospid,
        /// or an empty result when there is none.
        /// </summary>
        public void MedicalAbortionGet()
        {
            System.Text.StringBuilder myQuery = new System.Text.StringBuilder();
            myQuery.Append("    ");
            myQuery.Append(" create proc sp_MedicalAbortionGet @hospid int  ");
            myQuery.Append(" as  ");
            myQuery.Append(" begin   ");
            // Returns all columns in table order, with no ORDER BY, so rows for the same hospid
            // come back in no guaranteed order.
            myQuery.Append(" select * from  medical_abortion where hospid=@hospid  ");
            myQuery.Append(" end  ");
            myQuery.Append("    ");
            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(myQuery.ToString());
                global::belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_MedicalAbortionGet", 1, "Success", "api/HMIS/MedicalAbortionGet", 560);
            }
            catch (Exception ex)
            {

                Console.Write("Error info:" + ex.Message);
                global::belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_MedicalAbortionGet", 0, ex.Message, "api/HMIS/MedicalAbortionGet", 560);

            }
        }

        /// <summary>
        /// Creates sp_AbortionFollowupInsert, which adds one follow-up visit row. Each call adds a
        /// new row, even when the same hospid and followup_type pair already has one.
        /// </summary>
        public void AbortionFollowupInsert()
        {
            System.Text.StringBuilder myQuery = new System.Text.StringBuilder();
            myQuery.Append("    ");
            // followup_type and the other parameters take the names and sizes of the
            // abortion_followup columns.
            myQuery.Append(" CREATE proc  sp_AbortionFollowupInsert  @hospid INT, @followup_type varchar(10),@ddate DATETIME, @ma_checklist BIT,   ");
            myQuery.Append(" @bp VARCHAR(10), @pulse VARCHAR(10),  ");
            // @vaginal_discharge is VARCHAR(15) to match this table's wider column.
            myQuery.Append("  @temperature VARCHAR(10), @resp_rate VARCHAR(10), @pa_tender BIT, @vaginal_discharge VARCHAR(15), @bleeding BIT, @hanging_poc BIT, @uterine_size VARCHAR(5),  ");
            myQuery.Append("  @fornix_clear BIT, @os_closed BIT, @others_finding VARCHAR(100), @followup_status VARCHAR(20), @complication BIT, @heavy_bleeding BIT, @infection BIT,  ");
            myQuery.Append("  @uterine BIT, @complication_outcome VARCHAR(50), @referred_facility VARCHAR(50), @implant BIT, @depo_provera BIT, @pills BIT, @condom BIT, @minilap BIT,  ");
            myQuery.Append("  @nsv BIT, @iucd BIT, @no_contraceptive BIT, @others_contraceptive BIT, @others_contra_details VARCHAR(20), @service_provider VARCHAR(50)  ");

            myQuery.Append(" AS  ");
            myQuery.Append(" BEGIN  ");
            myQuery.Append(" begin try   ");
            myQuery.Append("    begin transaction   ");
            // Same column order as the abortion_followup definition. Keep the column list, the
            // value list and the parameter list aligned when any of them changes.
            myQuery.Append("     INSERT INTO abortion_followup (  ");
            myQuery.Append("         hospid, followup_type, ddate, ma_checklist, bp, pulse, temperature, resp_rate, pa_tender,  ");
            myQuery.Append("         vaginal_discharge, bleeding, hanging_poc, uterine_size, fornix_clear, os_closed, others_finding,  ");
            myQuery.Append("         followup_status, complication, heavy_bleeding, infection, uterine, complication_outcome,  ");
            myQuery.Append("         referred_facility, implant, depo_provera, pills, condom, minilap, nsv, iucd, no_contraceptive,  ");
            myQuery.Append("         others_contraceptive, others_contra_details, service_provider  ");
            myQuery.Append("     )  ");
            myQuery.Append("     VALUES (  ");
            myQuery.Append("         @hospid, @followup_type, @ddate, @ma_checklist, @bp, @pulse, @temperature, @resp_rate, @pa_tender,  ");
            myQuery.Append("         @vaginal_discharge, @bleeding, @hanging_poc, @uterine_size, @fornix_clear, @os_closed, @others_finding,  ");
            myQuery.Append("         @followup_status, @complication, @heavy_bleeding, @infection, @uterine, @complication_outcome,  ");
            myQuery.Append("         @referred_facility, @implant, @depo_provera, @pills, @condom, @minilap, @nsv, @iucd, @no_contraceptive,  ");
            myQuery.Append("         @others_contraceptive, @others_contra_details, @service_provider  ");
            myQuery.Append("     );  ");
            // Reached only when the insert raised no error. Any failure takes the catch path,
            // which re-raises and rolls back.
            myQuery.Append("  commit transaction  ");
            myQuery.Append(" end try   ");
            myQuery.Append("  begin catch   ");
            myQuery.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)  ");
            myQuery.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()   ");
            myQuery.Append("     raiserror(@err_msg,16,1)  ");
            myQuery.Append("    ");
            myQuery.Append("  rollback transaction  ");
            myQuery.Append("    ");
            myQuery.Append(" end catch  ");
            myQuery.Append(" END  ");

            try
            {
                // Creation fails if the procedure already exists; that failure is posted with
                // status 0 under the follow-up insert name.
                Helpers.DapperHelper.ExecuteSqlStatement(myQuery.ToString());
                global::belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_AbortionFollowupInsert", 1, "Success", "api/HMIS/AbortionFollowupInsert", 560);
            }
            catch (Exception ex)
            {

                Console.Write("Error info:" + ex.Message);
                global::belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_AbortionFollowupInsert", 0, ex.Message, "api/HMIS/AbortionFollowupInsert", 560);

            }
        }
        /// <summary>
        /// Creates sp_AbortionFollowupUpdate, which rewrites every column of a member's follow-up
        /// rows for one followup_type.
        /// </summary>
        public void AbortionFollowupUpdate()
        {
            System.Text.StringBuilder myQuery = new System.Text.StringBuilder();
            myQuery.Append("    ");
            // Takes the same parameter list as the follow-up insert, so callers can send one set
            // of values to either procedure.
            myQuery.Append(" CREATE proc  sp_AbortionFollowupUpdate  @hospid INT, @followup_type varchar(10), @ddate DATETIME, @ma_checklist BIT,   ");
            myQuery.Append(" @bp VARCHAR(10), @pulse VARCHAR(10),  ");
            myQuery.Append("  @temperature VARCHAR(10), @resp_rate VARCHAR(10), @pa_tender BIT, @vaginal_discharge VARCHAR(15), @bleeding BIT, @hanging_poc BIT, @uterine_size VARCHAR(5),  ");
            myQuery.Append("  @fornix_clear BIT, @os_closed BIT, @others_finding VARCHAR(100), @followup_status VARCHAR(20), @complication BIT, @heavy_bleeding BIT, @infection BIT,  ");
            myQuery.Append("  @uterine BIT, @complication_outcome VARCHAR(50), @referred_facility VARCHAR(50), @implant BIT, @depo_provera BIT, @pills BIT, @condom BIT, @minilap BIT,  ");
            myQuery.Append("  @nsv BIT, @iucd BIT, @no_contraceptive BIT, @others_contraceptive BIT, @others_contra_details VARCHAR(20), @service_provider VARCHAR(50)  ");

            myQuery.Append(" AS  ");
            myQuery.Append(" BEGIN  ");
            myQuery.Append(" begin try   ");
            myQuery.Append("    begin transaction   ");
            myQuery.Append("     update abortion_followup set  ");
            // followup_type is set to the same value it is matched on, so it stays unchanged. This
            // procedure therefore cannot move a visit to a different type.
            myQuery.Append(" followup_type=@followup_type,ddate=@ddate,ma_checklist=@ma_checklist,bp=@bp,pulse=@pulse,temperature=@temperature,resp_rate=@resp_rate,pa_tender=@pa_tender,  ");
            myQuery.Append(" vaginal_discharge=@vaginal_discharge,bleeding=@bleeding,hanging_poc=@hanging_poc,uterine_size=@uterine_size,fornix_clear=@fornix_clear,os_closed=@os_closed,  ");
            myQuery.Append(" others_finding=@others_finding,followup_status=@followup_status,complication=@complication,heavy_bleeding=@heavy_bleeding,infection=@infection,uterine=@uterine,  ");
            myQuery.Append(" complication_outcome=@complication_outcome,referred_facility=@referred_facility,implant=@implant,depo_provera=@depo_provera,pills=@pills,condom=@condom,  ");
            myQuery.Append(" minilap=@minilap,nsv=@nsv,iucd=@iucd,no_contraceptive=@no_contraceptive,others_contraceptive=@others_contraceptive,others_contra_details=@others_contra_details,  ");
            myQuery.Append(" service_provider=@service_provider  ");
            // A member's follow-up visits are told apart by followup_type: only that visit's row changes.
            myQuery.Append(" where hospid=@hospid and followup_type=@followup_type  ");
            myQuery.Append("  commit transaction  ");
            myQuery.Append(" end try   ");
            myQuery.Append("  begin catch   ");
            myQuery.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)  ");
            myQuery.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()   ");
            myQuery.Append("     raiserror(@err_msg,16,1)  ");
            myQuery.Append("    ");
            myQuery.Append("  rollback transaction  ");
            myQuery.Append("    ");
            myQuery.Append(" end catch  ");
            myQuery.Append(" END  ");

            try
            {
                // If this visit-level procedure already exists, creation fails and the failure is
                // posted with status 0.
                Helpers.DapperHelper.ExecuteSqlStatement(myQuery.ToString());
                global::belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_AbortionFollowupUpdate", 1, "Success", "api/HMIS/AbortionFollowupUpdate", 560);
            }
            catch (Exception ex)
            {

                Console.Write("Error info:" + ex.Message);
                global::belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_AbortionFollowupUpdate", 0, ex.Message, "api/HMIS/AbortionFollowupUpdate", 560);
            }
        }
        /// <summary>
        /// Creates sp_AbortionFollowupGet, which returns every follow-up row for a hospid across
        /// all follow-up types.
        /// </summary>
        public void AbortionFollowupGet()
        {
            System.Text.StringBuilder myQuery = new System.Text.StringBuilder();

            myQuery.Append(" create proc sp_AbortionFollowupGet @hospid int  ");
            myQuery.Append(" as  ");
            myQuery.Append(" begin   ");
            // The query has no ORDER BY, so the order of visits in the result is not guaranteed.
            // Callers must sort by ddate or followup_type themselves.
            myQuery.Append(" select * from  abortion_followup where hospid=@hospid  ");
            myQuery.Append(" end  ");

            try
            {
                // Posts success under the follow-up get name and route, with the same trailing
                // value as every other log call.
                Helpers.DapperHelper.ExecuteSqlStatement(myQuery.ToString());
                global::belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_AbortionFollowupGet", 1, "Success", "api/HMIS/AbortionFollowupGet", 560);
            }
            catch (Exception ex)
            {

                Console.Write("Error info:" + ex.Message);
                // Failure is posted under the same name and route as the success entry, with
                // status 0 and the exception message.
                global::belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_AbortionFollowupGet", 0, ex.Message, "api/HMIS/AbortionFollowupGet", 560);

            }
        }
    }
}
