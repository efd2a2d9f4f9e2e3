/*
 * Builds and installs a stored procedure that ranks products by total quantity moved through sales
 * records within a date range, largest first. DropProc removes any existing copy first, because
 * the CREATE in MaximumSalesReport fails if the name already exists. Both methods send raw T-SQL
 * through DapperHelper.ExecuteSqlStatement and write any exception to the console. Only the create
 * step reports its outcome to SharedModify.PostModifyLog.
 */
namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.ReportsInventory
{
    using belmedor.api.Belmedor.Helpers;
    using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
    using System;
    using System.Text;
    
    public class MaximumSalesModify
    {
        /// <summary>
        /// Skips the drop when no match exists, so it can run on a fresh database. A failure is
        /// written to the console only.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();

            // LIKE with wildcards on both sides matches any procedure whose name contains this
            // text, but only the exact name is dropped.
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_MaximumSalesReport%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_MaximumSalesReport   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }
        }


        public void MaximumSalesReport()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("    ");
            sb.Append("   create proc sp_MaximumSalesReport @init datetime, @final datetime   ");
            sb.Append(" as   ");
            sb.Append(" begin   ");
            // Free units are added to sold units before summing, so each row is the total quantity
            // per product code and name, cast to two decimals.
            sb.Append(" select a.md_code, b.prodname as Particular, cast(sum(a.qty+a.free) as numeric(16, 2)) as Quantity   ");
            sb.Append(" from salrec a, drug b   ");
            sb.Append(" where a.md_code=b.md_code   ");
            // BETWEEN includes both ends and compares full datetime values, time of day included.
            sb.Append(" and a.ddate between @init and @final   ");
            sb.Append(" group by a.md_code, b.prodname   ");
            sb.Append(" order by Quantity desc   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                // Status 1 with "Success" on creation, status 0 with the exception text otherwise,
                // both tagged with the same route and menu entry.
                SharedModify.PostModifyLog("sp_MaximumSalesReport", 1, "Success", "api/MaximumSalesReport", SharedModify.WebMenuForm.MaximumSales);

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_MaximumSalesReport", 0, e.Message, "api/MaximumSalesReport", SharedModify.WebMenuForm.MaximumSales);

            }
        }





    }
}
