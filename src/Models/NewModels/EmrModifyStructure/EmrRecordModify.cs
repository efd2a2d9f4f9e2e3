/*
 * Builds SQL Server statements as text and sends each one through DapperHelper.ExecuteSqlStatement
 * with a null parameter object, so every @name in the text belongs to a procedure definition and
 * not to the C# call. DropProc removes stored procedures by name. The create, alter and rename
 * methods build or widen the record tables, the form tables and the emergency examination tables.
 * Each remaining method sends a single CREATE PROCEDURE and reports the outcome through
 * SharedModify.PostModifyLog. Every method catches its own exception and only writes it to the
 * console, so a caller running them one after another carries on past any failure. The order comes
 * from the database: a procedure can be created only when no procedure of that name exists, a
 * table with a foreign key needs its parent table first, and the ALTER methods must run before the
 * procedures that write inv_no, ipd, userid or ipdno are executed.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.EmrModifyStructure
{
    /// <summary>
    /// Holds no fields, and each method allocates its own StringBuilder, so an instance carries
    /// nothing from one call to the next and any method can run on a fresh instance. The only link
    /// between methods is the schema that each statement expects to find in the database.
    /// </summary>
    public class EmrRecordModify
    {
        /// <summary>
        /// Runs one conditional DROP PROCEDURE per name, each in its own batch and its own
        /// try/catch. A failure on one name, such as a lost connection or a missing permission, is
        /// printed and the next name is still tried. Every procedure that a method of this class
        /// creates has a block here, so calling DropProc first lets those methods create their
        /// procedures again. On a database where none of them exist, every check is false and
        /// nothing is dropped.
        /// </summary>
        public void DropProc()
        {
            // A single builder serves every block in this method; the blocks after the first reset
            // it before appending.
            StringBuilder cmd = new StringBuilder();

            // Each fragment begins and ends with spaces, so keywords and names never run together
            // once the fragments are joined. sys.procedures lists only stored procedures, so a
            // table or function with the same name does not satisfy the check.
            cmd.Append("  if exists (select name from sys.procedures  ");
            // LIKE with % at both ends is a substring test, and each _ is a one-character
            // wildcard. The check is true when any procedure name contains the pattern, while the
            // DROP below names the exact procedure. If only a longer name containing the pattern
            // exists, the DROP raises an error, and the catch prints it.
            cmd.Append("  where (name like '%sp_emr_DynamicMasterRecord_Select%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            // Only the exact name is dropped. The trailing spaces keep the name apart from the END
            // appended next.
            cmd.Append("  drop proc sp_emr_DynamicMasterRecord_Select   ");
            cmd.Append("  end  ");


            try
            {
                // Null is passed for the parameters because the statement contains no
                // placeholders.
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                // Console.Write adds no line break, so messages from consecutive failures appear
                // on one line. Nothing is rethrown, and DropProc makes no PostModifyLog call for
                // any block.
                Console.Write(" Error info:" + ex.Message);
            }



            // Clear empties the builder. Without it, the second batch would repeat the first IF
            // ... DROP text in front of its own, and each later batch would grow by one more
            // block.
            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            // Recreated by EmrClinicalProgressRecordInsert. Every block from here on follows the
            // same build, run, print and clear pattern; only the procedure name changes.
            cmd.Append("  where (name like '%sp_EmrClinicalProgressRecordInsert%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_EmrClinicalProgressRecordInsert   ");
            cmd.Append("  end  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            // Recreated by EmrEmergencyRecordInsert, the record insert that first checks for an
            // existing row. A changed definition of that check can only be created after this
            // drop.
            cmd.Append("  where (name like '%sp_EmrEmergencyRecordInsert%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_EmrEmergencyRecordInsert   ");
            cmd.Append("  end  ");

         

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }






            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            cmd.Append("  where (name like '%sp_EmrEvaluationRecordInsert%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_EmrEvaluationRecordInsert   ");
            cmd.Append("  end  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }



            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            cmd.Append("  where (name like '%sp_EmrNursingRecordInsert%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_EmrNursingRecordInsert   ");
            cmd.Append("  end  ");



            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
        }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
        }


            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            cmd.Append("  where (name like '%sp_EmrHistoryRecordInsert%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_EmrHistoryRecordInsert   ");
            cmd.Append("  end  ");



            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }


            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            cmd.Append("  where (name like '%sp_EmrAnesthesiaInsert%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_EmrAnesthesiaInsert   ");
            cmd.Append("  end  ");



            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }



            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            cmd.Append("  where (name like '%sp_EmrIntakeOutputInsert%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_EmrIntakeOutputInsert   ");
            cmd.Append("  end  ");



            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }


            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            cmd.Append("  where (name like '%sp_EmrBillingInsert%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_EmrBillingInsert   ");
            cmd.Append("  end  ");




            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }



            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            cmd.Append("  where (name like '%sp_EmrTreatmentInsert%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_EmrTreatmentInsert   ");
            cmd.Append("  end  ");



            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }



            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            cmd.Append("  where (name like '%sp_EmrOperationInsert%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_EmrOperationInsert   ");
            cmd.Append("  end  ");



            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }



            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            cmd.Append("  where (name like '%sp_EmrHistopathologyInsert%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_EmrHistopathologyInsert   ");
            cmd.Append("  end  ");



            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }



            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            cmd.Append("  where (name like '%sp_EmrIpdInsert%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_EmrIpdInsert   ");
            cmd.Append("  end  ");



            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }



            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            cmd.Append("  where (name like '%sp_EmrBsiInsert%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_EmrBsiInsert   ");
            cmd.Append("  end  ");



            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }


            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            cmd.Append("  where (name like '%sp_EmrChecklistInsert%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_EmrChecklistInsert   ");
            cmd.Append("  end  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }


            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            cmd.Append("  where (name like '%sp_EmrExaminationSheetInsert%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_EmrExaminationSheetInsert   ");
            cmd.Append("  end  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }



            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            // Recreated by EmrEmergencyExaminationSheetInsert, the master-row insert for
            // emr_emergency_examination_sheets that wraps its work in a transaction.
            cmd.Append("  where (name like '%sp_EmrEmergencyExaminationSheetInsert%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_EmrEmergencyExaminationSheetInsert   ");
            cmd.Append("  end  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }


            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            // Recreated by EmrEmergencyExaminationSheetGet. Read procedures are dropped here as
            // well, because CREATE PROCEDURE fails for them just as it does for inserts when the
            // name exists.
            cmd.Append("  where (name like '%sp_EmrEmergencyExaminationSheetGet%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_EmrEmergencyExaminationSheetGet   ");
            cmd.Append("  end  ");
          

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }



            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            // Recreated by TempEmrExaminationSheetInsert, the insert into the per-user staging
            // table. This name differs from the main-sheet insert dropped next only by Temp after
            // sp_, and neither pattern matches the other name.
            cmd.Append("  where (name like '%sp_TempEmergencyExaminationSheetInsert%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_TempEmergencyExaminationSheetInsert   ");
            cmd.Append("  end  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
        }



            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            // Recreated by MainEmrExaminationSheetInsert, which moves the staged rows into
            // EmergencyExaminationSheet; the method name and the procedure name differ.
            cmd.Append("  where (name like '%sp_EmergencyExaminationSheetInsert%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_EmergencyExaminationSheetInsert   ");
            cmd.Append("  end  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }



            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            // Recreated by EmrExaminationSheetGet, whose method name does not follow the procedure
            // name.
            cmd.Append("  where (name like '%sp_EmergencyExaminationSheetSelect%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_EmergencyExaminationSheetSelect   ");
            cmd.Append("  end  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }



            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            // Recreated by EmrEmergencyExaminationSheetReport. The fragment carries an extra
            // trailing space, which changes nothing in the statement.
            cmd.Append("  where (name like '%sp_EmrEmergencyExaminationSheetReport%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_EmrEmergencyExaminationSheetReport    ");
            cmd.Append("  end  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
        }




            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            // Recreated by EmergencyExaminationSheetGetByTitle, which returns only the fixed set
            // of vital-sign titles.
            cmd.Append("  where (name like '%sp_EmergencyExaminationSheetGetByTitle%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_EmergencyExaminationSheetGetByTitle    ");
            cmd.Append("  end  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
        }



            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            // Recreated by PatientReport, the date-range report that joins patients with their
            // diagnosis and referer rows.
            cmd.Append("  where (name like '%sp_PatientReport%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_PatientReport   ");
            cmd.Append("  end  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
        }



            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            // Recreated by the DoctorsRound method, which is named without the Emr prefix and the
            // Insert suffix.
            cmd.Append("  where (name like '%sp_EmrDoctorsRoundInsert%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_EmrDoctorsRoundInsert   ");
            cmd.Append("  end  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
        }



            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            // Recreated by the ICUNursing method.
            cmd.Append("  where (name like '%sp_EmrICUNursingRecordInsert%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_EmrICUNursingRecordInsert   ");
            cmd.Append("  end  ");
            

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
        }




            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            // Recreated by the ConsentForm method.
            cmd.Append("  where (name like '%sp_EmrConsentFormRecordInsert%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_EmrConsentFormRecordInsert   ");
            cmd.Append("  end  ");




            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
        }




            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            // Recreated by the ConsultationNote method.
            cmd.Append("  where (name like '%sp_EmrConsultationNoteInsert%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_EmrConsultationNoteInsert   ");
            cmd.Append("  end  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
        }





            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            // Recreated by the PainScoringChart method. This is the master-row insert into
            // emr_pain_scoring_chart, not the per-reading insert dropped a few blocks below.
            cmd.Append("  where (name like '%sp_EmrPainScoringChartInsert%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_EmrPainScoringChartInsert   ");
            cmd.Append("  end  ");



            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
        }





            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            // Recreated by PainScoringChartMasterSelect, which reads the master rows by ipdno or
            // inv_no.
            cmd.Append("  where (name like '%sp_EmrPainScoringChartMasterSelect%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_EmrPainScoringChartMasterSelect   ");
            cmd.Append("  end  ");



            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
        }





            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            // Recreated by PainScoringChartData. The pattern has no Emr after sp_, so it does not
            // match sp_EmrPainScoringChartInsert: the two characters before Pain in that name are
            // mr, not sp.
            cmd.Append("  where (name like '%sp_PainScoringChartInsert%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_PainScoringChartInsert   ");
            cmd.Append("  end  ");



            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
        }





            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            // Recreated by PainScoringChartSelect.
            cmd.Append("  where (name like '%sp_PainScoringChartSelect%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_PainScoringChartSelect   ");
            cmd.Append("  end  ");



            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
        }





            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            // Recreated by PainScoringChartReport.
            cmd.Append("  where (name like '%sp_PainScoringChartReport%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_PainScoringChartReport    ");
            cmd.Append("  end  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
        }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
        }




            cmd.Clear();
            cmd.Append("  if exists (select name from sys.procedures  ");
            // Last block, recreated by EncounterForm. After it the method returns without logging
            // whether any drop succeeded.
            cmd.Append("  where (name like '%sp_EmrEncounterFormInsert%' )  ");
            cmd.Append("  )  ");
            cmd.Append("  begin  ");
            cmd.Append("  drop proc sp_EmrEncounterFormInsert    ");
            cmd.Append("  end  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
        }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
        }


}

        /// <summary>
        /// Creates dynamic_forms. Each row carries a name, a label, an input type, an options text,
        /// a required flag, a form_type and a serial number. On a second run, CREATE TABLE fails
        /// because the table exists, and the error is only printed.
        /// </summary>
        public void DynamicFormsCreate()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" CREATE TABLE dynamic_forms( ");
            // IDENTITY(1,1) numbers rows from 1 in steps of 1. Rows that are deleted, or inserts
            // that fail, can leave gaps, so id values are unique but not consecutive.
            cmd.Append(" [id] [int] IDENTITY(1,1) NOT NULL, ");
            cmd.Append(" [name] [varchar](255) NULL, ");
            cmd.Append(" [label] [varchar](255) NULL, ");
            cmd.Append(" [input_type] [varchar](255) NULL, ");
            // options is varchar(max). With TEXTIMAGE_ON [PRIMARY] below, its large values are
            // stored on the same PRIMARY filegroup as the rows.
            cmd.Append(" [options] [varchar](max) NULL, ");
            cmd.Append(" [required] [bit] NULL, ");
            cmd.Append(" [form_type] [varchar](255) NULL, ");
            cmd.Append(" [serial] [int] NULL, ");
            cmd.Append(" PRIMARY KEY CLUSTERED ");
            cmd.Append(" ( ");
            cmd.Append(" [id] ASC ");
            // These WITH settings are SQL Server's defaults for the key index. IGNORE_DUP_KEY =
            // OFF makes an insert with a duplicate key fail instead of being skipped silently.
            cmd.Append(" )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY] ");
            cmd.Append(" ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY] ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Adds a nullable varchar(max) form_group column to dynamic_forms, so DynamicFormsCreate
        /// must have run first. Existing rows get NULL. A second call fails with a duplicate-column
        /// error, which is only printed.
        /// </summary>
        public void AlterDynamicForms()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" alter table dynamic_forms ");
            cmd.Append("  add form_group varchar(max) ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }
        /// <summary>
        /// Adds a nullable int width column to dynamic_forms. Its preconditions and its behaviour
        /// on a repeat call are the same as AlterDynamicForms.
        /// </summary>
        public void AlterDynamicFormsWidth()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" alter table dynamic_forms ");
            cmd.Append("  add width int ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates dynamic_form_groups, which pairs a form_type with a form_group under an identity
        /// key. Both text columns are VARCHAR(50), narrower than form_type (255) and form_group
        /// (max) in dynamic_forms, so longer values from there do not fit. No foreign key links the
        /// two tables.
        /// </summary>
        public void DynamicFormGroupsCreate()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" CREATE TABLE dynamic_form_groups ( ");
            cmd.Append("     form_group_id INT IDENTITY(1,1) PRIMARY KEY, ");
            cmd.Append("     form_type VARCHAR(50), ");
            cmd.Append("     form_group VARCHAR(50) ");
            cmd.Append(" ); ");
            cmd.Append("  ");
            cmd.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates admission_records with the layout that every emr record table below repeats: an
        /// identity admission_id as the clustered primary key, plus nullable ddate, userid, ipdno,
        /// hospid, refid, firm and a one-character fy. inv_no and ipd are not in this statement;
        /// AlterAdmissionRecords adds them afterwards.
        /// </summary>
        public void AdmissionRecordCreate()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" CREATE TABLE admission_records( ");
            cmd.Append(" 	[admission_id] [int] IDENTITY(1,1) NOT NULL, ");
            cmd.Append(" 	[ddate] [datetime] NULL, ");
            cmd.Append(" 	[userid] [int] NULL, ");
            cmd.Append(" 	[ipdno] [int] NULL, ");
            cmd.Append(" 	[hospid] [int] NULL, ");
            cmd.Append(" 	[refid] [int] NULL, ");
            cmd.Append(" 	[firm] [int] NULL, ");
            // fy is varchar(1), a single character. The insert procedures below declare @fy as
            // varchar with no length, which T-SQL also treats as one character.
            cmd.Append(" 	[fy] [varchar](1) NULL, ");
            cmd.Append(" PRIMARY KEY CLUSTERED  ");
            cmd.Append(" ( ");
            cmd.Append(" 	[admission_id] ASC ");
            cmd.Append(" )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY] ");
            cmd.Append(" ) ON [PRIMARY]; ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Adds inv_no (up to 11 characters) and the ipd bit in one ALTER. Both are nullable, so
        /// existing rows get NULL. If either column already exists, the whole statement fails and
        /// neither column is added.
        /// </summary>
        public void AlterAdmissionRecords()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" ALTER TABLE admission_records ");
            cmd.Append(" ADD inv_no VARCHAR(11), ");
            cmd.Append(" ipd BIT; ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates admission_records_detail. It has an identity sn but no primary key constraint.
        /// admission_id is stored as varchar(11) text, not the int used in admission_records, and
        /// no foreign key links the two tables, so a join needs a conversion.
        /// </summary>
        public void AdmissionRecordDetailsCreate()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" CREATE TABLE admission_records_detail( ");
            cmd.Append(" 	[sn] [int] IDENTITY(1,1) NOT NULL, ");
            cmd.Append(" 	[admission_id] [varchar](11) NULL, ");
            cmd.Append(" 	[title] [varchar](50) NULL, ");
            // result is nvarchar(max), the only Unicode column in this table. TEXTIMAGE_ON places
            // its large values on PRIMARY.
            cmd.Append(" 	[result] [nvarchar](max) NULL, ");
            cmd.Append(" 	[ddate] [datetime] NULL, ");
            cmd.Append(" 	[userid] [int] NULL, ");
            cmd.Append(" 	[ipdno] [int] NULL, ");
            cmd.Append(" 	[form_type] [varchar](255) NULL ");
            cmd.Append(" ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]; ");
            cmd.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Adds only inv_no. Unlike the parent table, the detail table gets no ipd column.
        /// </summary>
        public void AlterAdmissionRecordsDetail()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" ALTER TABLE admission_records_detail ");
            cmd.Append(" ADD inv_no VARCHAR(11); ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Same layout as admission_records, for emr_clinicalprogress_records. Each table has its
        /// own identity sequence, so the same admission_id number in two tables names two unrelated
        /// rows.
        /// </summary>
        public void ClinicalProgressCreate()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" CREATE TABLE emr_clinicalprogress_records( ");
            cmd.Append(" 	[admission_id] [int] IDENTITY(1,1) NOT NULL, ");
            cmd.Append(" 	[ddate] [datetime] NULL, ");
            cmd.Append(" 	[userid] [int] NULL, ");
            cmd.Append(" 	[ipdno] [int] NULL, ");
            cmd.Append(" 	[hospid] [int] NULL, ");
            cmd.Append(" 	[refid] [int] NULL, ");
            cmd.Append(" 	[firm] [int] NULL, ");
            cmd.Append(" 	[fy] [varchar](1) NULL, ");
            cmd.Append(" PRIMARY KEY CLUSTERED  ");
            cmd.Append(" ( ");
            cmd.Append(" 	[admission_id] ASC ");
            cmd.Append(" )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY] ");
            cmd.Append(" ) ON [PRIMARY]; ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }
        /// <summary>
        /// Must have run before sp_EmrClinicalProgressRecordInsert is executed, because that
        /// procedure writes both inv_no and ipd.
        /// </summary>
        public void AlterEmrClinicalProgressRecords()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" ALTER TABLE emr_clinicalprogress_records ");
            cmd.Append(" ADD inv_no VARCHAR(11), ");
            cmd.Append(" ipd BIT; ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Target of sp_EmrEmergencyRecordInsert. That procedure finds existing rows by ipdno or by
        /// inv_no before it inserts, so both columns must exist; the next method adds inv_no.
        /// </summary>
        public void EmergencyRecordCreate()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" CREATE TABLE emr_emergency_records( ");
            cmd.Append(" 	[admission_id] [int] IDENTITY(1,1) NOT NULL, ");
            cmd.Append(" 	[ddate] [datetime] NULL, ");
            cmd.Append(" 	[userid] [int] NULL, ");
            cmd.Append(" 	[ipdno] [int] NULL, ");
            cmd.Append(" 	[hospid] [int] NULL, ");
            cmd.Append(" 	[refid] [int] NULL, ");
            cmd.Append(" 	[firm] [int] NULL, ");
            cmd.Append(" 	[fy] [varchar](1) NULL, ");
            cmd.Append(" PRIMARY KEY CLUSTERED  ");
            cmd.Append(" ( ");
            cmd.Append(" 	[admission_id] ASC ");
            cmd.Append(" )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY] ");
            cmd.Append(" ) ON [PRIMARY]; ");
            cmd.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }


        /// <summary>
        /// Unlike most of the methods above, the message names the table, so a failure here can be
        /// told apart from other ALTER failures in the console output.
        /// </summary>
        public void AlterEmrEmergencyRecords()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append("ALTER TABLE emr_emergency_records ");
            cmd.Append("ADD inv_no VARCHAR(11), ");
            cmd.Append("ipd BIT;");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error altering emr_emergency_records table. Error info: " + ex.Message);
            }
        }


        /// <summary>
        /// Same layout, for emr_evaluation_records, which sp_EmrEvaluationRecordInsert fills after
        /// AlterEmrEvaluationRecords has added inv_no and ipd.
        /// </summary>
        public void EvaluationRecordCreate()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" CREATE TABLE emr_evaluation_records( ");
            cmd.Append(" 	[admission_id] [int] IDENTITY(1,1) NOT NULL, ");
            cmd.Append(" 	[ddate] [datetime] NULL, ");
            cmd.Append(" 	[userid] [int] NULL, ");
            cmd.Append(" 	[ipdno] [int] NULL, ");
            cmd.Append(" 	[hospid] [int] NULL, ");
            cmd.Append(" 	[refid] [int] NULL, ");
            cmd.Append(" 	[firm] [int] NULL, ");
            cmd.Append(" 	[fy] [varchar](1) NULL, ");
            cmd.Append(" PRIMARY KEY CLUSTERED  ");
            cmd.Append(" ( ");
            cmd.Append(" 	[admission_id] ASC ");
            cmd.Append(" )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY] ");
            cmd.Append(" ) ON [PRIMARY]; ");
            

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }


        /// <summary>
        /// Must precede any execution of sp_EmrEvaluationRecordInsert. On a second run it fails on
        /// the duplicate columns, and the error is only printed.
        /// </summary>
        public void AlterEmrEvaluationRecords()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append("ALTER TABLE emr_evaluation_records ");
            cmd.Append("ADD inv_no VARCHAR(11), ");
            cmd.Append("ipd BIT;");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error altering emr_evaluation_records table. Error info: " + ex.Message);
            }
        }

        /// <summary>
        /// Same layout, for emr_nursing_records, the target of sp_EmrNursingRecordInsert.
        /// </summary>
        public void NursingRecordCreate()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" CREATE TABLE emr_nursing_records( ");
            cmd.Append(" 	[admission_id] [int] IDENTITY(1,1) NOT NULL, ");
            cmd.Append(" 	[ddate] [datetime] NULL, ");
            cmd.Append(" 	[userid] [int] NULL, ");
            cmd.Append(" 	[ipdno] [int] NULL, ");
            cmd.Append(" 	[hospid] [int] NULL, ");
            cmd.Append(" 	[refid] [int] NULL, ");
            cmd.Append(" 	[firm] [int] NULL, ");
            cmd.Append(" 	[fy] [varchar](1) NULL, ");
            cmd.Append(" PRIMARY KEY CLUSTERED  ");
            cmd.Append(" ( ");
            cmd.Append(" 	[admission_id] ASC ");
            cmd.Append(" )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY] ");
            cmd.Append(" ) ON [PRIMARY]; ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Adds the columns that sp_EmrNursingRecordInsert writes. Rows inserted before this runs
        /// keep NULL in both.
        /// </summary>
        public void AlterEmrNursingRecords()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append("ALTER TABLE emr_nursing_records ");
            cmd.Append("ADD inv_no VARCHAR(11), ");
            cmd.Append("ipd BIT;");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error altering emr_nursing_records table. Error info: " + ex.Message);
            }
        }

        /// <summary>
        /// Same layout, for emr_history_records, the target of sp_EmrHistoryRecordInsert.
        /// </summary>
        public void HistoryRecordCreate()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" CREATE TABLE emr_history_records( ");
            cmd.Append(" 	[admission_id] [int] IDENTITY(1,1) NOT NULL, ");
            cmd.Append(" 	[ddate] [datetime] NULL, ");
            cmd.Append(" 	[userid] [int] NULL, ");
            cmd.Append(" 	[ipdno] [int] NULL, ");
            cmd.Append(" 	[hospid] [int] NULL, ");
            cmd.Append(" 	[refid] [int] NULL, ");
            cmd.Append(" 	[firm] [int] NULL, ");
            cmd.Append(" 	[fy] [varchar](1) NULL, ");
            cmd.Append(" PRIMARY KEY CLUSTERED  ");
            cmd.Append(" ( ");
            cmd.Append(" 	[admission_id] ASC ");
            cmd.Append(" )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY] ");
            cmd.Append(" ) ON [PRIMARY]; ");
            
            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Adds inv_no and ipd to emr_history_records. A repeat call fails harmlessly apart from
        /// the printed message.
        /// </summary>
        public void AlterEmrHistoryRecords()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append("ALTER TABLE emr_history_records ");
            cmd.Append("ADD inv_no VARCHAR(11), ");
            cmd.Append("ipd BIT;");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error altering emr_history_records table. Error info: " + ex.Message);
            }
        }

        /// <summary>
        /// Same layout, for emr_anesthesia_records, the target of sp_EmrAnesthesiaInsert.
        /// </summary>
        public void AnesthesiaRecordCreate()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" CREATE TABLE emr_anesthesia_records( ");
            cmd.Append(" 	[admission_id] [int] IDENTITY(1,1) NOT NULL, ");
            cmd.Append(" 	[ddate] [datetime] NULL, ");
            cmd.Append(" 	[userid] [int] NULL, ");
            cmd.Append(" 	[ipdno] [int] NULL, ");
            cmd.Append(" 	[hospid] [int] NULL, ");
            cmd.Append(" 	[refid] [int] NULL, ");
            cmd.Append(" 	[firm] [int] NULL, ");
            cmd.Append(" 	[fy] [varchar](1) NULL, ");
            cmd.Append(" PRIMARY KEY CLUSTERED  ");
            cmd.Append(" ( ");
            cmd.Append(" 	[admission_id] ASC ");
            cmd.Append(" )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY] ");
            cmd.Append(" ) ON [PRIMARY]; ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }
        /// <summary>
        /// Adds inv_no and ipd to emr_anesthesia_records. It needs AnesthesiaRecordCreate to have
        /// run first.
        /// </summary>
        public void AlterEmrAnesthesiaRecords()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append("ALTER TABLE emr_anesthesia_records ");
            cmd.Append("ADD inv_no VARCHAR(11), ");
            cmd.Append("ipd BIT;");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error altering emr_anesthesia_records table. Error info: " + ex.Message);
            }
        }

        /// <summary>
        /// Same layout, for emr_IntakeOutput_records, the target of sp_EmrIntakeOutputInsert.
        /// </summary>
        public void IntakeOutputRecordCreate()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" CREATE TABLE emr_IntakeOutput_records( ");
            cmd.Append(" 	[admission_id] [int] IDENTITY(1,1) NOT NULL, ");
            cmd.Append(" 	[ddate] [datetime] NULL, ");
            cmd.Append(" 	[userid] [int] NULL, ");
            cmd.Append(" 	[ipdno] [int] NULL, ");
            cmd.Append(" 	[hospid] [int] NULL, ");
            cmd.Append(" 	[refid] [int] NULL, ");
            cmd.Append(" 	[firm] [int] NULL, ");
            cmd.Append(" 	[fy] [varchar](1) NULL, ");
            cmd.Append(" PRIMARY KEY CLUSTERED  ");
            cmd.Append(" ( ");
            cmd.Append(" 	[admission_id] ASC ");
            cmd.Append(" )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY] ");
            cmd.Append(" ) ON [PRIMARY]; ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Adds inv_no and ipd to emr_IntakeOutput_records, which sp_EmrIntakeOutputInsert writes.
        /// </summary>
        public void AlterEmrIntakeOutputRecords()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append("ALTER TABLE emr_IntakeOutput_records ");
            cmd.Append("ADD inv_no VARCHAR(11), ");
            cmd.Append("ipd BIT;");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error altering emr_IntakeOutput_records table. Error info: " + ex.Message);
            }
        }

        /// <summary>
        /// Same layout, for emr_Billing_records, the target of sp_EmrBillingInsert.
        /// </summary>
        public void BillingRecordCreate()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" CREATE TABLE emr_Billing_records( ");
            cmd.Append(" 	[admission_id] [int] IDENTITY(1,1) NOT NULL, ");
            cmd.Append(" 	[ddate] [datetime] NULL, ");
            cmd.Append(" 	[userid] [int] NULL, ");
            cmd.Append(" 	[ipdno] [int] NULL, ");
            cmd.Append(" 	[hospid] [int] NULL, ");
            cmd.Append(" 	[refid] [int] NULL, ");
            cmd.Append(" 	[firm] [int] NULL, ");
            cmd.Append(" 	[fy] [varchar](1) NULL, ");
            cmd.Append(" PRIMARY KEY CLUSTERED  ");
            cmd.Append(" ( ");
            cmd.Append(" 	[admission_id] ASC ");
            cmd.Append(" )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY] ");
            cmd.Append(" ) ON [PRIMARY]; ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Adds inv_no and ipd to emr_Billing_records, which sp_EmrBillingInsert writes.
        /// </summary>
        public void AlterEmrBillingRecords()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append("ALTER TABLE emr_Billing_records ");
            cmd.Append("ADD inv_no VARCHAR(11), ");
            cmd.Append("ipd BIT;");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error altering emr_Billing_records table. Error info: " + ex.Message);
            }
        }

        /// <summary>
        /// Same layout, for emr_Treatment_records, the target of sp_EmrTreatmentInsert.
        /// </summary>
        public void TreatmentRecordCreate()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" CREATE TABLE emr_Treatment_records( ");
            cmd.Append(" 	[admission_id] [int] IDENTITY(1,1) NOT NULL, ");
            cmd.Append(" 	[ddate] [datetime] NULL, ");
            cmd.Append(" 	[userid] [int] NULL, ");
            cmd.Append(" 	[ipdno] [int] NULL, ");
            cmd.Append(" 	[hospid] [int] NULL, ");
            cmd.Append(" 	[refid] [int] NULL, ");
            cmd.Append(" 	[firm] [int] NULL, ");
            cmd.Append(" 	[fy] [varchar](1) NULL, ");
            cmd.Append(" PRIMARY KEY CLUSTERED  ");
            cmd.Append(" ( ");
            cmd.Append(" 	[admission_id] ASC ");
            cmd.Append(" )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY] ");
            cmd.Append(" ) ON [PRIMARY]; ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Adds inv_no and ipd to emr_Treatment_records, which sp_EmrTreatmentInsert writes.
        /// </summary>
        public void AlterEmrTreatmentRecords()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append("ALTER TABLE emr_Treatment_records ");
            cmd.Append("ADD inv_no VARCHAR(11), ");
            cmd.Append("ipd BIT;");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error altering emr_Treatment_records table. Error info: " + ex.Message);
            }
        }

        /// <summary>
        /// Same layout, for emr_Operation_records, the target of sp_EmrOperationInsert.
        /// </summary>
        public void OperationRecordCreate()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" CREATE TABLE emr_Operation_records( ");
            cmd.Append(" 	[admission_id] [int] IDENTITY(1,1) NOT NULL, ");
            cmd.Append(" 	[ddate] [datetime] NULL, ");
            cmd.Append(" 	[userid] [int] NULL, ");
            cmd.Append(" 	[ipdno] [int] NULL, ");
            cmd.Append(" 	[hospid] [int] NULL, ");
            cmd.Append(" 	[refid] [int] NULL, ");
            cmd.Append(" 	[firm] [int] NULL, ");
            cmd.Append(" 	[fy] [varchar](1) NULL, ");
            cmd.Append(" PRIMARY KEY CLUSTERED  ");
            cmd.Append(" ( ");
            cmd.Append(" 	[admission_id] ASC ");
            cmd.Append(" )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY] ");
            cmd.Append(" ) ON [PRIMARY]; ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Adds inv_no and ipd to emr_Operation_records, which sp_EmrOperationInsert writes.
        /// </summary>
        public void AlterEmrOperationRecords()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append("ALTER TABLE emr_Operation_records ");
            cmd.Append("ADD inv_no VARCHAR(11), ");
            cmd.Append("ipd BIT;");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error altering emr_Operation_records table. Error info: " + ex.Message);
            }
        }

        /// <summary>
        /// Same layout, for emr_Histopathology_records, the target of sp_EmrHistopathologyInsert.
        /// </summary>
        public void HistopathologyRecordCreate()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" CREATE TABLE emr_Histopathology_records( ");
            cmd.Append(" 	[admission_id] [int] IDENTITY(1,1) NOT NULL, ");
            cmd.Append(" 	[ddate] [datetime] NULL, ");
            cmd.Append(" 	[userid] [int] NULL, ");
            cmd.Append(" 	[ipdno] [int] NULL, ");
            cmd.Append(" 	[hospid] [int] NULL, ");
            cmd.Append(" 	[refid] [int] NULL, ");
            cmd.Append(" 	[firm] [int] NULL, ");
            cmd.Append(" 	[fy] [varchar](1) NULL, ");
            cmd.Append(" PRIMARY KEY CLUSTERED  ");
            cmd.Append(" ( ");
            cmd.Append(" 	[admission_id] ASC ");
            cmd.Append(" )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY] ");
            cmd.Append(" ) ON [PRIMARY]; ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Adds inv_no and ipd to emr_Histopathology_records, which sp_EmrHistopathologyInsert
        /// writes.
        /// </summary>
        public void AlterEmrHistopathologyRecords()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append("ALTER TABLE emr_Histopathology_records ");
            cmd.Append("ADD inv_no VARCHAR(11), ");
            cmd.Append("ipd BIT;");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error altering emr_Histopathology_records table. Error info: " + ex.Message);
            }
        }

        /// <summary>
        /// Same layout, for emr_Ipd_records.
        /// </summary>
        public void IpdRecordCreate()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" CREATE TABLE emr_Ipd_records( ");
            cmd.Append(" 	[admission_id] [int] IDENTITY(1,1) NOT NULL, ");
            cmd.Append(" 	[ddate] [datetime] NULL, ");
            cmd.Append(" 	[userid] [int] NULL, ");
            cmd.Append(" 	[ipdno] [int] NULL, ");
            cmd.Append(" 	[hospid] [int] NULL, ");
            cmd.Append(" 	[refid] [int] NULL, ");
            cmd.Append(" 	[firm] [int] NULL, ");
            cmd.Append(" 	[fy] [varchar](1) NULL, ");
            cmd.Append(" PRIMARY KEY CLUSTERED  ");
            cmd.Append(" ( ");
            cmd.Append(" 	[admission_id] ASC ");
            cmd.Append(" )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY] ");
            cmd.Append(" ) ON [PRIMARY]; ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Adds inv_no and ipd to emr_Ipd_records. This table needs IpdRecordCreate to have run
        /// first.
        /// </summary>
        public void AlterEmrIpdRecords()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append("ALTER TABLE emr_Ipd_records ");
            cmd.Append("ADD inv_no VARCHAR(11), ");
            cmd.Append("ipd BIT;");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error altering emr_Ipd_records table. Error info: " + ex.Message);
            }
        }

        /// <summary>
        /// Same layout, for emr_Bsi_records, the target of sp_EmrBsiInsert.
        /// </summary>
        public void BsiRecordCreate()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" CREATE TABLE emr_Bsi_records( ");
            cmd.Append(" 	[admission_id] [int] IDENTITY(1,1) NOT NULL, ");
            cmd.Append(" 	[ddate] [datetime] NULL, ");
            cmd.Append(" 	[userid] [int] NULL, ");
            cmd.Append(" 	[ipdno] [int] NULL, ");
            cmd.Append(" 	[hospid] [int] NULL, ");
            cmd.Append(" 	[refid] [int] NULL, ");
            cmd.Append(" 	[firm] [int] NULL, ");
            cmd.Append(" 	[fy] [varchar](1) NULL, ");
            cmd.Append(" PRIMARY KEY CLUSTERED  ");
            cmd.Append(" ( ");
            cmd.Append(" 	[admission_id] ASC ");
            cmd.Append(" )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY] ");
            cmd.Append(" ) ON [PRIMARY]; ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Adds inv_no and ipd to emr_Bsi_records, which sp_EmrBsiInsert writes.
        /// </summary>
        public void AlterEmrBsiRecords()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append("ALTER TABLE emr_Bsi_records ");
            cmd.Append("ADD inv_no VARCHAR(11), ");
            cmd.Append("ipd BIT;");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error altering emr_Bsi_records table. Error info: " + ex.Message);
            }
        }

        /// <summary>
        /// Same layout, for emr_Checklist_records, the target of sp_EmrChecklistInsert.
        /// </summary>
        public void ChecklistRecordCreate()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" CREATE TABLE emr_Checklist_records( ");
            cmd.Append(" 	[admission_id] [int] IDENTITY(1,1) NOT NULL, ");
            cmd.Append(" 	[ddate] [datetime] NULL, ");
            cmd.Append(" 	[userid] [int] NULL, ");
            cmd.Append(" 	[ipdno] [int] NULL, ");
            cmd.Append(" 	[hospid] [int] NULL, ");
            cmd.Append(" 	[refid] [int] NULL, ");
            cmd.Append(" 	[firm] [int] NULL, ");
            cmd.Append(" 	[fy] [varchar](1) NULL, ");
            cmd.Append(" PRIMARY KEY CLUSTERED  ");
            cmd.Append(" ( ");
            cmd.Append(" 	[admission_id] ASC ");
            cmd.Append(" )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY] ");
            cmd.Append(" ) ON [PRIMARY]; ");
            cmd.Append("  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Adds inv_no and ipd to emr_Checklist_records, which sp_EmrChecklistInsert writes.
        /// </summary>
        public void AlterEmrChecklistRecords()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append("ALTER TABLE emr_Checklist_records ");
            cmd.Append("ADD inv_no VARCHAR(11), ");
            cmd.Append("ipd BIT;");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error altering emr_Checklist_records table. Error info: " + ex.Message);
            }
        }

        /// <summary>
        /// Same layout, for emr_ExaminationSheet_records, the target of
        /// sp_EmrExaminationSheetInsert.
        /// </summary>
        public void ExaminationSheetRecordCreate()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" CREATE TABLE emr_ExaminationSheet_records( ");
            cmd.Append(" 	[admission_id] [int] IDENTITY(1,1) NOT NULL, ");
            cmd.Append(" 	[ddate] [datetime] NULL, ");
            cmd.Append(" 	[userid] [int] NULL, ");
            cmd.Append(" 	[ipdno] [int] NULL, ");
            cmd.Append(" 	[hospid] [int] NULL, ");
            cmd.Append(" 	[refid] [int] NULL, ");
            cmd.Append(" 	[firm] [int] NULL, ");
            cmd.Append(" 	[fy] [varchar](1) NULL, ");
            cmd.Append(" PRIMARY KEY CLUSTERED  ");
            cmd.Append(" ( ");
            cmd.Append(" 	[admission_id] ASC ");
            cmd.Append(" )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY] ");
            cmd.Append(" ) ON [PRIMARY]; ");
            cmd.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Adds inv_no and ipd to emr_ExaminationSheet_records, which sp_EmrExaminationSheetInsert
        /// writes.
        /// </summary>
        public void AlterEmrExaminationSheetRecords()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append("ALTER TABLE emr_ExaminationSheet_records ");
            cmd.Append("ADD inv_no VARCHAR(11), ");
            cmd.Append("ipd BIT;");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error altering emr_ExaminationSheet_records table. Error info: " + ex.Message);
            }
        }

        /// <summary>
        /// Master table for the emergency examination sheet. Its admission_id is the parent key
        /// that EmergencyExaminationSheet references, so this method must run before
        /// MainEmergencyExaminationSheetRecordCreate. It also feeds the patient joins in
        /// sp_EmergencyExaminationSheetSelect and sp_PatientReport through hospid.
        /// </summary>
        public void EmergencyExaminationSheetRecordCreate()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append("  ");
            cmd.Append("  CREATE TABLE emr_emergency_examination_sheets(   ");
            cmd.Append("     	[admission_id] [int] IDENTITY(1,1) NOT NULL,   ");
            cmd.Append("     	[ddate] [datetime] NULL,   ");
            cmd.Append("     	[userid] [int] NULL,   ");
            cmd.Append("     	[ipdno] [int] NULL,   ");
            cmd.Append("     	[hospid] [int] NULL,   ");
            cmd.Append("     	[refid] [int] NULL,   ");
            cmd.Append("     	[firm] [int] NULL,   ");
            cmd.Append("     	[fy] [varchar](1) NULL,   ");
            cmd.Append("     PRIMARY KEY CLUSTERED    ");
            cmd.Append("     (   ");
            cmd.Append("     	[admission_id] ASC   ");
            cmd.Append("     )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]   ");
            cmd.Append("     ) ON [PRIMARY];   ");
            cmd.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Adds inv_no and ipd. sp_EmrEmergencyExaminationSheetInsert compares these columns to
        /// decide whether a master row already exists.
        /// </summary>
        public void AlterEmrEmergencyExaminationSheets()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append("ALTER TABLE emr_emergency_examination_sheets ");
            cmd.Append("ADD inv_no VARCHAR(11), ");
            cmd.Append("ipd BIT;");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error altering emr_emergency_examination_sheets table. Error info: " + ex.Message);
            }
        }

        /// <summary>
        /// Staging table. sp_TempEmergencyExaminationSheetInsert adds rows one at a time, and
        /// sp_EmergencyExaminationSheetInsert moves out every row with a given userid. There is no
        /// admission column and no key, so all rows staged by one user form a single batch,
        /// whatever they were entered for.
        /// </summary>
        public void TempEmergencyExaminationSheetRecordCreate()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append("  ");
            cmd.Append(" CREATE TABLE TempEmergencyExaminationSheet( ");
            cmd.Append(" 	[sn] [int] IDENTITY(1,1) NOT NULL, ");
            cmd.Append(" 	[title] [varchar](200) NULL, ");
            cmd.Append(" 	[result] [varchar](200) NULL, ");
            cmd.Append(" 	[tick_mark] [bit] NULL, ");
            cmd.Append(" 	[form_group] [varchar](200) NULL,");
            cmd.Append(" 	[userid] [int] NULL ");
            cmd.Append(" );  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Adds form_group to the staging table. The create method above already defines that
        /// column, so on a table it created this ALTER fails with a duplicate-column error, which
        /// is only printed.
        /// </summary>
        public void AlterTempEmergencyExaminationSheetRecord()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" alter table TempEmergencyExaminationSheet ");
            cmd.Append(" add form_group varchar(200); ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }


        /// <summary>
        /// Creates EmergencyExaminationSheet, holding one row per title and result of an
        /// examination, tied to a master row by admission_id. The columns are later reshaped:
        /// form_group is already here, userid and inv_no are added, and hospid is renamed to ipdno.
        /// </summary>
        public void MainEmergencyExaminationSheetRecordCreate()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" CREATE  TABLE EmergencyExaminationSheet( ");
            cmd.Append(" 	[sn] [int] IDENTITY(1,1) NOT NULL, ");
            // The foreign key requires every non-null admission_id to exist in
            // emr_emergency_examination_sheets. It also blocks deleting a master row that still
            // has sheet rows.
            cmd.Append(" 	[admission_id] [int] foreign key references emr_emergency_examination_sheets(admission_id), ");
            cmd.Append(" 	[title] [varchar](200) NULL, ");
            cmd.Append(" 	[result] [varchar](200) NULL, ");
            cmd.Append(" 	[tick_mark] [bit] NULL, ");
            cmd.Append("  [form_group] [varchar](200) NULL, ");
            cmd.Append(" 	[ddate] [datetime] NULL, ");
            // RenameMainEmergencyExaminationSheet later renames this column to ipdno, which is the
            // name the procedures below read and write.
            cmd.Append(" 	[hospid] [int] NULL ");
            cmd.Append(" );  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }


        /// <summary>
        /// Adds form_group, which the create method already defines, so on a table it created this
        /// fails with a duplicate-column error that is only printed.
        /// </summary>
        public void AlterMainEmergencyExaminationSheetRecord()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" alter table EmergencyExaminationSheet ");
            cmd.Append(" add form_group varchar(200); ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

        }

        public void AlterMainEmergencyExaminationSheet()
        {
            StringBuilder cmd = new StringBuilder();
            
            cmd.Append("ALTER TABLE EmergencyExaminationSheet ");
            cmd.Append("ADD inv_no VARCHAR(11); ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error altering EmergencyExaminationSheet table. Error info: " + ex.Message);
            }
        }


        /// <summary>
        /// Adds userid. The main-sheet insert copies userid from the staging rows, so it needs this
        /// column.
        /// </summary>
        public void MainEmergencyExaminationSheetAlter()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append("ALTER TABLE EmergencyExaminationSheet ");
            cmd.Append("ADD userid int;");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error altering EmergencyExaminationSheet table. Error info: " + ex.Message);
            }
        }


        /// <summary>
        /// Renames column hospid to ipdno through sp_rename. A second run finds no hospid column
        /// and fails. The error is only printed, and the column keeps the name ipdno.
        /// </summary>
        public void RenameMainEmergencyExaminationSheet()
        {
            StringBuilder cmd = new StringBuilder();


            cmd.Append("EXEC sp_rename 'dbo.EmergencyExaminationSheet.hospid', 'ipdno', 'COLUMN'; ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error altering EmergencyExaminationSheet table. Error info: " + ex.Message);
            }
        }

        /// <summary>
        /// Same layout as the other record tables, for emr_doctors_round, the target of
        /// sp_EmrDoctorsRoundInsert.
        /// </summary>
        public void EmrDoctorsRoundCreate()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" CREATE TABLE emr_doctors_round( ");
            cmd.Append(" 	[admission_id] [int] IDENTITY(1,1) NOT NULL, ");
            cmd.Append(" 	[ddate] [datetime] NULL, ");
            cmd.Append(" 	[userid] [int] NULL, ");
            cmd.Append(" 	[ipdno] [int] NULL, ");
            cmd.Append(" 	[hospid] [int] NULL, ");
            cmd.Append(" 	[refid] [int] NULL, ");
            cmd.Append(" 	[firm] [int] NULL, ");
            cmd.Append(" 	[fy] [varchar](1) NULL, ");
            cmd.Append(" PRIMARY KEY CLUSTERED  ");
            cmd.Append(" ( ");
            cmd.Append(" 	[admission_id] ASC ");
            cmd.Append(" )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY] ");
            cmd.Append(" ) ON [PRIMARY]; ");
            cmd.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Adds inv_no and ipd to emr_doctors_round, which sp_EmrDoctorsRoundInsert writes.
        /// </summary>
        public void AlterEmrDoctorsRound()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append("ALTER TABLE emr_doctors_round ");
            cmd.Append("ADD inv_no VARCHAR(11), ");
            cmd.Append("ipd BIT;");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error altering emr_doctors_round table. Error info: " + ex.Message);
            }
        }

        /// <summary>
        /// emr_icu_nursing_records gets inv_no and ipd in its CREATE statement, instead of from a
        /// later ALTER as the earlier record tables do.
        /// </summary>
        public void ICUNursingCreate()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" CREATE TABLE emr_icu_nursing_records( ");
            cmd.Append(" 	[admission_id] [int] IDENTITY(1,1) NOT NULL, ");
            cmd.Append(" 	[ddate] [datetime] NULL, ");
            cmd.Append(" 	[userid] [int] NULL, ");
            cmd.Append(" 	[ipdno] [int] NULL, ");
            cmd.Append(" 	[hospid] [int] NULL, ");
            cmd.Append(" 	[refid] [int] NULL, ");
            cmd.Append(" 	[firm] [int] NULL, ");
            cmd.Append(" 	[fy] [varchar](1) NULL, ");
            cmd.Append("  inv_no VARCHAR(11), ");
            cmd.Append(" ipd BIT");
            cmd.Append(" PRIMARY KEY CLUSTERED  ");
            cmd.Append(" ( ");
            cmd.Append(" 	[admission_id] ASC ");
            cmd.Append(" )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY] ");
            cmd.Append(" ) ON [PRIMARY]; ");
            cmd.Append("  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// emr_consent_form_records, built like the ICU table with inv_no and ipd declared in the
        /// CREATE statement itself.
        /// </summary>
        public void ConsentFormCreate()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" CREATE TABLE emr_consent_form_records( ");
            cmd.Append(" 	[admission_id] [int] IDENTITY(1,1) NOT NULL, ");
            cmd.Append(" 	[ddate] [datetime] NULL, ");
            cmd.Append(" 	[userid] [int] NULL, ");
            cmd.Append(" 	[ipdno] [int] NULL, ");
            cmd.Append(" 	[hospid] [int] NULL, ");
            cmd.Append(" 	[refid] [int] NULL, ");
            cmd.Append(" 	[firm] [int] NULL, ");
            cmd.Append(" 	[fy] [varchar](1) NULL, ");
            cmd.Append("  inv_no VARCHAR(11), ");
            cmd.Append(" ipd BIT");
            cmd.Append(" PRIMARY KEY CLUSTERED  ");
            cmd.Append(" ( ");
            cmd.Append(" 	[admission_id] ASC ");
            cmd.Append(" )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY] ");
            cmd.Append(" ) ON [PRIMARY]; ");
            cmd.Append("  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// emr_consultation_note, with inv_no and ipd declared in the CREATE statement;
        /// sp_EmrConsultationNoteInsert writes it.
        /// </summary>
        public void ConsultationNoteCreate()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" CREATE TABLE emr_consultation_note( ");
            cmd.Append(" 	[admission_id] [int] IDENTITY(1,1) NOT NULL, ");
            cmd.Append(" 	[ddate] [datetime] NULL, ");
            cmd.Append(" 	[userid] [int] NULL, ");
            cmd.Append(" 	[ipdno] [int] NULL, ");
            cmd.Append(" 	[hospid] [int] NULL, ");
            cmd.Append(" 	[refid] [int] NULL, ");
            cmd.Append(" 	[firm] [int] NULL, ");
            cmd.Append(" 	[fy] [varchar](1) NULL, ");
            cmd.Append("  inv_no VARCHAR(11), ");
            cmd.Append(" ipd BIT");
            cmd.Append(" PRIMARY KEY CLUSTERED  ");
            cmd.Append(" ( ");
            cmd.Append(" 	[admission_id] ASC ");
            cmd.Append(" )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY] ");
            cmd.Append(" ) ON [PRIMARY]; ");
            cmd.Append("  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// emr_pain_scoring_chart holds one master row per chart and is the parent that
        /// pain_scoring_chart references, so it must exist before PainScoringChartDataCreate runs.
        /// </summary>
        public void PainScoringChartCreate()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" CREATE TABLE emr_pain_scoring_chart( ");
            cmd.Append(" 	[admission_id] [int] IDENTITY(1,1) NOT NULL, ");
            cmd.Append(" 	[ddate] [datetime] NULL, ");
            cmd.Append(" 	[userid] [int] NULL, ");
            cmd.Append(" 	[ipdno] [int] NULL, ");
            cmd.Append(" 	[hospid] [int] NULL, ");
            cmd.Append(" 	[refid] [int] NULL, ");
            cmd.Append(" 	[firm] [int] NULL, ");
            cmd.Append(" 	[fy] [varchar](1) NULL, ");
            cmd.Append("  inv_no VARCHAR(11), ");
            cmd.Append(" ipd BIT");
            cmd.Append(" PRIMARY KEY CLUSTERED  ");
            cmd.Append(" ( ");
            cmd.Append(" 	[admission_id] ASC ");
            cmd.Append(" )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY] ");
            cmd.Append(" ) ON [PRIMARY]; ");
            cmd.Append("  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }


        /// <summary>
        /// Creates pain_scoring_chart, with one row per reading tied to a master row by
        /// admission_id. The foreign key rejects readings whose admission_id does not exist in
        /// emr_pain_scoring_chart.
        /// </summary>
        public void PainScoringChartDataCreate()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" create table pain_scoring_chart( ");
            cmd.Append(" sn int primary key identity(1,1), ");
            cmd.Append(" admission_id int foreign key references emr_pain_scoring_chart(admission_id), ");
            cmd.Append(" ddate datetime, ");
            // [time] is varchar(15), so ordering by it is textual. The brackets around time and
            // output make the names read as column names.
            cmd.Append(" [time] varchar(15), ");
            cmd.Append(" injection  varchar(50), ");
            cmd.Append(" pain_score varchar(50), ");
            cmd.Append(" [output] varchar(50), ");
            cmd.Append(" sedation_status varchar(50) ");
            cmd.Append(" ); ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
        }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
        }
}



        /// <summary>
        /// emr_encounter_form, with inv_no and ipd declared in the CREATE statement;
        /// sp_EmrEncounterFormInsert writes it.
        /// </summary>
        public void EncounterFormCreate()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" CREATE TABLE emr_encounter_form( ");
            cmd.Append(" 	[admission_id] [int] IDENTITY(1,1) NOT NULL, ");
            cmd.Append(" 	[ddate] [datetime] NULL, ");
            cmd.Append(" 	[userid] [int] NULL, ");
            cmd.Append(" 	[ipdno] [int] NULL, ");
            cmd.Append(" 	[hospid] [int] NULL, ");
            cmd.Append(" 	[refid] [int] NULL, ");
            cmd.Append(" 	[firm] [int] NULL, ");
            cmd.Append(" 	[fy] [varchar](1) NULL, ");
            cmd.Append("  inv_no VARCHAR(11), ");
            cmd.Append(" ipd BIT");
            cmd.Append(" PRIMARY KEY CLUSTERED  ");
            cmd.Append(" ( ");
            cmd.Append(" 	[admission_id] ASC ");
            cmd.Append(" )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY] ");
            cmd.Append(" ) ON [PRIMARY]; ");
            cmd.Append("  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
        }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
        }
}

        /// <summary>
        /// Creates sp_emr_DynamicMasterRecord_Select, which reads any table named by its caller. It
        /// builds a query around the table name and runs it through sp_executesql, passing the
        /// three values as real parameters so that only the table name is pasted into the text.
        /// </summary>
        public void DynamicMasterRecordSelect()
        {
            StringBuilder cmd = new StringBuilder();
            cmd.Append("  create PROCEDURE    sp_emr_DynamicMasterRecord_Select       ");
            // sysname is nvarchar(128), the type SQL Server uses for object names.
            cmd.Append("  @table_name sysname,    ");
            cmd.Append("  @ipdno INT ,  ");
            cmd.Append("  @hospid INT,   ");
            cmd.Append("  @inv_no varchar(11) AS  BEGIN    ");

            cmd.Append("  DECLARE @sql NVARCHAR(MAX);             ");
            cmd.Append("  DECLARE @params NVARCHAR(MAX);      ");

            // The IF is part of the dynamic text, so it is evaluated inside sp_executesql against
            // the @ipdno passed there. Example: @ipdno = 0 filters by inv_no and hospid, and
            // @ipdno = 37 filters by ipdno and hospid. If @ipdno is NULL the test is not true, so
            // the ELSE branch runs and matches no rows.
            cmd.Append("  SET @sql = N'IF @ipdno = 0  ");
            cmd.Append("     BEGIN  ");
            cmd.Append("         SELECT a.* ,b.username ");
            // QUOTENAME wraps the name in brackets, so emr_nursing_records becomes
            // [emr_nursing_records]. The table must have userid, inv_no, hospid and ipdno columns;
            // the whole batch is compiled at once, so a column missing from either branch fails
            // the call. The left join keeps rows with no matching user and leaves username NULL.
            cmd.Append("         FROM ' + QUOTENAME(@table_name) + N' a left join userlist b on a.userid=b.userid ");
            cmd.Append("         WHERE a.inv_no = @inv_no and a.hospid = @hospid;   ");
            cmd.Append("     END  ");
            cmd.Append("     ELSE  ");
            cmd.Append("     BEGIN  ");
            cmd.Append("         SELECT a.* ,b.username ");
            cmd.Append("         FROM ' + QUOTENAME(@table_name) + N'  a left join userlist b on a.userid=b.userid ");
            cmd.Append("         WHERE a.ipdno = @ipdno and a.hospid = @hospid;   ");
            cmd.Append("     END'   ");
            // This declaration lists the names and types that the dynamic text uses. The EXEC
            // below supplies the values in the same order.
            cmd.Append("     SET @params = N' @ipdno INT,@hospid INT,@inv_no varchar(11)';                                  ");
            cmd.Append("                         EXEC sp_executesql @sql, @params,@ipdno,@hospid,@inv_no;                 ");
            // PRINT runs after the query and sends the built text as an informational message, not
            // as a result set.
            cmd.Append("                         print @sql   ");
            cmd.Append("     END   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                // Records the procedure name, status 1, the text Success, a route string and a
                // number. Because the call is inside the try, an exception from the logging itself
                // is caught below and recorded as a failure, even though the procedure was
                // created.
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_emr_DynamicMasterRecord_Select", 1, "Success", "api/DyanimcMasterRecord/Select", 601);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                // The same call with status 0 and the exception message, so both outcomes reach
                // the log under the same name, route and number.
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_emr_DynamicMasterRecord_Select", 0, ex.Message, "api/DyanimcMasterRecord/Select", 601);
            }
        }

        public void EmrClinicalProgressRecordInsert()
        {
            StringBuilder cmd = new StringBuilder();
            cmd.Append("  ");
            cmd.Append(" CREATE  PROCEDURE sp_EmrClinicalProgressRecordInsert ");
            cmd.Append("   @admission_id INT , ");
            // varchar with no length means varchar(1) in a parameter declaration. A longer fy
            // argument is cut to its first character without an error.
            cmd.Append("   @fy varchar, ");
            cmd.Append("   @ddate DATETIME, ");
            cmd.Append("   @userid INT, ");
            cmd.Append("   @ipdno INT, ");
            cmd.Append("   @hospid INT, ");
            cmd.Append("   @refid INT, ");
            cmd.Append("   @firm INT, ");
            cmd.Append("   @inv_no varchar(11) ,");
            cmd.Append("   @ipd bit");
            cmd.Append(" AS ");
            cmd.Append(" BEGIN ");
            // NOCOUNT suppresses the row-count message for the INSERT, so the caller receives only
            // the SELECT's result set.
            cmd.Append("   SET NOCOUNT ON; ");
            cmd.Append("   ");
            cmd.Append("     INSERT INTO emr_clinicalprogress_records (fy, ddate, userid, ipdno, hospid, refid, firm,inv_no,ipd) ");
            cmd.Append("     VALUES (@fy, @ddate, @userid, @ipdno, @hospid, @refid, @firm,@inv_no,@ipd); ");
            // SCOPE_IDENTITY returns the identity value generated by the INSERT in this procedure,
            // not one produced by a trigger elsewhere, so this returns exactly the new row.
            cmd.Append("               SELECT * FROM emr_clinicalprogress_records WHERE admission_id = SCOPE_IDENTITY(); ");
            cmd.Append("  ");
            cmd.Append("    ");
            cmd.Append(" END ");
            
            


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrClinicalProgressRecordInsert", 1, "Success", "api/ClinicalProgress/Insert", 605);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrClinicalProgressRecordInsert", 0, ex.Message, "api/ClinicalProgress/Insert", 605);
            }
        }

        public void EmrEmergencyRecordInsert()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" create  PROCEDURE sp_EmrEmergencyRecordInsert   ");
            cmd.Append("     @admission_id INT ,   ");
            cmd.Append("     @fy varchar,   ");
            cmd.Append("     @ddate DATETIME,   ");
            cmd.Append("     @userid INT,   ");
            cmd.Append("     @ipdno INT,   ");
            cmd.Append("     @hospid INT,   ");
            cmd.Append("     @refid INT,   ");
            cmd.Append("     @firm INT,   ");
            cmd.Append("     @inv_no varchar(11) ,  ");
            cmd.Append("     @ipd bit  ");
            cmd.Append("   AS   ");
            cmd.Append("   BEGIN   ");
            cmd.Append("     SET NOCOUNT ON;   ");

            cmd.Append(" 	 IF EXISTS (SELECT 1 FROM emr_emergency_records WHERE    ");
            // Both sides are converted to varchar(11) so one CASE can compare either key. Eleven
            // characters hold any int, since -2147483648 has 11. Example: @ipd = 1 and @ipdno = 42
            // compare '42' with each row's ipdno text. @ipd = 0 compares inv_no with @inv_no. A
            // NULL @ipd falls to the inv_no comparison.
            cmd.Append("                CASE WHEN @ipd = 1 THEN CONVERT(VARCHAR(11), ipdno) ELSE inv_no END =    ");
            cmd.Append("                CASE WHEN @ipd = 1 THEN CONVERT(VARCHAR(11), @ipdno) ELSE @inv_no END)     ");
            cmd.Append("    BEGIN     ");
            cmd.Append("       SELECT * FROM emr_emergency_records WHERE    ");
            cmd.Append("          CASE WHEN @ipd = 1 THEN CONVERT(VARCHAR(11), ipdno) ELSE inv_no END =    ");
            cmd.Append("          CASE WHEN @ipd = 1 THEN CONVERT(VARCHAR(11), @ipdno) ELSE @inv_no END;     ");
            cmd.Append("    END     ");
            // The ELSE has no BEGIN/END, so only the INSERT is conditional. The SELECT after it
            // runs on both paths. When a row already existed, SCOPE_IDENTITY() is NULL, so that
            // SELECT adds an empty second result set after the matching rows.
            cmd.Append("    ELSE    ");
            cmd.Append("       ");
            cmd.Append("       INSERT INTO emr_emergency_records (fy, ddate, userid, ipdno, hospid, refid, firm,inv_no,ipd)   ");
            cmd.Append("       VALUES (@fy, @ddate, @userid, @ipdno, @hospid, @refid, @firm,@inv_no,@ipd);   ");
            cmd.Append("                 SELECT * FROM emr_emergency_records WHERE admission_id = SCOPE_IDENTITY();   ");
            cmd.Append("      ");
            cmd.Append("   END   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrEmergencyRecordInsert", 1, "Success", "api/Emergency/Insert", 602);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrEmergencyRecordInsert", 0, ex.Message, "api/Emergency/Insert", 602);
            }
        }

        /// <summary>
        /// Creates sp_EmrEvaluationRecordInsert for emr_evaluation_records. Like the
        /// clinical-progress insert, it adds a row on every call and returns it through
        /// SCOPE_IDENTITY.
        /// </summary>
        public void EmrEvaluationRecordInsert()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" create  PROCEDURE sp_EmrEvaluationRecordInsert ");
            cmd.Append("   @admission_id INT , ");
            cmd.Append("   @fy varchar, ");
            cmd.Append("   @ddate DATETIME, ");
            cmd.Append("   @userid INT, ");
            cmd.Append("   @ipdno INT, ");
            cmd.Append("   @hospid INT, ");
            cmd.Append("   @refid INT, ");
            cmd.Append("   @firm INT, ");
            cmd.Append("   @inv_no varchar(11) ,");
            cmd.Append("   @ipd bit");
            cmd.Append(" AS ");
            cmd.Append(" BEGIN ");
            cmd.Append("   SET NOCOUNT ON; ");
            cmd.Append("   ");
            cmd.Append("     INSERT INTO emr_evaluation_records (fy, ddate, userid, ipdno, hospid, refid, firm,inv_no,ipd) ");
            cmd.Append("     VALUES (@fy, @ddate, @userid, @ipdno, @hospid, @refid, @firm,@inv_no,@ipd); ");
            cmd.Append("               SELECT * FROM emr_evaluation_records WHERE admission_id = SCOPE_IDENTITY(); ");
            cmd.Append("  ");
            cmd.Append(" END ");
            
            

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrEvaluationRecordInsert", 1, "Success", "api/EvaluationRecords/Insert", 604);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrEvaluationRecordInsert", 0, ex.Message, "api/EvaluationRecords/Insert", 604);
            }
        }

        /// <summary>
        /// Creates sp_EmrNursingRecordInsert for emr_nursing_records. Calling it twice with the
        /// same ipdno produces two rows with different admission_id values.
        /// </summary>
        public void EmrNursingRecordInsert()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append("  ");
            cmd.Append("  ");
            cmd.Append(" create  PROCEDURE sp_EmrNursingRecordInsert ");
            cmd.Append("   @admission_id INT , ");
            cmd.Append("   @fy varchar, ");
            cmd.Append("   @ddate DATETIME, ");
            cmd.Append("   @userid INT, ");
            cmd.Append("   @ipdno INT, ");
            cmd.Append("   @hospid INT, ");
            cmd.Append("   @refid INT, ");
            cmd.Append("   @firm INT, ");
            cmd.Append("   @inv_no varchar(11) ,");
            cmd.Append("   @ipd bit");
            cmd.Append(" AS ");
            cmd.Append(" BEGIN ");
            cmd.Append("   SET NOCOUNT ON; ");
            cmd.Append("   ");
            cmd.Append("     INSERT INTO emr_nursing_records (fy, ddate, userid, ipdno, hospid, refid, firm,inv_no,ipd) ");
            cmd.Append("     VALUES (@fy, @ddate, @userid, @ipdno, @hospid, @refid, @firm,@inv_no,@ipd); ");
            cmd.Append("               SELECT * FROM emr_nursing_records WHERE admission_id = SCOPE_IDENTITY(); ");
            cmd.Append("  ");
            cmd.Append(" END ");
            cmd.Append("  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrNursingRecordInsert", 1, "Success", "api/Nursing/Insert", 606);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrNursingRecordInsert", 0, ex.Message, "api/Nursing/Insert", 606);
            }
        }

        /// <summary>
        /// Creates sp_EmrHistoryRecordInsert for emr_history_records. The indentation inside the
        /// fragments is only whitespace in the stored definition.
        /// </summary>
        public void EmrHistoryRecordInsert()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" create  PROCEDURE   sp_EmrHistoryRecordInsert  ");
            cmd.Append("                @admission_id INT ,  ");
            cmd.Append("                @fy varchar,  ");
            cmd.Append("                @ddate DATETIME,  ");
            cmd.Append("                @userid INT,  ");
            cmd.Append("                @ipdno INT,  ");
            cmd.Append("                @hospid INT,  ");
            cmd.Append("                @refid INT,  ");
            cmd.Append("                @firm INT,  ");
            cmd.Append("                @inv_no varchar(11) , ");
            cmd.Append("                @ipd bit ");
            cmd.Append("              AS  ");
            cmd.Append("              BEGIN  ");
            cmd.Append("                SET NOCOUNT ON;  ");
            cmd.Append("                 ");
            cmd.Append("                  INSERT INTO emr_history_records (fy, ddate, userid, ipdno, hospid, refid, firm,inv_no,ipd)  ");
            cmd.Append("                  VALUES (@fy, @ddate, @userid, @ipdno, @hospid, @refid, @firm,@inv_no,@ipd);  ");
            cmd.Append("               SELECT * FROM emr_history_records WHERE admission_id = SCOPE_IDENTITY(); ");
            cmd.Append("                  ");
            cmd.Append("              END  ");
            cmd.Append("  ");
            


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrHistoryRecordInsert", 1, "Success", "api/History/Insert", 603);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrHistoryRecordInsert", 0, ex.Message, "api/History/Insert", 603);
            }
        }


        /// <summary>
        /// Creates sp_EmrAnesthesiaInsert for emr_anesthesia_records. Its log entry uses a route
        /// string that differs from the table name, so match log entries by the procedure name.
        /// </summary>
        public void EmrAnesthesiaInsert()
        {
            StringBuilder cmd = new StringBuilder();
            cmd.Append("  ");
            cmd.Append(" CREATE  PROCEDURE sp_EmrAnesthesiaInsert ");
            cmd.Append("   @admission_id INT, ");
            cmd.Append("   @fy varchar, ");
            cmd.Append("   @ddate DATETIME, ");
            cmd.Append("   @userid INT, ");
            cmd.Append("   @ipdno INT, ");
            cmd.Append("   @hospid INT, ");
            cmd.Append("   @refid INT, ");
            cmd.Append("   @firm INT, ");
            cmd.Append("   @inv_no varchar(11) ,");
            cmd.Append("   @ipd bit");
            cmd.Append(" AS ");
            cmd.Append(" BEGIN ");
            cmd.Append("   SET NOCOUNT ON; ");
            cmd.Append("   ");
            cmd.Append("     INSERT INTO emr_anesthesia_records (fy, ddate, userid, ipdno, hospid, refid, firm,inv_no,ipd) ");
            cmd.Append("     VALUES (@fy, @ddate, @userid, @ipdno, @hospid, @refid, @firm,@inv_no,@ipd); ");
            cmd.Append("               SELECT * FROM emr_anesthesia_records WHERE admission_id = SCOPE_IDENTITY(); ");
            cmd.Append("  ");
            cmd.Append("    ");
            cmd.Append(" END ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrAnesthesiaInsert", 1, "Success", "api/AnesthesiaRecord/Insert", 611);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrAnesthesiaInsert", 0, ex.Message, "api/AnesthesiaRecord/Insert", 611);
        }   
            }

        /// <summary>
        /// Creates sp_EmrIntakeOutputInsert for emr_IntakeOutput_records, which inserts a row and
        /// returns it.
        /// </summary>
        public void EmrIntakeOutputInsert()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" create  PROCEDURE sp_EmrIntakeOutputInsert ");
            cmd.Append("   @admission_id INT , ");
            cmd.Append("   @fy varchar, ");
            cmd.Append("   @ddate DATETIME, ");
            cmd.Append("   @userid INT, ");
            cmd.Append("   @ipdno INT, ");
            cmd.Append("   @hospid INT, ");
            cmd.Append("   @refid INT, ");
            cmd.Append("   @firm INT, ");
            cmd.Append("   @inv_no varchar(11) ,");
            cmd.Append("   @ipd bit");
            cmd.Append(" AS ");
            cmd.Append(" BEGIN ");
            cmd.Append("   SET NOCOUNT ON; ");
            cmd.Append("   ");
            cmd.Append("     INSERT INTO emr_IntakeOutput_records (fy, ddate, userid, ipdno, hospid, refid, firm,inv_no,ipd) ");
            cmd.Append("     VALUES (@fy, @ddate, @userid, @ipdno, @hospid, @refid, @firm,@inv_no,@ipd); ");
            cmd.Append("               SELECT * FROM emr_IntakeOutput_records WHERE admission_id = SCOPE_IDENTITY(); ");
            cmd.Append("  ");
            cmd.Append("    ");
            cmd.Append(" END ");
            cmd.Append("  ");
          

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrIntakeOutputInsert", 1, "Success", "api/IntakeOutput/Insert", 607);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrIntakeOutputInsert", 0, ex.Message, "api/IntakeOutput/Insert", 607);
            }
        }

        /// <summary>
        /// Creates sp_EmrBillingInsert for emr_Billing_records, with the same parameters and
        /// single-row result as the other record inserts.
        /// </summary>
        public void EmrBillingInsert()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" create  PROCEDURE sp_EmrBillingInsert ");
            cmd.Append("   @admission_id INT , ");
            cmd.Append("   @fy varchar, ");
            cmd.Append("   @ddate DATETIME, ");
            cmd.Append("   @userid INT, ");
            cmd.Append("   @ipdno INT, ");
            cmd.Append("   @hospid INT, ");
            cmd.Append("   @refid INT, ");
            cmd.Append("   @firm INT, ");
            cmd.Append("   @inv_no varchar(11) ,");
            cmd.Append("   @ipd bit");
            cmd.Append(" AS ");
            cmd.Append(" BEGIN ");
            cmd.Append("   SET NOCOUNT ON; ");
            cmd.Append("   ");
            cmd.Append("     INSERT INTO emr_Billing_records (fy, ddate, userid, ipdno, hospid, refid, firm,inv_no,ipd) ");
            cmd.Append("     VALUES (@fy, @ddate, @userid, @ipdno, @hospid, @refid, @firm,@inv_no,@ipd); ");
            cmd.Append("               SELECT * FROM emr_Billing_records WHERE admission_id = SCOPE_IDENTITY(); ");
            cmd.Append("  ");
            cmd.Append("    ");
            cmd.Append(" END ");
            cmd.Append("  ");
            

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrBillingInsert", 1, "Success", "api/Billing/Insert", 608);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrBillingInsert", 0, ex.Message, "api/Billing/Insert", 608);
            }
        }

        /// <summary>
        /// Creates sp_EmrTreatmentInsert for emr_Treatment_records.
        /// </summary>
        public void EmrTreatmentInsert()
        {
            StringBuilder cmd = new StringBuilder();
            cmd.Append("  ");
            cmd.Append(" create  PROCEDURE sp_EmrTreatmentInsert ");
            cmd.Append("   @admission_id INT , ");
            cmd.Append("   @fy varchar, ");
            cmd.Append("   @ddate DATETIME, ");
            cmd.Append("   @userid INT, ");
            cmd.Append("   @ipdno INT, ");
            cmd.Append("   @hospid INT, ");
            cmd.Append("   @refid INT, ");
            cmd.Append("   @firm INT, ");
            cmd.Append("   @inv_no varchar(11) ,");
            cmd.Append("   @ipd bit");
            cmd.Append(" AS ");
            cmd.Append(" BEGIN ");
            cmd.Append("   SET NOCOUNT ON; ");
            cmd.Append("   ");
            cmd.Append("     INSERT INTO emr_Treatment_records (fy, ddate, userid, ipdno, hospid, refid, firm,inv_no,ipd) ");
            cmd.Append("     VALUES (@fy, @ddate, @userid, @ipdno, @hospid, @refid, @firm,@inv_no,@ipd); ");
            cmd.Append("               SELECT * FROM emr_Treatment_records WHERE admission_id = SCOPE_IDENTITY(); ");
            cmd.Append("  ");
            cmd.Append("    ");
            cmd.Append(" END ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrTreatmentInsert", 1, "Success", "api/Treatment/Insert", 610);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrTreatmentInsert", 0, ex.Message, "api/Treatment/Insert", 610);
            }
        }

        /// <summary>
        /// Creates sp_EmrOperationInsert for emr_Operation_records.
        /// </summary>
        public void EmrOperationInsert()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" create  PROCEDURE sp_EmrOperationInsert ");
            cmd.Append("   @admission_id INT , ");
            cmd.Append("   @fy varchar, ");
            cmd.Append("   @ddate DATETIME, ");
            cmd.Append("   @userid INT, ");
            cmd.Append("   @ipdno INT, ");
            cmd.Append("   @hospid INT, ");
            cmd.Append("   @refid INT, ");
            cmd.Append("   @firm INT, ");
            cmd.Append("   @inv_no varchar(11) ,");
            cmd.Append("   @ipd bit");
            cmd.Append(" AS ");
            cmd.Append(" BEGIN ");
            cmd.Append("   SET NOCOUNT ON; ");
            cmd.Append("   ");
            cmd.Append("     INSERT INTO emr_Operation_records (fy, ddate, userid, ipdno, hospid, refid, firm,inv_no,ipd) ");
            cmd.Append("     VALUES (@fy, @ddate, @userid, @ipdno, @hospid, @refid, @firm,@inv_no,@ipd); ");
            cmd.Append("               SELECT * FROM emr_Operation_records WHERE admission_id = SCOPE_IDENTITY(); ");
            cmd.Append("  ");
            cmd.Append("    ");
            cmd.Append(" END ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrOperationInsert", 1, "Success", "api/Operation/Insert", 612);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrOperationInsert", 0, ex.Message, "api/Operation/Insert", 612);
            }
        }

        /// <summary>
        /// Creates sp_EmrHistopathologyInsert for emr_Histopathology_records.
        /// </summary>
        public void EmrHistopathologyInsert()
        {
            StringBuilder cmd = new StringBuilder();
            cmd.Append("  ");
            cmd.Append(" create  PROCEDURE sp_EmrHistopathologyInsert  ");
            cmd.Append("   @admission_id INT , ");
            cmd.Append("   @fy varchar, ");
            cmd.Append("   @ddate DATETIME, ");
            cmd.Append("   @userid INT, ");
            cmd.Append("   @ipdno INT, ");
            cmd.Append("   @hospid INT, ");
            cmd.Append("   @refid INT, ");
            cmd.Append("   @firm INT, ");
            cmd.Append("   @inv_no varchar(11) ,");
            cmd.Append("   @ipd bit");
            cmd.Append(" AS ");
            cmd.Append(" BEGIN ");
            cmd.Append("   SET NOCOUNT ON; ");
            cmd.Append("   ");
            cmd.Append("     INSERT INTO emr_Histopathology_records (fy, ddate, userid, ipdno, hospid, refid, firm,inv_no,ipd) ");
            cmd.Append("     VALUES (@fy, @ddate, @userid, @ipdno, @hospid, @refid, @firm,@inv_no,@ipd); ");
            cmd.Append("               SELECT * FROM emr_Histopathology_records WHERE admission_id = SCOPE_IDENTITY(); ");
            cmd.Append("  ");
            cmd.Append(" END ");
            cmd.Append("  ");
            cmd.Append("  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrHistopathologyInsert", 1, "Success", "api/Histopathology/Insert", 613);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrHistopathologyInsert", 0, ex.Message, "api/Histopathology/Insert", 613);
            }
        }

        /// <summary>
        /// Creates sp_EmrBsiInsert for emr_Bsi_records. Its route string uses upper-case BSI.
        /// </summary>
        public void EmrBsiInsert()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" create  PROCEDURE sp_EmrBsiInsert  ");
            cmd.Append("   @admission_id INT , ");
            cmd.Append("   @fy varchar, ");
            cmd.Append("   @ddate DATETIME, ");
            cmd.Append("   @userid INT, ");
            cmd.Append("   @ipdno INT, ");
            cmd.Append("   @hospid INT, ");
            cmd.Append("   @refid INT, ");
            cmd.Append("   @firm INT, ");
            cmd.Append("   @inv_no varchar(11) ,");
            cmd.Append("   @ipd bit");
            cmd.Append(" AS ");
            cmd.Append(" BEGIN ");
            cmd.Append("   SET NOCOUNT ON; ");
            cmd.Append("   ");
            cmd.Append("     INSERT INTO emr_Bsi_records (fy, ddate, userid, ipdno, hospid, refid, firm,inv_no,ipd) ");
            cmd.Append("     VALUES (@fy, @ddate, @userid, @ipdno, @hospid, @refid, @firm,@inv_no,@ipd); ");
            cmd.Append("               SELECT * FROM emr_Bsi_records WHERE admission_id = SCOPE_IDENTITY(); ");
            cmd.Append("  ");
            cmd.Append(" END ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrBsiInsert", 1, "Success", "api/BSI/Insert", 615);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrBsiInsert", 0, ex.Message, "api/BSI/Insert", 615);
            }
        }

        /// <summary>
        /// Creates sp_EmrChecklistInsert for emr_Checklist_records.
        /// </summary>
        public void EmrChecklistInsert()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" create  PROCEDURE sp_EmrChecklistInsert  ");
            cmd.Append("   @admission_id INT , ");
            cmd.Append("   @fy varchar, ");
            cmd.Append("   @ddate DATETIME, ");
            cmd.Append("   @userid INT, ");
            cmd.Append("   @ipdno INT, ");
            cmd.Append("   @hospid INT, ");
            cmd.Append("   @refid INT, ");
            cmd.Append("   @firm INT, ");
            cmd.Append("   @inv_no varchar(11) ,");
            cmd.Append("   @ipd bit");
            cmd.Append(" AS ");
            cmd.Append(" BEGIN ");
            cmd.Append("   SET NOCOUNT ON; ");
            cmd.Append("   ");
            cmd.Append("     INSERT INTO emr_Checklist_records (fy, ddate, userid, ipdno, hospid, refid, firm,inv_no,ipd) ");
            cmd.Append("     VALUES (@fy, @ddate, @userid, @ipdno, @hospid, @refid, @firm,@inv_no,@ipd); ");
            cmd.Append("               SELECT * FROM emr_Checklist_records WHERE admission_id = SCOPE_IDENTITY(); ");
            cmd.Append("  ");
            cmd.Append(" END ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrChecklistInsert", 1, "Success", "api/Checklist/Insert", 616);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrChecklistInsert", 0, ex.Message, "api/Checklist/Insert", 616);
            }
        }

        /// <summary>
        /// Creates sp_EmrExaminationSheetInsert for emr_ExaminationSheet_records. This is a
        /// different table from the emergency examination master table handled next.
        /// </summary>
        public void EmrExaminationSheetInsert()
        {
            StringBuilder cmd = new StringBuilder();
            cmd.Append("  ");
            cmd.Append(" create  PROCEDURE sp_EmrExaminationSheetInsert  ");
            cmd.Append("   @admission_id INT , ");
            cmd.Append("   @fy varchar, ");
            cmd.Append("   @ddate DATETIME, ");
            cmd.Append("   @userid INT, ");
            cmd.Append("   @ipdno INT, ");
            cmd.Append("   @hospid INT, ");
            cmd.Append("   @refid INT, ");
            cmd.Append("   @firm INT, ");
            cmd.Append("   @inv_no varchar(11) ,");
            cmd.Append("   @ipd bit");
            cmd.Append(" AS ");
            cmd.Append(" BEGIN ");
            cmd.Append("   SET NOCOUNT ON; ");
            cmd.Append("   ");
            cmd.Append("     INSERT INTO emr_ExaminationSheet_records (fy, ddate, userid, ipdno, hospid, refid, firm,inv_no,ipd) ");
            cmd.Append("     VALUES (@fy, @ddate, @userid, @ipdno, @hospid, @refid, @firm,@inv_no,@ipd); ");
            cmd.Append("               SELECT * FROM emr_ExaminationSheet_records WHERE admission_id = SCOPE_IDENTITY(); ");
            cmd.Append("  ");
            cmd.Append(" END ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrExaminationSheetInsert", 1, "Success", "api/ExaminationSheet/Insert", 617);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrExaminationSheetInsert", 0, ex.Message, "api/ExaminationSheet/Insert", 617);
            }
        }

        /// <summary>
        /// Creates sp_EmrEmergencyExaminationSheetInsert, which ensures a master row exists for the
        /// caller's key. It returns the existing rows if any match; otherwise it inserts one row
        /// and returns it. The work runs inside a transaction with TRY/CATCH.
        /// </summary>
        public void EmrEmergencyExaminationSheetInsert()
        {
            StringBuilder cmd = new StringBuilder();
            cmd.Append("  ");
            cmd.Append("  create  PROCEDURE  sp_EmrEmergencyExaminationSheetInsert       ");
            cmd.Append("     @admission_id INT,       ");
            cmd.Append("     @fy varchar,       ");
            cmd.Append("     @ddate DATETIME,       ");
            cmd.Append("     @userid INT,       ");
            cmd.Append("     @ipdno INT,       ");
            cmd.Append("     @hospid INT,       ");
            cmd.Append("     @refid INT,       ");
            cmd.Append("     @firm INT,       ");
            cmd.Append("   @inv_no varchar(11) ,  ");
            cmd.Append("   @ipd bit  ");
            cmd.Append("   AS       ");
            cmd.Append("   BEGIN       ");
            cmd.Append("    begin try        ");
            cmd.Append("   begin transaction      ");
            cmd.Append("     SET NOCOUNT ON;       ");
            cmd.Append("          ");
            cmd.Append("          ");

            // The same CASE comparison as the emergency record insert: ipdno as text when @ipd is
            // 1, inv_no otherwise. Example: @ipd = 0 with an inv_no already present returns that
            // master row and inserts nothing.
            cmd.Append("     IF EXISTS (SELECT 1 FROM emr_emergency_examination_sheets WHERE  ");
            cmd.Append("                CASE WHEN @ipd = 1 THEN CONVERT(VARCHAR(11), ipdno) ELSE inv_no END =  ");
            cmd.Append("                CASE WHEN @ipd = 1 THEN CONVERT(VARCHAR(11), @ipdno) ELSE @inv_no END)   ");
            cmd.Append("    BEGIN   ");
            cmd.Append("       SELECT * FROM emr_emergency_examination_sheets WHERE  ");
            cmd.Append("          CASE WHEN @ipd = 1 THEN CONVERT(VARCHAR(11), ipdno) ELSE inv_no END =  ");
            cmd.Append("          CASE WHEN @ipd = 1 THEN CONVERT(VARCHAR(11), @ipdno) ELSE @inv_no END;   ");
            // Here both branches are wrapped in BEGIN/END, so each call returns exactly one result
            // set: the existing rows or the new row.
            cmd.Append(" 		 end ");
            cmd.Append("     ELSE       ");
            cmd.Append("     BEGIN       ");
            cmd.Append("          ");
            cmd.Append("       INSERT INTO emr_emergency_examination_sheets (fy, ddate, userid, ipdno, hospid, refid, firm,inv_no,ipd)      ");
            cmd.Append("      VALUES (@fy, @ddate, @userid, @ipdno, @hospid, @refid, @firm,@inv_no,@ipd);         ");
            cmd.Append("          ");
            cmd.Append("       SELECT * FROM emr_emergency_examination_sheets WHERE admission_id = SCOPE_IDENTITY();       ");
            cmd.Append("     END      ");

            // The commit is reached only when no error occurred. An error jumps to the CATCH block
            // instead.
            cmd.Append("   commit transaction       ");
            cmd.Append("   end try        ");
            cmd.Append("  begin catch        ");
            cmd.Append("        ");
            cmd.Append("       declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            cmd.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()        ");
            cmd.Append("        ");
            // RAISERROR at severity 16 passes the original message to the caller without ending
            // the CATCH block, so the ROLLBACK after it still runs and nothing from the attempt is
            // kept.
            cmd.Append("     raiserror(@err_msg,16,1)       ");
            cmd.Append("      ");
            cmd.Append("   rollback transaction       ");
            cmd.Append("  end catch       ");
            cmd.Append("  END       ");
            cmd.Append("  ");
            cmd.Append("  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrEmergencyExaminationSheetInsert", 1, "Success", "api/EmrEmergencyExaminationSheet/Insert", 617);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrEmergencyExaminationSheetInsert", 0, ex.Message, "api/EmrEmergencyExaminationSheet/Insert", 617);
            }
        }

        public void EmrEmergencyExaminationSheetGet()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" create PROCEDURE  sp_EmrEmergencyExaminationSheetGet     ");
            cmd.Append("  @ipdno INT , @inv_no varchar(11) AS  BEGIN        ");
            cmd.Append("  IF @ipdno = 0   ");
            cmd.Append("     BEGIN   ");
            cmd.Append("          ");
            cmd.Append("         SELECT *   ");
            cmd.Append("         FROM emr_emergency_examination_sheets   ");
            cmd.Append("         WHERE inv_no = @inv_no;    ");
            cmd.Append("     END   ");
            cmd.Append("     ELSE   ");
            cmd.Append("     BEGIN   ");
            cmd.Append("         ");
            cmd.Append("         SELECT *   ");
            cmd.Append("         FROM emr_emergency_examination_sheets   ");
            cmd.Append("         WHERE ipdno = @ipdno;   ");
            cmd.Append("     END     ");
            cmd.Append("     END   ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrEmergencyExaminationSheetGet", 1, "Success", "api/EmrEmergencyExaminationSheet/Get", 617);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrEmergencyExaminationSheetGet", 0, ex.Message, "api/EmrEmergencyExaminationSheet/Get", 617);
            }
        }

        /// <summary>
        /// Creates sp_TempEmergencyExaminationSheetInsert, which appends one staged row for a user.
        /// Rows build up until sp_EmergencyExaminationSheetInsert moves them.
        /// </summary>
        public void TempEmrExaminationSheetInsert()
        {
            StringBuilder cmd = new StringBuilder();
            cmd.Append("    ");
            cmd.Append(" CREATE procedure  sp_TempEmergencyExaminationSheetInsert     ");
            cmd.Append("  @title varchar(200),     ");
            cmd.Append("  @result varchar(200) ,     ");
            cmd.Append("  @tick_mark bit ,     ");
            cmd.Append("   @form_group varchar(200),       ");
            cmd.Append("  @userid int     ");
            cmd.Append("      ");
            cmd.Append(" as     ");
            cmd.Append(" begin      ");
            cmd.Append("  begin try      ");
            cmd.Append("   begin transaction      ");
            cmd.Append(" insert into TempEmergencyExaminationSheet     ");
            // Only result is upper-cased, so a result of normal is stored as NORMAL while the
            // title is kept as given. The staging table's varchar(200) columns bound title, result
            // and form_group.
            cmd.Append(" (title, result, tick_mark,form_group, userid) values (@title, Upper(@result), @tick_mark,@form_group,  @userid)      ");
            cmd.Append("      ");
            cmd.Append("    commit transaction     ");
            cmd.Append("   end try      ");
            cmd.Append("  begin catch      ");
            cmd.Append("      ");
            cmd.Append("       declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)     ");
            cmd.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()      ");
            cmd.Append("      ");
            cmd.Append("     raiserror(@err_msg,16,1)      ");
            cmd.Append("   rollback transaction     ");
            cmd.Append("  end catch     ");
            cmd.Append("      ");
            cmd.Append(" end   ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_TempEmergencyExaminationSheetInsert", 1, "Success", "api/TempEmergencyExaminationSheet/Insert", 617);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_TempEmergencyExaminationSheetInsert", 0, ex.Message, "api/TempEmergencyExaminationSheet/Insert", 617);
            }
        }

        /// <summary>
        /// Creates sp_EmergencyExaminationSheetInsert, which replaces the sheet rows of one
        /// admission with the rows a user has staged. It runs inside one transaction, so on any
        /// error the ROLLBACK restores both tables.
        /// </summary>
        public void MainEmrExaminationSheetInsert()
        {
            StringBuilder cmd = new StringBuilder();
            cmd.Append("  ");
            cmd.Append(" create procedure   sp_EmergencyExaminationSheetInsert ");
            cmd.Append(" @ddate datetime, ");
            cmd.Append(" @ipdno int, ");
            cmd.Append(" @admission_id int, ");
            cmd.Append(" @userid int ,@inv_no varchar(11) ");
            cmd.Append("  ");
            cmd.Append(" as ");
            cmd.Append(" begin ");
            cmd.Append(" begin try ");
            cmd.Append(" begin transaction ");
            // Existing rows for the admission are removed first, so a repeated save replaces the
            // rows instead of duplicating them. Example: 5 old rows and 3 staged rows leave 3
            // rows. If nothing is staged, the admission ends with no rows.
            cmd.Append(" delete from EmergencyExaminationSheet where admission_id=@admission_id ");
            cmd.Append("  ");
            cmd.Append(" insert into EmergencyExaminationSheet ");
            cmd.Append(" ( ");
            cmd.Append(" title, result, tick_mark,form_group,userid, ddate, ipdno, admission_id,inv_no ");
            cmd.Append(" ) ");
            // title, result, tick_mark, form_group and userid come from the staging rows. ddate,
            // ipdno, admission_id and inv_no come from the parameters, so every copied row gets
            // the same values for those four.
            cmd.Append(" select title, result, tick_mark,form_group,userid, @ddate, @ipdno, @admission_id,@inv_no ");
            cmd.Append(" from TempEmergencyExaminationSheet where userid=@userid ");
            cmd.Append("  ");
            // The user's staging rows are cleared only after the copy and in the same transaction,
            // so a failed copy leaves them in place for another attempt.
            cmd.Append(" delete from TempEmergencyExaminationSheet where userid=@userid ");
            cmd.Append(" commit transaction ");
            cmd.Append(" end try ");
            cmd.Append(" begin catch ");
            cmd.Append("  ");
            cmd.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            cmd.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() ");
            cmd.Append("  ");
            cmd.Append(" raiserror(@err_msg,16,1) ");
            cmd.Append("  ");
            cmd.Append(" rollback transaction ");
            cmd.Append(" end catch ");
            cmd.Append("  ");
            cmd.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmergencyExaminationSheetInsert", 1, "Success", "api/EmergencyExaminationSheet/Insert", 617);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmergencyExaminationSheetInsert", 0, ex.Message, "api/EmergencyExaminationSheet/Insert", 617);
            }
        }

        /// <summary>
        /// Creates sp_EmergencyExaminationSheetSelect, which returns sheet rows with patient
        /// details and a computed age. Each of the three filters can be switched off, so the caller
        /// can search by admission, ipdno, inv_no or any mix of them.
        /// </summary>
        public void EmrExaminationSheetGet()
        {
            StringBuilder cmd = new StringBuilder();
            cmd.Append("    ");
            cmd.Append("  ");
            cmd.Append("   create procedure sp_EmergencyExaminationSheetSelect  @admission_id int ,   ");
            cmd.Append("      @ipdno int,   ");
            cmd.Append("      @inv_no varchar(11) ");
            cmd.Append("   as   ");
            cmd.Append("   begin   ");
            cmd.Append("      ");
            // The patient columns come from MEMBER through the master row's hospid. They are NULL
            // when the sheet row has no master row or the hospid is not in MEMBER, because both
            // joins are left joins.
            cmd.Append("   select a.sn, a.admission_id, a.title, a.result, a.tick_mark,a.form_group,  a.ddate,b.PNAME, b.ADDRESS,b.contact,b.MartialStatus, b.sex,   ");
            cmd.Append("   Case   ");
               // DATEDIFF in years counts year boundaries, so the anniversary is checked. For a
               // patient born in December and evaluated in June 24 calendar years later, DATEDIFF
               // gives 24, the birthday this year has not yet come, and the age returned is 23.
               cmd.Append("   when DateAdd(year, DATEDIFF(YY,b.DOB,GetDate()), b.DOB) > GETDATE()   ");
               cmd.Append("   then DateDiff(YY,b.dob,GETDATE()) - 1   ");
               cmd.Append("   else   ");
                  cmd.Append("   DateDiff(YY,b.DOB,getdate())   ");
               cmd.Append("   end   ");
            cmd.Append("   as age   ");
            cmd.Append("      ");
            cmd.Append("   from   EmergencyExaminationSheet a   ");
            cmd.Append("   left join emr_emergency_examination_sheets c on a.admission_id=c.admission_id   ");
            cmd.Append("   left join MEMBER b on c.hospid= b.HOSPID   ");
            cmd.Append("      ");
            cmd.Append("      ");
            cmd.Append("   where       ");
            // 0 for @admission_id or @ipdno, and an empty @inv_no, switch a filter off by
            // comparing the column with itself. That comparison is not true for NULL, so rows with
            // a NULL ipdno or inv_no are left out even when that filter is off. A NULL argument
            // matches nothing.
            cmd.Append("     a.admission_id=case when @admission_id= 0 then a.admission_id else @admission_id end     ");
            cmd.Append("     AND a.ipdno= case when @ipdno= 0 then a.ipdno else @ipdno end    ");
            cmd.Append("     AND a.inv_no= case when @inv_no= '' then a.inv_no else @inv_no end  ");
            cmd.Append("      ");
            cmd.Append("      ");
            cmd.Append("   end   ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmergencyExaminationSheetSelect", 1, "Success", "api/EmergencyExaminationSheet/Select", 617);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmergencyExaminationSheetSelect", 0, ex.Message, "api/EmergencyExaminationSheet/Select", 617);
            }
        }

        /// <summary>
        /// Creates sp_EmrEmergencyExaminationSheetReport, which returns every sheet row of one
        /// admission. All rows share that admission_id, so the ORDER BY leaves their relative order
        /// to the server.
        /// </summary>
        public void EmrEmergencyExaminationSheetReport()
        {
            StringBuilder cmd = new StringBuilder();
            cmd.Append("    ");
            cmd.Append("  create proc    sp_EmrEmergencyExaminationSheetReport @admission_id int    ");
            cmd.Append("  as      ");
            cmd.Append("  begin        ");
            cmd.Append("  select * from  EmergencyExaminationSheet where admission_id=@admission_id       ");
            cmd.Append("  order by admission_id desc       ");
            cmd.Append("  END    ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrEmergencyExaminationSheetReport", 1, "Success", "api/EmrEmergencyExaminationSheetReport", 617);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrEmergencyExaminationSheetReport", 0, ex.Message, "api/EmrEmergencyExaminationSheetReport", 617);
            }
        }

        public void EmergencyExaminationSheetGetByTitle()
        {
            StringBuilder cmd = new StringBuilder();
            cmd.Append("  ");
            cmd.Append(" create proc sp_EmergencyExaminationSheetGetByTitle  @ipdno INT , @inv_no varchar(11) ");
            cmd.Append(" as ");
            cmd.Append(" begin ");
            cmd.Append(" IF @ipdno = 0    ");
            cmd.Append(" begin ");
            cmd.Append(" select * from EmergencyExaminationSheet ");
            // Matching is by equality against these exact strings. Rows stored under any other
            // title, including a longer spelling, are not returned.
            cmd.Append(" where title in ('weight','height','ofc' ,'bp','temp','pulse','rr' ,'spo2')  ");
            cmd.Append(" and inv_no = @inv_no ");
            cmd.Append(" end ");
            cmd.Append(" ELSE    ");
            cmd.Append(" BEGIN             ");
            cmd.Append(" select * from EmergencyExaminationSheet ");
            cmd.Append(" where title in ('weight','height','ofc' ,'bp','temp','pulse','rr' ,'spo2')  ");
            cmd.Append(" and ipdno = @ipdno;    ");
            cmd.Append(" END      ");
            cmd.Append(" end ");
            cmd.Append("  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmergencyExaminationSheetGetByTitle", 1, "Success", "api/EmergencyExaminationSheetGetByTitle", 617);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmergencyExaminationSheetGetByTitle", 0, ex.Message, "api/EmergencyExaminationSheetGetByTitle", 617);
            }
        }

        /// <summary>
        /// Creates sp_PatientReport, which lists patients whose diagnosis row falls in a date
        /// range, together with their referer, age, sex, telephone and case type.
        /// </summary>
        public void PatientReport()
        {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" create   proc sp_PatientReport @init datetime, @final datetime ");
            cmd.Append(" as ");
            cmd.Append(" begin ");
            cmd.Append("  ");
            // This age is a plain DATEDIFF of years. For a patient whose birthday is still ahead
            // this year it is one higher than the age from sp_EmergencyExaminationSheetSelect; for
            // example, 24 where that procedure gives 23.
            cmd.Append(" select a.hospid,a.pname,b.result as diagnosis,c.result as referer,DATEDIFF(YEAR, a.dob, GETDATE()) as age,a.sex,a.telephone, ");
            // The first true WHEN wins: new = 1 gives New even when old is also 1. A row where
            // none of the three holds gets NULL.
            cmd.Append(" case when d.new=1 then 'New' when d.old=1 then 'Old' when d.er='1' then 'Emergency' end as Cases ");
            cmd.Append("  ");
            cmd.Append(" from member a ");
            cmd.Append(" left join emr_emergency_examination_sheets e on a.hospid=e.hospid ");
            // The sheet table is joined twice on the same admission, b for the diagnosis rows and
            // c for the referer rows, so the two values can appear side by side. An admission with
            // two diagnosis rows and one referer row yields two report rows.
            cmd.Append(" left join EmergencyExaminationSheet b on e.admission_id=b.admission_id ");
            cmd.Append(" left join EmergencyExaminationSheet c on e.admission_id=c.admission_id ");
            // Every matching registration row multiplies the output again, because registration is
            // joined on hospid alone.
            cmd.Append(" left join registration d on a.hospid=d.hospid ");
            // Conditions on b and c in WHERE drop the rows in which those left joins found
            // nothing, so only admissions with both titles appear. Both date bounds are inclusive,
            // and a @final at midnight excludes later times on that day.
            cmd.Append(" where   b.ddate>= @init and b.ddate<=@final   and  b.title='diagnosis' and c.title='referer' ");
            cmd.Append(" end ");

            
            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_PatientReport", 1, "Success", "api/PatientReport", 617);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_PatientReport", 0, ex.Message, "api/PatientReport", 617);
            }
        }
        /// <summary>
        /// Creates sp_EmrDoctorsRoundInsert for emr_doctors_round. Like the other plain record
        /// inserts, it adds one row per call and returns it.
        /// </summary>
        public void DoctorsRound()
    {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" create  PROCEDURE sp_EmrDoctorsRoundInsert  ");
            cmd.Append("   @admission_id INT , ");
            cmd.Append("   @fy varchar, ");
            cmd.Append("   @ddate DATETIME, ");
            cmd.Append("   @userid INT, ");
            cmd.Append("   @ipdno INT, ");
            cmd.Append("   @hospid INT, ");
            cmd.Append("   @refid INT, ");
            cmd.Append("   @firm INT, ");
            cmd.Append("   @inv_no varchar(11) ,");
            cmd.Append("   @ipd bit");
            cmd.Append(" AS ");
            cmd.Append(" BEGIN ");
            cmd.Append("   SET NOCOUNT ON; ");
            cmd.Append("   ");
            cmd.Append("     INSERT INTO emr_doctors_round (fy, ddate, userid, ipdno, hospid, refid, firm,inv_no,ipd) ");
            cmd.Append("     VALUES (@fy, @ddate, @userid, @ipdno, @hospid, @refid, @firm,@inv_no,@ipd); ");
            cmd.Append("               SELECT * FROM emr_doctors_round WHERE admission_id = SCOPE_IDENTITY(); ");
            cmd.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrDoctorsRoundInsert", 1, "Success", "api/DoctorsRound/Insert", 618);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrDoctorsRoundInsert", 0, ex.Message, "api/DoctorsRound/Insert", 618);
            }
        }

        /// <summary>
        /// Creates sp_EmrICUNursingRecordInsert for emr_icu_nursing_records.
        /// </summary>
        public void ICUNursing()
    {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" create  PROCEDURE sp_EmrICUNursingRecordInsert  ");
            cmd.Append("   @admission_id INT , ");
            cmd.Append("   @fy varchar, ");
            cmd.Append("   @ddate DATETIME, ");
            cmd.Append("   @userid INT, ");
            cmd.Append("   @ipdno INT, ");
            cmd.Append("   @hospid INT, ");
            cmd.Append("   @refid INT, ");
            cmd.Append("   @firm INT, ");
            cmd.Append("   @inv_no varchar(11) ,");
            cmd.Append("   @ipd bit");
            cmd.Append(" AS ");
            cmd.Append(" BEGIN ");
            cmd.Append("   SET NOCOUNT ON; ");
            cmd.Append("   ");
            cmd.Append("     INSERT INTO emr_icu_nursing_records (fy, ddate, userid, ipdno, hospid, refid, firm,inv_no,ipd) ");
            cmd.Append("     VALUES (@fy, @ddate, @userid, @ipdno, @hospid, @refid, @firm,@inv_no,@ipd); ");
            cmd.Append("               SELECT * FROM emr_icu_nursing_records WHERE admission_id = SCOPE_IDENTITY(); ");
            cmd.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrICUNursingRecordInsert", 1, "Success", "api/ICUNursing/Insert", 609);
    }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrICUNursingRecordInsert", 0, ex.Message, "api/ICUNursing/Insert", 609);
    }
                }

                /// <summary>
                /// Creates sp_EmrConsentFormRecordInsert for emr_consent_form_records.
                /// </summary>
                public void ConsentForm()
    {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" create  PROCEDURE sp_EmrConsentFormRecordInsert  ");
            cmd.Append("   @admission_id INT , ");
            cmd.Append("   @fy varchar, ");
            cmd.Append("   @ddate DATETIME, ");
            cmd.Append("   @userid INT, ");
            cmd.Append("   @ipdno INT, ");
            cmd.Append("   @hospid INT, ");
            cmd.Append("   @refid INT, ");
            cmd.Append("   @firm INT, ");
            cmd.Append("   @inv_no varchar(11) ,");
            cmd.Append("   @ipd bit");
            cmd.Append(" AS ");
            cmd.Append(" BEGIN ");
            cmd.Append("   SET NOCOUNT ON; ");
            cmd.Append("   ");
            cmd.Append("     INSERT INTO emr_consent_form_records (fy, ddate, userid, ipdno, hospid, refid, firm,inv_no,ipd) ");
            cmd.Append("     VALUES (@fy, @ddate, @userid, @ipdno, @hospid, @refid, @firm,@inv_no,@ipd); ");
            cmd.Append("               SELECT * FROM emr_consent_form_records WHERE admission_id = SCOPE_IDENTITY(); ");
            cmd.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrConsentFormRecordInsert", 1, "Success", "api/ConsentForm/Insert", 614);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrConsentFormRecordInsert", 0, ex.Message, "api/ConsentForm/Insert", 614);
            }
        }

        /// <summary>
        /// Creates sp_EmrConsultationNoteInsert for emr_consultation_note.
        /// </summary>
        public void ConsultationNote()
    {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" create  PROCEDURE sp_EmrConsultationNoteInsert  ");
            cmd.Append("   @admission_id INT , ");
            cmd.Append("   @fy varchar, ");
            cmd.Append("   @ddate DATETIME, ");
            cmd.Append("   @userid INT, ");
            cmd.Append("   @ipdno INT, ");
            cmd.Append("   @hospid INT, ");
            cmd.Append("   @refid INT, ");
            cmd.Append("   @firm INT, ");
            cmd.Append("   @inv_no varchar(11) ,");
            cmd.Append("   @ipd bit");
            cmd.Append(" AS ");
            cmd.Append(" BEGIN ");
            cmd.Append("   SET NOCOUNT ON; ");
            cmd.Append("   ");
            cmd.Append("     INSERT INTO emr_consultation_note (fy, ddate, userid, ipdno, hospid, refid, firm,inv_no,ipd) ");
            cmd.Append("     VALUES (@fy, @ddate, @userid, @ipdno, @hospid, @refid, @firm,@inv_no,@ipd); ");
            cmd.Append("               SELECT * FROM emr_consultation_note WHERE admission_id = SCOPE_IDENTITY(); ");
            cmd.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrConsultationNoteInsert", 1, "Success", "api/ConsultationNote/Insert", 620);
                
        }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrConsultationNoteInsert", 0, ex.Message, "api/ConsultationNote/Insert", 620);
            }
                }

                /// <summary>
                /// Creates sp_EmrPainScoringChartInsert, which adds the master row. The
                /// admission_id it returns is the key that sp_PainScoringChartInsert then needs for
                /// each reading.
                /// </summary>
                public void PainScoringChart()
    {
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" create  PROCEDURE sp_EmrPainScoringChartInsert  ");
            cmd.Append("   @admission_id INT , ");
            cmd.Append("   @fy varchar, ");
            cmd.Append("   @ddate DATETIME, ");
            cmd.Append("   @userid INT, ");
            cmd.Append("   @ipdno INT, ");
            cmd.Append("   @hospid INT, ");
            cmd.Append("   @refid INT, ");
            cmd.Append("   @firm INT, ");
            cmd.Append("   @inv_no varchar(11) ,");
            cmd.Append("   @ipd bit");
            cmd.Append(" AS ");
            cmd.Append(" BEGIN ");
            cmd.Append("   SET NOCOUNT ON; ");
            cmd.Append("   ");
            cmd.Append("     INSERT INTO emr_pain_scoring_chart (fy, ddate, userid, ipdno, hospid, refid, firm,inv_no,ipd) ");
            cmd.Append("     VALUES (@fy, @ddate, @userid, @ipdno, @hospid, @refid, @firm,@inv_no,@ipd); ");
            cmd.Append("               SELECT * FROM emr_pain_scoring_chart WHERE admission_id = SCOPE_IDENTITY(); ");
            cmd.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrPainScoringChartInsert", 1, "Success", "api/PainScoringChart/Insert", 621);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrPainScoringChartInsert", 0, ex.Message, "api/PainScoringChart/Insert", 621);
            }
        }

        public void PainScoringChartMasterSelect()
        {
            StringBuilder cmd = new StringBuilder();
            cmd.Append("   ");
            cmd.Append(" create PROCEDURE  sp_EmrPainScoringChartMasterSelect         ");
            cmd.Append("  @ipdno INT , @inv_no varchar(11) AS  BEGIN            ");
            cmd.Append("  IF @ipdno = 0       ");
            cmd.Append("     BEGIN       ");
            cmd.Append("              ");
            cmd.Append("         SELECT *       ");
            cmd.Append("         FROM emr_pain_scoring_chart       ");
            cmd.Append("         WHERE inv_no = @inv_no;        ");
            cmd.Append("     END       ");
            cmd.Append("     ELSE       ");
            cmd.Append("     BEGIN       ");
            cmd.Append("             ");
            cmd.Append("         SELECT *       ");
            cmd.Append("         FROM emr_pain_scoring_chart       ");
            cmd.Append("         WHERE ipdno = @ipdno;       ");
            cmd.Append("     END         ");
            cmd.Append("     END  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrPainScoringChartMasterSelect ", 1, "Success", "api/EmrPainScoringChartMasterSelect", 621);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrPainScoringChartMasterSelect", 0, ex.Message, "api/EmrPainScoringChartMasterSelect", 621);
            }
        }

        /// <summary>
        /// Creates sp_PainScoringChartInsert, which adds one reading in a transaction and returns
        /// all the readings of that admission. The foreign key makes the insert fail, with the
        /// error raised back to the caller, when the master row does not exist.
        /// </summary>
        public void PainScoringChartData()
    {
            StringBuilder cmd = new StringBuilder();
            cmd.Append("    ");
            cmd.Append(" CREATE PROCEDURE sp_PainScoringChartInsert   ");
            cmd.Append("     @admission_id INT,   ");
            cmd.Append("     @ddate DATETIME,   ");
            cmd.Append("     @time VARCHAR(15),   ");
            cmd.Append("     @injection VARCHAR(50),   ");
            cmd.Append("     @pain_score VARCHAR(50),   ");
            cmd.Append("     @output VARCHAR(50),   ");
            cmd.Append("     @sedation_status VARCHAR(50)   ");
            cmd.Append(" AS   ");
            cmd.Append(" BEGIN   ");
            cmd.Append(" begin try        ");
            cmd.Append(" begin transaction        ");
            cmd.Append(" INSERT INTO pain_scoring_chart (admission_id, ddate, [time], injection, pain_score, [output], sedation_status)   ");
            cmd.Append(" VALUES (@admission_id, @ddate, @time, @injection, @pain_score, @output, @sedation_status);   ");
            cmd.Append("    ");
            // This returns every reading of the admission, not only the new one, so the caller
            // receives the whole chart after each insert.
            cmd.Append(" select * from pain_scoring_chart where admission_id=@admission_id   ");
            cmd.Append(" commit transaction       ");
            cmd.Append(" end try        ");
            cmd.Append(" begin catch        ");
            cmd.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            cmd.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()        ");
            cmd.Append(" raiserror(@err_msg,16,1)        ");
            cmd.Append(" rollback transaction       ");
            cmd.Append(" end catch       ");
            cmd.Append(" END;   ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_PainScoringChartInsert", 1, "Success", "api/PainScoringChartData", 621);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_PainScoringChartInsert", 0, ex.Message, "api/PainScoringChartData", 621);
            }
        }

        /// <summary>
        /// Creates sp_PainScoringChartSelect, which returns the readings of one admission.
        /// </summary>
        public void PainScoringChartSelect()
    {
            StringBuilder cmd = new StringBuilder();
            cmd.Append("    ");
            cmd.Append(" create proc sp_PainScoringChartSelect  @admission_id int   ");
            cmd.Append(" as   ");
            cmd.Append(" begin   ");
            // [time] is text, so readings on the same ddate sort by character. For example, 10:00
            // comes before 9:00.
            cmd.Append(" select * from pain_scoring_chart where admission_id=@admission_id  order by ddate,[time] ");
            cmd.Append(" end  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_PainScoringChartSelect", 1, "Success", "api/PainScoringChartSelect", 621);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_PainScoringChartSelect", 0, ex.Message, "api/PainScoringChartSelect", 621);
            }
        }

        public void PainScoringChartReport()
    {
            StringBuilder cmd = new StringBuilder();
            cmd.Append(" create proc  sp_PainScoringChartReport @ipdno int , @inv_no varchar(11)       ");
            cmd.Append("  as    ");
            cmd.Append("    begin       ");
            cmd.Append("           ");
            // The left join keeps readings without a master row, but the WHERE below compares that
            // row's NULL ipdno, so such readings never appear in the result.
            cmd.Append("       select a.*,d.ipdno,d.inv_no from pain_scoring_chart a left join emr_pain_scoring_chart d on a.admission_id=d.admission_id   ");
            cmd.Append("         ");
            cmd.Append("            ");
            // ipdno and inv_no exist only in the master table, so these unqualified names refer to
            // d.
            cmd.Append("       where ipdno= case when @ipdno= 0 then ipdno else @ipdno end        ");
            cmd.Append("      AND inv_no = case when @inv_no = '' then inv_no else @inv_no end       ");
            cmd.Append("       order by      ");
            cmd.Append("       ");
            cmd.Append("       admission_id         ");
            cmd.Append("            ");
            cmd.Append("      END     ");
            cmd.Append("   ");


            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_PainScoringChartReport", 1, "Success", "api/PainScoringChartReport", 621);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_PainScoringChartReport", 0, ex.Message, "api/PainScoringChartReport", 621);
    }
            }

        /// <summary>
        /// Creates sp_EmrEncounterFormInsert for emr_encounter_form. It adds one row per call and
        /// returns it through SCOPE_IDENTITY.
        /// </summary>
        public void EncounterForm()
{
            StringBuilder cmd = new StringBuilder();

            cmd.Append(" create  PROCEDURE sp_EmrEncounterFormInsert  ");
            cmd.Append("   @admission_id INT , ");
            cmd.Append("   @fy varchar, ");
            cmd.Append("   @ddate DATETIME, ");
            cmd.Append("   @userid INT, ");
            cmd.Append("   @ipdno INT, ");
            cmd.Append("   @hospid INT, ");
            cmd.Append("   @refid INT, ");
            cmd.Append("   @firm INT, ");
            cmd.Append("   @inv_no varchar(11) ,");
            cmd.Append("   @ipd bit");
            cmd.Append(" AS ");
            cmd.Append(" BEGIN ");
            cmd.Append("   SET NOCOUNT ON; ");
            cmd.Append("   ");
            cmd.Append("     INSERT INTO emr_encounter_form (fy, ddate, userid, ipdno, hospid, refid, firm,inv_no,ipd) ");
            cmd.Append("     VALUES (@fy, @ddate, @userid, @ipdno, @hospid, @refid, @firm,@inv_no,@ipd); ");
            cmd.Append("               SELECT * FROM emr_encounter_form WHERE admission_id = SCOPE_IDENTITY(); ");
            cmd.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(cmd.ToString(), null);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrEncounterFormInsert", 1, "Success", "api/EncounterForm/Insert", 621);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_EmrEncounterFormInsert", 0, ex.Message, "api/EncounterForm/Insert", 621);;
            }
        }

    }
               }
