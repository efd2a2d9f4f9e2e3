/*
 * Installs the SQL Server stored procedure sp_NonSlowMovingProduct, which lists stocked products
 * that have not sold recently. DropProc removes an earlier copy and NonSlowMovingProduct recreates
 * it, in that order, because CREATE PROC fails while the name exists. At run time @type chooses
 * the report: 'non' for products with no sale inside the last @limit days, and 'slow' for products
 * whose last sale is older than @limit days or that never sold in the firm. Any other @type value
 * matches neither block and returns no result set. The outcome of each create is written to the
 * modify log with status 1 or 0.
 */
using belmedor.api.Belmedor.Helpers;

using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;

using System;

using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.ReportsInventory.StockAnalysis
{

    public class NonSlowMovingProductModify
    {

        public void DropProc()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" if exists (select name from sys.procedures ");
            strSql.Append(" where (name like '%sp_NonSlowMovingProduct%' ) ");
            strSql.Append(" ) ");
            strSql.Append(" begin ");
            strSql.Append(" drop proc sp_NonSlowMovingProduct   ");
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

        public void NonSlowMovingProduct()
        {
            StringBuilder strSql = new StringBuilder();

            // Throughout the procedure, @firm 0 and @compcode 0 mean no filter. Each case
            // expression then compares a column with itself, which keeps every row whose value is
            // not NULL.
            strSql.Append(" CREATE proc sp_NonSlowMovingProduct @ddate datetime, @firm int, @compcode int, @limit int, @type varchar(4) ");
            strSql.Append("  as       ");
            strSql.Append("  begin       ");
            strSql.Append("   if @type = 'non'       ");
            strSql.Append("   begin       ");
            // Balance sums stbal quantity across every matching firm row of the product, because
            // the outer query groups stbal rows by company and product.
            strSql.Append("   select d.compname ,a.Md_Code, b.prodname as Product, b.Unit as Pack, cast(sum(a.qty) as numeric(16, 2)) as Balance,        ");
            // @ddate - @limit subtracts @limit days from the report date. For example, @limit
            // 90 keeps movements from the 90 days before @ddate.
            strSql.Append("  cast(isnull((select sum(qty) from stopen where firm=case when @firm = 0 then firm else @firm end  and a.md_code=md_code and ddate>=@ddate-@limit group by md_code ),0) as numeric(16, 2)) as Opening,        ");
            strSql.Append("  cast(isnull((select sum(qty+free) from purcdet where firm=case when @firm = 0 then firm else @firm end  and a.md_code=md_code and ddate>=@ddate-@limit  group by md_code ),0) as numeric(16, 2)) as purch,        ");
            strSql.Append("  cast(isnull((select sum(qty+free) from pretdet where firm=case when @firm = 0 then firm else @firm end  and a.md_code=md_code and ddate>=@ddate-@limit  group by md_code ),0) as numeric(16, 2)) as P_Return,        ");
            strSql.Append("  cast(isnull((select sum(qty+free) from Salretu where firm=case when @firm = 0 then firm else @firm end  and a.md_code=md_code and ddate>=@ddate-@limit  group by md_code ),0) as numeric(16, 2)) as S_Return,        ");
            // Adjustments are split by type: 'Xces' rows go to Xces and every other type goes to
            // Adj. Rows with a NULL type fall into neither column.
            strSql.Append("  cast(isnull((select sum(qty) from adjrec where firm=case when @firm = 0 then firm else @firm end  and a.md_code=md_code and type='Xces' and ddate>=@ddate-@limit  group by md_code ),0) as numeric(16, 2)) as Xces,        ");
            strSql.Append("  cast(isnull((select sum(qty) from adjrec where firm=case when @firm = 0 then firm else @firm end  and a.md_code=md_code and type<>'Xces' and ddate>=@ddate-@limit  group by md_code ),0) as numeric(16, 2)) as Adj,        ");
            // sales is fixed at zero because this branch keeps only products with no sale inside
            // the window.
            strSql.Append("  cast(0 as numeric(16, 2)) as sales,        ");
            strSql.Append("  max(c.ddate) as lastdate,          ");
            // lastdate is the newest non-IS sale before the window, and days counts from it to
            // @ddate; for example, a last sale 120 days before @ddate with @limit 90 gives days
            // 120. A product never sold before the window gets NULL for both, and NULL days sort
            // after all numbers in the descending order.
            strSql.Append("  datediff(day, max(c.ddate), @ddate ) as 'days'        ");
            strSql.Append("  from stbal a left join drug b on a.md_code=b.md_code        ");
            strSql.Append("  left join (select md_code, max(ddate) as ddate from salrec where salestype not in ('IS') and ddate<@ddate-@limit group by md_code ) c on a.md_code=c.md_code     ");
            strSql.Append("  left join(   ");
            strSql.Append("    ");
            // The company-name join only lists companies with stock products that have no sale in
            // the last @limit days. Products from other companies get a NULL compname.
            strSql.Append("   select  distinct  a.compname,a.compcode  from cmplist a    ");
            strSql.Append("  left join drug b on a.compcode=b.compcode   ");
            strSql.Append("  left join stbal c on b.MD_CODE=c.MD_CODE   ");
            strSql.Append("  where c.md_Code not in (select md_code from salrec where ddate>=@ddate-@limit )   ");
            strSql.Append("  and case when @firm=0 then 1 else  b.firm end =case when @firm =0 then 1 else @firm end ) d on b.COMPCODE=d.compcode   ");
            // The NOT IN test reads salrec rows of every firm and sales type, so any sale of the
            // product inside the window removes it from this list.
            strSql.Append("  where a.firm= case when @firm=0 then a.firm else @firm end  and a.md_code not in (select md_code from salrec where ddate>=@ddate-@limit )        ");
            strSql.Append("  and b.compcode=case when @compcode = 0 then b.compcode else @compcode end       ");
            strSql.Append("  group by  d.compname,a.md_code, b.prodname, b.unit       ");
            strSql.Append("  order by d.compname ,days desc       ");
            strSql.Append("   end       ");
            strSql.Append("        ");
            strSql.Append("        ");
            strSql.Append("   if @type = 'slow'       ");
            strSql.Append("   begin       ");
            strSql.Append("   select b.compname , a.Md_Code, a.prodname as Product, a.Unit as Pack,       ");
            // In this branch every total covers all dates, not only the last @limit days, and
            // Balance is read per product from stbal by a subquery rather than by grouping.
            strSql.Append("  cast(isnull((select sum(qty) from stbal where a.md_code=md_code and firm=case when @firm = 0 then firm else @firm end group by md_code ),0) as numeric(16, 2)) as Balance,       ");
            strSql.Append("  cast(isnull((select sum(qty) from stopen where a.md_code=md_code  and firm=case when @firm = 0 then firm else @firm end group by md_code ),0) as numeric(16, 2)) as Opening,        ");
            strSql.Append("  cast(isnull((select sum(qty+free) from purcdet where a.md_code=md_code  and firm=case when @firm = 0 then firm else @firm end group by md_code ),0) as numeric(16, 2)) as purch,        ");
            strSql.Append("  cast(isnull((select sum(qty+free) from pretdet where a.md_code=md_code  and firm=case when @firm = 0 then firm else @firm end group by md_code ),0) as numeric(16, 2)) as P_Return,        ");
            strSql.Append("  cast(isnull((select sum(qty+free) from Salretu where a.md_code=md_code  and firm=case when @firm = 0 then firm else @firm end group by md_code ),0) as numeric(16, 2)) as S_Return,        ");
            strSql.Append("  cast(isnull((select sum(qty) from adjrec where a.md_code=md_code and type='Xces'  and firm=case when @firm = 0 then firm else @firm end group by md_code ),0) as numeric(16, 2)) as Xces,        ");
            strSql.Append("  cast(isnull((select sum(qty) from adjrec where a.md_code=md_code and type<>'Xces'  and firm=case when @firm = 0 then firm else @firm end group by md_code ),0) as numeric(16, 2)) as Adj,        ");
            strSql.Append("  cast(isnull((select sum(qty+free) from salrec where a.md_code=md_code  and firm=case when @firm = 0 then firm else @firm end group by md_code ),0) as numeric(16, 2)) as sales,        ");
            // ISNULL with 0 turns a missing last sale into the datetime base date, so never-sold
            // products show that date as lastdate and 0 as days.
            strSql.Append("  isnull((select max(ddate) from salrec where a.md_code=md_code  and firm=case when @firm = 0 then firm else @firm end group by md_code ),0) as lastdate,       ");
            strSql.Append("  isnull((select datediff( day, MAX(ddate), @ddate) from salrec where a.md_code=md_code  and firm=case when @firm = 0 then firm else @firm end group by md_code ),0) as 'days'         ");
            strSql.Append("  from drug a    ");
            strSql.Append("  left join (   select  distinct  a.compname,a.compcode from cmplist a    ");
            strSql.Append("  left join drug b on a.compcode=b.compcode   ");
            strSql.Append("   left join salrec c on b.MD_CODE=c.MD_CODE   ");
            // The company join keeps companies with a sale line whose purdate is at least @limit
            // days before @ddate. Products of other companies show a NULL compname and sort first.
            strSql.Append("   where datediff(day, c.purdate, @ddate )>=@limit   ");
            strSql.Append("   and b.firm=case when @firm = 0 then b.firm else @firm end  ) b on  b.COMPCODE=a.compcode   ");
            strSql.Append("  where        ");
            strSql.Append("  a.md_code in (select md_code from stbal where firm=case when @firm = 0 then firm else @firm end )        ");
            strSql.Append("  and        ");
            strSql.Append("  a.compcode=case when @compcode = 0 then a.compcode else @compcode end and        ");
            strSql.Append("  (        ");
            strSql.Append("  a.md_code in (        ");
            strSql.Append("  select  md_code from        ");
            strSql.Append("  salrec        ");
            strSql.Append("  group by md_code        ");
            // The comparison is strict: with @limit 90, a last sale 91 days before @ddate
            // qualifies, but one exactly 90 days before does not.
            strSql.Append("  having datediff(day, MAX(ddate), @ddate ) > @limit  )        ");
            // Products with no sale in the selected firm also qualify, provided they pass the
            // stock and company tests above.
            strSql.Append("  or a.md_code not in (select md_code from salrec where firm=case when @firm = 0 then firm else @firm end)        ");
            strSql.Append("  )        ");
            strSql.Append("  order by b.compname ,a.prodname        ");
            strSql.Append("   end       ");
            strSql.Append("  end     ");


            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString(), null);
                SharedModify.PostModifyLog("sp_NonSlowMovingProduct", 1, "Success", "api/NonSlowMovingProduct", 955);
            }
            catch (Exception e)
            {
                System.Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_NonSlowMovingProduct", 0, e.Message, "api/NonSlowMovingProduct", 955);
            }
        }
    }
}
