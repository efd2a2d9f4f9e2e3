/*
 * Puts the holiday-calendar procedures into SQL Server for the Holidays table: a date-range
 * lookup, an insert and an update. DropProc has to be called first, because the create methods
 * issue plain CREATE PROC statements, which fail if the procedure already exists. Each create
 * method runs its SQL through DapperHelper.ExecuteSqlStatement. It then logs the outcome with
 * SharedModify.PostModifyLog, status 1 on success and status 0 with the exception message on
 * failure.
 */
using System;
using System.Text;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;

namespace belmedor.api.Belmedor.Models.NewModels.AttendanceModifyStructure.Catalogue
{
    public class HolidaySetupModify
    {
        /// <summary>
        /// Removes the three holiday procedures, each under its own try. A failed drop is only
        /// written to the console, and the remaining drops still run.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sqlCommand = new StringBuilder();
            sqlCommand.Append("  if exists (select name from sys.procedures  ");
            sqlCommand.Append("  where (name like '%sp_HolidaySelect%' )  ");
            sqlCommand.Append("  )  ");
            sqlCommand.Append("  begin  ");
            sqlCommand.Append("  drop proc sp_HolidaySelect   ");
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
            sqlCommand.Append("  where (name like '%sp_HolidayInsert%' )  ");
            sqlCommand.Append("  )  ");
            sqlCommand.Append("  begin  ");
            sqlCommand.Append("  drop proc sp_HolidayInsert   ");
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
            sqlCommand.Append("  where (name like '%sp_HolidayUpdate%' )  ");
            sqlCommand.Append("  )  ");
            sqlCommand.Append("  begin  ");
            sqlCommand.Append("  drop proc sp_HolidayUpdate   ");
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
        /// Creates a lookup procedure that returns the holidays between two datetimes, together
        /// with the matching bs_date from the calendar table.
        /// </summary>
        public void HolidaySelect()
        {
            StringBuilder sqlCommand = new StringBuilder();
            sqlCommand.Append(" \r\n");
            sqlCommand.Append("                        create proc sp_HolidaySelect @init datetime ,@final datetime\r\n");
            sqlCommand.Append("                        as\r\n");
            sqlCommand.Append("                        begin\r\n");
            // The left join keeps holidays that have no calendar row with exactly the same
            // ad_date. Those rows come back with bs_date as NULL.
            sqlCommand.Append("                        SELECT a.*, b.bs_date FROM HOLIDAYS a left join calendar b on a.ddate=b.ad_date\r\n");
            // BETWEEN includes both ends. If @init is later than @final, no rows match. A time
            // part on @final leaves out holidays stored later on that same day.
            sqlCommand.Append("                        where ddate between @init and @final\r\n");
            sqlCommand.Append("                        end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand.ToString());
                SharedModify.PostModifyLog("sp_HolidaySelect", 1, "Success", "api/HolidaySelect", 306);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_HolidaySelect", 0, ex.Message, "api/HolidaySelect", 306);
            }
        }

        /// <summary>
        /// Creates the insert procedure for a holiday. The procedure computes the new row's sn
        /// itself.
        /// </summary>
        public void HolidayInsert()
        {
            StringBuilder sqlCommand = new StringBuilder();
            sqlCommand.Append(" \r\n");
            sqlCommand.Append("                    create proc sp_HolidayInsert  @sn int , @ddate datetime , @remarks varchar(100), @type varchar(15)\r\n");
            sqlCommand.Append("                    as\r\n");
            sqlCommand.Append("                    begin\r\n");
            sqlCommand.Append("                    begin try \r\n");
            sqlCommand.Append("                    \t\t\tbegin transaction \r\n");
            sqlCommand.Append("                    declare @max_sn int \r\n");
            // The new sn is the largest sn in Holidays plus one. With sn 4 as the highest, the new
            // holiday gets 5. An empty table gives isnull(NULL, 0) + 1, which is 1.
            sqlCommand.Append("                    select @max_sn=isnull(max(sn),0)+1 from Holidays\r\n");
            sqlCommand.Append("                    Insert Into  Holidays (sn, Ddate, RemarKs, Type ) Values (@max_sn, @ddate, @remarks, @type )\r\n");
            sqlCommand.Append("                    commit transaction\r\n");
            sqlCommand.Append("                    end try \r\n");
            sqlCommand.Append("                    \tbegin catch \r\n");
            sqlCommand.Append("                    \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n");
            sqlCommand.Append("                    \tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n");
            // Raising the caught message before the rollback is fine here: a severity-16 raiserror
            // does not stop the catch block, so the rollback on the next line still runs.
            sqlCommand.Append("                        raiserror(@err_msg,16,1)\r\n");
            sqlCommand.Append("                    \trollback transaction\r\n");
            sqlCommand.Append("                    end catch\r\n");
            sqlCommand.Append("                    end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand.ToString());
                SharedModify.PostModifyLog("sp_HolidayInsert", 1, "Success", "api/HolidayInsert", 306);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_HolidayInsert", 0, ex.Message, "api/HolidayInsert", 306);
            }
        }

        /// <summary>
        /// Creates the update procedure, which rewrites a holiday's date, remarks and type by its
        /// sn.
        /// </summary>
        public void HolidayUpdate()
        {
            StringBuilder sqlCommand = new StringBuilder();
            sqlCommand.Append(" \r\n");
            sqlCommand.Append("                            create proc sp_HolidayUpdate  @sn int , @ddate datetime , @remarks varchar(100), @type varchar(15)\r\n");
            sqlCommand.Append("                            as\r\n");
            sqlCommand.Append("                            begin\r\n");
            sqlCommand.Append("                            begin try \r\n");
            sqlCommand.Append("                            \t\t\tbegin transaction \r\n");
            sqlCommand.Append("                            \r\n");
            // The sn itself is never changed. An sn that matches no row updates nothing and
            // commits without an error.
            sqlCommand.Append("                            Update Holidays set ddate=@ddate, remarks=@remarks, type=@type where sn=@sn\r\n");
            sqlCommand.Append("                            \r\n");
            sqlCommand.Append("                            \r\n");
            sqlCommand.Append("                            commit transaction\r\n");
            sqlCommand.Append("                            end try \r\n");
            sqlCommand.Append("                            \tbegin catch \r\n");
            sqlCommand.Append("                            \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n");
            sqlCommand.Append("                            \tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n");
            sqlCommand.Append("                                raiserror(@err_msg,16,1)\r\n");
            sqlCommand.Append("                            \trollback transaction\r\n");
            sqlCommand.Append("                            end catch\r\n");
            sqlCommand.Append("                            end\r\n");
            sqlCommand.Append("                             ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlCommand.ToString());
                SharedModify.PostModifyLog("sp_HolidayUpdate", 1, "Success", "api/HolidayUpdate", 306);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_HolidayUpdate", 0, ex.Message, "api/HolidayUpdate", 306);
            }
        }
    }
}
