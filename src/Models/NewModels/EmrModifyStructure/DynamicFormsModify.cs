/*
 * Installs the SQL Server stored procedures behind dynamic form fields and their groups, and seeds
 * a default discharge sheet layout. Each method builds one T-SQL batch in a StringBuilder, runs it
 * through DapperHelper.ExecuteSqlStatement, and catches any exception instead of letting it
 * propagate. DropProc removes the six procedures first, because the create methods issue plain
 * CREATE PROCEDURE, which SQL Server rejects while a procedure of that name exists. The create
 * methods report each outcome through SharedModify.PostModifyLog, while DropProc and
 * DischargeSheetNote only write failures to the console. The procedures work on two tables:
 * dynamic_forms, with one row per field, and dynamic_form_groups, with form_type and form_group
 * pairs.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Transactions;

namespace belmedor.api.Belmedor.Models.NewModels.EmrModifyStructure
{
    /// <summary>
    /// Holds no state, and each method builds its own command. The methods can run in any order,
    /// except that DropProc has to come before the create methods on a database that already has
    /// the procedures.
    /// </summary>
    public class DynamicFormsModify
    {
        /// <summary>
        /// Drops the six procedures that the create methods below define, with one guarded batch
        /// per procedure. Each drop sits inside IF EXISTS, so a procedure that is absent is skipped
        /// rather than raising an error, and the method can also run on a fresh database.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sqlCmd = new StringBuilder();

            sqlCmd.Append("  if exists (select name from sys.procedures  ");
            sqlCmd.Append("  where (name like '%sp_InsertOrUpdateDynamicForm%' )  ");
            sqlCmd.Append("  )  ");
            sqlCmd.Append("  begin  ");
            sqlCmd.Append("  drop proc sp_InsertOrUpdateDynamicForm   ");
            sqlCmd.Append("  end  ");

            // Each batch has its own try block, so a failure is written to the console and the
            // remaining drops still run.
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCmd.ToString());

            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);

            }

            // Clear empties the shared builder; without it the next batch would still carry the
            // previous drop text ahead of its own.
            sqlCmd.Clear();
            sqlCmd.Append("  if exists (select name from sys.procedures  ");
            sqlCmd.Append("  where (name like '%sp_DynamicFormsGetByFormType%' )  ");
            sqlCmd.Append("  )  ");
            sqlCmd.Append("  begin  ");
            sqlCmd.Append("  drop proc sp_DynamicFormsGetByFormType   ");
            sqlCmd.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCmd.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);

            }

            sqlCmd.Clear();
            sqlCmd.Append("  if exists (select name from sys.procedures  ");
            sqlCmd.Append("  where (name like '%sp_DeleteDynamicForms%' )  ");
            sqlCmd.Append("  )  ");
            sqlCmd.Append("  begin  ");
            sqlCmd.Append("  drop proc sp_DeleteDynamicForms   ");
            sqlCmd.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCmd.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);

            }
            
            sqlCmd.Clear();
            sqlCmd.Append("  if exists (select name from sys.procedures  ");
            sqlCmd.Append("  where (name like '%sp_DynamicFormGroupInsert%' )  ");
            sqlCmd.Append("  )  ");
            sqlCmd.Append("  begin  ");
            sqlCmd.Append("  drop proc sp_DynamicFormGroupInsert   ");
            sqlCmd.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCmd.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);

            }

            sqlCmd.Clear();
            sqlCmd.Append("  if exists (select name from sys.procedures  ");
            sqlCmd.Append("  where (name like '%sp_DynamicFormGroupGet%' )  ");
            sqlCmd.Append("  )  ");
            sqlCmd.Append("  begin  ");
            sqlCmd.Append("  drop proc sp_DynamicFormGroupGet   ");
            sqlCmd.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCmd.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);

            }

            sqlCmd.Clear();
            sqlCmd.Append("  if exists (select name from sys.procedures  ");
            sqlCmd.Append("  where (name like '%sp_DynamicFormGroupDelete%' )  ");
            sqlCmd.Append("  )  ");
            sqlCmd.Append("  begin  ");
            sqlCmd.Append("  drop proc sp_DynamicFormGroupDelete   ");
            sqlCmd.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCmd.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);

            }

        }

        public void DynamicFormsInsertOrUpdate()
        {
            StringBuilder sqlCmd = new StringBuilder();

            sqlCmd.Append("  ");
            sqlCmd.Append(" CREATE  PROCEDURE sp_InsertOrUpdateDynamicForm ");
            sqlCmd.Append("     @id INT, ");
            sqlCmd.Append("     @name VARCHAR(255), ");
            sqlCmd.Append("     @label VARCHAR(255), ");
            sqlCmd.Append("     @input_type VARCHAR(50), ");
            sqlCmd.Append("     @options VARCHAR(MAX), ");
            sqlCmd.Append("     @required BIT, ");
            sqlCmd.Append("     @form_type VARCHAR(50), ");
            sqlCmd.Append("     @serial INT, @form_group varchar(max),   @width INT    ");
            sqlCmd.Append(" AS ");
            sqlCmd.Append(" BEGIN ");
            sqlCmd.Append("     SET NOCOUNT ON; ");
            sqlCmd.Append("  ");
            // Any positive @id updates that row. Zero, a negative value or NULL makes @id > 0 not
            // true, so those fall to the insert branch. An update whose id matches no row changes
            // nothing and raises no error.
            sqlCmd.Append("     IF (@id > 0) ");
            sqlCmd.Append("     BEGIN ");
            sqlCmd.Append("         UPDATE dynamic_forms ");
            sqlCmd.Append("         SET name = @name, ");
            sqlCmd.Append("             label = @label, ");
            sqlCmd.Append("             input_type = @input_type, ");
            sqlCmd.Append("             options = @options, ");
            sqlCmd.Append("             required = @required, ");
            sqlCmd.Append("             form_type = @form_type, ");
            sqlCmd.Append("             serial = @serial,form_group=@form_group  , width = @width    ");
            sqlCmd.Append("         WHERE id = @id ");
            sqlCmd.Append("     END ");
            sqlCmd.Append("     ELSE ");
            sqlCmd.Append("     BEGIN ");
            // The insert runs only when no row already has this name, whatever its form_type, so a
            // duplicate name is skipped without an error. For example, sending name 'diet_note'
            // with id 0 after the seed has run adds nothing.
            sqlCmd.Append(" \tIF NOT EXISTS (SELECT * FROM dynamic_forms  ");
            sqlCmd.Append("                    WHERE name = @name ");
            sqlCmd.Append("                   ) ");
            sqlCmd.Append("         INSERT INTO dynamic_forms (name, label, input_type, options, required, form_type, serial,form_group,width) ");
            // On insert, options passes through SELECT ... FOR XML PATH(''), which XML-escapes it,
            // so 'A&B' is stored as 'A&amp;B'; the update branch above stores @options unchanged.
            sqlCmd.Append("         VALUES (@name, @label, @input_type, (SELECT @options FOR XML PATH('')), @required, @form_type, @serial,@form_group,@width) ");
            sqlCmd.Append("     END ");
            sqlCmd.Append(" END ");

            // Success and failure both go to PostModifyLog with the procedure name, a status of 1
            // or 0, "Success" or the exception message, a route string, and the same number 601
            // that every create method here passes.
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCmd.ToString());

                SharedModify.PostModifyLog("sp_InsertOrUpdateDynamicForm", 1, "Success", "api/DynamicForm/Insert/Update", 601);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_InsertOrUpdateDynamicForm", 0, ex.Message, "api/DynamicForm/Insert/Update", 601);

            }


        }

        /// <summary>
        /// Creates sp_DynamicFormsGetByFormType, which returns the fields of one form type ordered
        /// group by group.
        /// </summary>
        public void DynamicFormsGet()
        {
            StringBuilder sqlCmd = new StringBuilder();

            // MIN(serial) OVER (PARTITION BY form_group) is computed in the subquery over all of
            // dynamic_forms, before the outer WHERE filters by form_type. A group's position
            // therefore comes from its smallest serial across every form type. Rows sort by that
            // minimum, then group name, then serial. With the seed data, Follow Up has serials 119
            // and 131, so its minimum of 119 places it before Medication on Discharge at 125.
            // Inside Follow Up, follow_up_note (119) comes before investigation_list (131). The
            // text splits across two Append calls inside PARTITION BY, and the spaces at the join
            // keep the tokens apart.
            sqlCmd.Append("  CREATE PROCEDURE sp_DynamicFormsGetByFormType @form_type varchar(255)  AS  BEGIN         SELECT t.id, t.name, t.label, t.input_type, t.options, t.required, t.form_type, t.serial,t.form_group,t.width FROM (    SELECT *,         MIN(serial) OVER (PARTITION ");
            sqlCmd.Append("  BY form_group) AS min_serial     FROM dynamic_forms ) t where t.form_type =@form_type ORDER BY t.min_serial, t.form_group, t.serial; END ");
                      
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCmd.ToString());
                SharedModify.PostModifyLog("sp_DynamicFormsGetByFormType", 1, "Success", "api/DynamicForm/Select", 601);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DynamicFormsGetByFormType", 0, ex.Message, "api/DynamicForm/Select", 601);

            }

           
        }

        /// <summary>
        /// Creates sp_DeleteDynamicForms, which removes one field row by id inside an explicit
        /// transaction. An id with no matching row deletes nothing and raises no error.
        /// </summary>
        public void DynamicFormsDelete()
        {
            StringBuilder sqlCmd = new StringBuilder();

            sqlCmd.Append("  ");
            sqlCmd.Append(" create PROCEDURE sp_DeleteDynamicForms @id INT ");
            sqlCmd.Append(" AS ");
            sqlCmd.Append(" BEGIN ");
            sqlCmd.Append(" begin try  ");
            sqlCmd.Append(" \t\t\tbegin transaction  ");

            sqlCmd.Append("     DELETE FROM dynamic_forms ");
            sqlCmd.Append("     WHERE id = @id ");

            sqlCmd.Append(" \t\tcommit transaction ");
            sqlCmd.Append(" \t end try  ");
            sqlCmd.Append(" \t\tbegin catch  ");
            sqlCmd.Append(" \t\tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sqlCmd.Append(" \t\tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            // RAISERROR at severity 16 passes the original error message back to whoever ran the
            // procedure. That severity does not end the CATCH block, so the rollback after it
            // still runs.
            sqlCmd.Append(" \t\traiserror(@err_msg,16,1) ");
            sqlCmd.Append(" \t\trollback transaction ");
            sqlCmd.Append(" \t\tend catch ");

            sqlCmd.Append(" END ");
            sqlCmd.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCmd.ToString());
                SharedModify.PostModifyLog("sp_DeleteDynamicForms", 1, "Success", "api/DynamicForm/DeleteById", 601);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DeleteDynamicForms", 0, ex.Message, "api/DynamicForm/DeleteById", 601);

            }

           
        }

        /// <summary>
        /// Creates sp_DynamicFormGroupInsert, which adds one form_type and form_group pair using
        /// the same transaction, re-raise and rollback pattern as the delete procedure. The
        /// procedure makes no existence check before it inserts.
        /// </summary>
        public void DynamicFormGroupInsert()
        {
            StringBuilder sqlCmd = new StringBuilder();

            sqlCmd.Append("   create procedure sp_DynamicFormGroupInsert @form_type varchar(50) , @form_group varchar(50) as begin  begin try       ");
            sqlCmd.Append("               begin transaction     insert into dynamic_form_groups (form_type , form_group ) values ( @form_type , @form_group )    commit transaction       ");
            sqlCmd.Append("               end try       ");
            sqlCmd.Append("               begin catch       ");
            sqlCmd.Append("               declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            sqlCmd.Append("               select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()       ");
            sqlCmd.Append("               raiserror(@err_msg,16,1)       ");
            sqlCmd.Append("               rollback transaction       ");
            sqlCmd.Append("               end catch    end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCmd.ToString());
                SharedModify.PostModifyLog("sp_DynamicFormGroupInsert", 1, "Success", "api/DynamicFormGroup/Insert", 601);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DynamicFormGroupInsert", 0, ex.Message, "api/DynamicFormGroup/Insert", 601);

            }
        }

        /// <summary>
        /// Creates sp_DynamicFormGroupGet, which lists the group pairs for one form type. The query
        /// has no ORDER BY, so the row order is not fixed; field display order comes from serial in
        /// sp_DynamicFormsGetByFormType.
        /// </summary>
        public void DynamicFormGroupGet()
        {
            StringBuilder sqlCmd = new StringBuilder();
            sqlCmd.Append("   create procedure sp_DynamicFormGroupGet @form_type varchar(50) as begin  select form_type , form_group from dynamic_form_groups where form_type = @form_type  end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCmd.ToString());
                SharedModify.PostModifyLog("sp_DynamicFormGroupGet", 1, "Success", "api/DynamicFormGroup/Get", 601);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DynamicFormGroupGet", 0, ex.Message, "api/DynamicFormGroup/Get", 601);

            }

        }

        /// <summary>
        /// Creates sp_DynamicFormGroupDelete, which removes group rows matching both form_type and
        /// form_group. It changes only dynamic_form_groups, and rows in dynamic_forms that name the
        /// same group stay in place.
        /// </summary>
        public void DynamicFormGroupDelete()
        {
            StringBuilder sqlCmd = new StringBuilder();

            sqlCmd.Append("   create procedure  sp_DynamicFormGroupDelete @form_type varchar(50) , @form_group varchar(50) as begin  begin try       ");
            sqlCmd.Append("               begin transaction    delete from  dynamic_form_groups where  form_type=@form_type and form_group=@form_group    commit transaction       ");
            sqlCmd.Append("               end try       ");
            sqlCmd.Append("               begin catch       ");
            sqlCmd.Append("               declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            sqlCmd.Append("               select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()       ");
            sqlCmd.Append("               raiserror(@err_msg,16,1)       ");
            sqlCmd.Append("               rollback transaction       ");
            sqlCmd.Append("               end catch    end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCmd.ToString());
                SharedModify.PostModifyLog("sp_DynamicFormGroupDelete", 1, "Success", "api/DynamicFormGroup/Delete", 601);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DynamicFormGroupDelete", 0, ex.Message, "api/DynamicFormGroup/Delete", 601);

            }
        }


        /// <summary>
        /// Seeds a discharge_sheet layout of twenty groups and twenty-two fields in one direct
        /// batch rather than a procedure. Once dynamic_forms holds any row, both inserts are
        /// skipped, so running it again adds nothing. Field serials step by 6 from 11 to 125, plus
        /// 6 for the blood group field and 131 for investigation_list, and
        /// sp_DynamicFormsGetByFormType turns these into display order.
        /// </summary>
        public void DischargeSheetNote()
        {
            StringBuilder sqlCmd = new StringBuilder();
            // Both guards count rows in dynamic_forms. The group block runs while that table is
            // still empty, so groups and fields are seeded together in one run, and the group
            // insert never checks dynamic_form_groups itself. The VALUES lists have no column
            // names, so they are positional. Field rows line up with name, label, input_type,
            // options, required, form_type, serial, form_group and width, as in the insert
            // procedure's column list, and group rows with form_type then form_group. Both
            // therefore depend on the tables' column order.
            sqlCmd.Append(@"
declare @row_count int 
 
select @row_count= count(*) from dynamic_forms 
 
if @row_count=0 begin 
  
 insert into dynamic_form_groups values  
 ('discharge_sheet','Blood Group'),  
 ('discharge_sheet','Allergy'),  
 ('discharge_sheet','Diagnosis'),  
 ('discharge_sheet','Operation & Date'),  
 ('discharge_sheet','History of Present Illness'),  
 ('discharge_sheet','Findings'),  
 ('discharge_sheet','Investigations'),  
 ('discharge_sheet','Procedure'),  
 ('discharge_sheet','Operation & Findings'),  
 ('discharge_sheet','Post Operative Diagnosis'),  
 ('discharge_sheet','Course In Hospital'),  
 ('discharge_sheet','Treatment In Hospital'),  
 ('discharge_sheet','Condition at the Time of Discharge'),  
 ('discharge_sheet','Treatment on Discharge'),  
 ('discharge_sheet','Diet'),  
 ('discharge_sheet','Rest'),  
 ('discharge_sheet','Avoid Strenuous Exercise'),  
 ('discharge_sheet','Any Other Advise'),  
 ('discharge_sheet','Follow Up'),  
 ('discharge_sheet','Medication on Discharge')  
 end  

declare @data_count int 
 
select @data_count= count(*) from dynamic_forms 
 
if @data_count=0 begin 
 insert into   dynamic_forms values  
 ( 'blood_group_type',  'Blood Group Type', 'select' ,  'A positive (A+),A negative (A-),B positive (B+),B negative (B-),AB positive (AB+),AB negative (AB-),O positive (O+),O negative (O-)'  ,0 ,  'discharge_sheet', 6, 'Blood Group',   10),  
('allergy_note','Allergy Note','textarea','10',0,'discharge_sheet',11,'Allergy',10),  
('icd_code(provisional_diagnosis)','ICD Code(Provisional Diagnosis)','text','',0,'discharge_sheet',17,'Diagnosis',10),  
('diagnosis_note','Diagnosis Note','textarea','10',0,'discharge_sheet',23,'Diagnosis',10),  
('operation_and_date_note','Operation and Date Note','textarea','10',0,'discharge_sheet',29,'Operation & Date',10),  
('history_of_present_illiness_note','History of Present Illiness Note','textarea','10',0,'discharge_sheet',35,'History of Present Illness',10),  
('findings_note','Findings Note','textarea','10',0,'discharge_sheet',41,'Findings',10),  
('investigation_note','Investigation Note','textarea','10',0,'discharge_sheet',47,'Investigations',10),  
('procedure_note','Procedure Note','textarea','10',0,'discharge_sheet',53,'Procedure',10),  
('operation_and_findings_note','Operation and Findings Note','textarea','10',0,'discharge_sheet',59,'Operation & Findings',10),  
('post_operative_diagnosis_note','Post Operative Diagnosis Note','textarea','10',0,'discharge_sheet',65,'Post Operative Diagnosis',10),  
('course_in_hospital_note','Course In Hospital Note','textarea','10',0,'discharge_sheet',71,'Course In Hospital',10),  
('treatment_in_hospital_note','Treatment In Hospital Note','textarea','10',0,'discharge_sheet',77,'Treatment In Hospital',10),  
('condition_at_the_time_of_discharge_note','Condition at the Time of Discharge Note','textarea','10',0,'discharge_sheet',83,'Condition at the Time of Discharge',10),  
('treatment_on_discharge_note','Treatment on Discharge Note','textarea','10',0,'discharge_sheet',89,'Treatment on Discharge',10),  
('diet_note','Diet Note','textarea','10',0,'discharge_sheet',95,'Diet',10),  
('rest_note','Rest Note','textarea','10',0,'discharge_sheet',101,'Rest',10),  
('avoid_strenuous_exercise','Avoid Strenuous Exercise','textarea','10',0,'discharge_sheet',107,'Avoid Strenuous Exercise',10),  
('any_other_advise_note','Any Other Advise Note','textarea','10',0,'discharge_sheet',113,'Any Other Advise',10),  
('investigation_list', 'Investigation List' ,  'textarea',  '5', 0 ,  'discharge_sheet' , 131,  'Follow Up',  2) ,
('follow_up_note',    'Follow Up Note'  , 'textarea' , '10' ,  0 ,  'discharge_sheet' ,   119 ,   'Follow Up' ,   10) ,
('medication_on_discharge_note' , 'Medication on Discharge Note', 'textarea','5' , 0 ,  'discharge_sheet'   ,125 , 'Medication on Discharge' ,  2) 
end 

  
   ");


            // Any error is written to the console and swallowed, so the caller cannot tell from
            // this method whether seeding took place.
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCmd.ToString());

            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);

            }
        }
    }
}
