/*
 * Installs sp_AdjustmentStockList, a report procedure that lists stock adjustment rows from
 * adjrec, joined to drug and calendar, for a date range. DropProc deletes any procedure whose name
 * contains that text, and AdjustmentStockListReport then creates it, so they run in that order.
 * The procedure first collects the distinct adjustment types that pass the filters through a
 * cursor. It then copies each type's rows into a temp table and returns that table as one result
 * set. Only the create outcome is logged through SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment.PurchaseAdjustmentRegister.Adjustment
{
    public class AdjustmentStockListModify
    {
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_AdjustmentStockList%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_AdjustmentStockList   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }


        public void AdjustmentStockListReport()
        {
            StringBuilder sb = new StringBuilder();
            // @firm or @compcode of 0 means no filter on that column, and @type of 'All' means
            // every type; any other value must match exactly. BETWEEN makes both @init and @final
            // inclusive.
            sb.Append("  create PROCEDURE sp_AdjustmentStockList  @init datetime , @final datetime,@firm int ,@compcode int,@type varchar(10)   ");
            sb.Append("  AS  ");
            sb.Append("  BEGIN  ");
            sb.Append("    ");
            // The column order here must match the SELECT list in the loop, because that INSERT
            // gives no column list.
            sb.Append("      CREATE TABLE #TempResults  ");
            sb.Append("      (      ");
            sb.Append("  \t\ttype varchar(10),  ");
            sb.Append("  \t\tcompcode int,  ");
            sb.Append("          md_code int,  ");
            sb.Append("          batch VARCHAR(50),  ");
            sb.Append("          exp_date DATETIME,  ");
            sb.Append("          qty INT,  ");
            sb.Append("          rate numeric(16, 2),  ");
            sb.Append("          c_price numeric(16, 4),  ");
            sb.Append("          ddate DATETIME,  ");
            sb.Append("          inv_no VARCHAR(11),  ");
            sb.Append("          prodname VARCHAR(50),  ");
            sb.Append("          bs_date varchar(10)  ");
            sb.Append("    ");
            sb.Append("      )  ");
            sb.Append("    ");
            sb.Append("      DECLARE @TypeValue VARCHAR(20)  ");
            sb.Append("    ");
            // GROUP BY yields one cursor row per distinct type, and the join to calendar drops
            // adjustments whose date has no matching ad_date.
            sb.Append("      DECLARE TypeCursor CURSOR FOR  ");
            sb.Append("      SELECT a.type   ");
            sb.Append("      FROM adjrec a, drug b, calendar c    ");
            sb.Append("      WHERE a.md_code = b.md_code   ");
            sb.Append("      and  ");
            sb.Append("      a.firm=case when @firm=0 then a.firm else @firm end    ");
            sb.Append("      and a.ddate between @init and @final  ");
            sb.Append(" \t and b.compcode=case when @compcode=0 then b.compcode else @compcode end ");
            sb.Append(" \t  and A.type=case when @type='All' then a.type else @type end  ");
            sb.Append("      AND a.ddate = c.ad_date   ");
            sb.Append("      GROUP BY a.type  ");
            sb.Append("    ");
            sb.Append("      OPEN TypeCursor  ");
            sb.Append("    ");
            sb.Append("      FETCH NEXT FROM TypeCursor INTO @TypeValue  ");
            sb.Append("    ");
            // @@FETCH_STATUS turns nonzero after the last type and ends the loop. When no type
            // matches, the loop never runs and the caller gets an empty result set with the temp
            // table's columns.
            sb.Append("      WHILE @@FETCH_STATUS = 0  ");
            sb.Append("      BEGIN  ");
            sb.Append("    ");
            // The per-type insert repeats the firm, company and date filters but not the @type
            // filter, which already reached it through @TypeValue.
            sb.Append("          INSERT INTO #TempResults  ");
            sb.Append("          SELECT a.type, b.compcode,a.md_code, a.batch, a.exp_date, a.qty, a.rate, a.c_price, a.ddate, a.inv_no, b.prodname, c.bs_date  ");
            sb.Append("          FROM adjrec a, drug b, calendar c   ");
            sb.Append("          WHERE a.md_code = b.md_code   ");
            sb.Append("          AND a.firm=case when @firm=0 then a.firm else @firm end    ");
            sb.Append("          and b.compcode=case when @compcode=0 then b.compcode else @compcode end   ");
            sb.Append("          and a.ddate between @init and @final  ");
            sb.Append("          AND a.type = @TypeValue   ");
            sb.Append("          AND a.ddate = c.ad_date  ");
            sb.Append("    ");
            sb.Append("          FETCH NEXT FROM TypeCursor INTO @TypeValue  ");
            sb.Append("      END  ");
            sb.Append("    ");
            sb.Append("      CLOSE TypeCursor  ");
            sb.Append("      DEALLOCATE TypeCursor  ");
            sb.Append("    ");
            sb.Append("    ");
            // Every type's rows sit in the one temp table, so the caller receives a single
            // combined result set rather than one per type.
            sb.Append("      SELECT * FROM #TempResults  ");
            sb.Append("    ");
            sb.Append("    ");
            sb.Append("      DROP TABLE #TempResults  ");
            sb.Append("  END  ");
            sb.Append("  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_AdjustmentStockList", 1, "Success", "api/AdjustmentStockListReport", 824);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

                // A failed create is logged with status 0 and the exception message instead of
                // being rethrown.
                SharedModify.PostModifyLog("sp_AdjustmentStockList", 0, ex.Message, "api/AdjustmentStockListReport", 824);
            }
        }
    }
}
