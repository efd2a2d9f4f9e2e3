/*
 * Installs the SQL Server procedure sp_StockDetailSelect, which reports per drug the stock before
 * a period, the movements in it and the closing stock at its end. DropProc has to run before
 * StockDetailGet, because CREATE PROCEDURE fails when the name already exists. Errors are written
 * to the console and not rethrown, and the create step records success or failure through
 * SharedModify.PostModifyLog.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture
{
    public class StockDetailModify
    {
        /// <summary>
        /// Removes sp_StockDetailSelect when a procedure whose name contains that text exists.
        /// Exceptions are printed and swallowed.
        /// </summary>
        public void DropProc()

        {
            StringBuilder query = new StringBuilder();

            query.Append(" if exists (select name from sys.procedures ");
            query.Append(" where (name like '%sp_StockDetailSelect%' ) ");
            query.Append(" ) ");
            query.Append(" begin ");
            query.Append(" drop proc sp_StockDetailSelect   ");
            query.Append(" end ");
            

            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString(), null, null);
            }
            catch (Exception ex)
            {

                Console.Write("Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates the procedure; each figure is a correlated subquery per drug row, wrapped in
        /// isnull so that a drug with no rows yields 0.
        /// </summary>
        public void StockDetailGet()

        {
            StringBuilder getProc = new StringBuilder();

            getProc.Append(" create procedure sp_StockDetailSelect  @init datetime, @final datetime ");
            getProc.Append("  as ");
            getProc.Append("  begin ");
            getProc.Append("   ");
            getProc.Append("  select * from ( ");
            getProc.Append("     select   ");
            getProc.Append("         a.md_code,  ");
            getProc.Append("         a.ref_code,  ");
            getProc.Append("         a.barcode,  ");
            getProc.Append("         a.prodname,  ");
            getProc.Append("         c.genericname as Category,  ");
            getProc.Append("         b.compname,    ");
            // Both prices are the highest value on any purchase line for the drug, with no date
            // filter.
            getProc.Append("         isnull((select max(C_price) s_price from purcdet where a.md_code=md_code),0) as C_price,    ");
            getProc.Append("         isnull((select max(s_price) s_price from purcdet where a.md_code=md_code),0) as s_price,    ");
            // For example, opening 100, purchases 20, sales 30, an 'Xces' adjustment of 5, another
            // adjustment of 2 and returns of 1, all before @init, give 100+20-30+5-2+1 = 94.
            getProc.Append("         isnull((select sum(qty) as qty from stopen where a.md_code=md_code),0) +    ");
            getProc.Append("         isnull((select sum(qty+free) as qty from purcdet where a.md_code=md_code and ddate<@init),0) -    ");
            getProc.Append("         isnull((select sum(qty+free) as qty from salrec where a.md_code=md_code and ddate<@init),0) +    ");
            getProc.Append("         isnull((select sum(case when type='Xces' then qty else -qty end) as qty from adjrec where a.md_code=md_code and ddate<@init),0) +    ");
            getProc.Append("         isnull((select sum(qty+free) as qty from salretu where a.md_code=md_code and ddate<@init),0) as stopen,    ");
            getProc.Append("  ");
            // Purchases in the period include adjustments: 'Xces' rows add qty and other types
            // subtract it. Both ends of the period are inclusive, so with a datetime @final at
            // midnight, later times on that day are left out.
            getProc.Append("         isnull((select sum(qty+free) as qty from purcdet where a.md_code=md_code and ddate>=@init and ddate<=@final),0) +    ");
            getProc.Append("         isnull((select sum(case when type='Xces' then qty else -qty end) as qty from adjrec where a.md_code=md_code and ddate>=@init and ddate<=@final),0) as purch ,    ");
            getProc.Append("  ");
            getProc.Append("         isnull((select sum(qty+free) as qty from salrec where a.md_code=md_code and ddate>=@init and ddate<=@final),0) as sales,    ");
            getProc.Append("  ");
            getProc.Append("         isnull((select sum(qty+free) as qty from salretu where a.md_code=md_code and ddate>=@init and ddate<=@final),0) as Ret,    ");
            getProc.Append("  ");
            // Sums the unit price of each line (line total divided back by its quantity through
            // dbo.safeDivide); lines priced 3 and 5 give 8.
            getProc.Append("         isnull((select sum(dbo.safeDivide(((qty+free)*c_price),(qty+free))) from purcdet where a.md_code=md_code and ddate>=@init and ddate<=@final),0) as purch_price,    ");
            getProc.Append("  ");
            getProc.Append("         isnull((select sum(dbo.safeDivide(((qty+free)*rate),(qty+free))) from salrec where a.md_code=md_code and ddate>=@init and ddate<=@final),0) as sales_price,    ");
            getProc.Append("  ");
            getProc.Append("         isnull((select sum(dbo.safeDivide(((qty+free)*rate),(qty+free))) from salretu where a.md_code=md_code and ddate>=@init and ddate<=@final),0) as Ret_price,    ");
            getProc.Append("  ");
            getProc.Append("         isnull((select sum((qty+free)*rate) from salrec where a.md_code=md_code and ddate>=@init and ddate<=@final),0) as sales_amt,    ");
            getProc.Append("  ");
            getProc.Append("         isnull((select sum((qty+free)*c_price) from purcdet where a.md_code=md_code and ddate>=@init and ddate<=@final),0) as purch_amt,    ");
            getProc.Append("  ");
            getProc.Append("         isnull((select sum((qty+free)*rate) from salretu where a.md_code=md_code and ddate>=@init and ddate<=@final),0) as Ret_amt,   ");
            getProc.Append("  ");
            // Closing uses the same formula as stopen, but counts everything up to and including
            // @final.
            getProc.Append("         isnull((select sum(qty) as qty from stopen where a.md_code=md_code),0) +    ");
            getProc.Append("         isnull((select sum(qty+free) as qty from purcdet where a.md_code=md_code and ddate<=@final),0) -    ");
            getProc.Append("         isnull((select sum(qty+free) as qty from salrec where a.md_code=md_code and ddate<=@final),0) +    ");
            getProc.Append("         isnull((select sum(case when type='Xces' then qty else -qty end) as qty from adjrec where a.md_code=md_code and ddate<=@final),0) +    ");
            getProc.Append("         isnull((select sum(qty+free) as qty from salretu where a.md_code=md_code and ddate<=@final),0) as Closing    ");
            getProc.Append("  ");
            getProc.Append("     from drug a    ");
            getProc.Append("     left join cmplist b on a.compcode=b.compcode    ");
            getProc.Append("     left join generic c on a.genid=c.genid  ");
            getProc.Append(" ) a  ");
            // Drops drugs whose stopen, purch, sales, Ret and closing figures are all zero.
            getProc.Append(" where stopen<>0 or purch<>0 or sales<>0 or Ret<>0 or closing<>0 ");
            getProc.Append(" end ");
            
            try
            {
                // Success logs status 1; the catch path logs status 0 with the exception text,
                // with the same name, route and number.
                DapperHelper.ExecuteSqlStatement(getProc.ToString(), null, null);

                SharedModify.PostModifyLog("sp_StockDetailSelect", 1, "Success", "api/StockDetailSelect", 944);
            }
            catch (Exception ex)
            {

                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_StockDetailSelect", 0, ex.Message, "api/StockDetailSelect", 944);
            }
        }

        
    }

}
