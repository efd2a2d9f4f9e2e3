/*
 * Installs sp_DashBoard, a procedure that returns one summary row for a date: registration counts
 * and billing totals for that date, plus bed totals taken from the whole bedrack table. DropProc
 * must run first, because CREATE fails if sp_DashBoard already exists. DashBoard logs the outcome
 * with SharedModify.PostModifyLog, status 1 on success or 0 with the message. Every exception is
 * caught and printed to the console.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.DashboardModifyStructure
{
    public class DashboardModify
    {
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            // The if exists guard lets the drop run on a database that has no sp_DashBoard yet
            // without raising an error.
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_DashBoard%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_DashBoard   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            
        }

        public void DashBoard()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("     ");
            sb.Append("  CREATE  proc sp_DashBoard @ddate datetime     ");
            sb.Append("  as     ");
            sb.Append("  begin     ");
            sb.Append("  SELECT     ");
            // NEW, OLD and ER are cast to int before summing, so flags of 1, 0 and 1 on three rows
            // give 2. SUM over no matching rows returns NULL, not 0.
            sb.Append("      (SELECT SUM(CAST(NEW AS INT)) FROM registration WHERE ddate = @ddate) AS NewCount,     ");
            sb.Append("      (SELECT SUM(CAST(OLD AS INT)) FROM registration WHERE ddate = @ddate) AS OldCount,     ");
            sb.Append("      (SELECT SUM(CAST(ER AS INT)) FROM registration WHERE ddate = @ddate) AS ERCount,     ");
            // COUNT returns 0 when no bill matches the date, while Paid and Due, being SUMs, come
            // back NULL in that case.
            sb.Append("      (SELECT COUNT(inv_no) FROM opdbill WHERE ddate = @ddate) AS TotalInvoice,     ");
            sb.Append("      (SELECT SUM(paid) FROM opdbill WHERE ddate = @ddate) AS Paid,     ");
            sb.Append("      (SELECT SUM(due) FROM opdbill WHERE ddate = @ddate) AS Due,     ");
            // The bed counts ignore @ddate and reflect bedrack when the procedure runs. A bed
            // whose remarkstype is not exactly 'Vacant', 'Occupied' or 'Inactive' counts only in
            // TotalBed.
            sb.Append("   (select count(*)  from bedrack) as TotalBed,     ");
            sb.Append("   (  select count(*) from bedrack where remarkstype='Vacant')  AS VacantCount,     ");
            sb.Append("   (  select count(*) from bedrack where remarkstype='Occupied')  AS OccupiedCount,     ");
            sb.Append("    (  select count(*) from bedrack where remarkstype='Inactive')  AS Inactive     ");
            sb.Append("   ;     ");
            sb.Append("   end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_DashBoard", 1, "Success", "api/DashBoard", 243);
            }
            catch (Exception ex )
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DashBoard", 0, ex.Message, "api/DashBoard", 243);
            }
            
        }


    }
}
