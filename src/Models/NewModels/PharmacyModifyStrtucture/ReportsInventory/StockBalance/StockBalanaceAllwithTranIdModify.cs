/*
 * Builds SQL Server schema for a stock balance report: one work table, tStockAll, and five stored
 * procedures, each sent as raw SQL text through DapperHelper.ExecuteSqlStatement. The procedures
 * are meant to be created in order: DropProc clears old procedures, tStockAllCreate makes the
 * table, then each create method installs one procedure. At run time the insert procedure fills
 * tStockAll with one row per stock movement, tagged with the caller's userid, login_id and
 * session_id. The summary, per-company and export procedures then read back only the rows with
 * those same three ids. Failures are caught and written to the console, and the procedure builders
 * also report the result through SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.ReportsInventory.StockBalance
{
    /// <summary>
    /// Holds no state; each public method builds its own SQL text and runs it on its own, so the
    /// order of calls sets whether a create succeeds.
    /// </summary>
    public class StockBalanaceAllwithTranIdModify
    {
        /// <summary>
        /// Removes the five report procedures if present, so the create methods below can run
        /// again, since CREATE PROC fails when the name already exists.
        /// </summary>
        public void DropProc()
        {
            // One builder is kept for all five drop blocks and is appended to, never cleared, so
            // each execution sends the whole text appended so far.
            var stringBuilder = new System.Text.StringBuilder();
            // The existence test uses LIKE with wildcards on sys.procedures, so it matches any
            // procedure whose name contains the given text, not only an exact name.
            stringBuilder.Append(" if exists (select name from sys.procedures ");
            stringBuilder.Append(" where (name like '%sp_StockBalanaceAllWithTranIdInsert%' ) ");
            stringBuilder.Append(" ) ");
            stringBuilder.Append(" begin ");
            stringBuilder.Append(" drop proc sp_StockBalanaceAllWithTranIdInsert   ");
            stringBuilder.Append(" end ");
            // Each drop runs in its own try block, so a failure on one procedure is written to the
            // console and the next block still runs.
            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString());
            }
            catch (System.Exception ex)
            {
                // Errors here go only to the console; unlike the create methods, nothing is sent
                // to SharedModify.PostModifyLog.
                System.Console.Write("Error info:" + ex.Message);
            }

            stringBuilder.Append(" if exists (select name from sys.procedures ");
            stringBuilder.Append(" where (name like '%sp_StockBalanaceAllWithTranIdSummary%' ) ");
            stringBuilder.Append(" ) ");
            stringBuilder.Append(" begin ");
            stringBuilder.Append(" drop proc sp_StockBalanaceAllWithTranIdSummary   ");
            stringBuilder.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString());
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
            }

            stringBuilder.Append(" if exists (select name from sys.procedures ");
            stringBuilder.Append(" where (name like '%sp_StockBalanaceAllWithTranIdSummaryEach%' ) ");
            stringBuilder.Append(" ) ");
            stringBuilder.Append(" begin ");
            stringBuilder.Append(" drop proc sp_StockBalanaceAllWithTranIdSummaryEach   ");
            stringBuilder.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString());
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
            }

            stringBuilder.Append(" if exists (select name from sys.procedures ");
            stringBuilder.Append(" where (name like '%sp_StockBalanaceAllWithTranIdExport%' ) ");
            stringBuilder.Append(" ) ");
            stringBuilder.Append(" begin ");
            stringBuilder.Append(" drop proc sp_StockBalanaceAllWithTranIdExport   ");
            stringBuilder.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString());
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
            }

            stringBuilder.Append(" if exists (select name from sys.procedures ");
            stringBuilder.Append(" where (name like '%sp_StockBalanaceAllWithTranIdExport1%' ) ");
            stringBuilder.Append(" ) ");
            stringBuilder.Append(" begin ");
            stringBuilder.Append(" drop proc sp_StockBalanaceAllWithTranIdExport1   ");
            stringBuilder.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString());
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates the shared work table that the insert procedure writes and the summary and
        /// export procedures read; CREATE TABLE fails if it already exists, and that error is only
        /// printed.
        /// </summary>
        public void tStockAllCreate()
        {
            var stringBuilder = new System.Text.StringBuilder();
            // Column order matters: the insert procedure uses INSERT without a column list, so its
            // selects fill these columns by position.
            stringBuilder.Append(" CREATE TABLE [dbo].[tStockAll]( ");
            stringBuilder.Append(" \t[tran_id] [int] NOT NULL, ");
            stringBuilder.Append(" \t[mrnno] [varchar](11) NULL, ");
            stringBuilder.Append(" \t[compcode] [int] NULL, ");
            stringBuilder.Append(" \t[compname] [varchar](50) NULL, ");
            stringBuilder.Append(" \t[md_code] [int] NULL, ");
            stringBuilder.Append(" \t[prodname] [varchar](200) NULL, ");
            stringBuilder.Append(" \t[batch] [varchar](100) NULL, ");
            stringBuilder.Append(" \t[exp_date] [datetime] NULL, ");
            stringBuilder.Append(" \t[price] [numeric](18, 4) NULL, ");
            // Each movement kind has a qty, rate and value triple: op for opening, then pu, ir,
            // xs, is, pr, ad and ex, in that order, which the select lists must follow.
            stringBuilder.Append(" \t[op_qty] [int] NULL, ");
            stringBuilder.Append(" \t[op_rate] [numeric](18, 4) NULL, ");
            stringBuilder.Append(" \t[op_value] [numeric](38, 6) NULL, ");
            stringBuilder.Append(" \t[pu_qty] [int] NULL, ");
            stringBuilder.Append(" \t[pu_rate] [numeric](16, 2) NULL, ");
            stringBuilder.Append(" \t[pu_value] [numeric](38, 6) NULL, ");
            stringBuilder.Append(" \t[ir_qty] [int] NULL, ");
            stringBuilder.Append(" \t[ir_rate] [numeric](16, 4) NULL, ");
            stringBuilder.Append(" \t[ir_value] [numeric](27, 4) NULL, ");
            stringBuilder.Append(" \t[xs_qty] [int] NULL, ");
            stringBuilder.Append(" \t[xs_rate] [numeric](16, 4) NULL, ");
            stringBuilder.Append(" \t[xs_value] [numeric](27, 4) NULL, ");
            stringBuilder.Append(" \t[is_qty] [int] NULL, ");
            stringBuilder.Append(" \t[is_rate] [numeric](16, 4) NULL, ");
            stringBuilder.Append(" \t[is_value] [numeric](27, 4) NULL, ");
            stringBuilder.Append(" \t[pr_qty] [int] NULL, ");
            stringBuilder.Append(" \t[pr_rate] [numeric](16, 4) NULL, ");
            stringBuilder.Append(" \t[pr_value] [numeric](27, 4) NULL, ");
            stringBuilder.Append(" \t[ad_qty] [int] NULL, ");
            stringBuilder.Append(" \t[ad_rate] [numeric](16, 4) NULL, ");
            stringBuilder.Append(" \t[ad_value] [numeric](27, 4) NULL, ");
            stringBuilder.Append(" \t[ex_qty] [int] NULL, ");
            stringBuilder.Append(" \t[ex_rate] [numeric](16, 4) NULL, ");
            stringBuilder.Append(" \t[ex_value] [numeric](27, 4) NULL, ");
            // These three ids tag every row with the session that produced it, so that concurrent
            // report runs share one table but read only their own rows.
            stringBuilder.Append(" \tuserid int, ");
            stringBuilder.Append(" \tlogin_id int, ");
            stringBuilder.Append(" \tsession_id int ");
            stringBuilder.Append(" ) ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString());
            }
            catch (System.Exception ex)
            {
                System.Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Installs sp_StockBalanaceAllWithTranIdInsert, which rebuilds one session's rows in
        /// tStockAll from the opening, purchase, sale return, adjustment, sale, purchase return and
        /// expiry tables for a firm and date range.
        /// </summary>
        public void StockBalanaceAllWithTranIdInsert()
        {
            var stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append("    ");
            // @firm = 0 means every firm; @init starts the period, and everything dated before it
            // folds into the opening columns, while rows dated from @init to @final fill the
            // period columns.
            stringBuilder.Append(" create  proc sp_StockBalanaceAllWithTranIdInsert @firm int, @init datetime, @final datetime, @userid int, @login_id int, @session_id int   ");
            stringBuilder.Append(" as   ");
            stringBuilder.Append(" begin   ");
            stringBuilder.Append(" begin try    ");
            // Delete and insert run in one transaction, so a failed insert leaves the session's
            // earlier rows in place instead of an empty or half-filled set.
            stringBuilder.Append(" begin transaction   ");
            // Clearing only this session's rows first makes the procedure repeatable: calling it
            // twice with the same ids leaves one set of rows, not two.
            stringBuilder.Append("  delete from tStockAll where userid = @userid and login_id = @login_id and session_id = @session_id   ");
            // Each union branch must yield 36 columns: nine item fields, eight qty/rate/value
            // triples and the three session ids. Column names come from the first select only;
            // aliases in later branches have no effect.
            stringBuilder.Append("  insert into tStockAll   ");
            stringBuilder.Append("  ");
            // Rows from stopen become opening stock as they stand: this branch has no firm or date
            // filter, so all of its rows are included whatever @firm and @init are.
            stringBuilder.Append("  select a.sn as tran_id, a.mrnno, c.compcode, c.compname, a.md_code, b.prodname, a.batch, a.exp_date, a.c_price as price,    ");
            // Opening value here is qty times cost price; free goods are not part of this table's
            // quantity.
            stringBuilder.Append("  a.qty as op_qty, a.c_price as op_rate, a.qty*a.c_price as op_value,    ");
            stringBuilder.Append("  0 as pu_qty, 0 as pu_rate, 0 as pu_value,    ");
            stringBuilder.Append("  0 as ir_qty, 0 as ir_rate, 0 as ir_value,    ");
            stringBuilder.Append("  0 as xs_qty, 0 as xs_rate, 0 as xs_value,    ");
            stringBuilder.Append("  0 as is_qty, 0 as is_rate, 0 as is_value,    ");
            stringBuilder.Append("  0 as pr_qty,0 as  pr_rate, 0 as pr_value,    ");
            stringBuilder.Append("  0 as ad_qty, 0 as ad_rate, 0 as ad_value,    ");
            stringBuilder.Append("  0 as ex_qty, 0 as ex_rate, 0 as ex_value,   ");
            stringBuilder.Append("  @userid, @login_id, @session_id   ");
            // Left joins keep stock rows whose md_code has no drug row, or whose drug has no
            // company, with compcode and compname left null.
            stringBuilder.Append("  from stopen a    ");
            stringBuilder.Append("  left join drug b on a.md_code=b.md_code    ");
            stringBuilder.Append("  left join cmplist c on b.compcode=c.compcode    ");
            stringBuilder.Append("  ");
            // UNION ALL keeps duplicate rows; a UNION would merge identical movements and
            // understate the totals.
            stringBuilder.Append("  union all    ");
            stringBuilder.Append("   ");
            // Purchases dated before @init count as opening stock; quantity includes free units,
            // and value adds a share of the invoice's extra charges.
            stringBuilder.Append("  select a.sn as tran_id, a.inv_no as mrnno, c.compcode, c.compname, a.md_code, b.prodname, a.batch, a.exp_date, a.c_price  as price,    ");
            // Value is (qty+free)*c_price plus the invoice's addition amount times this line's
            // share of the invoice net. Example: qty 10, free 2, c_price 20, invoice net 1000,
            // additions 50: 12*20 + 50*(200/1000) = 240 + 10 = 250.
            stringBuilder.Append("  a.qty+a.free as op_qty, a.c_price  as op_rate, ( (a.qty+a.free)* ( a.c_price  )) + ( ( (ISNULL(e.amt,0)*dbo.safedivide( (a.QTY*a.C_PRICE),d.net ) ) ) ) as op_value,    ");
            stringBuilder.Append("  0 as pu_qty, 0 as pu_rate, 0 as pu_value,    ");
            stringBuilder.Append("  0 as ir_qty, 0 as ir_rate, 0 as ir_value,    ");
            stringBuilder.Append("  0 as xs_qty, 0 as xs_rate, 0 as xs_value,    ");
            stringBuilder.Append("  0 as is_qty, 0 as is_rate, 0 as is_value,    ");
            stringBuilder.Append("  0 as pr_qty,0 as  pr_rate, 0 as pr_value,    ");
            stringBuilder.Append("  0 as ad_qty, 0 as ad_rate, 0 as ad_value,    ");
            stringBuilder.Append("  0 as ex_qty, 0 as ex_rate, 0 as ex_value,   ");
            stringBuilder.Append("  @userid, @login_id, @session_id    ");
            stringBuilder.Append("  from purcdet a    ");
            stringBuilder.Append("  left join drug b on a.md_code=b.md_code    ");
            stringBuilder.Append("  left join cmplist c on b.compcode=c.compcode    ");
            // Invoice net sums qty*c_price over every line of the invoice, ignoring free units and
            // any firm or date filter, so the line shares of one invoice add up to 1.
            stringBuilder.Append("  left join (select INV_NO, SUM(qty*c_price) as net from purcdet group by inv_no ) d on a.INV_NO=d.INV_NO    ");
            // ISNULL above turns a missing addition total into 0, so invoices with no
            // PurchaseAdditionDetail rows are valued at plain cost.
            stringBuilder.Append("  left join (select inv_no, SUM(amount) as amt from PurchaseAdditionDetail group by inv_no ) e on a.INV_NO=e.inv_no    ");
            // When @firm is 0 the test becomes a.firm = a.firm, which passes every row except
            // those with a null firm, since a comparison with null is not true.
            stringBuilder.Append("  where a.firm = case when @firm = 0 then a.firm else @firm end and a.ddate<@init    ");
            stringBuilder.Append("  union all   ");
            stringBuilder.Append("   ");
            // Sale returns dated before @init add their qty plus free units back into opening
            // stock at cost price.
            stringBuilder.Append("  select a.sn as tran_id, a.inv_no as mrnno, c.compcode, c.compname, a.md_code, b.prodname, a.batch, a.exp_date, a.c_price  as price,    ");
            stringBuilder.Append("  a.qty+a.free as op_qty, a.c_price  as op_rate, (a.qty+a.free)*a.c_price  as op_value,    ");
            stringBuilder.Append("  0 as pu_qty, 0 as pu_rate, 0 as pu_value,    ");
            stringBuilder.Append("  0 as ir_qty, 0 as ir_rate, 0 as ir_value,    ");
            stringBuilder.Append("  0 as xs_qty, 0 as xs_rate, 0 as xs_value,    ");
            stringBuilder.Append("  0 as is_qty, 0 as is_rate, 0 as is_value,    ");
            stringBuilder.Append("  0 as pr_qty,0 as  pr_rate, 0 as pr_value,    ");
            stringBuilder.Append("  0 as ad_qty, 0 as ad_rate, 0 as ad_value,    ");
            stringBuilder.Append("  0 as ex_qty, 0 as ex_rate, 0 as ex_value ,   ");
            stringBuilder.Append("  @userid, @login_id, @session_id   ");
            // Only this table's rows dated strictly before @init are counted; a row at @init
            // exactly belongs to the period part below.
            stringBuilder.Append("  from salretu a     ");
            stringBuilder.Append("  left join drug b on a.md_code=b.md_code    ");
            stringBuilder.Append("  left join cmplist c on b.compcode=c.compcode     ");
            stringBuilder.Append("  where a.firm = case when @firm = 0 then a.firm else @firm end and a.ddate<@init    ");
            stringBuilder.Append("  union all    ");
            stringBuilder.Append("  ");
            // Excess adjustments before @init put qty, rate and value in the first three movement
            // slots, which by position are the opening columns, and count as stock gained.
            stringBuilder.Append("  select a.sn as tran_id, a.inv_no as mrnno, c.compcode, c.compname, a.md_code, b.prodname, a.batch, a.exp_date, a.c_price  as price,    ");
            stringBuilder.Append("  a.qty as xs_qty, a.c_price  as xs_rate, a.qty*a.c_price  as xs_value,     ");
            stringBuilder.Append("  0 as pu_qty, 0 as pu_rate, 0 as pu_value,    ");
            stringBuilder.Append("  0 as ir_qty, 0 as ir_rate, 0 as ir_value,     ");
            stringBuilder.Append("  0 as xs_qty, 0 as xs_rate, 0 as xs_value,     ");
            stringBuilder.Append("  0 as is_qty, 0 as is_rate, 0 as is_value,    ");
            stringBuilder.Append("  0 as pr_qty,0 as  pr_rate, 0 as pr_value,    ");
            stringBuilder.Append("  0 as ad_qty, 0 as ad_rate, 0 as ad_value,    ");
            stringBuilder.Append("  0 as ex_qty, 0 as ex_rate, 0 as ex_value,   ");
            stringBuilder.Append("  @userid, @login_id, @session_id    ");
            stringBuilder.Append("  from adjrec a    ");
            stringBuilder.Append("  left join drug b on a.md_code=b.md_code    ");
            stringBuilder.Append("  left join cmplist c on b.compcode=c.compcode    ");
            // The type test splits adjrec: 'Xces' rows add stock, every other type subtracts it; a
            // null type fails both tests and is left out of every branch.
            stringBuilder.Append("  where a.type='Xces'    ");
            stringBuilder.Append("  and a.firm = case when @firm = 0 then a.firm else @firm end and a.ddate<@init    ");
            stringBuilder.Append("  union all    ");
            stringBuilder.Append("  ");
            // Sales before @init lower opening stock; this branch and the salrec period branch
            // take tran_id and mrnno from the table's own columns instead of sn and inv_no.
            stringBuilder.Append("  select a.tran_id, a.mrnno, c.compcode, c.compname, a.md_code, b.prodname, a.batch, a.exp_date, a.c_price  as price,    ");
            // The sign is set here so the closing formula, which adds op columns, nets sales out
            // of the opening balance. Example: qty 5, free 1, c_price 10 gives op_qty -6 and
            // op_value -60.
            stringBuilder.Append("  -(a.qty+a.free) as op_qty, a.c_price  as op_rate, -(a.qty+a.free)*a.c_price  as op_value,    ");
            stringBuilder.Append("  0 as pu_qty, 0 as pu_rate, 0 as pu_value,    ");
            stringBuilder.Append("  0 as ir_qty, 0 as ir_rate, 0 as ir_value,        ");
            stringBuilder.Append("  0 as xs_qty, 0 as xs_rate, 0 as xs_value,            ");
            stringBuilder.Append("  0 as is_qty, 0 as is_rate, 0 as is_value,    ");
            stringBuilder.Append("  0 as pr_qty,0 as  pr_rate, 0 as pr_value,     ");
            stringBuilder.Append("  0 as ad_qty, 0 as ad_rate, 0 as ad_value,     ");
            stringBuilder.Append("  0 as ex_qty, 0 as ex_rate, 0 as ex_value,   ");
            stringBuilder.Append("  @userid, @login_id, @session_id    ");
            stringBuilder.Append("  from salrec a    ");
            stringBuilder.Append("  left join drug b on a.md_code=b.md_code    ");
            stringBuilder.Append("  left join cmplist c on b.compcode=c.compcode    ");
            stringBuilder.Append("  where a.firm = case when @firm = 0 then a.firm else @firm end and a.ddate<@init    ");
            stringBuilder.Append("  union all    ");
            stringBuilder.Append("  ");
            // Non-excess adjustments before @init reduce opening stock by qty alone; free units
            // are not added in this branch.
            stringBuilder.Append("  select a.tran_id, a.mrnno, c.compcode, c.compname, a.md_code, b.prodname, a.batch, a.exp_date, a.c_price  as price,    ");
            stringBuilder.Append("  -a.qty as op_qty, a.c_price  as op_rate, -a.qty*a.c_price  as op_value ,    ");
            stringBuilder.Append("  0 as pu_qty, 0 as pu_rate, 0 as pu_value,    ");
            stringBuilder.Append("  0 as ir_qty, 0 as ir_rate, 0 as ir_value,    ");
            stringBuilder.Append("  0 as xs_qty, 0 as xs_rate, 0 as xs_value,    ");
            stringBuilder.Append("  0 as is_qty, 0 as is_rate, 0 as is_value,    ");
            stringBuilder.Append("  0 as pr_qty, 0 as pr_rate, 0 as pr_value,    ");
            stringBuilder.Append("  0 as ad_qty, 0 as ad_rate, 0 as ad_value,    ");
            stringBuilder.Append("  0 as ex_qty, 0 as ex_rate, 0 as ex_value,   ");
            stringBuilder.Append("  @userid, @login_id, @session_id    ");
            stringBuilder.Append("  from adjrec a    ");
            stringBuilder.Append("  left join drug b on a.md_code=b.md_code    ");
            stringBuilder.Append("  left join cmplist c on b.compcode=c.compcode    ");
            stringBuilder.Append("  where a.type<>'Xces'    ");
            stringBuilder.Append("  and a.firm = case when @firm = 0 then a.firm else @firm end and a.ddate<@init    ");
            stringBuilder.Append("  union all    ");
            stringBuilder.Append("  ");
            // Purchase returns before @init reduce opening stock by qty plus free units at cost.
            stringBuilder.Append("  select a.tran_id, a.mrnno, c.compcode, c.compname, a.md_code, b.prodname, a.batch, a.exp_date, a.c_price  as price,    ");
            stringBuilder.Append("  -(a.qty+a.free) as op_qty, a.c_price  as op_rate, -(a.qty+a.free)*a.c_price  as op_value,     ");
            stringBuilder.Append("  0 as pu_qty, 0 as pu_rate, 0 as pu_value,    ");
            stringBuilder.Append("  0 as ir_qty, 0 as ir_rate, 0 as ir_value,    ");
            stringBuilder.Append("  0 as xs_qty, 0 as xs_rate, 0 as xs_value,    ");
            stringBuilder.Append("  0 as is_qty, 0 as is_rate, 0 as is_value,    ");
            stringBuilder.Append("  0 as pr_qty, 0 as pr_rate, 0 as pr_value,    ");
            stringBuilder.Append("  0 as ad_qty, 0 as ad_rate, 0 as ad_value,     ");
            stringBuilder.Append("  0 as ex_qty, 0 as ex_rate, 0 as ex_value,   ");
            stringBuilder.Append("  @userid, @login_id, @session_id    ");
            stringBuilder.Append("  from pretdet a    ");
            stringBuilder.Append("  left join drug b on a.md_code=b.md_code    ");
            stringBuilder.Append("  left join cmplist c on b.compcode=c.compcode     ");
            stringBuilder.Append("  where a.firm = case when @firm = 0 then a.firm else @firm end and a.ddate<@init     ");
            stringBuilder.Append("  union all    ");
            stringBuilder.Append("   ");
            // Expiry and breakage rows before @init also reduce opening stock, keyed by sn and
            // inv_no like the purchase branches.
            stringBuilder.Append("  select a.sn as tran_id, a.inv_no as mrnno, c.compcode, c.compname, a.md_code, b.prodname, a.batch, a.exp_date, a.c_price  as price,    ");
            stringBuilder.Append("  -(a.qty+a.free) as op_qty, a.c_price  as op_rate, -(a.qty+a.free)*a.c_price  as op_value,    ");
            stringBuilder.Append("  0 as pu_qty, 0 as pu_rate, 0 as pu_value,    ");
            stringBuilder.Append("  0 as ir_qty, 0 as ir_rate, 0 as ir_value,    ");
            stringBuilder.Append("  0 as xs_qty, 0 as xs_rate, 0 as xs_value,    ");
            stringBuilder.Append("  0 as is_qty, 0 as is_rate, 0 as is_value,    ");
            stringBuilder.Append("  0 as pr_qty,0 as  pr_rate, 0 as pr_value,    ");
            stringBuilder.Append("  0 as ad_qty, 0 as ad_rate, 0 as ad_value,    ");
            stringBuilder.Append("  0 as ex_qty, 0 as ex_rate, 0 as ex_value,   ");
            stringBuilder.Append("  @userid, @login_id, @session_id    ");
            stringBuilder.Append("  from expbrk a     ");
            stringBuilder.Append("  left join drug b on a.md_code=b.md_code    ");
            stringBuilder.Append("  left join cmplist c on b.compcode=c.compcode     ");
            stringBuilder.Append("  where a.firm = case when @firm = 0 then a.firm else @firm end and a.ddate<@init    ");
            stringBuilder.Append("  ");
            stringBuilder.Append("  union all     ");
            stringBuilder.Append("   ");
            // From here on each branch covers @init to @final and fills one period triple, leaving
            // opening at zero; this one fills the purchase columns.
            stringBuilder.Append("  select a.sn as tran_id, a.inv_no as mrnno, c.compcode, c.compname, a.md_code, b.prodname, a.batch, a.exp_date, a.c_price  as price,    ");
            stringBuilder.Append("  0 as op_qty, 0 as op_rate, 0 as op_value,    ");
            stringBuilder.Append("  a.qty+a.free as pu_qty, a.c_price  as pu_rate,    ");
            // Same charge-sharing formula as the opening purchase branch, so a purchase is valued
            // the same whichever side of @init it falls.
            stringBuilder.Append("  ( (a.qty+a.free)* ( a.c_price  )) + ( ( (ISNULL(e.amt,0)*dbo.safedivide( (a.QTY*a.C_PRICE),d.net ) ) ) ) as pur_value,    ");
            stringBuilder.Append("  0 as ir_qty, 0 as ir_rate, 0 as ir_value,    ");
            stringBuilder.Append("  0 as xs_qty, 0 as xs_rate, 0 as xs_value,    ");
            stringBuilder.Append("  0 as is_qty, 0 as is_rate, 0 as is_value,    ");
            stringBuilder.Append("  0 as pr_qty,0 as  pr_rate, 0 as pr_value,    ");
            stringBuilder.Append("  0 as ad_qty, 0 as ad_rate, 0 as ad_value,    ");
            stringBuilder.Append("  0 as ex_qty, 0 as ex_rate, 0 as ex_value,   ");
            stringBuilder.Append("  @userid, @login_id, @session_id    ");
            stringBuilder.Append("  from purcdet a    ");
            stringBuilder.Append("  left join drug b on a.md_code=b.md_code    ");
            stringBuilder.Append("  left join cmplist c on b.compcode=c.compcode    ");
            stringBuilder.Append("  left join (select INV_NO, SUM(qty*c_price) as net from purcdet group by inv_no ) d on a.INV_NO=d.INV_NO    ");
            stringBuilder.Append("  left join (select inv_no, SUM(amount) as amt from PurchaseAdditionDetail group by inv_no ) e on a.INV_NO=e.inv_no    ");
            // BETWEEN includes both ends; with a datetime @final at midnight, rows later on that
            // last day fall outside the range.
            stringBuilder.Append("  where a.firm = case when @firm = 0 then a.firm else @firm end and a.ddate between @init and @final    ");
            stringBuilder.Append("  union all    ");
            stringBuilder.Append("  ");
            // Sale returns in the period go to the ir columns, which the closing formula adds.
            stringBuilder.Append("  select a.sn as tran_id, a.inv_no as mrnno, c.compcode, c.compname, a.md_code, b.prodname, a.batch, a.exp_date, a.c_price  as price,    ");
            stringBuilder.Append("  0 as op_qty, 0 as op_rate, 0 as op_value,    ");
            stringBuilder.Append("  0 as pu_qty, 0 as pu_rate, 0 as pu_value,    ");
            stringBuilder.Append("  a.qty+a.free as ir_qty, a.c_price  as ir_rate, (a.qty+a.free)*a.c_price  as ir_value,    ");
            stringBuilder.Append("  0 as xs_qty, 0 as xs_rate, 0 as xs_value,    ");
            stringBuilder.Append("  0 as is_qty, 0 as is_rate, 0 as is_value,    ");
            stringBuilder.Append("  0 as pr_qty,0 as  pr_rate, 0 as pr_value,    ");
            stringBuilder.Append("  0 as ad_qty, 0 as ad_rate, 0 as ad_value,    ");
            stringBuilder.Append("  0 as ex_qty, 0 as ex_rate, 0 as ex_value,   ");
            stringBuilder.Append("  @userid, @login_id, @session_id    ");
            stringBuilder.Append("  from salretu a    ");
            stringBuilder.Append("  left join drug b on a.md_code=b.md_code    ");
            stringBuilder.Append("  left join cmplist c on b.compcode=c.compcode    ");
            stringBuilder.Append("  where a.firm = case when @firm = 0 then a.firm else @firm end and a.ddate between @init and @final    ");
            stringBuilder.Append("  union all    ");
            stringBuilder.Append("    ");
            // Excess adjustments in the period go to the xs columns, added in the closing formula.
            stringBuilder.Append("  select a.sn as tran_id, a.inv_no as mrnno, c.compcode, c.compname, a.md_code, b.prodname, a.batch, a.exp_date, a.c_price  as price,    ");
            stringBuilder.Append("  0 as op_qty, 0 as op_rate, 0 as op_value,    ");
            stringBuilder.Append("  0 as pu_qty, 0 as pu_rate, 0 as pu_value,    ");
            stringBuilder.Append("  0 as ir_qty, 0 as ir_rate, 0 as ir_value,    ");
            stringBuilder.Append("  a.qty as xs_qty, a.c_price  as xs_rate, a.qty*a.c_price  as xs_value,    ");
            stringBuilder.Append("  0 as is_qty, 0 as is_rate, 0 as is_value,    ");
            stringBuilder.Append("  0 as pr_qty,0 as  pr_rate, 0 as pr_value,    ");
            stringBuilder.Append("  0 as ad_qty, 0 as ad_rate, 0 as ad_value,    ");
            stringBuilder.Append("  0 as ex_qty, 0 as ex_rate, 0 as ex_value,   ");
            stringBuilder.Append("  @userid, @login_id, @session_id   ");
            stringBuilder.Append("  from adjrec a    ");
            stringBuilder.Append("  left join drug b on a.md_code=b.md_code    ");
            stringBuilder.Append("  left join cmplist c on b.compcode=c.compcode    ");
            stringBuilder.Append("  where a.type='Xces'    ");
            stringBuilder.Append("  and a.firm = case when @firm = 0 then a.firm else @firm end and a.ddate between @init and @final    ");
            stringBuilder.Append("  union all    ");
            stringBuilder.Append("    ");
            // Sales in the period go to the is columns, which the closing formula subtracts;
            // quantities stay positive here, unlike the negated opening branch.
            stringBuilder.Append("  select a.tran_id, a.mrnno, c.compcode, c.compname, a.md_code, b.prodname, a.batch, a.exp_date, a.c_price  as price,    ");
            stringBuilder.Append("  0 as op_qty, 0 as op_rate, 0 as op_value,    ");
            stringBuilder.Append("  0 as pu_qty, 0 as pu_rate, 0 as pu_value,    ");
            stringBuilder.Append("  0 as ir_qty, 0 as ir_rate, 0 as ir_value,    ");
            stringBuilder.Append("  0 as xs_qty, 0 as xs_rate, 0 as xs_value,    ");
            stringBuilder.Append("  a.qty+a.free as is_qty, a.c_price  as is_rate, (a.qty+a.free)*a.c_price  as is_value,    ");
            stringBuilder.Append("  0 as pr_qty,0 as  pr_rate, 0 as pr_value,    ");
            stringBuilder.Append("  0 as ad_qty, 0 as ad_rate, 0 as ad_value,    ");
            stringBuilder.Append("  0 as ex_qty, 0 as ex_rate, 0 as ex_value,   ");
            stringBuilder.Append("  @userid, @login_id, @session_id    ");
            stringBuilder.Append("  from salrec a    ");
            stringBuilder.Append("  left join drug b on a.md_code=b.md_code    ");
            stringBuilder.Append("  left join cmplist c on b.compcode=c.compcode    ");
            stringBuilder.Append("  where a.firm = case when @firm = 0 then a.firm else @firm end and a.ddate between @init and @final    ");
            stringBuilder.Append("  union all    ");
            stringBuilder.Append("  ");
            // Non-excess adjustments in the period go to ad with qty alone, and are subtracted in
            // the closing formula.
            stringBuilder.Append("  select a.tran_id, a.mrnno, c.compcode, c.compname, a.md_code, b.prodname, a.batch, a.exp_date, a.c_price  as price,    ");
            stringBuilder.Append("  0 as op_qty, 0 as op_rate, 0 as op_value,    ");
            stringBuilder.Append("  0 as pu_qty, 0 as pu_rate, 0 as pu_value,    ");
            stringBuilder.Append("  0 as ir_qty, 0 as ir_rate, 0 as ir_value,    ");
            stringBuilder.Append("  0 as xs_qty, 0 as xs_rate, 0 as xs_value,    ");
            stringBuilder.Append("  0 as is_qty, 0 as is_rate, 0 as is_value,    ");
            stringBuilder.Append("  0 as pr_qty, 0 as pr_rate, 0 as pr_value,    ");
            stringBuilder.Append("  a.qty as ad_qty, a.c_price  as ad_rate, a.qty*a.c_price  as ad_value,    ");
            stringBuilder.Append("  0 as ex_qty, 0 as ex_rate, 0 as ex_value,   ");
            stringBuilder.Append("  @userid, @login_id, @session_id    ");
            stringBuilder.Append("  from adjrec a    ");
            stringBuilder.Append("  left join drug b on a.md_code=b.md_code    ");
            stringBuilder.Append("  left join cmplist c on b.compcode=c.compcode    ");
            stringBuilder.Append("  where a.type<>'Xces'    ");
            stringBuilder.Append("  and a.firm = case when @firm = 0 then a.firm else @firm end and a.ddate between @init and @final    ");
            stringBuilder.Append("  union all    ");
            stringBuilder.Append("   ");
            // Purchase returns in the period fill pr with qty plus free units, subtracted at
            // close.
            stringBuilder.Append("  select a.tran_id, a.mrnno, c.compcode, c.compname, a.md_code, b.prodname, a.batch, a.exp_date, a.c_price  as price,    ");
            stringBuilder.Append("  0 as op_qty, 0 as op_rate, 0 as op_value,    ");
            stringBuilder.Append("  0 as pu_qty, 0 as pu_rate, 0 as pu_value,    ");
            stringBuilder.Append("  0 as ir_qty, 0 as ir_rate, 0 as ir_value,    ");
            stringBuilder.Append("  0 as xs_qty, 0 as xs_rate, 0 as xs_value,    ");
            stringBuilder.Append("  0 as is_qty, 0 as is_rate, 0 as is_value,     ");
            stringBuilder.Append("  a.qty+a.free as pr_qty, a.c_price  as pr_rate, (a.qty+a.free)*a.c_price  as pr_value,    ");
            stringBuilder.Append("  0 as ad_qty, 0 as ad_rate, 0 as ad_value,    ");
            stringBuilder.Append("  0 as ex_qty, 0 as ex_rate, 0 as ex_value ,   ");
            stringBuilder.Append("  @userid, @login_id, @session_id   ");
            stringBuilder.Append("  from pretdet a    ");
            stringBuilder.Append("  left join drug b on a.md_code=b.md_code    ");
            stringBuilder.Append("  left join cmplist c on b.compcode=c.compcode    ");
            stringBuilder.Append("  where a.firm = case when @firm = 0 then a.firm else @firm end and a.ddate between @init and @final    ");
            stringBuilder.Append("  union all    ");
            stringBuilder.Append("  ");
            // Expiry and breakage in the period fill ex, the last triple, also subtracted at
            // close.
            stringBuilder.Append("  select a.sn as tran_id, a.inv_no as mrnno, c.compcode, c.compname, a.md_code, b.prodname, a.batch, a.exp_date, a.c_price  as price,    ");
            stringBuilder.Append("  0 as op_qty, 0 as op_rate, 0 as op_value,    ");
            stringBuilder.Append("  0 as pu_qty, 0 as pu_rate, 0 as pu_value,    ");
            stringBuilder.Append("  0 as ir_qty, 0 as ir_rate, 0 as ir_value,    ");
            stringBuilder.Append("  0 as xs_qty, 0 as xs_rate, 0 as xs_value,    ");
            stringBuilder.Append("  0 as is_qty, 0 as is_rate, 0 as is_value,    ");
            stringBuilder.Append("  0 as pr_qty,0 as  pr_rate, 0 as pr_value,    ");
            stringBuilder.Append("  0 as ad_qty, 0 as ad_rate, 0 as ad_value,    ");
            stringBuilder.Append("  a.qty+a.free as ex_qty, a.c_price  as ex_rate, (a.qty+a.free)*a.c_price  as ex_value,   ");
            stringBuilder.Append("  @userid, @login_id, @session_id     ");
            stringBuilder.Append("  from expbrk a    ");
            stringBuilder.Append("  left join drug b on a.md_code=b.md_code    ");
            stringBuilder.Append("  left join cmplist c on b.compcode=c.compcode    ");
            stringBuilder.Append("  where a.firm = case when @firm = 0 then a.firm else @firm end and a.ddate between @init and @final    ");
            // Commit only runs when the delete and every branch of the insert succeed; any error
            // jumps to the catch block.
            stringBuilder.Append(" commit transaction   ");
            stringBuilder.Append(" end try    ");
            // The catch keeps the message, number and state of the first error; only the message
            // is passed on.
            stringBuilder.Append(" begin catch    ");
            stringBuilder.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            stringBuilder.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            // Raising at severity 16 sends the original message back to the caller as an error,
            // then the open transaction is rolled back so no partial rows stay.
            stringBuilder.Append("     raiserror(@err_msg,16,1)   ");
            stringBuilder.Append("         rollback transaction   ");
            stringBuilder.Append(" end catch   ");
            stringBuilder.Append(" end ");

            // The whole procedure text goes as one batch, since CREATE PROC must be the only
            // statement in its batch.
            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString());
                // A status of 1 with "Success" records that the procedure was created; the catch
                // below records 0 and the SQL Server message instead.
                SharedModify.PostModifyLog("sp_StockBalanaceAllWithTranIdInsert", 1, "Success", "api/StockBalanaceAllWithTranIdInsert", 947);
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_StockBalanaceAllWithTranIdInsert", 0, ex.Message, "api/StockBalanaceAllWithTranIdInsert", 947);
            }
        }

        /// <summary>
        /// Installs sp_StockBalanaceAllWithTranIdSummary, the per-company view of one session's
        /// rows, with a grand total row.
        /// </summary>
        public void StockBalanaceAllWithTranIdSummary()
        {
            var stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append("    ");
            // It takes only the session ids; firm and dates were already applied when the insert
            // procedure filled the rows.
            stringBuilder.Append(" create  proc sp_StockBalanaceAllWithTranIdSummary @userid int, @login_id int, @session_id int   ");
            stringBuilder.Append(" as   ");
            stringBuilder.Append(" begin   ");
            // Sn 1 marks company rows; rows whose drug had no company match form one group with
            // null compcode and compname.
            stringBuilder.Append("  select 1 as Sn, compcode, compname,   ");
            stringBuilder.Append("  sum(op_qty) as op_qty, sum(op_value) as op_value,   ");
            stringBuilder.Append("  sum(pu_qty) as pu_qty, sum(pu_value) as pu_value,   ");
            stringBuilder.Append("  sum(ir_qty) as ir_qty, sum(ir_value) as ir_value,   ");
            stringBuilder.Append("  sum(xs_qty) as xs_qty, sum(xs_value)  as xs_value,   ");
            stringBuilder.Append("  sum(is_qty) as is_qty, sum(is_value) as is_value,   ");
            stringBuilder.Append("  sum(pr_qty) as  pr_qty, sum(pr_value) as pr_value,   ");
            stringBuilder.Append("  sum(ad_qty) as ad_qty, sum(ad_value) as ad_value  ,   ");
            stringBuilder.Append("  sum(ex_qty) as ex_qty, sum(ex_value) as ex_value  ,   ");
            // Closing stock adds opening, purchases, sale returns and excess adjustments, and
            // subtracts sales, purchase returns, other adjustments and expiry. Example: op 100, pu
            // 50, ir 5, is 30, ex 5 gives cl_qty 120.
            stringBuilder.Append("  sum(op_qty+pu_qty+ir_qty+xs_qty - is_qty-pr_qty-ad_qty-ex_qty) as cl_qty,   ");
            // Values follow the same signs; since opening outflows were stored negative, they
            // already reduce op_value before this sum.
            stringBuilder.Append("  sum(op_value+pu_value+ir_value+xs_value-is_value-pr_value-ad_value-ex_value) as cl_value   ");
            stringBuilder.Append("  from tStockAll where userid = @userid and login_id = @login_id and session_id = @session_id   ");
            stringBuilder.Append("  group by compcode, compname   ");
            stringBuilder.Append("  union all    ");
            // The second select has no GROUP BY, so it always returns one total row, even when the
            // session has no rows, with its sums then null.
            stringBuilder.Append("  select 2 as Sn, null as  compcode, 'Total' as compname,   ");
            stringBuilder.Append("  sum(op_qty) as op_qty, sum(op_value) as op_value,   ");
            stringBuilder.Append("  sum(pu_qty) as pu_qty, sum(pu_value) as pu_value,   ");
            stringBuilder.Append("  sum(ir_qty) as ir_qty, sum(ir_value) as ir_value,   ");
            stringBuilder.Append("  sum(xs_qty) as xs_qty, sum(xs_value)  as xs_value,   ");
            stringBuilder.Append("  sum(is_qty) as is_qty, sum(is_value) as is_value,   ");
            stringBuilder.Append("  sum(pr_qty) as  pr_qty, sum(pr_value) as pr_value,   ");
            stringBuilder.Append("  sum(ad_qty) as ad_qty, sum(ad_value) as ad_value  ,   ");
            stringBuilder.Append("  sum(ex_qty) as ex_qty, sum(ex_value) as ex_value  ,   ");
            stringBuilder.Append("  sum(op_qty+pu_qty+ir_qty+xs_qty - is_qty-pr_qty-ad_qty-ex_qty) as cl_qty,   ");
            stringBuilder.Append("  sum(op_value+pu_value+ir_value+xs_value-is_value-pr_value-ad_value-ex_value) as cl_value   ");
            stringBuilder.Append("  from tStockAll where userid = @userid and login_id = @login_id and session_id = @session_id   ");
            // Ordering by sn first places the Total row after every company row; company rows sort
            // by name, with a null name sorting first.
            stringBuilder.Append("  order by sn, compname   ");
            stringBuilder.Append(" end   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString());
                SharedModify.PostModifyLog("sp_StockBalanaceAllWithTranIdSummary", 1, "Success", "api/StockBalanaceAllWithTranIdSummary", 947);
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_StockBalanaceAllWithTranIdSummary", 0, ex.Message, "api/StockBalanaceAllWithTranIdSummary", 947);
            }
        }

        /// <summary>
        /// Installs sp_StockBalanaceAllWithTranIdSummaryEach, the item and batch detail for one
        /// company within one session's rows, with a company total.
        /// </summary>
        public void StockBalanaceAllWithTranIdSummaryEach()
        {
            var stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append("    ");
            // @compcode selects one company; rows with a null compcode can never match an equality
            // test, so they never appear here.
            stringBuilder.Append(" create proc sp_StockBalanaceAllWithTranIdSummaryEach @compcode int, @userid int, @login_id int, @session_id int   ");
            stringBuilder.Append(" as   ");
            stringBuilder.Append(" begin   ");
            // Each row is one md_code, batch, expiry and price mix; the same batch bought at two
            // prices yields two rows.
            stringBuilder.Append("  select 1 as sn, compcode, compname, md_code, prodname, batch, exp_date, price,     ");
            stringBuilder.Append("  sum(op_qty) as op_qty, sum(op_value) as op_value,   ");
            stringBuilder.Append("  sum(pu_qty) as pu_qty, sum(pu_value) as pu_value,   ");
            stringBuilder.Append("  sum(ir_qty) as ir_qty, sum(ir_value) as ir_value,   ");
            stringBuilder.Append("  sum(xs_qty) as xs_qty, sum(xs_value)  as xs_value,   ");
            stringBuilder.Append("  sum(is_qty) as is_qty, sum(is_value) as is_value,   ");
            stringBuilder.Append("  sum(pr_qty) as  pr_qty, sum(pr_value) as pr_value,   ");
            stringBuilder.Append("  sum(ad_qty) as ad_qty, sum(ad_value) as ad_value  ,   ");
            stringBuilder.Append("  sum(ex_qty) as ex_qty, sum(ex_value) as ex_value  ,   ");
            stringBuilder.Append("  sum(op_qty+pu_qty+ir_qty+xs_qty - is_qty-pr_qty-ad_qty-ex_qty) as cl_qty,   ");
            stringBuilder.Append("  sum(op_value+pu_value+ir_value+xs_value-is_value-pr_value-ad_value-ex_value) as cl_value   ");
            stringBuilder.Append("  from tStockAll   ");
            stringBuilder.Append("  where compcode =  @compcode  and userid = @userid and login_id = @login_id and session_id = @session_id   ");
            // Grouping on price as well as batch keeps movement rows at different cost prices
            // apart, so rate-weighted values are not mixed.
            stringBuilder.Append("  group by compcode, compname, md_code, prodname, batch, exp_date, price    ");
            stringBuilder.Append("  union all    ");
            // The total row keeps the company columns and nulls the item columns so it lines up
            // with the detail rows in the union.
            stringBuilder.Append("  select 2 as sn, compcode, compname, null as md_code, 'Total' as prodname, null as  batch, null as exp_date, null as price,      ");
            stringBuilder.Append("  sum(op_qty) as op_qty, sum(op_value) as op_value,   ");
            stringBuilder.Append("  sum(pu_qty) as pu_qty, sum(pu_value) as pu_value,   ");
            stringBuilder.Append("  sum(ir_qty) as ir_qty, sum(ir_value) as ir_value,   ");
            stringBuilder.Append("  sum(xs_qty) as xs_qty, sum(xs_value)  as xs_value,   ");
            stringBuilder.Append("  sum(is_qty) as is_qty, sum(is_value) as is_value,   ");
            stringBuilder.Append("  sum(pr_qty) as  pr_qty, sum(pr_value) as pr_value,   ");
            stringBuilder.Append("  sum(ad_qty) as ad_qty, sum(ad_value) as ad_value  ,   ");
            stringBuilder.Append("  sum(ex_qty) as ex_qty, sum(ex_value) as ex_value  ,   ");
            stringBuilder.Append("  sum(op_qty+pu_qty+ir_qty+xs_qty - is_qty-pr_qty-ad_qty-ex_qty) as cl_qty,   ");
            stringBuilder.Append("  sum(op_value+pu_value+ir_value+xs_value-is_value-pr_value-ad_value-ex_value) as cl_value   ");
            stringBuilder.Append("  from tStockAll   ");
            stringBuilder.Append("  where compcode = @compcode and userid = @userid and login_id = @login_id and session_id = @session_id   ");
            stringBuilder.Append("  group by compcode, compname     ");
            // Within the company, sn puts detail rows first and the Total row last; detail rows
            // have no further order among themselves.
            stringBuilder.Append("  order by compname, compcode, sn    ");
            stringBuilder.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString());
                SharedModify.PostModifyLog("sp_StockBalanaceAllWithTranIdSummaryEach", 1, "Success", "api/StockBalanaceAllWithTranIdSummaryEach", 947);
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_StockBalanaceAllWithTranIdSummaryEach", 0, ex.Message, "api/StockBalanaceAllWithTranIdSummaryEach", 947);
            }
        }

        /// <summary>
        /// Installs sp_StockBalanaceAllWithTranIdExport, a flat listing for one company that keeps
        /// each source transaction apart.
        /// </summary>
        public void StockBalanaceAllWithTranIdExport()
        {
            var stringBuilder = new System.Text.StringBuilder();
            // Takes the same company and session ids as the detail procedure; the three ids must
            // match those given to the insert procedure for the same run.
            stringBuilder.Append(" create  proc sp_StockBalanaceAllWithTranIdExport @compCode int,@userid int, @login_id int, @session_id int ");
            stringBuilder.Append(" as ");
            stringBuilder.Append(" begin ");
            // Adding tran_id and mrnno to the grouping yields about one row per source line; rows
            // from different source tables can still share the same tran_id.
            stringBuilder.Append("  select compcode, compname, md_code, prodname, price, batch, exp_date, tran_id, mrnno, ");
            // Values are cast to numeric(16,2) after summing, so rounding happens once per group;
            // quantities stay as integers.
            stringBuilder.Append("  sum(op_qty) as op_qty, cast(sum(op_value) as numeric(16,2)) as op_value, ");
            stringBuilder.Append("  sum(pu_qty) as pu_qty, cast(sum(pu_value)  as numeric(16,2)) as pu_value, ");
            stringBuilder.Append("  sum(ir_qty) as ir_qty, cast(sum(ir_value)  as numeric(16,2)) as ir_value, ");
            stringBuilder.Append("  sum(xs_qty) as xs_qty, cast(sum(xs_value) as numeric(16,2)) as xs_value, ");
            stringBuilder.Append("  sum(is_qty) as is_qty, cast(sum(is_value)  as numeric(16,2)) as is_value, ");
            stringBuilder.Append("  sum(pr_qty) as  pr_qty, cast(sum(pr_value) as numeric(16,2)) as pr_value, ");
            stringBuilder.Append("  sum(ad_qty) as ad_qty,cast(sum(ad_value) as numeric(16,2)) as ad_value, ");
            stringBuilder.Append("  sum(ex_qty) as ex_qty, cast(sum(ex_value) as numeric(16,2)) as ex_value, ");
            // Closing quantity and value use the same signs as the summary procedures, so the
            // export rows add up to the detail figures for the same session.
            stringBuilder.Append("  sum(op_qty+pu_qty+ir_qty+xs_qty - is_qty-pr_qty-ad_qty-ex_qty) as cl_qty, ");
            stringBuilder.Append("  cast(sum(op_value+pu_value+ir_value+xs_value-is_value-pr_value-ad_value-ex_value) as numeric(16,2)) as cl_value ");
            stringBuilder.Append("  from tStockAll  ");
            // The session filter sits in the same WHERE as the company test, so rows from other
            // sessions never enter the grouping.
            stringBuilder.Append("  where compcode = @compCode and userid = @userid and login_id = @login_id and session_id = @session_id group by compcode, compname, md_code, prodname,batch, exp_date, price, tran_id, mrnno  ");
            stringBuilder.Append("  order by compname, prodname   ");
            stringBuilder.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString());
                SharedModify.PostModifyLog("sp_StockBalanaceAllWithTranIdExport", 1, "Success", "api/StockBalanaceAllWithTranIdExport", 947);
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_StockBalanaceAllWithTranIdExport", 0, ex.Message, "api/StockBalanaceAllWithTranIdExport", 947);
            }
        }

        /// <summary>
        /// Installs sp_StockBalanaceAllWithTranIdExport1, a per-item export for one company that
        /// merges batches, prices and transactions.
        /// </summary>
        public void StockBalanaceAllWithTranIdExport1()
        {
            var stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append("  ");
            // It takes only a company code and no session ids, so the rows it sums are not limited
            // to one report run.
            stringBuilder.Append(" create proc sp_StockBalanaceAllWithTranIdExport1 @compCode int ");
            stringBuilder.Append(" as ");
            stringBuilder.Append(" begin ");
            stringBuilder.Append("  select compcode, compname, md_code, prodname,   sum(op_qty) as op_qty, cast(sum(op_value) as numeric(16,2)) as op_value,  sum(pu_qty) as pu_qty, cast(sum(pu_value)  as numeric(16,2)) as pu_value, ");
            stringBuilder.Append("  sum(ir_qty) as ir_qty, cast(sum(ir_value)  as numeric(16,2)) as ir_value, ");
            stringBuilder.Append("  sum(xs_qty) as xs_qty, cast(sum(xs_value) as numeric(16,2)) as xs_value, ");
            stringBuilder.Append("  sum(is_qty) as is_qty, cast(sum(is_value)  as numeric(16,2)) as is_value, ");
            stringBuilder.Append("  sum(pr_qty) as  pr_qty, cast(sum(pr_value) as numeric(16,2)) as pr_value, ");
            stringBuilder.Append("  sum(ad_qty) as ad_qty, ");
            stringBuilder.Append("  cast(sum(ad_value) as numeric(16,2)) as ad_value, ");
            stringBuilder.Append("  sum(ex_qty) as ex_qty, cast(sum(ex_value) as numeric(16,2)) as ex_value, ");
            stringBuilder.Append("  sum(op_qty+pu_qty+ir_qty+xs_qty - is_qty-pr_qty-ad_qty-ex_qty) as cl_qty, ");
            // It reads from tStockAll1, a table this class does not create, using the same column
            // names and closing formula as tStockAll.
            stringBuilder.Append("  cast(sum(op_value+pu_value+ir_value+xs_value-is_value-pr_value-ad_value-ex_value) as numeric(16,2)) as cl_value  from tStockAll1  ");
            // Grouping by company and item only adds all batches, prices and expiry dates of a
            // product into one row; the order is by company name then product name.
            stringBuilder.Append("  where compcode = @compCode group by compcode, compname, md_code, prodname ");
            stringBuilder.Append("  order by compname, prodname   ");
            stringBuilder.Append(" end ");
            stringBuilder.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString());
                SharedModify.PostModifyLog("sp_StockBalanaceAllWithTranIdExport1", 1, "Success", "api/StockBalanaceAllWithTranIdExport1", 947);
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_StockBalanaceAllWithTranIdExport1", 0, ex.Message, "api/StockBalanaceAllWithTranIdExport1", 947);
            }
        }
    }
}
