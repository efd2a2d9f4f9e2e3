/*
 * Installs the SQL Server stored procedure sp_StkBelowReport, which finds active products whose
 * stock has fallen below a level derived from recent sales. DropProc removes an earlier copy and
 * StockkBelowReport recreates it; that order is required because CREATE PROCEDURE fails while the
 * name exists. The procedure builds session temp tables for planning settings, net sales, unposted
 * challan sales, stock and the latest purchase. It combines them into a per-product reorder level
 * and deficit and stores the caller's rows in the shared temp_stkbelowReport table, keyed by
 * userid. It then returns those rows numbered, with the supplier discount and the stock held in a
 * second firm.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.ReportsInventory.StockAnalysis
{
    public class StockBelowLimitModify
    {

        public void DropProc()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" if exists (select name from sys.procedures ");
            strSql.Append(" where (name like '%sp_StkBelowReport%' ) ");
            strSql.Append(" ) ");
            strSql.Append(" begin ");
            strSql.Append(" drop proc sp_StkBelowReport   ");
            strSql.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString(), null);
            }catch(Exception e)
            {
                System.Console.Write("Error info:" + e.Message);
            }
        }

        public void StockkBelowReport()
        {                                               
            StringBuilder strSql = new StringBuilder();
            // The procedure has no BEGIN/END, so its body runs to the end of this single batch.
            // The # tables it creates are dropped when the procedure returns, so each call builds
            // them afresh.
            strSql.Append("  create procedure [dbo].[sp_StkBelowReport]     ");
            strSql.Append("    ");
            // @firm, @branchcode, @compcode, @ac_code and @grpid use 0 to mean no filter.
            // @extra_firm has no such case and only feeds store_qty in the final select.
            strSql.Append("   @ac_code int, @grpid int, @compcode int, @userid int , @firm int, @extra_firm int  , @branchcode int    ");
            strSql.Append("   as     ");
            strSql.Append("  ");
            strSql.Append("      ");
            strSql.Append("   DECLARE @bulk_system VARCHAR(3)    ");
            // When the config item is absent, @bulk_system stays NULL, so the drug table's own
            // settings are used.
            strSql.Append("   SELECT @bulk_system=VALUE FROM CONFIG WHERE ITEM='BULK_SYSTEM'     ");
            strSql.Append("   SELECT     ");
            // With BULK_SYSTEM 'YES', the four planning fields come from drugStockTime, combined
            // over the chosen firms and branch. ISNULL falls back to the drug row when the product
            // has no drugStockTime row.
            strSql.Append("   isnull(case when @bulk_system='YES' THEN B.period ELSE A.period END,a.period) AS period,     ");
            strSql.Append("   isnull(case when @bulk_system='YES' THEN B.stockday ELSE A.stockday END,a.stockday) AS stockday,     ");
            strSql.Append("   isnull(case when @bulk_system='YES' THEN B.leadtime ELSE A.leadtime END,a.leadtime) AS leadtime,     ");
            strSql.Append("   a.firm, a.compcode, a.md_code, a.unit, a.prodname , a.GRPID,      ");
            strSql.Append("   isnull(case when @bulk_system='YES' THEN B.safety_stock ELSE A.safety_stock END,a.safety_stock) AS safety_stock,     ");
            strSql.Append("   A.ROLEVEL,A.I_PRICE,A.VATAMT, A.STATUS     ");
            strSql.Append("   INTO #TEMP_DRUG     ");
            strSql.Append("   FROM DRUG A     ");
            strSql.Append("   LEFT JOIN (    ");
            strSql.Append("        ");
            strSql.Append("       ");
            // Across firms the longest period is kept, while stock days, lead time and safety
            // stock are added, so two firms with 10 and 15 stock days give 25.
            strSql.Append("  SELECT md_code, max( a.[period] ) as [period], sum(a.stockday) as stockday, sum(a.leadtime) as leadtime , sum(a.safety_stock) as safety_stock       ");
            strSql.Append("  FROM  drugStockTime a left join firms b on a.firm=b.firm    ");
            // Firms without a branch code, or with no firms row, count as branch 0 and are kept
            // only when @branchcode is 0.
            strSql.Append("  WHERE a.FIRM= case when @FIRM=0 then a.firm else @FIRM end  and isnull(b.branchcode,0) = case when @branchcode=0 then isnull(b.branchcode,0) else @branchcode end    ");
            strSql.Append("  group by md_code      ");
            strSql.Append("   ) B   ON A.MD_CODE=B.md_code     ");
            strSql.Append("       ");
            strSql.Append("       ");
            strSql.Append("   select md_code, sum(qty) as qty     ");
            strSql.Append("   into #temp_salrec     ");
            strSql.Append("   from     ");
            strSql.Append("   ( select a.md_code, sum(a.qty+a.free) as qty     ");
            strSql.Append("       ");
            strSql.Append("   from salrec a with (nolock)     ");
            strSql.Append("   left join (select md_code, max( b.period) as period from #TEMP_DRUG b group by md_code ) b   on a.md_code=b.md_code     ");
            strSql.Append("   left join firms c on a.firm=c.firm    ");
            // Subtracting the period from getdate() goes back that many days, so each product uses
            // its own window. A product whose period is NULL or missing from #TEMP_DRUG
            // contributes nothing here. IS sales are left out.
            strSql.Append("   where a.salestype not in ('IS') and a.firm=case when @firm=0 then a.FIRM else @firm end and isnull(c.branchcode,0) = case when @branchcode=0 then isnull(c.branchcode,0) else @branchcode end  and a.ddate>=getdate()-     ");
            strSql.Append("   cast( b.period as money) group by a.md_code     ");
            strSql.Append("   union all    ");
            // Returns other than IR enter negated, so the outer sum nets them: 50 sold and 5
            // returned inside the window give 45.
            strSql.Append("   select a.md_code, - sum(a.qty+a.free) as qty     ");
            strSql.Append("  ");
            strSql.Append("   from salretu a with (nolock)     ");
            strSql.Append("  ");
            strSql.Append("    left join (select md_code, max( b.period) as period from #TEMP_DRUG b group by md_code ) b   on a.md_code=b.md_code     ");
            strSql.Append("  left join firms c on a.firm=c.firm    ");
            strSql.Append("   where a.salestype not in ('IR') and a.firm=case when @firm=0 then a.FIRM else @firm end and isnull(c.branchcode,0) = case when @branchcode=0 then isnull(c.branchcode,0) else @branchcode end and a.ddate>=getdate()-     ");
            strSql.Append("   cast( b.period as money) group by a.md_code     ");
            strSql.Append("  ) a group by md_code     ");
            strSql.Append("      ");
            strSql.Append("   select md_code, sum(qty) as qty     ");
            strSql.Append("   into #temp_challansalrec     ");
            strSql.Append("   from     ");
            strSql.Append("   ( select a.md_code, sum(a.qty+a.free) as qty     ");
            strSql.Append("       ");
            strSql.Append("   from challansalrec a with (nolock)     ");
            strSql.Append("   left join challansales z   with (nolock)  on a.inv_no=z.inv_no    ");
            strSql.Append("   left join (select md_code, max( b.period) as period from #TEMP_DRUG b group by md_code ) b   on a.md_code=b.md_code     ");
            strSql.Append("   left join firms c on a.firm=c.firm    ");
            // Only lines of challans not yet posted count here (challanpost 0 or missing), with
            // challan returns subtracted in the second part.
            strSql.Append("   where isnull(z.challanpost,0)=0 and a.firm=case when @firm=0 then a.FIRM else @firm end and isnull(c.branchcode,0) = case when @branchcode=0 then isnull(c.branchcode,0) else @branchcode end  and a.ddate>=getdate()-     ");
            strSql.Append("   cast( b.period as money) group by a.md_code     ");
            strSql.Append("   union all    ");
            strSql.Append("   select a.md_code, - sum(a.qty+a.free) as qty     ");
            strSql.Append("    ");
            strSql.Append("   from challansalretu a with (nolock)     ");
            strSql.Append("   left join challancrnote z   with (nolock)  on a.inv_no=z.cr_no    ");
            strSql.Append("  ");
            strSql.Append("    left join (select md_code, max( b.period ) as period from #TEMP_DRUG b group by md_code ) b   on a.md_code=b.md_code     ");
            strSql.Append("  left join firms c on a.firm=c.firm    ");
            strSql.Append("   where a.firm=case when @firm=0 then a.FIRM else @firm end and isnull(c.branchcode,0) = case when @branchcode=0 then isnull(c.branchcode,0) else @branchcode end and a.ddate>=getdate()-     ");
            strSql.Append("   cast( b.period as money) group by a.md_code     ");
            strSql.Append("  ) a group by md_code     ");
            strSql.Append("      ");
            // #temp_stbal1 keeps every firm's stock for the store_qty lookup, while #temp_stbal
            // holds the stock per product after the firm and branch filters.
            strSql.Append("   select * into #temp_stbal1 from stbal      ");
            strSql.Append("   select md_code, sum(qty) as qty into #temp_stbal from stbal a  with (nolock)    ");
            strSql.Append("   left join firms b on a.firm=b.firm where a.firm=case when @firm=0 then a.FIRM else @firm end and isnull(b.branchcode,0) = case when @branchcode=0 then isnull(b.branchcode,0) else @branchcode end    group by md_code     ");
            // For each drug, CROSS APPLY takes the newest PU invoice from the last 365 days,
            // breaking date ties by the higher invoice number. Drugs without such an invoice get
            // no row here.
            strSql.Append("    SELECT i.* into #temp_purcdet from drug a cross apply (     ");
            strSql.Append("     select top 1 h.inv_no, h.DDATE, h.MD_CODE, SUM(h.qty) as qty, SUM(h.free) as free     ");
            strSql.Append("     from purcdet h where substring(h.inv_no,3,2)='PU' and h.ddate>=getdate()-365  and a.MD_CODE=h.MD_CODE   group by h.MD_CODE, h.INV_NO, h.DDATE order by h.ddate desc, h.INV_NO desc  ) i     ");
            strSql.Append("      ");
            // The result table is created once and then shared across calls and users.
            strSql.Append("   IF not EXISTS(SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES     ");
            strSql.Append("   WHERE TABLE_NAME = 'temp_stkbelowReport' )     ");
            strSql.Append("   begin     ");
            strSql.Append("   create table temp_stkbelowReport (userid int, firm int, compcode int, md_code int, unit varchar(20), prodname varchar(100), gprid int, groupname varchar(100), sales int, rolevel int, qty int, deficit int, particular varchar(100),     ");
            strSql.Append("    compname varchar(100), i_price numeric(12,2), bonus numeric(12,2), vatamt numeric(12,2), safety_stock int, leadtime int )     ");
            strSql.Append("   end     ");
            strSql.Append("      ");
            strSql.Append("      ");
            // Clearing only the caller's rows keeps other users' results intact; without it, each
            // run would add duplicates.
            strSql.Append("   delete from temp_stkbelowReport where userid=@userid     ");
            strSql.Append("   insert into temp_stkbelowReport ( userid , firm , compcode , md_code , unit , prodname , gprid , groupname , sales , rolevel , qty ,     ");
            strSql.Append("   deficit , particular , compname, i_price, bonus, vatamt, safety_stock, leadtime )     ");
            strSql.Append("      ");
            // The insert maps columns by position, so the derived table's columns must stay in the
            // insert list's order after @userid; GRPID lands in gprid and RoLevel in rolevel.
            strSql.Append("   select @userid int, a.*     ");
            strSql.Append("   from (     ");
            strSql.Append("   select a.firm, a.compcode, a.md_code, a.unit, a.prodname , a.GRPID, f.groupname, isnull(d.qty,0)+ isnull(dd.qty,0) as sales,     ");
            strSql.Append("  ");
            // RoLevel is the larger of rolevel times rofactor and daily sales times stockday,
            // truncated to int. Example: 60 sold over a 30-day period is 2 a day, and times 15
            // stock days gives 30. With rolevel 10 and rofactor 2 the fixed level of 20 is
            // smaller, so RoLevel is 30.
            strSql.Append("   CAST(  case when (isnull(a.rolevel,0)*isnull(b.rofactor,0)) >     ");
            strSql.Append("    cast(     ");
            strSql.Append("    ((( dbo.safeDivide( isnull(d.qty,0) + isnull(dd.qty,0)  ,cast( a.period as money) )))*a.stockday )     ");
            strSql.Append("     ");
            strSql.Append("    as int )     ");
            strSql.Append("    then     ");
            strSql.Append("    (isnull(a.rolevel,0)*isnull(b.rofactor,0))     ");
            strSql.Append("    else     ");
            strSql.Append("    cast(     ");
            strSql.Append("    ((( dbo.safeDivide( isnull(d.qty,0) + isnull(dd.qty,0)  ,cast( a.period as money) )))*a.stockday )     ");
            strSql.Append("  ");
            strSql.Append("    as int )     ");
            strSql.Append("    end as int)     ");
            strSql.Append("    as  RoLevel,     ");
            strSql.Append("        ");
            strSql.Append("   isnull(e.qty,0) as qty ,     ");
            strSql.Append("      ");
            // deficit adds lead-time demand to the same comparison, then adds safety stock and
            // subtracts current stock. Continuing the example with lead time 5, the sales figure
            // is 2 times 15 plus 2 times 5, or 40, which beats 20. Safety stock 10 and stock 25
            // then give 10 + 40 - 25 = 25.
            strSql.Append("   cast( - isnull(e.qty,0) +     ");
            strSql.Append("   isnull(a.safety_stock,0)+     ");
            strSql.Append("   (     ");
            strSql.Append("   case when (isnull(a.rolevel,0)*isnull(b.rofactor,0)) >      ");
            strSql.Append("    cast(     ");
            strSql.Append("    ((( dbo.safeDivide( isnull(d.qty,0) + isnull(dd.qty,0)  ,cast( a.period as money) )))*a.stockday )     ");
            strSql.Append("    +     ");
            strSql.Append("    (( dbo.safeDivide( isnull(d.qty,0) + isnull(dd.qty,0)  ,cast( a.period as money) ))*a.leadtime )     ");
            strSql.Append("    as int )     ");
            strSql.Append("    then     ");
            strSql.Append("    (isnull(a.rolevel,0)*isnull(b.rofactor,0))     ");
            strSql.Append("    else     ");
            strSql.Append("    cast(     ");
            strSql.Append("    ((( dbo.safeDivide( isnull(d.qty,0) + isnull(dd.qty,0)  ,cast( a.period as money) )))*a.stockday )     ");
            strSql.Append("    +     ");
            strSql.Append("    (( dbo.safeDivide( isnull(d.qty,0) + isnull(dd.qty,0)  ,cast( a.period as money) ))*a.leadtime )     ");
            strSql.Append("    as int )     ");
            strSql.Append("    end      ");
            strSql.Append("   )     ");
            strSql.Append("   as int )     ");
            strSql.Append("   as  deficit,     ");
            strSql.Append("      ");
            // i_price prefers the lowest stbal price over all firms and falls back to the drug
            // price. BONUS is the latest purchase's free quantity as a percentage of its paid
            // quantity, so 10 free on 100 gives 10.
            strSql.Append("   c.particular, b.compname, ISNULL(g.i_price,a.i_price) as i_price, dbo.safeDivide(i.free,i.qty) *100 AS BONUS, a.vatamt, isnull(a.safety_stock,0) as safety_stock, a.leadtime     ");
            strSql.Append("   from #temp_drug a with (nolock)     ");
            strSql.Append("   left join cmplist b with (nolock) on a.compcode=b.compcode left join ac_code c with (nolock) on b.ac_code=c.ac_code      ");
            strSql.Append("   LEFT JOIN      ");
            strSql.Append("   (     ");
            strSql.Append("   select * From #temp_salrec     ");
            strSql.Append("    ) D ON a.md_code=d.md_code     ");
            strSql.Append("   LEFT JOIN      ");
            strSql.Append("   (     ");
            strSql.Append("   select * From #temp_challansalrec     ");
            strSql.Append("    ) Dd ON a.md_code=dd.md_code     ");
            strSql.Append("   left join     ");
            strSql.Append("   (     ");
            strSql.Append("   select * From #temp_stbal     ");
            strSql.Append("   ) e on a.md_code=e.md_code     ");
            strSql.Append("   left join druggroup f with (nolock) on a.grpid=f.grpid     ");
            strSql.Append("   left join (select md_code, min(i_price) as i_price from stbal group by md_code ) g on a.md_code=g.md_code     ");
            strSql.Append("   left join #temp_purcdet i on a.md_code=i.md_code     ");
            strSql.Append("   where     ");
            strSql.Append("  ");
            strSql.Append("   a.status='Active'     ");
            strSql.Append("    and a.COMPCODE = case when @compcode=0 then a.COMPCODE else @compcode end     ");
            // Because b.ac_code is tested in WHERE, products whose company has no cmplist row are
            // dropped even when @ac_code is 0.
            strSql.Append("    and b.ac_code = case when @ac_code=0 then b.ac_code else @ac_code end     ");
            strSql.Append("    and a.grpid = case when @grpid=0 then a.grpid else @grpid end      ");
            strSql.Append("   ) a     ");
            // Rows are kept only when RoLevel plus safety stock is positive and exceeds stock. In
            // the example, 30 + 10 = 40 against stock 25 is kept, while stock of 40 would drop the
            // product.
            strSql.Append("   where ( a.RoLevel + a.safety_stock ) >0 and ( a.RoLevel + a.safety_stock) >A.QTY ");
            strSql.Append("   order by particular, compname, prodname     ");
            strSql.Append("      ");
            strSql.Append("      ");
            // sn numbers the caller's rows in particular order. disc comes from the
            // supplier-company link for @ac_code, and store_qty is the product's stock in
            // @extra_firm, or 0 when it has none there.
            strSql.Append("    select ROW_NUMBER() over  (order by particular )   as sn, a.*, b.disc, isnull(c.qty,0) as store_qty from temp_stkbelowReport a left join (select  * from cmplistvssupplier where ac_code= @ac_code ) b on a.compcode=b.compcode and     ");
            strSql.Append("    b.ac_code= CASE WHEN @AC_CODE=0 THEN B.AC_CODE ELSE @ac_code END     ");
            strSql.Append("    left join ( select md_code, sum(qty) as qty from #temp_stbal1 where firm=@extra_firm group by md_code ) c on a.md_code=c.md_code       ");
            strSql.Append("    where userid=@userid     ");
            strSql.Append("  ");
            strSql.Append("    order by particular     ");

            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString(), null);
                SharedModify.PostModifyLog("sp_StkBelowReport", 1, "Success", "api/StockkBelowReport", 952);
            }
            catch (Exception e)
            {
                System.Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_StkBelowReport", 0, e.Message, "api/StockkBelowReport", 952);
            }
        }
    }
}
