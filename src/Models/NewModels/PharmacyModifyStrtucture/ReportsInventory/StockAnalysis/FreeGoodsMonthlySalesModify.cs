/*
 * Installs a SQL Server stored procedure that reports free goods given on sales, totalled per
 * month and product. DropProc removes any earlier copy and FreeGoodsMonthlySalesList then creates
 * it. They must run in that order because CREATE PROC fails while a procedure of that name still
 * exists. A failed drop is only written to the console, while a failed create is also written to
 * the modify log with status 0.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.ReportsInventory.StockAnalysis
{
    public class FreeGoodsMonthlySalesModify
    {

        public void DropProc()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" if exists (select name from sys.procedures ");
            strSql.Append(" where (name like '%sp_FreeGoodsMonthlySalesList%' ) ");
            strSql.Append(" ) ");
            strSql.Append(" begin ");
            strSql.Append(" drop proc sp_FreeGoodsMonthlySalesList   ");
            strSql.Append(" end ");
            
            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString(), null);
            }
            catch (Exception e)
            {
                System.Console.Write("Error info:" + e.Message);
            }
        }

        public void FreeGoodsMonthlySalesList()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("  CREATE proc  sp_FreeGoodsMonthlySalesList @init datetime,@final datetime,@firm int,@compcode int    ");
            strSql.Append("  as   ");
            strSql.Append("  begin   ");
            // free_value multiplies each line's free quantity by its i_price before summing, so 5
            // free units at 20 and 3 at 10 give 130. The month key is the first seven characters
            // of the calendar's bs_date text.
            strSql.Append("  select substring(b.bs_date,1,7) as ddate , a.md_code, c.prodname, sum(a.free) as free_qty, sum(a.free*a.i_price)  as free_value    ");
            strSql.Append("  from  salrec a left join calendar b on a.ddate=b.ad_date left join drug c on a.md_code=c.md_code    ");
            strSql.Append("  where a.free>0    ");
            // Rows without free quantity are skipped and both date ends are inclusive. Because
            // c.compcode is tested in WHERE, sales lines with no matching drug row are dropped
            // despite the left join.
            strSql.Append("  and a.firm=@firm and a.ddate between @init and @final  and c.compcode=@compcode    ");
            // The result has one row per product per month.
            strSql.Append("  group by substring(b.bs_date,1,7), a.md_code, c.prodname   ");
            strSql.Append("  order by substring(b.bs_date,1,7), c.prodname    ");
            strSql.Append("  END  ");
            

            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString(), null);
                SharedModify.PostModifyLog("sp_FreeGoodsMonthlySalesList", 1, "Success", "api/FreeGoodsMonthlySalesList", 957);
            }
            catch (Exception e)
            {

                System.Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_FreeGoodsMonthlySalesList", 0, e.Message, "api/FreeGoodsMonthlySalesList", 957);
            }

        }

    }
}
