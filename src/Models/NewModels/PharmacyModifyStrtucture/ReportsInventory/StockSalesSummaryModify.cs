/*
 * Creates three SQL Server stored procedures that together build a per-user stock and sales
 * summary in the stksummary table. Each method writes T-SQL into a StringBuilder, runs it through
 * DapperHelper.ExecuteSqlStatement, writes any exception message to the console and does not
 * rethrow it. DropProc has to run before the three create methods, because CREATE PROCEDURE fails
 * when a procedure of that name already exists. sp_StkSalesSummary gathers the movement totals and
 * inserts the rows, and sp_stksummaryPriceUpdate fills purch_price on those rows.
 * sp_StockSalesInsert runs the other two, inside one transaction, for the caller's userid. The
 * create methods also record success or failure through SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.ReportsInventory
{
    /// <summary>
    /// The class holds no fields. Every method builds its own SQL text, so the methods share only
    /// the database objects they create, and they can be called on any instance.
    /// </summary>
    public class StockSalesSummaryModify
    {
        //drop procedure 
        public void DropProc()
        {

            // One builder serves three separate batches. It is cleared between them, so each batch
            // holds exactly one guarded drop.
            StringBuilder sb = new StringBuilder();

            // The exists test lets the drop run on a database where the procedure was never
            // created. In that case the batch does nothing and raises no error.
            sb.Append(" if exists (select name from sys.procedures ");
            // The LIKE pattern has wildcards on both sides, so the test passes for any procedure
            // whose name contains this text. The drop that follows names the procedure exactly.
            sb.Append(" where (name like '%sp_StockSalesInsert%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_StockSalesInsert   ");
            sb.Append(" end ");

            // Each drop has its own try/catch, so a failure on one procedure does not stop the
            // attempts on the next two.
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                // A failed drop is only written to the console. Unlike the create methods, nothing
                // goes to SharedModify.PostModifyLog here, and the caller gets no signal.
                System.Console.Write("Error info:" + ex.Message);

            }

            // Without Clear the next batch would also contain the first drop statement, and the
            // whole batch would run both.
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_StkSalesSummary%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_StkSalesSummary   ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);

            }

            // This is the third drop, for the price-update procedure. It is called by name from
            // sp_StockSalesInsert, so it has to be recreated before the wrapper runs again.
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_stksummaryPriceUpdate%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_stksummaryPriceUpdate   ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);

            }





        }

        // Get all stocks with qty, stock value, sales rate 
        public void StockSalesSummary()
        {

            // Builds one CREATE PROCEDURE batch. The procedure fills a set of temp tables, each
            // keyed by md_code, for three time windows: before @init (opening), from @init to
            // @final inclusive (period), and up to @final (final). It then replaces this user's
            // rows in stksummary with one row per filtered drug.
            StringBuilder sb = new StringBuilder();

            // Filter conventions as the body applies them: @store=0 means every store, and
            // @all_firm=0 means every firm, while other values restrict to @firm. @bulk_stk=1 also
            // admits rows flagged bulk 1. @edited=0 keeps only unedited adjustments. @c_price
            // picks the price column: 1 is c_price, 2 is i_price, and others fall to s_price or
            // rate. Money outputs are divided by @gXCHNGRT.
            sb.Append("  create procedure sp_StkSalesSummary @init datetime, @final datetime, @c_price int, @gXCHNGRT float, @status int, @firm int, @userid int, ");
            // @grpid=0 admits every drug group. @status=0 keeps only drugs whose status is
            // 'Active'. @disc=1 subtracts the discount term in the rate formulas. @tag is compared
            // against the company's tag.
            sb.Append("  @all_firm int, @bulk_stk bit, @edited bit, @super int, @store int, @grpid int, @disc bit, @tag varchar(2)     ");
            sb.Append("     ");
            sb.Append("       as     ");
            sb.Append("  ");
            sb.Append("          ");
            // @cc is 0 or 1. It decides whether the cc percentage is taken out of sales and return
            // rates. @STOCKIST holds the firm's flag for the later branch in the typed-returns
            // rate.
            sb.Append("         declare @cc int, @version varchar(100), @SUPER_CREDIT_ACTIVE VARCHAR(10), @STOCKIST BIT     ");
            sb.Append("          ");
            // If config has no SUPER_CREDIT_ACTIVE row, the variable stays NULL, and the 'YES'
            // comparison below then fails.
            sb.Append("         select @SUPER_CREDIT_ACTIVE=value from config where ITEM='SUPER_CREDIT_ACTIVE'        ");
            sb.Append("      ");
            sb.Append("          ");
            // ISNULL only covers a null column value. If no FIRMS row matches @FIRM, no assignment
            // happens and @STOCKIST stays NULL, which fails the =1 test.
            sb.Append("         select @STOCKIST=ISNULL(STOCKIST,0) from FIRMS where FIRM=@FIRM      ");
            sb.Append("      ");
            sb.Append("          ");
            // @cc becomes 1 when the version value is STOCKIST or SUPER-STOCKIST, or when super
            // credit is 'YES' and the firm is flagged as a stockist. Any other combination gives
            // 0. If config has no VERSION row, @cc keeps its NULL default.
            sb.Append("         select @version=value, @cc= CASE WHEN @version IN ( 'STOCKIST', 'SUPER-STOCKIST') then 1 else CASE WHEN @SUPER_CREDIT_ACTIVE='YES' AND @STOCKIST=1 THEN 1 ELSE  0 END end from config where ITEM='VERSION'     ");
            sb.Append("      ");
            sb.Append("    ");
            // Every temp table is dropped if present before its SELECT INTO. SELECT INTO fails
            // when the target already exists in the session, for example when the procedure runs
            // twice on one connection.
            sb.Append("       IF OBJECT_ID(N'tempdb..#stopen', N'U') IS NOT NULL     ");
            sb.Append("       DROP TABLE #stopen;     ");
            sb.Append("          ");
            // Opening stock per drug. The money columns are extended values, quantity times unit
            // price. Example: rows of qty 10 at c_price 2 and qty 5 at c_price 4 give qty 15 and
            // c_price 40. This source has no date or bulk filter.
            sb.Append("         select md_code, sum(qty) as qty, sum(qty*c_price) as c_price, sum(qty*s_price)  as s_price, sum(qty*i_price)  as i_price  into #stopen     ");
            sb.Append("          ");
            // When @store=0 the test compares store with itself, so every row with a non-null
            // store passes. The firm test works the same way for @all_firm=0. A row whose store or
            // firm is NULL fails either comparison.
            sb.Append("         from stopen where store=case when @store=0 then store else @store end and firm= case when @all_firm=0 then firm else @firm end group by md_code     ");
            sb.Append("      ");
            sb.Append("          ");
            sb.Append("         IF OBJECT_ID(N'tempdb..#open_purch', N'U') IS NOT NULL     ");
            sb.Append("       DROP TABLE #open_purch;     ");
            sb.Append("          ");
            // Purchases count qty plus free goods in both the quantity and the extended values, so
            // free units carry stock value too.
            sb.Append("         select md_code, sum(qty+free) as qty, sum((qty+free)*c_price) as c_price, sum((qty+free)*s_price) as s_price,     ");
            sb.Append("          ");
            // The bulk filter builds the set {0, 0} when @bulk_stk is not 1, and {0, 1} when it
            // is. Null bulk is treated as 0, and bulk values other than 0 and 1 never pass.
            sb.Append("         sum((qty+free)*i_price) as i_price  into #open_purch from purcdet where store= case when @store=0 then store else @store end and  isnull([bulk],0) in (select 0 union all select case when @bulk_stk=1 then 1 else 0 end ) and firm =     ");
            sb.Append("          ");
            // ddate<@init is strict, so a row dated exactly @init falls into the period tables,
            // which use an inclusive BETWEEN. No row is counted in both windows.
            sb.Append("         case when @all_firm=0 then firm else @firm end and ddate<@init group by md_code     ");
            sb.Append("    ");
            sb.Append("          ");
            sb.Append("         IF OBJECT_ID(N'tempdb..#open_salretu', N'U') IS NOT NULL     ");
            sb.Append("       DROP TABLE #open_salretu;     ");
            sb.Append("      ");
            sb.Append("          ");
            // Sales returns before @init add to opening stock, with quantities and values built
            // the same way as for purchases.
            sb.Append("         select md_code, sum(qty+free) as qty, sum((qty+free)*c_price) as c_price, sum((qty+free)*s_price) as s_price,     ");
            sb.Append("          ");
            sb.Append("         sum((qty+free)*i_price) as i_price  into #open_salretu from salretu where store= case when @store=0 then store else @store end and isnull([bulk],0) in     ");
            sb.Append("          ");
            sb.Append("         (select 0 union all select case when @bulk_stk=1 then 1 else 0 end ) and firm = case when @all_firm=0 then firm else @firm end and ddate<@init  group by md_code     ");
            sb.Append("   ");
            sb.Append("      ");
            sb.Append("         IF OBJECT_ID(N'tempdb..#open_challansalretu', N'U') IS NOT NULL     ");
            sb.Append("       DROP TABLE #open_salretu;     ");
            sb.Append("      ");
            sb.Append("          ");
            // Challan returns before @init. Only lines whose challan credit note is unposted
            // (challanpost null or 0), or that have no matching note, are counted. If several
            // notes share one cr_no, the left join counts each return line once per match.
            sb.Append("         select a.md_code, sum(qty+free) as qty, sum((qty+free)*c_price) as c_price, sum((a.qty+a.free)*a.s_price) as s_price,     ");
            sb.Append("          ");
            sb.Append("         sum((a.qty+a.free)*a.i_price) as i_price  into #open_challansalretu from challansalretu a left join challancrnote b on a.inv_no=b.cr_no    ");
            sb.Append("    where isnull(b.challanpost,0) = 0  and  a.store= case when @store=0 then a.store else @store end and isnull(a.[bulk],0) in     ");
            sb.Append("          ");
            sb.Append("         (select 0 union all select case when @bulk_stk=1 then 1 else 0 end ) and a.firm = case when @all_firm=0 then a.firm else @firm end and a.ddate<@init  group by md_code     ");
            sb.Append("      ");
            sb.Append("          ");
            // Adjustments of type 'Xces' are kept apart from other adjustments because they add to
            // stock, while the other types are subtracted.
            sb.Append("         IF OBJECT_ID(N'tempdb..#open_xces', N'U') IS NOT NULL     ");
            sb.Append("       DROP TABLE #open_xces;     ");
            sb.Append("      ");
            sb.Append("          ");
            // Adjustments count qty only; unlike the other sources, no free column is added.
            sb.Append("         select md_code, sum(qty) as qty, sum((qty)*c_price) as c_price, sum((qty)*s_price) as s_price,     ");
            sb.Append("          ");
            sb.Append("         sum((qty)*i_price) as i_price  into #open_xces from adjrec where  store= case when @store=0 then store else @store end and firm =     ");
            sb.Append("          ");
            // With @edited=0 the right side is 0, so only rows whose edited flag is null or 0
            // pass. Any other value compares edited with itself and admits every row.
            sb.Append("         case when @all_firm=0 then firm else @firm end and type='Xces' and (isnull(edited,0)= case when @edited=0 then 0 else isnull(edited,0) end ) and ddate<@init group by md_code     ");
            sb.Append("   ");
            sb.Append("      ");
            sb.Append("       IF OBJECT_ID(N'tempdb..#open_sales', N'U') IS NOT NULL     ");
            sb.Append("       DROP TABLE #open_sales;     ");
            sb.Append("      ");
            // Sales before @init reduce opening stock, and their free goods leave stock as well.
            sb.Append("       select md_code, sum(qty+free) as qty, sum((qty+free)*c_price) as c_price, sum((qty+free)*s_price) as s_price ,     ");
            sb.Append("       sum((qty+free)*i_price) as i_price into #open_sales from salrec  where  store= case when @store=0 then store else @store end and isnull([bulk],0) in     ");
            sb.Append("       (select 0 union all select case when @bulk_stk=1 then 1 else 0 end ) and firm = case when @all_firm=0 then firm else @firm end and ddate<@init  group by md_code     ");
            sb.Append("      ");
            sb.Append("      ");
            sb.Append("          ");
            sb.Append("       IF OBJECT_ID(N'tempdb..#open_CHALLANsales', N'U') IS NOT NULL     ");
            sb.Append("       DROP TABLE #open_sales;     ");
            sb.Append("      ");
            sb.Append("       select md_code, sum(qty+free) as qty, sum((qty+free)*c_price) as c_price, sum((qty+free)*s_price) as s_price ,     ");
            // Challan sales before @init, restricted to challans not posted (challanpost null or
            // 0), or with no challansales row.
            sb.Append("       sum((qty+free)*i_price) as i_price into #open_CHALLANsales from CHALLANsalrec a left join challansales b on a.inv_no=b.inv_no     ");
            sb.Append("       where isnull(b.challanpost,0) = 0 and  a.store= case when @store=0 then store else @store end and isnull([bulk],0) in     ");
            sb.Append("       (select 0 union all select case when @bulk_stk=1 then 1 else 0 end ) and a.firm = case when @all_firm=0 then a.firm else @firm end and a.ddate<@init  group by md_code     ");
            sb.Append("      ");
            sb.Append("      ");
            sb.Append("      ");
            sb.Append("  ");
            sb.Append("         IF OBJECT_ID(N'tempdb..#open_pretdet', N'U') IS NOT NULL     ");
            sb.Append("       DROP TABLE #open_pretdet;     ");
            sb.Append("      ");
            sb.Append("          ");
            // Purchase returns before @init reduce opening stock.
            sb.Append("         select md_code, sum(qty+free) as qty, sum((qty+free)*c_price) as c_price, sum((qty+free)*s_price) as s_price,     ");
            sb.Append("          ");
            sb.Append("         sum((qty+free)*i_price) as i_price  into #open_pretdet from pretdet where  store= case when @store=0 then store else @store end and isnull([bulk],0) in     ");
            sb.Append("          ");
            sb.Append("         (select 0 union all select case when @bulk_stk=1 then 1 else 0 end ) and firm = case when @all_firm=0 then firm else @firm end  and ddate<@init  group by md_code     ");
            sb.Append("    ");
            sb.Append("          ");
            sb.Append("         IF OBJECT_ID(N'tempdb..#open_adjrec', N'U') IS NOT NULL     ");
            sb.Append("       DROP TABLE #open_adjrec;     ");
            sb.Append("      ");
            sb.Append("          ");
            // Adjustments other than 'Xces' before @init, later subtracted from opening stock.
            sb.Append("         select md_code, sum(qty) as qty, sum((qty)*c_price) as c_price, sum((qty)*s_price) as s_price, sum((qty)*i_price) as i_price      ");
            sb.Append("       into #open_adjrec     ");
            sb.Append("          ");
            sb.Append("         from adjrec where store=  case when @store=0 then store else @store end and firm = case when @all_firm=0 then firm else @firm end and     ");
            sb.Append("          ");
            sb.Append("          type<>'Xces'  and (isnull(edited,0)= case when @edited=0 then 0 else isnull(edited,0) end ) and ddate<@init group by md_code     ");
            sb.Append("    ");
            sb.Append("          ");
            sb.Append("         IF OBJECT_ID(N'tempdb..#open_expbrk', N'U') IS NOT NULL     ");
            sb.Append("       DROP TABLE #open_expbrk;     ");
            sb.Append("      ");
            sb.Append("          ");
            // The rate column takes the cc share out of a cc-inclusive amount. Example: qty 2,
            // rate 112, cc 12 gives 224 - 224*12/112 = 200. The rate uses qty only, while the
            // value columns use qty+free.
            sb.Append("         select md_code, sum(qty+free)  as qty, SUM( (qty*rate)-(qty*rate*cc/(100+CC)) ) as rate,     ");
            sb.Append("          ");
            sb.Append("         sum((qty+free)*c_price) as c_price, sum((qty+free)*s_price) as s_price , sum((qty+free)*I_price) as I_price     ");
            sb.Append("          ");
            // expbrk rows have no bulk filter here, so @bulk_stk does not affect them.
            sb.Append("         into #open_expbrk from expbrk  where store=  case when @store=0 then store else @store end and firm = case when @all_firm=0 then firm else @firm end and ddate<@init     ");
            sb.Append("    ");
            sb.Append("       group by md_code     ");
            sb.Append("   ");
            sb.Append("         IF OBJECT_ID(N'tempdb..#period_purch', N'U') IS NOT NULL     ");
            sb.Append("       DROP TABLE #period_purch;     ");
            sb.Append("      ");
            sb.Append("          ");
            // Period purchases are the only source that also totals e_price. That value later
            // feeds the purchase price in sp_stksummaryPriceUpdate.
            sb.Append("         select md_code, sum(qty+free) as qty, sum((qty+free)*c_price) as c_price, sum((qty+free)*s_price) as s_price, sum((qty+free)*i_price) as i_price, sum((qty+free)*e_price) as e_price      ");
            sb.Append("       into #period_purch     ");
            sb.Append("       from purcdet     ");
            sb.Append("          ");
            // BETWEEN includes both ends, so rows dated @init and rows dated @final both count. A
            // @final without a time part stops at midnight at the start of that day.
            sb.Append("         where store=  case when @store=0 then store else @store end and isnull([bulk],0) in (select 0 union all select case when @bulk_stk=1 then 1 else 0 end ) and firm = case when @all_firm=0 then firm else @firm end and ddate between @init and @final   ");
            sb.Append("    ");
            sb.Append("      ");
            sb.Append("       group by md_code     ");
            sb.Append("     ");
            sb.Append("         IF OBJECT_ID(N'tempdb..#period_salretu', N'U') IS NOT NULL     ");
            sb.Append("       DROP TABLE #period_salretu;     ");
            sb.Append("      ");
            sb.Append("          ");
            // Period returns keep three quantities: qty+free as qty, paid qty as salretu, and
            // free. The summary reports the returned quantity with and without free goods.
            sb.Append("         select a.md_code, sum(a.qty+a.free) as qty, sum(a.qty) as salretu, sum(a.free) as free,  sum((a.qty+a.free)*a.c_price) as c_price, sum((qty+free)*a.s_price) as s_price,     ");
            sb.Append("          ");
            sb.Append("         sum((a.qty+a.free)*a.i_price) as i_price  into #period_salretu from salretu a left join crnote b on a.inv_no=b.cr_no where  isnull(b.invoice_reverse,0)=isnull(b.invoice_reverse,0)  and       ");
            sb.Append("          ");
            sb.Append("         store=  case when @store=0 then store else @store end and isnull([bulk],0) in (select 0 union all select case when @bulk_stk=1 then 1 else 0 end ) and a.firm = case when @all_firm=0 then a.firm else @firm end     ");
            sb.Append("       and A.ddate between @init and @final group by a.md_code     ");
            sb.Append("      ");
            sb.Append("      ");
            sb.Append("         IF OBJECT_ID(N'tempdb..#period_challansalretu', N'U') IS NOT NULL     ");
            sb.Append("       DROP TABLE #period_challansalretu;     ");
            sb.Append("      ");
            sb.Append("          ");
            // The challan return period table mirrors the one above, with the same three
            // quantities, joined to crnote.
            sb.Append("         select a.md_code, sum(a.qty+a.free) as qty, sum(a.qty) as salretu, sum(a.free) as free,  sum((a.qty+a.free)*a.c_price) as c_price, sum((qty+free)*a.s_price) as s_price,     ");
            sb.Append("          ");
            sb.Append("         sum((a.qty+a.free)*a.i_price) as i_price  into #period_challansalretu from challansalretu a left join crnote b on a.inv_no=b.cr_no where  isnull(b.invoice_reverse,0)=isnull(b.invoice_reverse,0)  and       ");
            sb.Append("          ");
            sb.Append("         store=  case when @store=0 then store else @store end and isnull([bulk],0) in (select 0 union all select case when @bulk_stk=1 then 1 else 0 end ) and a.firm = case when @all_firm=0 then a.firm else @firm end     ");
            sb.Append("       and A.ddate between @init and @final group by a.md_code     ");
            sb.Append("    ");
            sb.Append("          ");
            sb.Append("         IF OBJECT_ID(N'tempdb..#period_xces', N'U') IS NOT NULL     ");
            sb.Append("       DROP TABLE #period_xces;     ");
            sb.Append("      ");
            // Period 'Xces' adjustments. They feed both the purch column and the xces column of
            // the summary.
            sb.Append("       select md_code, sum( qty) as qty,     ");
            sb.Append("          ");
            sb.Append("          sum((qty)*c_price) as c_price, sum((qty)*s_price) as s_price , sum((qty)*i_price) as i_price     ");
            sb.Append("          ");
            sb.Append("         into #period_xces from adjrec where store=  case when @store=0 then store else @store end and firm = case when @all_firm=0 then firm else @firm end and type='Xces'     ");
            sb.Append("          ");
            sb.Append("         and (isnull(edited,0)= case when @edited=0 then 0 else isnull(edited,0) end  ) and ddate between @init and @final group by md_code     ");
            sb.Append("     ");
            sb.Append("      ");
            sb.Append("       IF OBJECT_ID(N'tempdb..#period_salrec', N'U') IS NOT NULL     ");
            sb.Append("       DROP TABLE #period_salrec;     ");
            sb.Append("      ");
            sb.Append("          ");
            // Period sales keep total quantity, paid quantity (sales) and free quantity
            // separately, for the sales, free and NetSales columns.
            sb.Append("         select a.md_code, sum(a.qty+a.free) as qty, sum(a.qty) as sales, sum(a.free)as free, sum((a.qty+a.free)*a.c_price) as c_price,     ");
            sb.Append("          ");
            sb.Append("         sum((a.qty+a.free)*a.s_price) as s_price, sum((a.qty+a.free)*a.i_price) as i_price,     ");
            sb.Append("      ");
            sb.Append("          ");
            // Sales rate is (qty+free)*rate minus a discount term, qty*rate/(100+cc) times DISCO.
            // cc applies when @cc=1 or the company's CCONRATE is 'Inclusive', and DISCO applies
            // only when @disc=1. With @disc=0 the result is simply (qty+free)*rate. Example: 10+2
            // units at rate 5 give 60.
            sb.Append("         SUM( ((a.QTY+a.FREE)*a.RATE)  - ( (a.QTY*a.RATE/(100+ case when @cc=1 OR D.CCONRATE='Inclusive'  then a.cc else 0 end) )* case when @disc=1 then a.DISCO else 0 end  ) )     ");
            sb.Append("    RATE    ");
            sb.Append("      ");
            sb.Append("          ");
            // drug and cmplist are joined only to read CCONRATE. Each drug has at most one
            // relevant company, so the result stays grouped per md_code. A missing company leaves
            // CCONRATE NULL, which fails the 'Inclusive' test.
            sb.Append("         into #period_salrec from salrec a left join sales_info b on a.inv_no=b.inv_no left join drug c on a.md_code=c.md_code left join cmplist d on c.compcode=d.compcode where isnull(b.invoice_reverse,0)=isnull(b.invoice_reverse,0)     ");
            sb.Append("          ");
            sb.Append("         and  store=  case when @store=0 then store else @store end and isnull([bulk],0) in (select 0 union all select case when @bulk_stk=1     ");
            sb.Append("          ");
            sb.Append("         then 1 else 0 end ) and A.firm = case when @all_firm=0 then A.firm else @firm end and ddate between @init and @final  group by a.md_code     ");
            sb.Append("    ");
            sb.Append("      ");
            sb.Append("       IF OBJECT_ID(N'tempdb..#period_challansalrec', N'U') IS NOT NULL     ");
            sb.Append("       DROP TABLE #period_challansalrec;     ");
            sb.Append("      ");
            sb.Append("          ");
            // Challan period sales use the same rate formula as regular sales. Only unposted
            // challans are counted (challanpost null or 0, or no challansales row).
            sb.Append("         select a.md_code, sum(a.qty+a.free) as qty, sum(a.qty) as sales, sum(a.free)as free, sum((a.qty+a.free)*a.c_price) as c_price,     ");
            sb.Append("          ");
            sb.Append("         sum((a.qty+a.free)*a.s_price) as s_price, sum((a.qty+a.free)*a.i_price) as i_price,     ");
            sb.Append("      ");
            sb.Append("          ");
            sb.Append("         SUM( ((a.QTY+a.FREE)*a.RATE)- ( (a.QTY*a.RATE/(100+ case when @cc=1 OR D.CCONRATE='Inclusive'  then a.cc else 0 end) )* case when @disc=1 then a.DISCO else 0 end  )  ) as rate     ");
            sb.Append("      ");
            sb.Append("          ");
            sb.Append("         into #period_challansalrec from challansalrec a left join challansales b on a.inv_no=b.inv_no left join drug c on a.md_code=c.md_code left join cmplist d on c.compcode=d.compcode where isnull(b.challanpost,0) = 0     ");
            sb.Append("          ");
            sb.Append("         and  store=  case when @store=0 then store else @store end and isnull([bulk],0) in (select 0 union all select case when @bulk_stk=1     ");
            sb.Append("          ");
            sb.Append("         then 1 else 0 end ) and A.firm = case when @all_firm=0 then A.firm else @firm end and a.ddate between @init and @final  group by a.md_code     ");
            sb.Append("      ");
            sb.Append("      ");
            sb.Append("      ");
            sb.Append("      ");
            sb.Append("      ");
            sb.Append("       ");
            sb.Append("         IF OBJECT_ID(N'tempdb..#period_pretdet', N'U') IS NOT NULL     ");
            sb.Append("       DROP TABLE #period_pretdet;     ");
            sb.Append("      ");
            sb.Append("          ");
            // Period purchase returns. They are subtracted inside the purch column and also
            // reported as pr_qty.
            sb.Append("         select md_code, sum(qty+free) as qty, sum((qty+free)*c_price) as c_price, sum((qty+free)*s_price) as s_price, sum((qty+free)*i_price) as i_price  into #period_pretdet from pretdet     ");
            sb.Append("          ");
            sb.Append("         where store=  case when @store=0 then store else @store end and isnull([bulk],0) in (select 0 union all select case when @bulk_stk=1 then 1 else 0 end ) and     ");
            sb.Append("          ");
            sb.Append("         firm = case when @all_firm=0 then firm else @firm end and ddate between @init and @final group by md_code      ");
            sb.Append("     ");
            sb.Append("          ");
            sb.Append("         IF OBJECT_ID(N'tempdb..#period_adjrec', N'U') IS NOT NULL     ");
            sb.Append("       DROP TABLE #period_adjrec;     ");
            sb.Append("      ");
            sb.Append("          ");
            // Period adjustments other than 'Xces'. They reduce Closing and make up part of the
            // adjust column.
            sb.Append("         select md_code, sum( qty  ) as qty, sum((qty)*c_price) as c_price, sum((qty)*s_price) as s_price, sum((qty)*i_price) as i_price  into #period_adjrec from adjrec     ");
            sb.Append("          ");
            sb.Append("         where store=  case when @store=0 then store else @store end and firm = case when @all_firm=0 then firm else @firm end     ");
            sb.Append("          ");
            sb.Append("         and type<>'Xces'  and (isnull(edited,0)=case when @edited=0 then 0 else isnull(edited,0) end ) and ddate between @init and @final  group by md_code     ");
            sb.Append("   ");
            sb.Append("          ");
            // Returns are totalled a second time here, limited to the listed sales types. This
            // copy carries a rate value for SlValue and sretu_rate.
            sb.Append("         IF OBJECT_ID(N'tempdb..#period_type_salretu', N'U') IS NOT NULL     ");
            sb.Append("       DROP TABLE #period_type_salretu;     ");
            sb.Append("      ");
            sb.Append("       select a.md_code, sum(a.qty+a.free) as qty,      ");
            sb.Append("          ");
            // When the version is 'SUPER' and the firm is not a stockist, companies that are not
            // 'Inclusive' get cc added on top. For example, qty 10, rate 5, free 2, s_price 4, cc
            // 12 and @disc=0 give 50 + 6 + 0.96 = 56.96, assuming decimal columns. Other cases use
            // the sales formula with DISC.
            sb.Append("     CASE WHEN @VERSION='SUPER'  and @STOCKIST=0  THEN    ");
            sb.Append("         SUM(    ");
            sb.Append("  case when D.CCONRATE='Inclusive' then    ");
            sb.Append("          ( ((a.QTY+a.FREE)*a.RATE)  - ( (a.QTY*a.RATE/(100+ case when @cc=1 OR D.CCONRATE='Inclusive'  then a.cc else 0 end) )* case when @disc=1 then a.DISC else 0 end  ) ) else     ");
            // In this branch, free goods are valued at s_price plus cc only, not at rate, unlike
            // the other branches, which multiply qty+free by rate.
            sb.Append(" ((a.QTY )*a.RATE)+   ( a.QTY *a.RATE*CC/100 ) + ( a.FREE *a.S_PRICE*CC/100 )  - ( (a.QTY*a.RATE/(100+ case when @cc=1 OR D.CCONRATE='Inclusive'  then a.cc else 0 end) )* case when @disc=1 then a.DISC else 0 end  ) end )     ");
            sb.Append("    ELSE    ");
            sb.Append("         SUM( ((a.QTY+a.FREE)*a.RATE)  - ( (a.QTY*a.RATE/(100+ case when @cc=1 OR D.CCONRATE='Inclusive'  then a.cc else 0 end) )* case when @disc=1 then a.DISC else 0 end  ) )     ");
            sb.Append("    END    ");
            sb.Append("    RATE,    ");
            sb.Append("          ");
            sb.Append("         SUM((QTY+FREE)*a.c_price) as c_price, SUM((a.QTY+a.FREE)*a.i_price) as i_price,  SUM((a.QTY+a.FREE)*a.s_price) as s_price     ");
            sb.Append("          ");
            sb.Append("          into #period_type_salretu from salretu A left join crnote b on a.inv_no=b.cr_no left join drug c on a.md_code=c.md_code left join cmplist d on c.compcode=d.compcode where  isnull(b.invoice_reverse,0)=isnull(b.invoice_reverse,0) AND     ");
            sb.Append("          ");
            sb.Append("          A.store=  case when @store=0 then store else @store end and isnull([bulk],0) in (select 0 union all select case when @bulk_stk=1    ");
            sb.Append("  then 1 else 0 end ) and a.firm = case when @all_firm=0 then a.firm else @firm end and (a.ddate between @init and @final)     ");
            // Only rows whose salestype is one of these four codes are counted. Other return rows
            // still appear in the untyped return tables above.
            sb.Append("       AND A.salestype in ( 'UR', 'VR', 'WR', 'RC' )     ");
            sb.Append("       group by A.md_code     ");
            sb.Append("      ");
            sb.Append("      ");
            sb.Append("         IF OBJECT_ID(N'tempdb..#period_type_challansalretu', N'U') IS NOT NULL     ");
            sb.Append("       DROP TABLE #period_type_salretu;     ");
            sb.Append("      ");
            // The challan copy of the typed returns uses the single sales-style rate formula and
            // has no branch on version or stockist.
            sb.Append("       select a.md_code, sum(a.qty+a.free) as qty,      ");
            sb.Append("          ");
            sb.Append("         SUM( ((a.QTY+a.FREE)*a.RATE) - ( (a.QTY*a.RATE/(100+case when @cc=1 or d.cconRate='Inclusive' then a.cc else 0 end ))*case when @disc=1 then a.DISC else 0 end  )  ) as rate,      ");
            sb.Append("          ");
            sb.Append("         SUM((QTY+FREE)*a.c_price) as c_price, SUM((a.QTY+a.FREE)*a.i_price) as i_price,  SUM((a.QTY+a.FREE)*a.s_price) as s_price     ");
            sb.Append("          ");
            sb.Append("          into #period_type_challansalretu from challansalretu A left join crnote b on a.inv_no=b.cr_no left join drug c on a.md_code=c.md_code left join    ");
            sb.Append("  cmplist d on c.compcode=d.compcode where  isnull(b.invoice_reverse,0)=isnull(b.invoice_reverse,0) AND     ");
            sb.Append("          ");
            sb.Append("          A.store=  case when @store=0 then store else @store end and isnull([bulk],0) in (select 0 union all select case when @bulk_stk=1    ");
            sb.Append("  then 1 else 0 end ) and a.firm = case when @all_firm=0 then a.firm else @firm end and (a.ddate between @init and @final)     ");
            sb.Append("       AND A.salestype in ( 'UR', 'VR', 'WR', 'RC' )     ");
            sb.Append("       group by A.md_code     ");
            sb.Append("   ");
            sb.Append("         IF OBJECT_ID(N'tempdb..#period_type_expbrk', N'U') IS NOT NULL     ");
            sb.Append("       DROP TABLE #period_type_expbrk;     ");
            sb.Append("      ");
            sb.Append("          ");
            sb.Append("         select md_code, sum(qty+free)  as qty, sum( (qty+free)*c_price) as c_price, sum( (qty+free)*i_price) as i_price,     ");
            sb.Append("          ");
            // This rate applies cc only when @cc=1. No company join is made here, so CCONRATE
            // cannot switch it on.
            sb.Append("         sum( (qty+free)*s_price) as s_price,     SUM( ((QTY+FREE)*RATE) - ( (QTY*RATE/(100+ case when @cc=1 then cc  else 0 end  ))*case when @disc=1 then DISC else 0 end  )  ) as rate into #period_type_expbrk     ");
            sb.Append("          ");
            sb.Append("         from expbrk  where store=  case when @store=0 then store else @store end and firm = case when @all_firm=0 then firm else @firm end and ddate between @init and @final     ");
            // Only expbrk rows with these sales types count as period movement in adjust, Closing
            // and SlValue. The opening table takes every type.
            sb.Append("       AND SALESTYPE in ( 'XD','YD', 'ZD', 'XC' )     ");
            sb.Append("       group by md_code     ");
            sb.Append("  ");
            sb.Append("          ");
            // Final-window returns run from the earliest row through @final with no start bound.
            // StValue uses them, so opening and period returns are covered together without adding
            // two tables.
            sb.Append("         IF OBJECT_ID(N'tempdb..#final_salretu', N'U') IS NOT NULL     ");
            sb.Append("       DROP TABLE #final_salretu;     ");
            sb.Append("      ");
            sb.Append("          ");
            // The rate here is the plain (qty+free)*rate, with no cc or discount term.
            sb.Append("         select md_code, sum(qty+free) as qty,  SUM((QTY+FREE)*RATE) as rate,     ");
            sb.Append("       SUM( (qty+free)*c_price) as c_price,     ");
            sb.Append("          ");
            sb.Append("         SUM( (qty+free)*s_price) as s_price, SUM( (qty+free)*i_price) as i_price  into #final_salretu from salretu      ");
            sb.Append("          ");
            sb.Append("         where store=  case when @store=0 then store else @store end and isnull([bulk],0) in (select 0 union all select case when @bulk_stk=1 then 1 else 0 end ) and firm = case when @all_firm=0 then firm else @firm end and ddate<=@final     ");
            sb.Append("    ");
            sb.Append("       group by md_code     ");
            sb.Append("      ");
            sb.Append("      ");
            sb.Append("         IF OBJECT_ID(N'tempdb..#final_challansalretu', N'U') IS NOT NULL     ");
            sb.Append("       DROP TABLE #final_challansalretu;     ");
            sb.Append("      ");
            sb.Append("          ");
            sb.Append("         select md_code, sum(qty+free) as qty,  SUM((QTY+FREE)*RATE) as rate,     ");
            sb.Append("       SUM( (qty+free)*c_price) as c_price,     ");
            sb.Append("          ");
            // Same cumulative window for challan returns, with no challanpost filter.
            sb.Append("         SUM( (qty+free)*s_price) as s_price, SUM( (qty+free)*i_price) as i_price  into #final_challansalretu from challansalretu      ");
            sb.Append("          ");
            sb.Append("         where store=  case when @store=0 then store else @store end and isnull([bulk],0) in (select 0 union all select case when @bulk_stk=1 then 1 else 0 end ) and firm = case when @all_firm=0 then firm else @firm end and ddate<=@final     ");
            sb.Append("    ");
            sb.Append("       group by md_code     ");
            sb.Append("   ");
            sb.Append("         IF OBJECT_ID(N'tempdb..#final_expbrk', N'U') IS NOT NULL     ");
            sb.Append("       DROP TABLE #final_expbrk;     ");
            sb.Append("      ");
            sb.Append("          ");
            // Cumulative expbrk through @final. Only the i_price and s_price branches of StValue
            // read it; the c_price branch uses the opening and typed period tables instead.
            sb.Append("         select md_code,  sum(qty+free)  as qty, SUM( (qty*rate)-(qty*rate*cc/(100+CC)) ) as rate, SUM( (qty+free)*c_price) as c_price,     ");
            sb.Append("          ");
            sb.Append("         SUM( (qty+free)*s_price) as s_price, SUM( (qty+free)*i_price) as i_price   into #final_expbrk from expbrk  where store=  case when @store=0 then store else @store end and firm = case when @all_firm=0 then firm else @firm end and ddate<=@final     ");
            sb.Append("    ");
            sb.Append("       group by md_code     ");
            sb.Append("   ");
            // Only this user's earlier rows are removed, so each user keeps one snapshot and users
            // do not overwrite each other. When called from sp_StockSalesInsert, a failure later
            // in the transaction rolls this delete back.
            sb.Append("       delete from stksummary where userid=@userid;     ");
            sb.Append("      ");
            // INSERT ... SELECT matches columns by position, not by name. The select's aliases
            // (open_c_price, adjrec_c_price and others) land in op_c_price, adj_c_price and so on.
            // Adding or reordering a column needs the same change on both sides.
            sb.Append("       insert into stksummary (     ");
            sb.Append("       firm, userid, [compcode]     ");
            sb.Append("             ,[compname]     ");
            sb.Append("             ,[ref_code]     ");
            sb.Append("             ,[code]     ");
            sb.Append("             ,[md_code]     ");
            sb.Append("             ,[prodname]     ");
            sb.Append("             ,[wsunit]     ");
            sb.Append("             ,[Pack]     ");
            sb.Append("             ,[opst]     ");
            sb.Append("             ,[purch]     ");
            sb.Append("      ");
            sb.Append("             ,[xces]     ");
            sb.Append("      ");
            sb.Append("             ,[sretu]     ");
            sb.Append("      ");
            sb.Append("             ,[salretu]     ");
            sb.Append("             ,[srfree]     ");
            sb.Append("      ");
            sb.Append("             ,[Total]     ");
            sb.Append("             ,[sales]     ");
            sb.Append("             ,[free]     ");
            sb.Append("      ");
            sb.Append("             ,[Netsales]     ");
            sb.Append("      ");
            sb.Append("             ,[pr_qty]     ");
            sb.Append("      ");
            sb.Append("             ,[adjust]     ");
            sb.Append("             ,[Closing]     ");
            sb.Append("             ,[LRate]     ");
            sb.Append("             ,[StValue]     ");
            sb.Append("      ");
            sb.Append("             ,[SlValue]     ");
            sb.Append("      ");
            sb.Append("             ,[sales_rate]     ");
            sb.Append("             ,[sretu_rate]     ");
            sb.Append("      ");
            sb.Append("             ,[op_c_price]     ");
            sb.Append("             ,[op_i_price]     ");
            sb.Append("             ,[op_s_price]     ");
            sb.Append("      ");
            sb.Append("             ,[purch_c_price]     ");
            sb.Append("             ,[purch_i_price]     ");
            sb.Append("             ,[purch_s_price]     ");
            sb.Append("             ,[purch_e_price]     ");
            sb.Append("      ");
            sb.Append("             ,[sretu_c_price]     ");
            sb.Append("             ,[sretu_i_price]     ");
            sb.Append("             ,[sretu_s_price]     ");
            sb.Append("      ");
            sb.Append("             ,[xces_c_price]     ");
            sb.Append("             ,[xces_i_price]     ");
            sb.Append("             ,[xces_s_price]     ");
            sb.Append("      ");
            sb.Append("             ,[sales_c_price]     ");
            sb.Append("             ,[sales_i_price]     ");
            sb.Append("             ,[sales_s_price]     ");
            sb.Append("      ");
            sb.Append("             ,[pret_c_price]     ");
            sb.Append("             ,[pret_i_price]     ");
            sb.Append("             ,[pret_s_price]     ");
            sb.Append("      ");
            sb.Append("             ,[adj_c_price]     ");
            sb.Append("             ,[adj_i_price]     ");
            sb.Append("             ,[adj_s_price]     ");
            sb.Append("      ");
            sb.Append("             ,[expbrk_c_price]     ");
            sb.Append("             ,[expbrk_i_price]     ");
            sb.Append("             ,[expbrk_s_price]     ");
            sb.Append("      ");
            sb.Append("             ,[purch_qty]     ");
            sb.Append("             ,[expbrk_qty]     ");
            sb.Append("             ,[adjust_qty]     ");
            sb.Append("      ");
            sb.Append("       )     ");
            sb.Append("      ");
            sb.Append("       select     ");
            // @firm is stored even when @all_firm=0 has merged every firm into the row.
            sb.Append("       @firm, @userid,     ");
            sb.Append("          ");
            // code joins the company refcode with md_code. str pads the number to width 10 and
            // ltrim strips the padding, so refcode 'AB' and md_code 123 give 'AB123'. Pack is cut
            // to 20 characters.
            sb.Append("         a.compcode, a.compname, a.ref_code, a.refcode+ltrim(str(a.md_code)) as code,  a.md_code, a.prodname, a.wsunit, substring( a.Pack,1,20) as pack,     ");
            sb.Append("          ");
            // Opening stock is the inflows before @init minus the outflows before @init. Example:
            // stopen 100, purchases 50, returns 5 and Xces 0, against sales 80, purchase returns
            // 10, adjustments 3 and expbrk 2, give 155 - 95 = 60.
            sb.Append("         isnull(#stopen.qty,0)+isnull(#open_purch.qty,0)+isnull(#open_salretu.qty,0)+isnull(#open_CHALLANsalretu.qty,0)+isnull(#open_xces.qty,0)     ");
            sb.Append("       -     ");
            sb.Append("          ");
            sb.Append("         ( isnull(#open_sales.qty,0)+isnull(#open_challansales.qty,0)+isnull(#open_pretdet.qty,0)+isnull(#open_adjrec.qty,0)+isnull(#open_expbrk.qty,0) )     ");
            sb.Append("       as opst,     ");
            sb.Append("      ");
            sb.Append("          ");
            // purch is net incoming for the period: purchases plus Xces minus purchase returns.
            // For example, 40 + 2 - 5 = 37.
            sb.Append("         isnull(#period_purch.qty,0)+isnull(#period_xces.qty,0)-isnull(#period_pretdet.qty,0) as purch,     ");
            sb.Append("      ");
            sb.Append("       isnull(#period_xces.qty,0) as xces,     ");
            sb.Append("      ");
            // sretu includes free units, and salretu excludes them. srfree takes free units from
            // regular returns only.
            sb.Append("       isnull(#period_salretu.qty,0)+ isnull(#period_CHALLANsalretu.qty,0) as sretu,     ");
            sb.Append("      ");
            sb.Append("       isnull(#period_salretu.salretu,0)+ isnull(#period_challansalretu.salretu,0) as salretu,     ");
            sb.Append("       isnull(#period_salretu.free,0) as srfree,     ");
            sb.Append("      ");
            // Total is opening stock plus net purchases plus all period returns, the stock
            // available before period sales.
            sb.Append("       (     ");
            sb.Append("          ");
            sb.Append("         isnull(#stopen.qty,0)+isnull(#open_purch.qty,0)+isnull(#open_salretu.qty,0)+isnull(#open_challansalretu.qty,0)+isnull(#open_xces.qty,0)     ");
            sb.Append("       -     ");
            sb.Append("          ");
            sb.Append("         ( isnull(#open_sales.qty,0)+isnull(#open_challansales.qty,0)+isnull(#open_pretdet.qty,0)+isnull(#open_adjrec.qty,0)+isnull(#open_expbrk.qty,0) )     ");
            sb.Append("       )+     ");
            sb.Append("          ");
            sb.Append("         isnull(#period_purch.qty,0)+isnull(#period_xces.qty,0)-isnull(#period_pretdet.qty,0)+ isnull(#period_salretu.qty,0) + isnull(#period_challansalretu.qty,0)     ");
            sb.Append("        as Total,     ");
            sb.Append("      ");
            // Quantities from regular and challan sales are added, so both invoice kinds count as
            // sales.
            sb.Append("       isnull(#period_salrec.sales,0)+isnull(#period_challansalrec.sales,0) as sales,     ");
            sb.Append("       isnull(#period_salrec.free,0)+isnull(#period_challansalrec.free,0) as free ,     ");
            sb.Append("      ");
            // NetSales is sold plus free, minus returned paid units, minus returned free units.
            // The free part of the subtraction comes from regular returns only. Example: 30 sold,
            // 2 free, 4 returned and 1 free returned give 27.
            sb.Append("       isnull(#period_salrec.sales,0)+     ");
            sb.Append("       isnull(#period_challansalrec.sales,0)+     ");
            sb.Append("       isnull(#period_salrec.free,0)+     ");
            sb.Append("       isnull(#period_challansalrec.free,0) -     ");
            sb.Append("      ");
            sb.Append("       isnull(#period_salretu.salretu,0)  -     ");
            sb.Append("       isnull(#period_challansalretu.salretu,0)  -     ");
            sb.Append("       isnull(#period_salretu.free,0) AS NetSales,     ");
            sb.Append("      ");
            sb.Append("       isnull(#period_pretdet.qty,0) as pr_qty,     ");
            sb.Append("      ");
            sb.Append("          ");
            // adjust combines the period non-Xces adjustments with the typed period expbrk
            // quantity.
            sb.Append("         isnull(#period_adjrec.qty,0)+isnull(#period_type_expbrk.qty,0) as adjust,     ");
            sb.Append("      ");
            sb.Append("          ");
            // Closing works out to Total minus all period sales quantity (paid and free, regular
            // and challan) minus adjust. Example: Total 100, sales 30, free 2 and adjust 3 give
            // 65.
            sb.Append("         isnull(#stopen.qty,0)+isnull(#open_purch.qty,0)+isnull(#open_salretu.qty,0) +isnull(#open_challansalretu.qty,0) +isnull(#open_xces.qty,0)    ");
            sb.Append("   +isnull(#period_purch.qty,0)+isnull(#period_salretu.qty,0)+isnull(#period_challansalretu.qty,0)+isnull(#period_xces.qty,0)     ");
            sb.Append("       -     ");
            sb.Append("       ( isnull(#open_sales.qty,0)+isnull(#open_challansales.qty,0)+isnull(#open_pretdet.qty,0)+isnull(#open_adjrec.qty,0)+       ");
            sb.Append("       isnull(#period_salrec.qty,0)+isnull(#period_challansalrec.qty,0)+isnull(#period_pretdet.qty,0)+isnull(#period_adjrec.qty,0)+ isnull(#period_type_expbrk.qty,0)+isnull(#open_expbrk.qty,0) )     ");
            sb.Append("       as Closing,     ");
            sb.Append("      ");
            sb.Append("          ");
            // LRate is the drug's current master price, not a transaction price, chosen by
            // @c_price: 1 gives c_price, 2 gives i_price, anything else gives s_price. A zero
            // @gXCHNGRT raises a divide-by-zero error, and the whole insert fails.
            sb.Append("         (case @c_price when 1 then a.c_price else case when @c_price=2 then a.i_price else  a.s_price end end)/@gXCHNGRT as LRate,     ");
            sb.Append("      ");
            // StValue is the extended stock value in the @c_price column. Inflows minus outflows
            // are summed as money amounts, not closing quantity times a price.
            sb.Append("       (case @c_price when 1 then     ");
            sb.Append("       ( isnull(#stopen.c_price,0)     ");
            sb.Append("       +isnull(#open_purch.c_price,0)     ");
            sb.Append("       +isnull(#period_purch.c_price,0)     ");
            sb.Append("       +isnull(#open_xces.c_price,0)     ");
            sb.Append("       +isnull(#period_xces.c_price,0)     ");
            sb.Append("      ");
            // Final-window returns stand in for the separate opening and period return tables,
            // because they already span everything up to @final.
            sb.Append("       +isnull(#final_salretu.c_price,0)     ");
            sb.Append("       +isnull(#final_challansalretu.c_price,0)     ");
            sb.Append("       )     ");
            sb.Append("      ");
            sb.Append("       -     ");
            sb.Append("       (     ");
            sb.Append("       isnull(#open_sales.c_price,0)     ");
            sb.Append("       +isnull(#period_salrec.c_price,0)     ");
            sb.Append("       +isnull(#open_challansales.c_price,0)     ");
            sb.Append("       +isnull(#period_challansalrec.c_price,0)     ");
            sb.Append("       +isnull(#open_pretdet.c_price,0)     ");
            sb.Append("       +isnull(#period_pretdet.c_price,0)     ");
            sb.Append("       +isnull(#open_adjrec.c_price,0)     ");
            sb.Append("       +isnull(#period_adjrec.c_price,0)     ");
            sb.Append("       +isnull(#period_type_expbrk.c_price,0)     ");
            sb.Append("       +isnull(#open_expbrk.c_price,0) )     ");
            sb.Append("      ");
            sb.Append("       else     ");
            sb.Append("      ");
            // The i_price branch subtracts cumulative expbrk (#final_expbrk) rather than the
            // opening table plus the typed period table.
            sb.Append("       case when @c_price=2 then     ");
            sb.Append("      ");
            sb.Append("          ");
            // A doubled plus sign in this expression acts as a unary plus and does not change the
            // sum.
            sb.Append("         isnull(#stopen.i_price,0)+isnull(#open_purch.i_price,0)+     ");
            sb.Append("      ");
            sb.Append("  ");
            sb.Append("      ");
            sb.Append("       +isnull(#open_xces.i_price,0)  +     ");
            sb.Append("      ");
            sb.Append("       isnull(#period_purch.i_price,0)     ");
            sb.Append("      ");
            sb.Append("  ");
            sb.Append("       +isnull(#final_salretu.i_price,0)+     ");
            sb.Append("       +isnull(#final_challansalretu.i_price,0)+     ");
            sb.Append("      ");
            sb.Append("       isnull(#period_xces.i_price,0)     ");
            sb.Append("       -     ");
            sb.Append("       ( isnull(#open_sales.i_price,0)+ isnull(#open_challansales.i_price,0)+     ");
            sb.Append("          ");
            sb.Append("         isnull(#open_pretdet.i_price,0)+isnull(#open_adjrec.i_price,0)+     ");
            sb.Append("       isnull(#period_salrec.i_price,0)+     ");
            sb.Append("       isnull(#period_challansalrec.i_price,0)+     ");
            sb.Append("          ");
            sb.Append("         isnull(#period_pretdet.i_price,0)+isnull(#period_adjrec.i_price,0)     ");
            sb.Append("       +isnull(#final_expbrk.i_price,0)     ");
            sb.Append("        )     ");
            sb.Append("      ");
            // Any @c_price other than 1 or 2 reaches this s_price branch, including the values
            // that choose rate for SlValue.
            sb.Append("       else     ");
            sb.Append("      ");
            sb.Append("          ");
            sb.Append("         isnull(#stopen.s_price,0)+isnull(#open_purch.s_price,0)+     ");
            sb.Append("      ");
            sb.Append("    ");
            sb.Append("      ");
            sb.Append("       +isnull(#open_xces.s_price,0)  +     ");
            sb.Append("      ");
            sb.Append("       isnull(#period_purch.s_price,0)     ");
            sb.Append("  ");
            sb.Append("       +isnull(#final_salretu.s_price,0)+     ");
            sb.Append("       +isnull(#final_challansalretu.s_price,0)+     ");
            sb.Append("      ");
            sb.Append("       isnull(#period_xces.s_price,0)     ");
            sb.Append("       -     ");
            sb.Append("       ( isnull(#open_sales.s_price,0)+ isnull(#open_challansales.s_price,0)+      ");
            sb.Append("          ");
            sb.Append("         isnull(#open_pretdet.s_price,0)+isnull(#open_adjrec.s_price,0)+     ");
            sb.Append("       isnull(#period_salrec.s_price,0)+     ");
            sb.Append("       isnull(#period_challansalrec.s_price,0)+     ");
            sb.Append("          ");
            sb.Append("         isnull(#period_pretdet.s_price,0)+isnull(#period_adjrec.s_price,0)     ");
            sb.Append("       +isnull(#final_expbrk.s_price,0)     ");
            sb.Append("        )     ");
            sb.Append("      ");
            sb.Append("       end end     ");
            // The conversion applies once to the whole chosen branch, so every part of StValue is
            // in the same currency as the other money columns.
            sb.Append("       )/@gXCHNGRT     ");
            sb.Append("      ");
            sb.Append("       as StValue,     ");
            sb.Append("      ");
            // SlValue is period sales value minus typed returns minus typed expbrk, all in the
            // chosen price column. Values 1, 2 and 3 pick c, i and s prices; anything else uses
            // the rate totals. Example: with rates 1000, 100 and 50 and an exchange rate of 1, the
            // result is 850.
            sb.Append("                        case when @c_price=1 then     ");
            sb.Append("          ");
            sb.Append("                          (isnull(#period_salrec.c_price,0)-isnull(#period_type_salretu.c_price,0)-isnull(#period_type_expbrk.c_price,0))/@gXCHNGRT      ");
            sb.Append("                        else     ");
            sb.Append("                        case when @c_price=2 then     ");
            sb.Append("          ");
            sb.Append("                          (isnull(#period_salrec.i_price,0)-isnull(#period_type_salretu.i_price,0)-isnull(#period_type_expbrk.i_price,0))/@gXCHNGRT      ");
            sb.Append("                        else     ");
            sb.Append("                        case when @c_price=3 then     ");
            sb.Append("          ");
            sb.Append("                          (isnull(#period_salrec.s_price,0)-isnull(#period_type_salretu.s_price,0)-isnull(#period_type_expbrk.s_price,0))/@gXCHNGRT      ");
            sb.Append("                        else     ");
            sb.Append("          ");
            sb.Append("                          (isnull(#period_salrec.rate,0)-isnull(#period_type_salretu.rate,0)-isnull(#period_type_expbrk.rate,0))/@gXCHNGRT     ");
            sb.Append("                        end     ");
            sb.Append("                        end     ");
            sb.Append("                        end     ");
            sb.Append("                      as SlValue,     ");
            sb.Append("      ");
            sb.Append("          ");
            // sales_rate takes the rate total of regular period sales only. sretu_rate adds the
            // typed returns and the typed expbrk rate.
            sb.Append("                          (isnull(#period_salrec.rate,0))/@gXCHNGRT as sales_rate,     ");
            sb.Append("          ");
            sb.Append("                          (isnull(#period_type_salretu.rate,0)+isnull(#period_type_expbrk.rate,0))/@gXCHNGRT as sretu_rate,     ");
            sb.Append("          ");
            sb.Append("      ");
            // Opening values use the opening return tables, not the final-window ones, so they
            // cover only movement before @init.
            sb.Append("       ( ( isnull(#stopen.c_price,0)     ");
            sb.Append("       +isnull(#open_purch.c_price,0)     ");
            sb.Append("       +isnull(#open_xces.c_price,0)     ");
            sb.Append("       +isnull(#open_salretu.c_price,0)     ");
            sb.Append("       +isnull(#open_challansalretu.c_price,0)     ");
            sb.Append("       )     ");
            sb.Append("       -(     ");
            sb.Append("       isnull(#open_sales.c_price,0) + isnull(#open_challansales.c_price,0)      ");
            sb.Append("       +isnull(#open_pretdet.c_price,0)     ");
            sb.Append("       +isnull(#open_adjrec.c_price, 0)     ");
            sb.Append("          ");
            sb.Append("         +isnull(#open_expbrk.c_price,0) )) /@gXCHNGRT as open_c_price,      ");
            sb.Append("      ");
            sb.Append("       ( ( isnull(#stopen.i_price,0)     ");
            sb.Append("       +isnull(#open_purch.i_price,0)     ");
            sb.Append("       +isnull(#open_xces.i_price,0)     ");
            sb.Append("       +isnull(#open_salretu.i_price,0)     ");
            sb.Append("       +isnull(#open_challansalretu.i_price,0)     ");
            sb.Append("       )     ");
            sb.Append("       -(     ");
            sb.Append("       isnull(#open_sales.i_price,0) + isnull(#open_challansales.i_price,0)     ");
            sb.Append("       +isnull(#open_pretdet.i_price,0)     ");
            sb.Append("          ");
            sb.Append("         +isnull(#open_adjrec.i_price,0)+isnull(#open_expbrk.i_price,0) ) ) /@gXCHNGRT as open_i_price,      ");
            sb.Append("      ");
            sb.Append("       ( ( isnull(#stopen.S_price,0)     ");
            sb.Append("       +isnull(#open_purch.s_price,0)     ");
            sb.Append("       +isnull(#open_xces.s_price,0)     ");
            sb.Append("       +isnull(#open_salretu.s_price,0)     ");
            sb.Append("       +isnull(#open_challansalretu.s_price,0)     ");
            sb.Append("       )     ");
            sb.Append("       -(     ");
            sb.Append("       isnull(#open_sales.s_price,0) + isnull(#open_challansales.s_price,0)     ");
            sb.Append("       +isnull(#open_pretdet.s_price,0)     ");
            sb.Append("          ");
            sb.Append("         +isnull(#open_adjrec.s_price,0)+isnull(#open_expbrk.s_price,0) ) ) /@gXCHNGRT as open_s_price,      ");
            sb.Append("      ");
            sb.Append("          ");
            // Period purchase values are converted one by one. purch_c_price and purch_e_price
            // together make the numerator of the purchase price.
            sb.Append("         isnull(#period_purch.c_price,0)/@gXCHNGRT as purch_c_price,     ");
            sb.Append("          ");
            sb.Append("         isnull(#period_purch.i_price,0)/@gXCHNGRT as purch_i_price,     ");
            sb.Append("          ");
            sb.Append("         isnull(#period_purch.s_price,0)/@gXCHNGRT as purch_s_price,     ");
            sb.Append("          ");
            sb.Append("         isnull(#period_purch.e_price,0)/@gXCHNGRT as purch_e_price,     ");
            sb.Append("      ");
            sb.Append("      ");
            sb.Append("          ");
            // Return values come from regular period returns only, priced at qty+free.
            sb.Append("         isnull(#period_salretu.c_price,0)/@gXCHNGRT as sretu_c_price,     ");
            sb.Append("          ");
            sb.Append("         isnull(#period_salretu.i_price,0)/@gXCHNGRT as sretu_i_price,     ");
            sb.Append("          ");
            sb.Append("         isnull(#period_salretu.s_price,0)/@gXCHNGRT as sretu_s_price,     ");
            sb.Append("      ");
            sb.Append("          ");
            sb.Append("         isnull(#period_xces.c_price,0)/@gXCHNGRT as xces_c_price,     ");
            sb.Append("          ");
            sb.Append("         isnull(#period_xces.i_price,0)/@gXCHNGRT as xces_i_price,     ");
            sb.Append("          ");
            sb.Append("         isnull(#period_xces.s_price,0)/@gXCHNGRT as xces_s_price,     ");
            sb.Append("      ");
            sb.Append("          ");
            sb.Append("         isnull(#period_salrec.c_price,0)/@gXCHNGRT as sales_c_price,     ");
            sb.Append("          ");
            sb.Append("         isnull(#period_salrec.i_price,0)/@gXCHNGRT as sales_i_price,     ");
            sb.Append("          ");
            sb.Append("         isnull(#period_salrec.s_price,0)/@gXCHNGRT as sales_s_price,     ");
            sb.Append("      ");
            sb.Append("          ");
            sb.Append("         isnull(#period_pretdet.c_price,0)/@gXCHNGRT as pret_c_price,     ");
            sb.Append("          ");
            sb.Append("         isnull(#period_pretdet.i_price,0)/@gXCHNGRT as pret_i_price,     ");
            sb.Append("          ");
            sb.Append("         isnull(#period_pretdet.s_price,0)/@gXCHNGRT as pret_s_price,     ");
            sb.Append("      ");
            sb.Append("          ");
            // These adjrec_* aliases fill the adj_* columns of the insert by position.
            sb.Append("         isnull(#period_adjrec.c_price,0)/@gXCHNGRT as adjrec_c_price,     ");
            sb.Append("          ");
            sb.Append("         isnull(#period_adjrec.i_price,0)/@gXCHNGRT as adjrec_i_price,     ");
            sb.Append("          ");
            sb.Append("         isnull(#period_adjrec.s_price,0)/@gXCHNGRT as adjrec_s_price,     ");
            sb.Append("      ");
            sb.Append("          ");
            // The expbrk values come from the typed period table, matching the quantity used in
            // adjust.
            sb.Append("         isnull(#period_type_expbrk.c_price,0)/@gXCHNGRT as expbrk_c_price,     ");
            sb.Append("          ");
            sb.Append("         isnull(#period_type_expbrk.i_price,0)/@gXCHNGRT as expbrk_i_price,     ");
            sb.Append("          ");
            sb.Append("         isnull(#period_type_expbrk.s_price,0)/@gXCHNGRT as expbrk_s_price,     ");
            sb.Append("      ");
            // purch_qty is raw period purchase quantity including free units. It differs from the
            // purch column, which also adds Xces and subtracts purchase returns. It is the divisor
            // in sp_stksummaryPriceUpdate.
            sb.Append("       isnull(#period_purch.qty,0) as purch_qty,     ");
            sb.Append("       isnull(#period_type_expbrk.qty,0) as expbrk_qty,     ");
            sb.Append("       isnull(#period_adjrec.qty,0) as adjust_qty     ");
            sb.Append("      ");
            sb.Append("       from     ");
            sb.Append("          ");
            // The drug list drives the insert. Every drug that passes these filters gets a row,
            // and drugs with no movement come out with zero quantities, because each joined column
            // is wrapped in isnull.
            sb.Append("         (select drug.compcode, cmplist.compname, cmplist.ref_code as refcode, drug.md_code, drug.prodname, drug.c_price, drug.s_price, drug.i_price, drug.unit as pack, drug.wsunit, drug.ref_code     ");
            sb.Append("          ");
            sb.Append("         from drug left join cmplist on drug.compcode=cmplist.compcode     ");
            // A null cmplist.tag, which includes drugs with no company row, is replaced by the
            // isnull default before it is compared with @tag.
            sb.Append("       where isnull(cmplist.tag,'')= @tag and     ");
            sb.Append("          ");
            // @status=0 makes the LIKE an exact match on 'Active'. Any other value uses '%%',
            // which matches any non-null status. Drugs with a null status fail both, as do drugs
            // with a null grpid.
            sb.Append("         drug.grpid = case when @grpid=0 then drug.grpid else @grpid end and drug.status like ( case @status when 0 then 'Active' else '%%' end )     ");
            sb.Append("      ");
            sb.Append("  ");
            sb.Append("      ");
            sb.Append("       ) as a     ");
            // Every temp table is grouped by md_code, so each left join matches at most one row
            // per drug and cannot multiply the summary rows.
            sb.Append("       left join     ");
            sb.Append("       #stopen     ");
            sb.Append("       on a.md_code=#stopen.md_code     ");
            sb.Append("      ");
            sb.Append("       left join     ");
            sb.Append("       #open_purch     ");
            sb.Append("       on a.md_code=#open_purch.md_code     ");
            sb.Append("      ");
            sb.Append("       left join     ");
            sb.Append("       #open_salretu     ");
            sb.Append("       on a.md_code=#open_salretu.md_code     ");
            sb.Append("      ");
            sb.Append("       left join     ");
            sb.Append("       #open_challansalretu     ");
            sb.Append("       on a.md_code=#open_challansalretu.md_code     ");
            sb.Append("      ");
            sb.Append("       left join     ");
            sb.Append("       #open_xces     ");
            sb.Append("       on a.md_code=#open_xces.md_code     ");
            sb.Append("      ");
            sb.Append("       left join     ");
            sb.Append("       #open_sales     ");
            sb.Append("       on a.md_code=#open_sales.md_code     ");
            sb.Append("      ");
            sb.Append("       left join     ");
            sb.Append("       #open_challansales     ");
            sb.Append("       on a.md_code=#open_challansales.md_code     ");
            sb.Append("      ");
            sb.Append("       left join     ");
            sb.Append("       #open_pretdet     ");
            sb.Append("       on a.md_code=#open_pretdet.md_code     ");
            sb.Append("      ");
            sb.Append("       left join     ");
            sb.Append("       #open_adjrec     ");
            sb.Append("       on a.md_code=#open_adjrec.md_code     ");
            sb.Append("      ");
            sb.Append("       left join     ");
            sb.Append("       #open_expbrk     ");
            sb.Append("       on a.md_code=#open_expbrk.md_code     ");
            sb.Append("           left join     ");
            sb.Append("       #period_purch     ");
            sb.Append("       on a.md_code=#period_purch.md_code     ");
            sb.Append("      ");
            sb.Append("       left join     ");
            sb.Append("       #period_salretu     ");
            sb.Append("       on a.md_code=#period_salretu.md_code     ");
            sb.Append("      ");
            sb.Append("       left join     ");
            sb.Append("       #period_challansalretu     ");
            sb.Append("       on a.md_code=#period_challansalretu.md_code     ");
            sb.Append("      ");
            sb.Append("       left join     ");
            sb.Append("       #period_xces     ");
            sb.Append("       on a.md_code=#period_xces.md_code     ");
            sb.Append("      ");
            sb.Append("       left join     ");
            sb.Append("       #period_salrec     ");
            sb.Append("       on a.md_code=#period_salrec.md_code     ");
            sb.Append("      ");
            sb.Append("      ");
            sb.Append("       left join     ");
            sb.Append("       #period_challansalrec     ");
            sb.Append("       on a.md_code=#period_challansalrec.md_code     ");
            sb.Append("      ");
            sb.Append("       left join     ");
            sb.Append("       #period_pretdet     ");
            sb.Append("       on a.md_code=#period_pretdet.md_code     ");
            sb.Append("      ");
            sb.Append("       left join     ");
            sb.Append("       #period_adjrec     ");
            sb.Append("       on a.md_code=#period_adjrec.md_code     ");
            sb.Append("      ");
            sb.Append("       left join     ");
            sb.Append("       #period_type_salretu     ");
            sb.Append("       on a.md_code=#period_type_salretu.md_code     ");
            sb.Append("      ");
            sb.Append("      ");
            sb.Append("       left join     ");
            sb.Append("       #period_type_expbrk     ");
            sb.Append("       on a.md_code=#period_type_expbrk.md_code     ");
            sb.Append("      ");
            sb.Append("       left join     ");
            sb.Append("       #final_salretu     ");
            sb.Append("       on a.md_code=#final_salretu.md_code     ");
            sb.Append("      ");
            sb.Append("       left join     ");
            sb.Append("       #final_challansalretu     ");
            sb.Append("       on a.md_code=#final_challansalretu.md_code     ");
            sb.Append("      ");
            sb.Append("       left join     ");
            sb.Append("       #final_expbrk     ");
            sb.Append("       on a.md_code=#final_expbrk.md_code     ");
            sb.Append("      ");
            sb.Append("     ");
            sb.Append("    order by a.md_code     ");





            // Creating the procedure fails if it still exists, which is why DropProc must run
            // first. The failure is caught and logged with status 0.
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                // Success is logged under the procedure name with status 1 and a route-like label.
                // The same trailing number is passed to every log call in this class.
                SharedModify.PostModifyLog("sp_StkSalesSummary", 1, "Success", "api/StockSalesSummary", 968);

            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                // The exception's message is stored in the log, and nothing is rethrown, so
                // callers see no failure from this method.
                SharedModify.PostModifyLog("sp_StkSalesSummary", 0, ex.Message, "api/StockSalesSummary", 968);

            }
        }

        // insert in tbl stksummary data 
        public void StockSalesInsert()
        {

            // Builds the wrapper procedure that callers execute. It runs the summary, optionally
            // zeroes stock values, then fills purchase prices, all as one unit for a single
            // userid.
            StringBuilder sb = new StringBuilder();

            // The parameters match sp_StkSalesSummary's, plus @cl_st_zero, which only the wrapper
            // uses.
            sb.Append("  create  proc sp_StockSalesInsert @init datetime,@final datetime,@c_price int,@gXCHNGRT float,@status int,@firm int,@userid int,@all_firm int,@bulk_stk bit,@edited bit,@super int,@store int,@grpid int,@disc bit,@tag varchar(2), @cl_st_zero bit   ");
            sb.Append("  as   ");
            sb.Append("  begin   ");
            sb.Append(" begin try ");
            // The transaction spans the delete and insert in the summary, the optional zeroing and
            // the price update. A failure leaves this user's previous stksummary rows in place.
            sb.Append(" begin transaction ");
            // The arguments are passed by position, so their order must match sp_StkSalesSummary's
            // parameter list exactly. The temp tables it creates are dropped when that procedure
            // returns.
            sb.Append("  exec  sp_StkSalesSummary @init, @final, @c_price, @gXCHNGRT, @status, @firm, @userid, @all_firm, @bulk_stk, @edited, @super, @store, @grpid, @disc, @tag   ");
            // With @cl_st_zero=1, rows whose closing quantity is exactly 0 get stvalue 0. The
            // check matters because StValue sums money movements, which can leave a residue, such
            // as -3.5, on a row with no stock left.
            sb.Append("  if @cl_st_zero = 1   ");
            sb.Append("  begin   ");
            sb.Append("  update stksummary set stvalue=0 where Closing=0 and userid=@userid   ");
            sb.Append("  end   ");
            // Runs after the insert because it reads purch_*, op_c_price, opst, sretu_c_price and
            // salretu from the rows just written for this user.
            sb.Append("  exec sp_stksummaryPriceUpdate @userid   ");
            sb.Append("    ");
            sb.Append(" commit transaction ");
            sb.Append(" end try ");
            sb.Append(" begin catch ");
            sb.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sb.Append(" select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE() ");
            // The original message is re-raised at severity 16, so the client's exception carries
            // the underlying error text. The transaction is then rolled back.
            sb.Append(" raiserror(@err_msg,16,1) ");
            sb.Append(" rollback transaction ");
            sb.Append(" end catch ");
            sb.Append("  end ");

            // Like the other create methods, this depends on DropProc having removed any earlier
            // sp_StockSalesInsert. Errors are logged and swallowed.
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_StockSalesInsert", 1, "Success", "api/StockSalesInsert", 968);


            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_StockSalesInsert", 0, ex.Message, "api/StockSalesInsert", 968);

            }
        }

        // Compute purchase price inside procedure, update stock summary
        public void StockSummaryPriceUpdate()
        {

            // Builds a procedure that sets purch_price for one user's rows. It tries up to three
            // sources in turn, and each later update touches only rows still null or 0.
            StringBuilder sb = new StringBuilder();

            sb.Append("  create procedure sp_stksummaryPriceUpdate @userid int    ");
            sb.Append("  as    ");
            // The first choice is period purchase cost plus the e_price amount, divided by
            // purchased quantity. Example: 500 + 20 over 52 units gives 10. dbo.safedivide
            // performs the division.
            sb.Append("  update stksummary set purch_price = dbo.safedivide( (purch_c_price+purch_e_price),(purch_qty)) where userid=@userid    ");
            // The fallback for rows without a usable purchase price is opening value over opening
            // quantity. Example: op_c_price 300 and opst 30 give 10.
            sb.Append("  update stksummary set purch_price = dbo.safedivide( op_c_price,(opst)) where ISNULL(purch_price,0)=0 and userid=@userid    ");
            // The last fallback is return value over paid returned quantity. The value covers
            // qty+free, while salretu counts qty only. For example, 8 paid plus 2 free at c_price
            // 10 give 100 / 8 = 12.5.
            sb.Append("  update stksummary set purch_price = dbo.safedivide( sretu_c_price,(salretu)) where ISNULL(purch_price,0)=0 and  userid=@userid     ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                // This log call passes an empty route label, unlike the other two create methods.
                SharedModify.PostModifyLog("sp_stksummaryPriceUpdate", 1, "Success", "", 968);

            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_stksummaryPriceUpdate", 0, ex.Message, "", 968);

            }
        }

    }
}
