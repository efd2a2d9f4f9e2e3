/*
 * Installs three stored procedures over the dashain_overtime table: a select for a date range, an
 * insert and a delete keyed on the date. DropProc removes any existing copies and must run before
 * the three create methods, because a create proc statement fails while a procedure of that name
 * already exists. Each create method runs its script through DapperHelper.ExecuteSqlStatement and
 * then calls PostModifyLog: with 1 and "Success" when the script runs, or with 0 and the exception
 * message when it throws. DropProc only writes its failures to the console.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;
using static belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify;

namespace belmedor.api.Belmedor.Models.NewModels.AttendanceModifyStructure.Catalogue
{
    public class DashainOvertimeDateModify
    {
        /// <summary>
        /// Each drop runs as its own batch inside its own try block, so a failure on one procedure
        /// is printed and the remaining drops are still attempted.
        /// </summary>
        public void DropProc()
        {
            // The existence check on sys.procedures makes the drop do nothing on a database where
            // the procedure is absent, instead of raising an error.
            StringBuilder sb = new StringBuilder();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_DashainOvertimeDateSelect%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_DashainOvertimeDateSelect   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null,null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }


            // Clear empties the builder so the next script does not carry the previous one's text.
            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_DashainOvertimeDateInsert%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_DashainOvertimeDateInsert   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null,null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_DashainOvertimeDateDelete%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_DashainOvertimeDateDelete   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null,null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }


        public void DashainOvertimeDateSelect()
        {
            StringBuilder sb = new StringBuilder();
            // The left join keeps dates that have no calendar row; for those dates bs_date comes
            // back as NULL and the date is still returned.
            sb.Append(" create proc sp_DashainOvertimeDateSelect @init datetime, @final datetime\r\n                        as\r\n                        begin\r\n                         select a.ddate, b.bs_date \r\n                         from dashain_overtime a left join calendar b on a.ddate=b.ad_date where a.ddate between @init and @final\r\n                        end\r\n                         ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null,null);
                // Reached only when the create script ran without throwing; a throw skips this and
                // the catch block logs status 0 with the exception text.
                PostModifyLog("sp_DashainOvertimeDateSelect", 1, "Success", "api/DashainOvertimeDateSelect", 306);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                PostModifyLog("sp_DashainOvertimeDateSelect", 0, ex.Message, "api/DashainOvertimeDateSelect", 306);
            }
        }

        public void DashainOvertimeDateInsert()
        {
            StringBuilder sb = new StringBuilder();
            // Inside the procedure, an insert error moves control to the catch block, which raises
            // the error message again at severity 16 and then rolls back the open transaction, so
            // the caller sees the failure and no partial row remains.
            sb.Append(" \r\n                        create proc sp_DashainOvertimeDateInsert @ddate datetime\r\n                        as\r\n                        begin\r\n                        begin try \r\n                        \t\t\tbegin transaction \r\n                        insert into dashain_overtime (ddate) values (@ddate)\r\n                        commit transaction\r\n                        end try \r\n                        \tbegin catch \r\n                        \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n                        \tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n                            raiserror(@err_msg,16,1)\r\n                        \trollback transaction\r\n                        end catch\r\n                        end\r\n                         ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null,null);
                PostModifyLog("sp_DashainOvertimeDateInsert", 1, "Success", "api/DashainOvertimeDateInsert", 306);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                PostModifyLog("sp_DashainOvertimeDateInsert", 0, ex.Message, "api/DashainOvertimeDateInsert", 306);
            }
        }

        public void DashainOvertimeDateDelete()
        {
            StringBuilder sb = new StringBuilder();
            // Uses the same try/catch pattern as the insert procedure: errors are re-raised at
            // severity 16 and the transaction is rolled back.
            sb.Append(" \r\n                        create proc sp_DashainOvertimeDateDelete @ddate datetime\r\n                        as\r\n                        begin\r\n                        begin try \r\n                        \t\t\tbegin transaction \r\n                        delete from dashain_overtime\r\n                         where ddate=@ddate\r\n                        \r\n                        commit transaction\r\n                        end try \r\n                        \tbegin catch \r\n                        \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n                        \tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n                            raiserror(@err_msg,16,1)\r\n                        \trollback transaction\r\n                        end catch\r\n                        end\r\n                         ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null,null);
                PostModifyLog("sp_DashainOvertimeDateDelete", 1, "Success", "api/DashainOvertimeDateDelete", 306);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                PostModifyLog("sp_DashainOvertimeDateDelete", 0, ex.Message, "api/DashainOvertimeDateDelete", 306);
            }
        }
    }
}
