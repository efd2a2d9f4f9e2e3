/*
 * Recreates two T-SQL reporting procedures for a date range and firm: sp_ProductWiseSalesSummary,
 * with one row per drug, and sp_ProductWiseSalesSum, with a single row of totals. DropProc has to
 * run before the two create methods, since create fails when a procedure with that name already
 * exists. Both procedures count sales from salrec at (qty+free)*rate. They subtract salretu
 * returns not listed in expbrk and the value of expbrk rows. Each create method logs status 1 or 0
 * through SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment
{
    public class ProductwiseSalesModify
    {
        /// <summary>
        /// Both drops use LIKE substring checks followed by an exact drop proc. Errors are only
        /// written to the console and never logged through SharedModify.
        /// </summary>
        public void DropProc()
        {
            StringBuilder DropProcedure = new StringBuilder();

            DropProcedure.Append(" if exists (select name from sys.procedures ");
            DropProcedure.Append(" where (name like '%sp_ProductWiseSalesSummary%' ) ");
            DropProcedure.Append(" ) ");
            DropProcedure.Append(" begin ");
            DropProcedure.Append(" drop proc sp_ProductWiseSalesSummary   ");
            DropProcedure.Append(" end ");

            try
            {
                DapperHelper
                    .ExecuteSqlStatement(DropProcedure.ToString(), null, null);
            }
            catch (Exception EX)
            {
                Console.Write("Error info:" + EX.Message);
            }

            // The pattern '%sp_ProductWiseSalesSum%' also matches sp_ProductWiseSalesSummary.
            // Dropping that procedure first keeps it from satisfying this check, which would
            // otherwise try to drop a missing procedure and raise an error that lands in the
            // catch.
            DropProcedure.Clear();
            DropProcedure.Append(" if exists (select name from sys.procedures ");
            DropProcedure.Append(" where (name like '%sp_ProductWiseSalesSum%' ) ");
            DropProcedure.Append(" ) ");
            DropProcedure.Append(" begin ");
            DropProcedure.Append(" drop proc sp_ProductWiseSalesSum   ");
            DropProcedure.Append(" end ");

            try
            {
                DapperHelper
                    .ExecuteSqlStatement(DropProcedure.ToString(), null, null);
            }
            catch (Exception EX)
            {
                Console.Write("Error info:" + EX.Message);
            }

        }

        public void ProductWiseSalesSummary()
        {
            StringBuilder SPProductWiseSales = new StringBuilder();
            SPProductWiseSales.Append(" create proc sp_ProductWiseSalesSummary @init datetime, @final datetime, @firm int   ");
            SPProductWiseSales.Append(" as   ");
            SPProductWiseSales.Append(" begin   ");
            // Each money column is a correlated subquery on c.md_code wrapped in isnull. A drug
            // with sales but no returns therefore shows 0 for salretu rather than NULL.
            SPProductWiseSales.Append(" select c.md_code as compcode, c.prodname as compname,   ");
            SPProductWiseSales.Append(" isnull(( select sum((a.qty+a.free)*rate) as amount   ");
            SPProductWiseSales.Append(" from salrec a   ");
            // A @firm of 0 matches rows of every firm; otherwise rows must equal @firm.
            SPProductWiseSales.Append(" where a.md_code=c.md_code and a.ddate between @init and @final and a.firm=case when @firm=0 then a.firm else @firm end   ");
            SPProductWiseSales.Append(" ),0) as Sales,   ");

            SPProductWiseSales.Append(" isnull(( select sum((a.qty+a.free)*rate) as amount   ");
            SPProductWiseSales.Append(" from salretu a    ");
            SPProductWiseSales.Append(" where a.md_code=c.md_code   ");
            SPProductWiseSales.Append(" and a.ddate between @init and @final  and a.firm=case when @firm=0 then a.firm else @firm end   ");
            // Return invoices that also appear in expbrk for the same range and firm are skipped.
            // Those goods are then subtracted once, through salretuexp, and not again as an
            // ordinary return.
            SPProductWiseSales.Append(" and a.inv_no not in (select inv_no from expbrk where  ddate between @init and @final  and firm=case when @firm=0 then firm else @firm end  )   ");
            SPProductWiseSales.Append(" ),0) as salretu,   ");

            // The cc share is removed from the line value. For qty 2, rate 110 and cc 10 the
            // amount is 220 - 220*10/110 = 200. Only expbrk rows with qty>0 count here.
            SPProductWiseSales.Append(" cast(isnull(( select sum( (a.qty*rate)-(a.qty*rate*cc/(100+CC) ) ) as amount   ");
            SPProductWiseSales.Append(" from expbrk a    ");
            SPProductWiseSales.Append(" where a.md_code=c.md_code   ");
            SPProductWiseSales.Append(" and a.ddate between @init and @final  and a.firm=case when @firm=0 then a.firm else @firm end and a.qty>0   ");
            SPProductWiseSales.Append(" ),0) as numeric(16, 2)) as salretuexp,   ");



            // Net repeats the three subqueries instead of reusing Sales, salretu and salretuexp,
            // because a select list cannot refer to its own aliases. For Sales 500, salretu 100
            // and salretuexp 200 the result is 200.
            SPProductWiseSales.Append(" cast((isnull(( select sum((a.qty+a.free)*rate) as amount   ");
            SPProductWiseSales.Append(" from salrec a    ");
            SPProductWiseSales.Append(" where a.md_code=c.md_code and a.ddate between @init and @final  and a.firm=case when @firm=0 then a.firm else @firm end   ");
            SPProductWiseSales.Append(" ),0)) - isnull(( select sum((a.qty+a.free)*rate) as amount from salretu a    ");
            SPProductWiseSales.Append(" where a.md_code=c.md_code   ");
            SPProductWiseSales.Append(" and a.ddate between @init and @final  and a.firm=case when @firm=0 then a.firm else @firm end   ");
            SPProductWiseSales.Append(" and a.inv_no not in (select inv_no from expbrk where  ddate between @init and @final  and firm=case when @firm=0 then firm else @firm end )   ");
            SPProductWiseSales.Append(" ),0)   ");
            SPProductWiseSales.Append(" -   ");
            SPProductWiseSales.Append(" isnull(( select sum( (a.qty*rate)-(a.qty*rate*cc/(100+CC))) as amount   ");
            SPProductWiseSales.Append(" from expbrk a    ");
            SPProductWiseSales.Append(" where a.md_code=c.md_code   ");
            SPProductWiseSales.Append(" and a.ddate between @init and @final  and a.firm=case when @firm=0 then a.firm else @firm end and a.qty>0),0) as numeric(16, 2)) as Net"); ;
            // Drugs are listed only if they have salrec or salretu rows in the range for the firm.
            // A drug with only expbrk rows in the range does not appear.
            SPProductWiseSales.Append(" from drug c where   ");
            SPProductWiseSales.Append(" (c.md_code in (select md_code from salrec where ddate between @init and @final  and firm=case when @firm=0 then firm else @firm end )   ");
            SPProductWiseSales.Append(" or   ");
            SPProductWiseSales.Append(" c.md_code in (select md_code from salretu where ddate between @init and @final  and firm=case when @firm=0 then firm else @firm end ))   ");
            SPProductWiseSales.Append("    ");
            SPProductWiseSales.Append(" order by c.prodname   ");
            SPProductWiseSales.Append(" end ");

            // A failure is written to the console and logged with status 0 and the exception
            // message. A success is logged with status 1.
            try
            {
                DapperHelper
                    .ExecuteSqlStatement(SPProductWiseSales.ToString(), null, null);

                SharedModify.PostModifyLog("sp_ProductWiseSalesSummary", 1, "Success", "api/ProductWiseSalesSummary", 755);
            }
            catch (Exception EX)
            {
                Console.Write("Error info:" + EX.Message);
                SharedModify.PostModifyLog("sp_ProductWiseSalesSummary", 0, EX.Message, "api/ProductWiseSalesSummary", 755);
            }
        }

        /// <summary>
        /// The totals run over salrec, salretu and expbrk with no join to drug, so rows for any
        /// md_code count. COALESCE turns an empty range into 0 for each value, which makes net 0
        /// too.
        /// </summary>
        public void ProductWiseSalesSum()
        {
            StringBuilder SPProductWiseSales = new StringBuilder();
            SPProductWiseSales.Append("    ");
            SPProductWiseSales.Append(" CREATE PROCEDURE sp_ProductWiseSalesSum @init datetime, @final datetime, @firm int   ");
            SPProductWiseSales.Append(" AS   ");
            SPProductWiseSales.Append(" BEGIN   ");
            SPProductWiseSales.Append("     DECLARE @totalSales numeric(16, 2);   ");
            SPProductWiseSales.Append("     DECLARE @salretu numeric(16, 2);   ");
            SPProductWiseSales.Append("     DECLARE @salretuexp numeric(16, 2);   ");
            SPProductWiseSales.Append("  declare @net numeric(16, 2);   ");
            SPProductWiseSales.Append("    ");
            SPProductWiseSales.Append("     SELECT @totalSales = COALESCE(SUM((qty + free) * rate), 0)   ");
            SPProductWiseSales.Append("     FROM salrec   ");
            SPProductWiseSales.Append("     WHERE ddate BETWEEN @init and @final and firm=case when @firm=0 then firm else @firm end   ");
            SPProductWiseSales.Append("    ");
            SPProductWiseSales.Append("     SELECT @salretu = COALESCE(SUM((qty + free) * rate), 0)   ");
            SPProductWiseSales.Append("     FROM salretu   ");
            SPProductWiseSales.Append("     WHERE ddate BETWEEN @init and @final and firm=case when @firm=0 then firm else @firm end   ");
            // Applies the same expbrk exclusion as the per-product procedure, so a returned
            // invoice counted in salretuexp is not also counted as a return.
            SPProductWiseSales.Append("         AND inv_no NOT IN (SELECT inv_no FROM expbrk WHERE ddate BETWEEN @init and @final and firm=case when @firm=0 then firm else @firm end);   ");
            SPProductWiseSales.Append("    ");
            // Unlike the per-product procedure, this sum has no qty>0 condition, so expbrk rows
            // with zero or negative qty are included here.
            SPProductWiseSales.Append("     SELECT @salretuexp = COALESCE(SUM((qty * rate) - (qty * rate * cc / (100 + CC))), 0)   ");
            SPProductWiseSales.Append("     FROM expbrk   ");
            SPProductWiseSales.Append("     WHERE ddate BETWEEN @init and @final and firm=case when @firm=0 then firm else @firm end;   ");
            SPProductWiseSales.Append("    ");
            // Net is computed only after all three variables are set. Every value is held as
            // numeric(16,2) by the declared variable types, so the returned row has that
            // precision.
            SPProductWiseSales.Append("  select @net=@totalSales-@salretu-@salretuexp    ");
            SPProductWiseSales.Append("    ");
            SPProductWiseSales.Append("     SELECT @totalSales AS sales, @salretu AS salretu, @salretuexp AS salretuexp,@net as net;   ");
            SPProductWiseSales.Append(" END;   ");

            try
            {
                DapperHelper
                    .ExecuteSqlStatement(SPProductWiseSales.ToString(), null, null);

                // Logged under its own procedure name and route, with the same 755 number that
                // ProductWiseSalesSummary passes.
                SharedModify.PostModifyLog("sp_ProductWiseSalesSum", 1, "Success", "api/ProductWiseSalesSum", 755);
            }
            catch (Exception EX)
            {
                Console.Write("Error info:" + EX.Message);
                SharedModify.PostModifyLog("sp_ProductWiseSalesSum", 0, EX.Message, "api/ProductWiseSalesSum", 755);
            }
        }
    }
}
