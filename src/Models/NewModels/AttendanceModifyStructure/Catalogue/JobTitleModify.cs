/*
 * Puts the job-title catalogue procedures into SQL Server for the jobtitle table: search, insert
 * and update. DropProc has to run before the create methods, since each one sends a plain CREATE
 * PROCEDURE, which fails when the name is already taken. The SQL is run by
 * DapperHelper.ExecuteSqlStatement. Each create method then reports status 1 with "Success", or
 * status 0 with the exception message, through SharedModify.PostModifyLog.
 */
using System;
using System.Text;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;

namespace belmedor.api.Belmedor.Models.NewModels.AttendanceModifyStructure.Catalogue
{
    public class JobTitleModify
    {
        /// <summary>
        /// Removes the three job-title procedures. Each drop has its own try, and its failure only
        /// goes to the console.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sqlCommand = new StringBuilder();
            sqlCommand.Append("  if exists (select name from sys.procedures  ");
            sqlCommand.Append("  where (name like '%sp_JobTitleSelect%' )  ");
            sqlCommand.Append("  )  ");
            sqlCommand.Append("  begin  ");
            sqlCommand.Append("  drop proc sp_JobTitleSelect   ");
            sqlCommand.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand.ToString());
            }
            catch (Exception ex)
            {
                System.Console.Write(" Error info:" + ex.Message);
            }
            sqlCommand.Clear();
            sqlCommand.Append("  if exists (select name from sys.procedures  ");
            sqlCommand.Append("  where (name like '%sp_JobTitleInsert%' )  ");
            sqlCommand.Append("  )  ");
            sqlCommand.Append("  begin  ");
            sqlCommand.Append("  drop proc sp_JobTitleInsert   ");
            sqlCommand.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand.ToString());
            }
            catch (Exception ex)
            {
                System.Console.Write(" Error info:" + ex.Message);
            }
            sqlCommand.Clear();
            sqlCommand.Append("  if exists (select name from sys.procedures  ");
            sqlCommand.Append("  where (name like '%sp_JobTitleUpdate%' )  ");
            sqlCommand.Append("  )  ");
            sqlCommand.Append("  begin  ");
            sqlCommand.Append("  drop proc sp_JobTitleUpdate   ");
            sqlCommand.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand.ToString());
            }
            catch (Exception ex)
            {
                System.Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates a search procedure that returns every column of the JobTitle rows whose title
        /// contains the search text.
        /// </summary>
        public void JobTitleSelect()
        {
            StringBuilder sqlCommand = new StringBuilder();
            sqlCommand.Append(" \r\n");
            sqlCommand.Append("                        create procedure sp_JobTitleSelect @search varchar(50)\r\n");
            sqlCommand.Append("                        as\r\n");
            sqlCommand.Append("                        begin\r\n");
            sqlCommand.Append("                        select * from JobTitle \r\n");
            // The search text is wrapped in wildcards. An empty @search matches every non-NULL
            // title, and a NULL @search makes the pattern NULL under default settings, so it
            // matches none.
            sqlCommand.Append("                        where JobTitle like '%'+@search+'%'\r\n");
            sqlCommand.Append("                        end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand.ToString());
                SharedModify.PostModifyLog("sp_JobTitleSelect", 1, "Success", "api/JobTitleSelect", 306);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_JobTitleSelect", 0, ex.Message, "api/JobTitleSelect", 306);
            }
        }

        /// <summary>
        /// Creates the insert procedure, which gives the new title the next job_code and stores the
        /// title text.
        /// </summary>
        public void JobTitleInsert()
        {
            StringBuilder sqlCommand = new StringBuilder();
            sqlCommand.Append(" \r\n");
            sqlCommand.Append("                        create proc sp_JobTitleInsert @job_code int,  @jobtitle varchar(50)\r\n");
            sqlCommand.Append("                        as\r\n");
            sqlCommand.Append("                        begin\r\n");
            sqlCommand.Append("                        begin try \r\n");
            sqlCommand.Append("                        \t\t\tbegin transaction \r\n");
            sqlCommand.Append("                        \r\n");
            sqlCommand.Append("                        declare @max_job_code int\r\n");
            // The next job_code is the highest existing code plus one. With codes 1 to 9 present,
            // the new title gets 10. With no rows, isnull turns the NULL maximum into 0, so the
            // first code is 1.
            sqlCommand.Append("                        select @max_job_code= isnull(max(job_code),0)+1 from jobtitle\r\n");
            sqlCommand.Append("                        Insert into jobtitle (job_code, jobtitle) values (@max_job_code, @jobtitle )\r\n");
            sqlCommand.Append("                        \r\n");
            sqlCommand.Append("                        commit transaction\r\n");
            sqlCommand.Append("                        end try \r\n");
            sqlCommand.Append("                        \tbegin catch \r\n");
            sqlCommand.Append("                        \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n");
            sqlCommand.Append("                        \tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n");
            // The caught message is raised again at severity 16 so the caller gets the original
            // text. That severity does not stop the catch block, so the rollback after it still
            // runs.
            sqlCommand.Append("                            raiserror(@err_msg,16,1)\r\n");
            sqlCommand.Append("                        \trollback transaction\r\n");
            sqlCommand.Append("                        end catch\r\n");
            sqlCommand.Append("                        end\r\n");
            sqlCommand.Append("                         ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand.ToString());
                SharedModify.PostModifyLog("sp_JobTitleInsert", 1, "Success", "api/JobTitleInsert", 306);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_JobTitleInsert", 0, ex.Message, "api/JobTitleInsert", 306);
            }
        }

        /// <summary>
        /// Creates the update procedure, which renames the job title that has the given job_code.
        /// </summary>
        public void JobTitleUpdate()
        {
            StringBuilder sqlCommand = new StringBuilder();
            sqlCommand.Append(" \r\n");
            sqlCommand.Append("                        create proc sp_JobTitleUpdate @job_code int,  @jobtitle varchar(50)\r\n");
            sqlCommand.Append("                        as\r\n");
            sqlCommand.Append("                        begin\r\n");
            sqlCommand.Append("                        begin try \r\n");
            sqlCommand.Append("                        \t\t\tbegin transaction \r\n");
            // Only the title text changes. A job_code with no row updates nothing, and the
            // transaction still commits without an error.
            sqlCommand.Append("                        update jobtitle set jobtitle=@jobtitle where job_code=@job_code \r\n");
            sqlCommand.Append("                        \r\n");
            sqlCommand.Append("                        commit transaction\r\n");
            sqlCommand.Append("                        end try \r\n");
            sqlCommand.Append("                        \tbegin catch \r\n");
            sqlCommand.Append("                        \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n");
            sqlCommand.Append("                        \tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n");
            sqlCommand.Append("                            raiserror(@err_msg,16,1)\r\n");
            sqlCommand.Append("                        \trollback transaction\r\n");
            sqlCommand.Append("                        end catch\r\n");
            sqlCommand.Append("                        end ");
            try
            {
                // The success entry is written only if the CREATE statement ran without an
                // exception. Otherwise the catch writes a status-0 entry that carries the
                // exception message.
                DapperHelper.ExecuteSqlStatement(sqlCommand.ToString());
                SharedModify.PostModifyLog("sp_JobTitleUpdate", 1, "Success", "api/JobTitleUpdate", 306);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_JobTitleUpdate", 0, ex.Message, "api/JobTitleUpdate", 306);
            }
        }
    }
}
