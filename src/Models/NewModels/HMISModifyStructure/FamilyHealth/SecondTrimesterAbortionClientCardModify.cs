/*
 * Builds and installs the SQL Server schema for a second-trimester abortion client card: two
 * tables and six stored procedures that insert, update and read card rows and misoprostol dose
 * rows. Each method assembles T-SQL text in a StringBuilder and passes it to
 * DapperHelper.ExecuteSqlStatement, so the class only creates database objects and never handles
 * card data itself. DropProc removes the six procedures so the create methods can run again,
 * because CREATE PROC fails when the name already exists. TableCreate sets up the tables those
 * procedures read and write. Every method catches its own exceptions and writes the message to the
 * console. The procedure creators also report success or failure through
 * SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;
using System.Web;
using System.Web.Security;

namespace belmedor.api.Belmedor.Models.NewModels.HMISModifyStructure.FamilyHealth
{
    /// <summary>
    /// Holds no state; every method is a self-contained installation step, and the only ordering
    /// that matters is dropping an existing procedure before its create method runs.
    /// </summary>
    public class SecondTrimesterAbortionClientCardModify
    {
        /// <summary>
        /// Drops the insert, update and get procedures for both the card table and the dose table,
        /// so that the six create methods below can define them again.
        /// </summary>
        public void DropProc()
        {
            // One builder is shared by all six drop blocks, and each try block executes its
            // current text.
            System.Text.StringBuilder stb = new System.Text.StringBuilder();
            // sys.procedures lists the procedures in the current database; the exists test lets
            // the drop run only when a matching name is found, so a fresh database does not raise
            // an error here.
            stb.Append("  if exists (select name from sys.procedures  ");
            // The like pattern with a percent sign on each side matches any procedure name that
            // contains this text, while drop proc below names the procedure exactly.
            stb.Append("  where (name like '%sp_SecondTrimesterAbortionInsert%' )  ");
            stb.Append("  )  ");
            stb.Append("  begin  ");
            stb.Append("  drop proc sp_SecondTrimesterAbortionInsert   ");
            stb.Append("  end  ");

            // Each drop runs in its own try, so a failure at one step does not stop the later
            // blocks from being attempted.
            try
            {
                // Runs the accumulated text as one batch against the database that DapperHelper is
                // configured for.
                DapperHelper.ExecuteSqlStatement(stb.ToString());
            }
            catch (System.Exception ex)
            {
                // Failures are only written to the console, with no newline, and are not logged
                // through SharedModify; DropProc itself never throws from here.
                Console.Write(" Error info:" + ex.Message);
            }

            // Same guarded drop for the card update procedure.
            stb.Append("  if exists (select name from sys.procedures  ");
            stb.Append("  where (name like '%sp_SecondTrimesterAbortionUpdate%' )  ");
            stb.Append("  )  ");
            stb.Append("  begin  ");
            stb.Append("  drop proc sp_SecondTrimesterAbortionUpdate   ");
            stb.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(stb.ToString());
            }
            catch (System.Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            // Same guarded drop for the card read procedure.
            stb.Append("  if exists (select name from sys.procedures  ");
            stb.Append("  where (name like '%sp_SecondTrimesterAbortionGet%' )  ");
            stb.Append("  )  ");
            stb.Append("  begin  ");
            stb.Append("  drop proc sp_SecondTrimesterAbortionGet   ");
            stb.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(stb.ToString());
            }
            catch (System.Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            // The three dose procedures follow, guarded in the same way as the card procedures.
            stb.Append("  if exists (select name from sys.procedures  ");
            stb.Append("  where (name like '%sp_MisoprostolDosesInsert%' )  ");
            stb.Append("  )  ");
            stb.Append("  begin  ");
            stb.Append("  drop proc sp_MisoprostolDosesInsert   ");
            stb.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(stb.ToString());
            }
            catch (System.Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            stb.Append("  if exists (select name from sys.procedures  ");
            stb.Append("  where (name like '%sp_MisoprostolDosesUpdate%' )  ");
            stb.Append("  )  ");
            stb.Append("  begin  ");
            stb.Append("  drop proc sp_MisoprostolDosesUpdate   ");
            stb.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(stb.ToString());
            }
            catch (System.Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            stb.Append("  if exists (select name from sys.procedures  ");
            stb.Append("  where (name like '%sp_MisoprostolDosesGet%' )  ");
            stb.Append("  )  ");
            stb.Append("  begin  ");
            stb.Append("  drop proc sp_MisoprostolDosesGet   ");
            stb.Append("  end  ");

            try
            {
                // Last execution of the shared builder; if it fails, the message is printed and
                // the method returns normally.
                DapperHelper.ExecuteSqlStatement(stb.ToString());
            }
            catch (System.Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }
        /// <summary>
        /// Creates both tables in a single batch. It does not call PostModifyLog, unlike the
        /// procedure creators, so its outcome shows only on the console.
        /// </summary>
        public void TableCreate()
        {
            var stb = new StringBuilder();

            stb.Append("  ");
            // One card per row. No column is a primary key or unique, so nothing in the table
            // stops several rows from sharing a hospid.
            stb.Append(" create table second_trimester_abortion( ");
            // The foreign key means any non-null hospid must already exist in member. SQL Server
            // accepts this constraint only if member.hospid is a primary key or has a unique
            // constraint.
            stb.Append(" hospid int foreign key references member(hospid), ");
            stb.Append(" diagnosis varchar(200), ");
            stb.Append(" insomnia bit, ");
            stb.Append(" sleepness bit, ");
            stb.Append(" fatigue bit, ");
            stb.Append(" guilty bit, ");
            stb.Append(" indecisive bit, ");
            stb.Append(" excited bit, ");
            stb.Append(" withdrawn bit, ");
            stb.Append(" useless bit, ");
            stb.Append(" childcare bit, ");
            stb.Append(" selfharm bit, ");
            stb.Append(" another_person_baby bit, ");
            // Free-text fields use fixed varchar sizes. Text stored here must fit the size, and
            // the procedure parameters below declare the same sizes.
            stb.Append(" history_taker varchar(50), ");
            stb.Append(" rape_incest varchar(50), ");
            stb.Append(" virus_diseases varchar(50), ");
            stb.Append(" iufd bit, ");
            stb.Append(" anomaly bit, ");
            stb.Append(" other_condition bit, ");
            stb.Append(" other_conditionname varchar(50), ");
            stb.Append(" de_misoprostol varchar(5), ");
            stb.Append(" first_dose varchar(15), ");
            stb.Append(" first_dose_finding varchar(100), ");
            stb.Append(" repeat_dose varchar(15), ");
            stb.Append(" repeat_dose_finding varchar(100), ");
            stb.Append(" med_induction bit, ");
            stb.Append(" med_induction_reason varchar(100), ");
            stb.Append(" ibuprofen bit, ");
            stb.Append(" pethidine bit, ");
            stb.Append(" diazepam bit, ");
            stb.Append(" antibiotic bit, ");
            stb.Append(" other_medicine varchar(50), ");
            // Unlike the other dates, this value is held as text in varchar(15), not as datetime,
            // so the database does not check its format.
            stb.Append(" de_datetime varchar(15), ");
            stb.Append(" para_block bit, ");
            stb.Append(" canula_size varchar(10), ");
            stb.Append(" de_bloodloss_qty varchar(10), ");
            stb.Append(" procedure_duration varchar(10), ");
            stb.Append(" placenta_checked bit, ");
            stb.Append(" de_complete bit, ");
            stb.Append(" de_incomplete_reason varchar(50), ");
            stb.Append(" calvarium bit, ");
            stb.Append(" spine  bit, ");
            stb.Append(" upper_limb  bit, ");
            stb.Append(" lower_limb bit, ");
            // numeric(12,2) keeps two decimal places. For example, 4.256 is stored rounded to
            // 4.26, and the value can have at most ten digits before the point.
            stb.Append(" de_fetal_foot_length  numeric(12,2), ");
            stb.Append(" de_consistentweeks int, ");
            stb.Append(" digoxin bit, ");
            stb.Append(" digoxin_dose varchar(10), ");
            // Dates are datetime while their matching times are separate varchar columns, so a
            // reader has to combine each date and time pair; the database never checks the time
            // text.
            stb.Append(" digoxin_date datetime, ");
            stb.Append(" digoxin_time varchar(10), ");
            stb.Append(" mifepristone_date datetime, ");
            stb.Append(" mifepristone_time varchar(10), ");
            stb.Append(" mi_misoprostol varchar(5), ");
            stb.Append(" mi_misoprostol_count int, ");
            stb.Append(" de_from_mi bit, ");
            stb.Append(" de_from_mi_reason varchar(100), ");
            stb.Append(" mi_pain_mgmt bit, ");
            stb.Append(" repeat_ibuprofen bit, ");
            stb.Append(" fetus_expulsion_date datetime, ");
            stb.Append(" fetus_expulsion_time varchar(100), ");
            stb.Append(" placenta_expulsion_date datetime, ");
            stb.Append(" placenta_expulsion_time varchar(100), ");
            stb.Append(" placenta_complete bit, ");
            stb.Append(" placenta_reatined bit, ");
            stb.Append(" managed_by_mva bit, ");
            stb.Append(" misoprostol bit, ");
            stb.Append(" mi_bloodloss_qty varchar(10), ");
            stb.Append(" mi_fetal_foot_length  numeric(12,2), ");
            stb.Append(" mi_consistentweeks int, ");
            stb.Append(" post_bp varchar(10), ");
            stb.Append(" post_pulse varchar(10), ");
            stb.Append(" post_temperature varchar(10), ");
            stb.Append(" post_resp_rate varchar(10), ");
            stb.Append(" abdomen_tender bit, ");
            stb.Append(" abdomen_guarding bit, ");
            stb.Append(" vaginal_bleeding varchar(10), ");
            // An int count; the table declares no check constraint, so negative values are
            // accepted.
            stb.Append(" pad_soakage_no int, ");
            stb.Append(" referral_reason varchar(50), ");
            stb.Append(" discharge_date datetime, ");
            stb.Append(" discharge_time varchar(10), ");
            stb.Append(" followup_date datetime, ");
            stb.Append(" followup_time varchar(10), ");
            stb.Append(" complication_date datetime, ");
            stb.Append(" complication_time varchar(10), ");
            stb.Append(" heavy_bleeding bit, ");
            stb.Append(" infection bit, ");
            stb.Append(" uterine bit, ");
            stb.Append(" other_complication bit, ");
            stb.Append(" other_complication_details varchar(100), ");
            stb.Append(" complication_outcome varchar(5), ");
            stb.Append(" referred_facility varchar(50) ");
            stb.Append("  ");
            stb.Append(" ); ");
            stb.Append("  ");
            stb.Append("  ");
            stb.Append("  ");
            stb.Append("  ");
            // The second table in the same batch holds any number of misoprostol dose rows per
            // patient, again without a key. A dose is identified only by its hospid, date and time
            // text.
            stb.Append(" create table  misoprostol_doses( ");

            // This uses the same member foreign key as the card table, so a dose row can name only
            // a hospid that exists in member.
            stb.Append(" hospid int foreign key references member(hospid), ");
            stb.Append(" ddate datetime, ");
            stb.Append(" dose_time varchar(10), ");
            stb.Append(" findings varchar(50) ");

            stb.Append(" ); ");
            stb.Append("  ");

            // If either table already exists, SQL Server raises an error for that create table
            // statement, and the message ends up in the catch below.
            try
            {

                // Both create table statements travel in one call; they are not wrapped in a
                // transaction here.
                DapperHelper.ExecuteSqlStatement(stb.ToString());
            }
            catch (System.Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates the procedure that adds one card row. Only the definition is stored here; the
        /// insert itself happens when the procedure is executed later.
        /// </summary>
        public void SecondTrimesterAbortionInsert()
        {
            var stb = new StringBuilder();

            stb.Append("    ");
            // CREATE PROC must be the first statement in its batch, so each procedure gets its own
            // ExecuteSqlStatement call; the leading blanks do not count as a statement.
            stb.Append(" CREATE proc  sp_SecondTrimesterAbortionInsert   ");

            // The parameters mirror the table columns in type and size. None has a default, so
            // every call to the procedure must supply all of them, passing null where a value is
            // absent.
            stb.Append(" @hospid int, @diagnosis varchar(200), @insomnia bit, @sleepness bit, @fatigue bit, @guilty bit, @indecisive bit, @excited bit, @withdrawn bit, @useless bit,    ");
            stb.Append(" @childcare bit, @selfharm bit, @another_person_baby bit, @history_taker varchar(50), @rape_incest varchar(50), @virus_diseases varchar(50), @iufd bit, @anomaly bit,    ");
            stb.Append(" @other_condition bit, @other_conditionname varchar(50), @de_misoprostol varchar(5), @first_dose varchar(15), @first_dose_finding varchar(100),    ");
            stb.Append(" @repeat_dose varchar(15), @repeat_dose_finding varchar(100), @med_induction bit, @med_induction_reason varchar(100), @ibuprofen bit, @pethidine bit,    ");
            stb.Append(" @diazepam bit, @antibiotic bit, @other_medicine varchar(50), @de_datetime varchar(15), @para_block bit, @canula_size varchar(10), @de_bloodloss_qty varchar(10),    ");
            stb.Append(" @procedure_duration varchar(10), @placenta_checked bit, @de_complete bit, @de_incomplete_reason varchar(50), @calvarium bit, @spine  bit, @upper_limb  bit,    ");
            stb.Append(" @lower_limb bit, @de_fetal_foot_length  numeric(12,2), @de_consistentweeks int, @digoxin bit,    ");
            stb.Append(" @digoxin_dose varchar(10),   ");
            stb.Append(" @digoxin_date datetime,   ");
            stb.Append(" @digoxin_time varchar(10),   ");
            stb.Append(" @mifepristone_date datetime,   ");
            stb.Append(" @mifepristone_time varchar(10),   ");
            stb.Append(" @mi_misoprostol varchar(5), @mi_misoprostol_count int, @de_from_mi bit, @de_from_mi_reason varchar(100), @mi_pain_mgmt bit, @repeat_ibuprofen bit,    ");
            stb.Append(" @fetus_expulsion_date datetime, @fetus_expulsion_time varchar(100), @placenta_expulsion_date datetime, @placenta_expulsion_time varchar(100),    ");
            stb.Append(" @placenta_complete bit, @placenta_reatined bit, @managed_by_mva bit, @misoprostol bit, @mi_bloodloss_qty varchar(10), @mi_fetal_foot_length  numeric(12,2),    ");
            stb.Append(" @mi_consistentweeks int, @post_bp varchar(10), @post_pulse varchar(10), @post_temperature varchar(10), @post_resp_rate varchar(10), @abdomen_tender bit,    ");
            stb.Append(" @abdomen_guarding bit, @vaginal_bleeding varchar(10), @pad_soakage_no int, @referral_reason varchar(50), @discharge_date datetime, @discharge_time varchar(10),    ");
            stb.Append(" @followup_date datetime, @followup_time varchar(10), @complication_date datetime, @complication_time varchar(10), @heavy_bleeding bit, @infection bit, @uterine bit,    ");
            stb.Append(" @other_complication bit, @other_complication_details varchar(100), @complication_outcome varchar(5), @referred_facility varchar(50)   ");

            stb.Append(" as   ");
            stb.Append(" begin   ");
            // The try block sends any error in the insert, such as a hospid missing from member,
            // to the catch block below.
            stb.Append(" begin try   ");
            // The explicit transaction wraps the single insert, so the catch can roll it back when
            // the insert fails.
            stb.Append(" begin transaction   ");

            // Columns and the values list below are matched by position. A new field has to be
            // added in the table, the parameter list, this list, the values list and the update
            // procedure's set clause, all in the same position.
            stb.Append(" insert into second_trimester_abortion(hospid,diagnosis,insomnia,sleepness,fatigue,guilty,indecisive,excited,withdrawn,useless,   ");
            stb.Append(" childcare,selfharm,another_person_baby,history_taker,rape_incest,virus_diseases,iufd,anomaly,   ");
            stb.Append(" other_condition,other_conditionname,de_misoprostol,first_dose,first_dose_finding,repeat_dose,repeat_dose_finding,   ");
            stb.Append(" med_induction,med_induction_reason,ibuprofen,pethidine,diazepam,antibiotic,other_medicine,de_datetime,para_block,canula_size,   ");
            stb.Append(" de_bloodloss_qty,procedure_duration,placenta_checked,de_complete,de_incomplete_reason,calvarium,spine,   ");
            stb.Append(" upper_limb,lower_limb,de_fetal_foot_length,de_consistentweeks,digoxin,   ");
            stb.Append(" digoxin_dose,   ");
            stb.Append(" digoxin_date,   ");
            stb.Append(" digoxin_time,   ");
            stb.Append(" mifepristone_date,   ");
            stb.Append(" mifepristone_time ,mi_misoprostol,   ");
            stb.Append(" mi_misoprostol_count,de_from_mi,de_from_mi_reason,mi_pain_mgmt,repeat_ibuprofen,fetus_expulsion_date,fetus_expulsion_time,placenta_expulsion_date,   ");
            stb.Append(" placenta_expulsion_time,placenta_complete,placenta_reatined,managed_by_mva,misoprostol,mi_bloodloss_qty,mi_fetal_foot_length,mi_consistentweeks,   ");
            stb.Append(" post_bp,post_pulse,post_temperature,post_resp_rate,abdomen_tender,abdomen_guarding,vaginal_bleeding,pad_soakage_no,referral_reason,discharge_date,   ");
            stb.Append(" discharge_time,followup_date,followup_time,complication_date,complication_time,heavy_bleeding,infection,uterine,other_complication,other_complication_details,   ");
            stb.Append(" complication_outcome,referred_facility)   ");

            stb.Append(" values   ");

            // Every column is filled from its parameter of the same name, so an omitted value
            // becomes null rather than a default.
            stb.Append(" (@hospid,@diagnosis,@insomnia,@sleepness,@fatigue,@guilty,@indecisive,@excited,@withdrawn,@useless,@childcare,@selfharm,@another_person_baby,@history_taker,   ");
            stb.Append(" @rape_incest,@virus_diseases,@iufd,@anomaly,@other_condition,@other_conditionname,@de_misoprostol,@first_dose,@first_dose_finding,@repeat_dose,@repeat_dose_finding,   ");
            stb.Append(" @med_induction,@med_induction_reason,@ibuprofen,@pethidine,@diazepam,@antibiotic,@other_medicine,@de_datetime,@para_block,@canula_size,@de_bloodloss_qty,   ");
            stb.Append(" @procedure_duration,@placenta_checked,@de_complete,@de_incomplete_reason,@calvarium,@spine,@upper_limb,@lower_limb,@de_fetal_foot_length,@de_consistentweeks,   ");
            stb.Append(" @digoxin,   ");
            stb.Append(" @digoxin_dose,   ");
            stb.Append(" @digoxin_date,   ");
            stb.Append(" @digoxin_time,   ");
            stb.Append(" @mifepristone_date,   ");
            stb.Append(" @mifepristone_time,   ");
            stb.Append(" @mi_misoprostol,@mi_misoprostol_count,@de_from_mi,@de_from_mi_reason,@mi_pain_mgmt,@repeat_ibuprofen,   ");
            stb.Append(" @fetus_expulsion_date,@fetus_expulsion_time,@placenta_expulsion_date,@placenta_expulsion_time,@placenta_complete,@placenta_reatined,@managed_by_mva,@misoprostol,   ");
            stb.Append(" @mi_bloodloss_qty,@mi_fetal_foot_length,@mi_consistentweeks,@post_bp,@post_pulse,@post_temperature,@post_resp_rate,@abdomen_tender,@abdomen_guarding,   ");
            stb.Append(" @vaginal_bleeding,@pad_soakage_no,@referral_reason,@discharge_date,@discharge_time,@followup_date,@followup_time,@complication_date,@complication_time,   ");
            stb.Append(" @heavy_bleeding,@infection,@uterine,@other_complication,@other_complication_details,@complication_outcome,@referred_facility)   ");

            stb.Append("    ");

            // Reached only when the insert succeeded; it makes the new row permanent.
            stb.Append(" commit transaction   ");
            stb.Append(" end try    ");
            // raiserror with severity 16 inside a catch block raises the original message to the
            // caller without leaving the block, so the rollback after it still runs.
            stb.Append("  begin catch    ");
            stb.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            stb.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            // State 1 is fixed, and the original error number is not carried over; the caller sees
            // the message text under the general raiserror number.
            stb.Append("     raiserror(@err_msg,16,1)   ");
            stb.Append("     ");
            // Undoes the open transaction after the error was raised, so a failed insert leaves no
            // row behind.
            stb.Append("  rollback transaction   ");
            stb.Append("     ");
            stb.Append(" end catch   ");
            stb.Append(" END   ");
            stb.Append("    ");
            stb.Append("    ");
            // A failure usually means the procedure already exists because DropProc did not run
            // first, or the batch text did not parse.
            try
            {

                // Success here means SQL Server accepted the definition; it says nothing about
                // whether the table exists, because procedure creation allows references to tables
                // created later.
                DapperHelper.ExecuteSqlStatement(stb.ToString());
                // Logs status 1 with the text "Success", the procedure name and its route string.
                SharedModify.PostModifyLog("sp_SecondTrimesterAbortionInsert", 1, "Success", "api/HMIS/SecondTrimesterAbortionInsert", 560);
            }
            catch (System.Exception ex)
            {
                // Logs status 0 with the exception message; the method still returns normally, so
                // a caller learns of the failure only from the console or this log.
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SecondTrimesterAbortionInsert", 0, ex.Message, "api/HMIS/SecondTrimesterAbortionInsert", 560);

            }


        }
        /// <summary>
        /// Creates the procedure that overwrites a card. It takes exactly the same parameters as
        /// the insert procedure, so the same argument set can be passed to either one.
        /// </summary>
        public void SecondTrimesterAbortionUpdate()
        {
            var stb = new StringBuilder();


            stb.Append("    ");
            // As with the insert, this must be the first statement of its own batch.
            stb.Append(" CREATE proc sp_SecondTrimesterAbortionUpdate   ");
            stb.Append(" @hospid int, @diagnosis varchar(200), @insomnia bit, @sleepness bit, @fatigue bit, @guilty bit, @indecisive bit, @excited bit, @withdrawn bit, @useless bit,    ");
            stb.Append(" @childcare bit, @selfharm bit, @another_person_baby bit, @history_taker varchar(50), @rape_incest varchar(50), @virus_diseases varchar(50), @iufd bit, @anomaly bit,    ");
            stb.Append(" @other_condition bit, @other_conditionname varchar(50), @de_misoprostol varchar(5), @first_dose varchar(15), @first_dose_finding varchar(100),    ");
            stb.Append(" @repeat_dose varchar(15), @repeat_dose_finding varchar(100), @med_induction bit, @med_induction_reason varchar(100), @ibuprofen bit, @pethidine bit,    ");
            stb.Append(" @diazepam bit, @antibiotic bit, @other_medicine varchar(50), @de_datetime varchar(15), @para_block bit, @canula_size varchar(10), @de_bloodloss_qty varchar(10),    ");
            stb.Append(" @procedure_duration varchar(10), @placenta_checked bit, @de_complete bit, @de_incomplete_reason varchar(50), @calvarium bit, @spine  bit, @upper_limb  bit,    ");
            stb.Append(" @lower_limb bit, @de_fetal_foot_length  numeric(12,2), @de_consistentweeks int, @digoxin bit, @digoxin_dose varchar(10),   ");
            stb.Append(" @digoxin_date datetime,   ");
            stb.Append(" @digoxin_time varchar(10),   ");
            stb.Append(" @mifepristone_date datetime,   ");
            stb.Append(" @mifepristone_time varchar(10),   ");
            stb.Append(" @mi_misoprostol varchar(5), @mi_misoprostol_count int, @de_from_mi bit, @de_from_mi_reason varchar(100), @mi_pain_mgmt bit, @repeat_ibuprofen bit,    ");
            stb.Append(" @fetus_expulsion_date datetime, @fetus_expulsion_time varchar(100), @placenta_expulsion_date datetime, @placenta_expulsion_time varchar(100),    ");
            stb.Append(" @placenta_complete bit, @placenta_reatined bit, @managed_by_mva bit, @misoprostol bit, @mi_bloodloss_qty varchar(10), @mi_fetal_foot_length  numeric(12,2),    ");
            stb.Append(" @mi_consistentweeks int, @post_bp varchar(10), @post_pulse varchar(10), @post_temperature varchar(10), @post_resp_rate varchar(10), @abdomen_tender bit,    ");
            stb.Append(" @abdomen_guarding bit, @vaginal_bleeding varchar(10), @pad_soakage_no int, @referral_reason varchar(50), @discharge_date datetime, @discharge_time varchar(10),    ");
            stb.Append(" @followup_date datetime, @followup_time varchar(10), @complication_date datetime, @complication_time varchar(10), @heavy_bleeding bit, @infection bit, @uterine bit,    ");
            stb.Append(" @other_complication bit, @other_complication_details varchar(100), @complication_outcome varchar(5), @referred_facility varchar(50)   ");


            stb.Append(" as   ");
            stb.Append(" begin   ");
            stb.Append(" begin try   ");
            stb.Append(" begin transaction   ");
            stb.Append("    ");
            // Every column except hospid is assigned, so a null argument clears the stored value
            // instead of keeping it.
            stb.Append(" update second_trimester_abortion set   ");
            stb.Append(" diagnosis=@diagnosis, insomnia=@insomnia, sleepness=@sleepness, fatigue=@fatigue, guilty=@guilty, indecisive=@indecisive, excited=@excited,    ");
            stb.Append(" withdrawn=@withdrawn, useless=@useless, childcare=@childcare, selfharm=@selfharm, another_person_baby=@another_person_baby, history_taker=@history_taker,    ");
            stb.Append(" rape_incest=@rape_incest, virus_diseases=@virus_diseases, iufd=@iufd, anomaly=@anomaly, other_condition=@other_condition, other_conditionname=@other_conditionname,    ");
            stb.Append(" de_misoprostol=@de_misoprostol, first_dose=@first_dose, first_dose_finding=@first_dose_finding, repeat_dose=@repeat_dose, repeat_dose_finding=@repeat_dose_finding,    ");
            stb.Append(" med_induction=@med_induction, med_induction_reason=@med_induction_reason, ibuprofen=@ibuprofen, pethidine=@pethidine, diazepam=@diazepam, antibiotic=@antibiotic,    ");
            stb.Append(" other_medicine=@other_medicine, de_datetime=@de_datetime, para_block=@para_block, canula_size=@canula_size, de_bloodloss_qty=@de_bloodloss_qty,    ");
            stb.Append(" procedure_duration=@procedure_duration, placenta_checked=@placenta_checked, de_complete=@de_complete, de_incomplete_reason=@de_incomplete_reason,    ");
            stb.Append(" calvarium=@calvarium, spine=@spine, upper_limb=@upper_limb, lower_limb=@lower_limb, de_fetal_foot_length=@de_fetal_foot_length, de_consistentweeks=@de_consistentweeks,    ");
            stb.Append(" digoxin=@digoxin, digoxin_dose=@digoxin_dose,   ");
            stb.Append(" digoxin_date=@digoxin_date,   ");
            stb.Append(" digoxin_time=@digoxin_time,   ");
            stb.Append(" mifepristone_date=@mifepristone_date,   ");
            stb.Append(" mifepristone_time=@mifepristone_time , mi_misoprostol=@mi_misoprostol, mi_misoprostol_count=@mi_misoprostol_count,    ");
            stb.Append(" de_from_mi=@de_from_mi, de_from_mi_reason=@de_from_mi_reason, mi_pain_mgmt=@mi_pain_mgmt, repeat_ibuprofen=@repeat_ibuprofen, fetus_expulsion_date=@fetus_expulsion_date,    ");
            stb.Append(" fetus_expulsion_time=@fetus_expulsion_time, placenta_expulsion_date=@placenta_expulsion_date, placenta_expulsion_time=@placenta_expulsion_time, placenta_complete=@placenta_complete,    ");
            stb.Append(" placenta_reatined=@placenta_reatined, managed_by_mva=@managed_by_mva, misoprostol=@misoprostol, mi_bloodloss_qty=@mi_bloodloss_qty, mi_fetal_foot_length=@mi_fetal_foot_length,    ");
            stb.Append(" mi_consistentweeks=@mi_consistentweeks, post_bp=@post_bp, post_pulse=@post_pulse, post_temperature=@post_temperature, post_resp_rate=@post_resp_rate, abdomen_tender=@abdomen_tender,    ");
            stb.Append(" abdomen_guarding=@abdomen_guarding, vaginal_bleeding=@vaginal_bleeding, pad_soakage_no=@pad_soakage_no, referral_reason=@referral_reason, discharge_date=@discharge_date,    ");
            stb.Append(" discharge_time=@discharge_time, followup_date=@followup_date, followup_time=@followup_time, complication_date=@complication_date, complication_time=@complication_time,    ");
            stb.Append(" heavy_bleeding=@heavy_bleeding, infection=@infection, uterine=@uterine, other_complication=@other_complication, other_complication_details=@other_complication_details,    ");
            stb.Append(" complication_outcome=@complication_outcome, referred_facility=@referred_facility   ");
            // Every row with this hospid is changed. If a patient has two card rows, both receive
            // the same values; if there is none, nothing changes and no error is raised.
            stb.Append(" where hospid=@hospid   ");
            stb.Append("    ");
            // Commits the update of however many rows matched, including zero.
            stb.Append(" commit transaction   ");
            stb.Append(" end try    ");
            stb.Append("  begin catch    ");
            stb.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            stb.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            stb.Append("     raiserror(@err_msg,16,1)   ");
            stb.Append("     ");
            // The rollback follows the raised error, as in the insert procedure, so a failed
            // update leaves the rows unchanged.
            stb.Append("  rollback transaction   ");
            stb.Append("     ");
            stb.Append(" end catch   ");
            stb.Append(" END   ");
            stb.Append("    ");

            // Logging mirrors the insert creator: status 1 and "Success", or status 0 and the
            // exception message.
            try
            {
                DapperHelper.ExecuteSqlStatement(stb.ToString());
                SharedModify.PostModifyLog("sp_SecondTrimesterAbortionUpdate", 1, "Success", "api/HMIS/SecondTrimesterAbortionUpdate", 560);
            }
            catch (System.Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SecondTrimesterAbortionUpdate", 0, ex.Message, "api/HMIS/SecondTrimesterAbortionUpdate", 560);

            }



        }

        /// <summary>
        /// Creates the read procedure for cards. It has no transaction or error handler because it
        /// only selects.
        /// </summary>
        public void SecondTrimesterAbortionGet()
        {
            var stb = new StringBuilder();
            stb.Append("    ");
            stb.Append(" create proc sp_SecondTrimesterAbortionGet @hospid int   ");
            stb.Append(" as   ");
            stb.Append(" begin   ");
            // select * returns every column in table order, one row for each card stored under the
            // hospid, or an empty result when there is none. A column added to the table shows up
            // here without editing the procedure.
            stb.Append(" select * from second_trimester_abortion where hospid=@hospid   ");
            stb.Append(" end ");


            // This is logged the same way as the other procedure creators.
            try
            {
                DapperHelper.ExecuteSqlStatement(stb.ToString());
                SharedModify.PostModifyLog("sp_SecondTrimesterAbortionGet", 1, "Success", "api/HMIS/SecondTrimesterAbortionGet", 560);
            }
            catch (System.Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SecondTrimesterAbortionGet", 0, ex.Message, "api/HMIS/SecondTrimesterAbortionGet", 560);

            }

        }

        /// <summary>
        /// Creates the procedure that adds one dose row. Each call appends a row, and nothing here
        /// stops a second row with the same hospid, date and time.
        /// </summary>
        public void MisoprostolDosesInsert()
        {
            var stb = new StringBuilder();

            stb.Append("    ");
            // The parameters match the dose table's four columns, and none has a default.
            stb.Append(" CREATE proc  sp_MisoprostolDosesInsert @hospid int,   ");
            stb.Append("    ");
            stb.Append(" @ddate datetime,   ");
            stb.Append(" @dose_time varchar(10),   ");
            stb.Append(" @findings varchar(50)   ");
            stb.Append(" as   ");
            stb.Append(" begin   ");
            stb.Append(" begin try   ");
            stb.Append(" begin transaction   ");
            stb.Append("    ");
            stb.Append("    ");
            // The insert uses an explicit column list, so it does not depend on the table's column
            // order.
            stb.Append(" insert into misoprostol_doses (hospid,ddate,dose_time,findings) values   ");
            stb.Append(" (@hospid,@ddate,@dose_time,@findings)   ");
            // Commits the single insert; on an error, such as a hospid missing from member, the
            // catch below raises the message and then rolls back.
            stb.Append(" commit transaction   ");
            stb.Append(" end try    ");
            stb.Append("  begin catch    ");
            stb.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            stb.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            stb.Append("     raiserror(@err_msg,16,1)   ");
            stb.Append("     ");
            stb.Append("  rollback transaction   ");
            stb.Append("     ");
            stb.Append(" end catch   ");
            stb.Append(" END   ");



            // A failure is printed and logged with status 0 under this procedure's name.
            try
            {

                DapperHelper.ExecuteSqlStatement(stb.ToString());
                SharedModify.PostModifyLog("sp_MisoprostolDosesInsert", 1, "Success", "api/HMIS/MisoprostolDosesInsert", 560);
            }
            catch (System.Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_MisoprostolDosesInsert", 0, ex.Message, "api/HMIS/MisoprostolDosesInsert", 560);

            }


        }

        /// <summary>
        /// Creates the update procedure for doses. The table has no per-dose key: a dose is the row
        /// of the patient with that date and time, and the update writes its findings.
        /// </summary>
        public void MisoprostolDosesUpdate()
        {
            // The example under the where clause shows how a dose row is found. The builder holds
            // a single CREATE PROC batch.
            var stb = new StringBuilder();

            stb.Append("    ");
            stb.Append(" CREATE proc sp_MisoprostolDosesUpdate @hospid int,   ");
            stb.Append(" @ddate datetime,   ");
            stb.Append(" @dose_time varchar(10),   ");
            stb.Append(" @findings varchar(50)   ");
            stb.Append(" as   ");
            stb.Append(" begin   ");
            stb.Append(" begin try   ");
            stb.Append(" begin transaction   ");
            stb.Append("    ");
            // The update assigns ddate and dose_time the same values the where clause has just
            // matched, so those two columns end up unchanged.
            stb.Append(" update misoprostol_doses set    ");
            stb.Append(" ddate=@ddate,   ");
            stb.Append(" dose_time=@dose_time,   ");
            stb.Append(" findings=@findings   ");
            // For example, a row (7, a date, '08:00', 'none') called with the same date, '08:00'
            // and 'bleeding' gets 'bleeding' as findings. A call with '8:00' matches nothing,
            // because dose_time is compared as text and ddate must match exactly, time part
            // included. With no match, the procedure finishes without error.
            stb.Append(" where hospid=@hospid and ddate=@ddate and dose_time=@dose_time   ");
            stb.Append(" commit transaction   ");
            stb.Append(" end try    ");
            stb.Append("  begin catch    ");
            stb.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            stb.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            stb.Append("     raiserror(@err_msg,16,1)   ");
            stb.Append("     ");
            stb.Append("  rollback transaction   ");
            stb.Append("     ");
            stb.Append(" end catch   ");
            stb.Append(" END   ");

            try
            {
                // Only the procedure definition is created here; the update runs when the
                // procedure is executed.
                DapperHelper.ExecuteSqlStatement(stb.ToString());
                SharedModify.PostModifyLog("sp_MisoprostolDosesUpdate", 1, "Success", "api/HMIS/MisoprostolDosesUpdate", 560);
            }
            catch (System.Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_MisoprostolDosesUpdate", 0, ex.Message, "api/HMIS/MisoprostolDosesUpdate", 560);

            }

        }

        /// <summary>
        /// Creates the read procedure for doses, which, like the card read procedure, has no
        /// transaction or error handler.
        /// </summary>
        public void MisoprostolDosesGet()
        {

            var stb = new StringBuilder();

            stb.Append("    ");
            stb.Append(" create proc sp_MisoprostolDosesGet @hospid int   ");
            stb.Append(" as   ");
            stb.Append(" begin   ");
            // Returns every dose row for the hospid. There is no order by clause, so callers must
            // not rely on the rows arriving in date or time order.
            stb.Append(" select * from misoprostol_doses where hospid=@hospid   ");
            stb.Append(" end   ");
            stb.Append("    ");


            try
            {


                // Logging uses the same scheme as the other procedure creators, so each of the six
                // create methods leaves one log entry per run.
                DapperHelper.ExecuteSqlStatement(stb.ToString());
                SharedModify.PostModifyLog("sp_MisoprostolDosesGet", 1, "Success", "api/HMIS/MisoprostolDosesGet", 560);
            }
            catch (System.Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_MisoprostolDosesGet", 0, ex.Message, "api/HMIS/MisoprostolDosesGet", 560);

            }

        }

    }

}
