/*
 * Removes and reports on three stored procedures whose names concern child admission and detail
 * inserts. DropProc drops each procedure with its own guarded SQL batch. The remaining methods
 * each pass a StringBuilder's text to DapperHelper.ExecuteSqlStatement and then call
 * SharedModify.PostModifyLog with a procedure name, a status, a message, an API route and 560. The
 * status is 1 with "Success" when the statement returns, and 0 with the exception message when it
 * throws.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;

using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.HMISModifyStructure.Tuberculosis
{
    public class LaboratoryRequestReportFormModify
    {
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            // The IF EXISTS check makes the batch do nothing when no procedure matches, so calling
            // DropProc repeatedly does not error. The LIKE pattern matches any procedure name
            // containing the text, while DROP names the exact procedure. If only a longer name
            // such as sp_ImamChildInsertOld exists, the drop throws and lands in the catch below.
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_ImamChildInsert%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_ImamChildInsert   ");
            sb.Append("  end  ");
            // Each drop has its own try/catch, so a failure is written to the console and the next
            // drop still runs.
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception Excp)
            {
                Console.Write(" Error info:" + Excp.Message);
            }

            // Clear lets one builder be reused; without it the next batch would be appended to the
            // previous SQL.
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
            catch (Exception Excp)
            {
                Console.Write(" Error info:" + Excp.Message);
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
            catch (Exception Excp)
            {
                Console.Write(" Error info:" + Excp.Message);
            }
        }
        /// <summary>
        /// Unlike the methods below, a failure here is only written to the console and no modify
        /// log entry is posted.
        /// </summary>
        public void TableCreate()
        {

            StringBuilder sb = new StringBuilder();


            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception Excp)
            {
                Console.Write(" Error info:" + Excp.Message);
            }
        }
        public void ImamChildInsert()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                // Posted only after ExecuteSqlStatement returns without throwing; an exception
                // skips this and posts status 0 below.
                SharedModify.PostModifyLog("sp_ImamChildInsert", 1, "Success", "api/HMIS/IMAMChildAdmissionInsert", 560);
            }
            catch (Exception Excp)
            {
                Console.Write("Error info:" + Excp.Message);
                SharedModify.PostModifyLog("sp_ImamChildInsert", 0, Excp.Message, "api/HMIS/IMAMChildAdmissionInsert", 560);
            }
        }
        public void ImamChildGet()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_ImamChildGet", 1, "Success", "api/HMIS/IMAMChildAdmissionGet", 560);
            }
            catch (Exception Excp)
            {
                Console.Write("Error info:" + Excp.Message);
                SharedModify.PostModifyLog("sp_ImamChildGet", 0, Excp.Message, "api/HMIS/IMAMChildAdmissionGet", 560);
            }
        }

        /// <summary>
        /// Follows the same execute-then-log pattern, logging under a different API route name.
        /// </summary>
        public void ImamChildDetailsInsert() 
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_ImamChildDetailsInsert", 1, "Success", "api/HMIS/ChildVaccineandDischargeInsert", 560);
            }
            catch (Exception Excp)
            {
                Console.Write("Error info:" + Excp.Message);
                SharedModify.PostModifyLog("sp_ImamChildDetailsInsert", 0, Excp.Message, "api/HMIS/ChildVaccineandDischargeInsert", 560);
            }
        }


    }
}
