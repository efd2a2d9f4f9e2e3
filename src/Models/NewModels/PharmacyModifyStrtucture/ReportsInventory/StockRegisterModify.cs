/*
 * Sets up a stock register in SQL Server by building T-SQL text in a StringBuilder and running it
 * through DapperHelper.ExecuteSqlStatement. DropProc removes the three procedures, tStkRegCreate
 * makes the working table, and the other three methods create those procedures again. DropProc has
 * to run before the create methods, because CREATE PROC fails when a procedure of that name
 * already exists. At run time sp_StockRegisterInsert fills tStkReg for one
 * userid/login_id/session_id triple, and sp_StockRegisterSummary and sp_StockRegisterSum then read
 * that triple's rows. Errors are caught and printed, and the three create methods also log success
 * (1) or failure (0) through SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.ReportsInventory
{
    /// <summary>
    /// Holds no state of its own, so each method can be called on its own. The only thing the
    /// methods share is the database: the table and procedure names that appear in their SQL text.
    /// </summary>
    public class StockRegisterModify
    {
      /// <summary>
      /// Runs three separate guarded DROP batches, one per procedure. Each has its own try/catch,
      /// so if one drop fails, the message is written to the console and the next drop is still
      /// attempted. Nothing is logged through SharedModify here.
      /// </summary>
      public void DropProc()
        {
            StringBuilder builder = new StringBuilder();
            // The existence test matches by LIKE with wildcards on both sides. Any procedure whose
            // name contains the text counts as a match, but the DROP then names the exact
            // procedure.
            builder.Append(" if exists (select name from sys.procedures ");
            builder.Append(" where (name like '%sp_StockRegisterInsert%' ) ");
            builder.Append(" ) ");
            builder.Append(" begin ");
            builder.Append(" drop proc sp_StockRegisterInsert   ");
            builder.Append(" end ");
            try
            {
                // The returned value is not read. Success is only inferred from the absence of an
                // exception.
                var seqTableCreate = DapperHelper.ExecuteSqlStatement(builder.ToString());

            }
            catch (Exception e)
            {

                Console.Write("Error info:" + e.Message);
            }

            // Clear empties the builder so one StringBuilder can be reused. Without it the second
            // batch would be appended after the first and sent as one longer script.
            builder.Clear();
            builder.Append(" if exists (select name from sys.procedures ");
            builder.Append(" where (name like '%sp_StockRegisterSummary%' ) ");
            builder.Append(" ) ");
            builder.Append(" begin ");
            builder.Append(" drop proc sp_StockRegisterSummary   ");
            builder.Append(" end ");
            try
            {
                var seqTableCreate = DapperHelper.ExecuteSqlStatement(builder.ToString());

            }
            catch (Exception e)
            {

                Console.Write("Error info:" + e.Message);
            }

            builder.Clear();
            builder.Append(" if exists (select name from sys.procedures ");
            // The pattern '%sp_StockRegisterSum%' also matches sp_StockRegisterSummary. This block
            // runs after the Summary drop, so normally only sp_StockRegisterSum can still match.
            // If the Summary procedure survived, the test would pass and the DROP of
            // sp_StockRegisterSum would fail when that procedure is absent; that failure lands in
            // the catch below.
            builder.Append(" where (name like '%sp_StockRegisterSum%' ) ");
            builder.Append(" ) ");
            builder.Append(" begin ");
            builder.Append(" drop proc sp_StockRegisterSum   ");
            builder.Append(" end ");
            try
            {
                var seqTableCreate = DapperHelper.ExecuteSqlStatement(builder.ToString());

            }
            catch (Exception e)
            {

                Console.Write("Error info:" + e.Message);
            }
        }
        /// <summary>
        /// Creates the shared working table with no existence check. On a database that already has
        /// tStkReg, SQL Server rejects the CREATE, and the catch only prints the message. Existing
        /// data and columns are left as they are, so a change to this column list does not reach an
        /// existing table by this path.
        /// </summary>
        public void tStkRegCreate()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(" CREATE TABLE tStkReg( ");
            // billtime is copied from the bill header tables as it stands. Its width of 11
            // characters is the limit for every value the insert procedure puts here.
            builder.Append(" \tbilltime varchar(11), ");
            // sn is the identity column. Its increasing values are the row order used by the
            // running-balance update in sp_StockRegisterInsert, so rows must be inserted in
            // register order for the bal column to be right.
            builder.Append(" \t[sn] [int] IDENTITY(1,1) NOT NULL, ");
            builder.Append(" \t[store] [int] NULL, ");
            builder.Append(" \t[ddate] [datetime] NULL, ");
            builder.Append(" \t[bsdate] [varchar](10) NULL, ");
            builder.Append(" \t[inv_no] [varchar](11) NULL, ");
            builder.Append(" \t[batch] [varchar](15) NULL, ");
            // naration, particular and the other varchar columns set the longest text a row can
            // carry. Concatenated names, such as party name plus address, must fit in 50
            // characters. Under SQL Server's default ANSI_WARNINGS, a longer value makes the
            // insert fail, and the procedure's catch then rolls back the whole run.
            builder.Append(" \t[naration] [varchar](50) NULL, ");
            builder.Append(" \t[ttype] [varchar](15) NULL, ");
            builder.Append(" \t[particular] [varchar](50) NULL, ");
            // Quantities keep four decimal places. A bal of 16,4 holds up to 12 integer digits,
            // and the running sum of q_in minus q_out is stored in the same type.
            builder.Append(" \t[q_in] [numeric](16, 4) NULL, ");
            builder.Append(" \t[q_out] [numeric](16, 4) NULL, ");
            builder.Append(" \t[bal] [numeric](16, 4) NULL, ");
            builder.Append(" \t[free] [numeric](16, 4) NULL, ");
            builder.Append(" \t[rate] [numeric](12, 2) NULL, ");
            builder.Append(" \t[exp_date] [datetime] NULL, ");
            builder.Append(" \t[mrp] [numeric](12, 2) NULL, ");
            // userid, login_id and session_id together mark which rows belong to one report run.
            // Every procedure created below filters on all three, so different sessions can share
            // the table without seeing each other's rows.
            builder.Append(" \tuserid int, ");
            builder.Append(" \tlogin_id int, ");
            builder.Append(" \tsession_id int ");
            builder.Append(" ) ");
            try
            {
                var seqTableCreate = DapperHelper.ExecuteSqlStatement(builder.ToString());

            }
            catch (Exception e)
            {

                Console.Write(" Error info:" + e.Message);
            }


        }

        public void StockRegisterInsert()
        {
            StringBuilder sb = new StringBuilder();
          sb.Append("        ");
              // For the period rows, a value of 0 in @firm, @store or @md_code means all: each
              // filter compares the column with itself when the parameter is 0. The
              // opening-balance sums treat @md_code differently. They compare md_code = @md_code
              // directly, so @md_code = 0 only counts rows whose md_code is 0.
              sb.Append(" CREATE  proc sp_StockRegisterInsert @init datetime, @final datetime, @firm int, @md_code int, @store int ,@userid int, @login_id int, @session_id int     ");
              sb.Append(" as     ");
              sb.Append(" begin     ");
              sb.Append(" begin try      ");
              // The delete, the inserts and the balance update all run in one transaction. A
              // failure anywhere leaves the session's earlier register in place instead of a
              // half-built one.
              sb.Append(" begin transaction     ");
              sb.Append("      ");
              // The semicolon after the declaration matters. SQL Server requires the statement
              // before a WITH common table expression to be terminated, or the CTE is parsed as
              // part of that statement.
              sb.Append(" declare @bal numeric(16,4);     ");
              sb.Append(" with totals as (     ");
              sb.Append(" select     ");
              // Opening stock from stopen has no date filter, so all of it counts toward the
              // balance before @init. Every other total only takes rows dated strictly before
              // @init.
              sb.Append(" (select isnull(sum(qty), 0) from stopen where md_code = @md_code and firm = case when @firm = 0 then firm else @firm end and store = case when @store = 0 then store else @store end) as stopen_total,     ");
              // Purchases count qty plus free, so free goods received raise the opening stock just
              // as paid quantity does. ISNULL(SUM(...), 0) turns "no rows" into 0, so a missing
              // source does not make the whole formula NULL.
              sb.Append(" (select isnull(sum(qty + free), 0) from purcdet where md_code = @md_code and firm = case when @firm = 0 then firm else @firm end and store = case when @store = 0 then store else @store end and ddate < @init) as purcdet_total,     ");
              sb.Append(" (select isnull(sum(qty + free), 0) from salretu where md_code = @md_code and firm = case when @firm = 0 then firm else @firm end and store = case when @store = 0 then store else @store end and ddate < @init) as salretu_total,     ");
              // Challan returns count only when their credit-note header is not posted. The left
              // join plus ISNULL(b.challanpost, 0) = 0 also counts return lines with no matching
              // header. This total filters firm = 1 instead of following @firm.
              sb.Append(" (select isnull(sum(qty + free), 0) from challansalretu a left join challancrnote b on a.inv_no = b.cr_no where isnull(b.challanpost, 0) = 0 and a.md_code = @md_code and a.firm = 1 and a.store = case when @store = 0 then a.store else @store end and a.ddate < @init) as challansalretu_total,     ");
              // Adjustments of type 'xces' add to stock and all other types remove it. In both
              // cases rows with edited set to anything but NULL or 0 are skipped. Only qty is
              // summed for adjustments; free is not used.
              sb.Append(" (select isnull(sum(qty), 0) from adjrec where md_code = @md_code and firm = case when @firm = 0 then firm else @firm end and store = case when @store = 0 then store else @store end and ddate < @init and type = 'xces' and (edited is null or edited = 0)) as adjrec_xces_total,     ");
              sb.Append(" (select isnull(sum(qty + free), 0) from pretdet where md_code = @md_code and firm = case when @firm = 0 then firm else @firm end and store = case when @store = 0 then store else @store end and ddate < @init) as pretdet_total,     ");
              sb.Append(" (select isnull(sum(qty + free), 0) from salrec where md_code = @md_code and firm = case when @firm = 0 then firm else @firm end and store = case when @store = 0 then store else @store end and ddate < @init) as salrec_total,     ");
              sb.Append(" (select isnull(sum(qty + free), 0) from challansalrec a left join challansales b on a.inv_no = b.inv_no where isnull(b.challanpost, 0) = 0 and a.md_code = @md_code and a.firm = case when @firm = 0 then a.firm else @firm end and a.store = case when @store = 0 then a.store else @store end and a.ddate < @init) as challansalrec_total,     ");
              sb.Append(" (select isnull(sum(qty + free), 0) from expbrk where md_code = @md_code and firm = case when @firm = 0 then firm else @firm end and store = case when @store = 0 then store else @store end and ddate < @init) as expbrk_total,     ");
              sb.Append(" (select isnull(sum(qty), 0) from adjrec where md_code = @md_code and firm = case when @firm = 0 then firm else @firm end and store = case when @store = 0 then store else @store end and ddate < @init and type <> 'xces' and (edited is null or edited = 0)) as adjrec_non_xces_total     ");
              sb.Append(" )     ");
              // Computes the opening balance as inflows minus outflows. For example, stopen 100,
              // purchases 50, sales returns 5 and xces adjustments 2, against purchase returns 10,
              // sales 30, challan sales 0, breakage 4 and other adjustments 3, give 157 - 47 =
              // 110.
              sb.Append(" select @bal = (select stopen_total + purcdet_total + salretu_total + challansalretu_total + adjrec_xces_total - (pretdet_total + salrec_total + challansalrec_total + expbrk_total + adjrec_non_xces_total) from totals);     ");
              sb.Append("      ");
              // Clears only this session's earlier rows, so rows of other users or sessions stay
              // in the shared table. Running the procedure twice for the same session therefore
              // replaces the register instead of doubling it.
              sb.Append(" delete from tstkreg where userid = @userid and login_id = @login_id and session_id = @session_id     ");
              sb.Append("      ");
              // The opening row is inserted before the movement rows, so it gets the smallest sn
              // for this run and the running sum starts from it. A negative opening balance goes
              // in as a negative q_in. ddate, store and the other detail columns are left NULL.
              sb.Append(" insert into tstkreg (  naration, q_in, q_out, bal, userid, login_id, session_id) values ( 'Opening Balance', @bal, 0, @bal, @userid, @login_id, @session_id )      ");
              // bal is not in this column list. Every movement row starts with bal NULL, and the
              // update after the insert fills it in.
              sb.Append(" insert into tStkReg (billtime, store,  bsdate,ddate, inv_no, batch, naration, ttype, particular, q_in, q_out,free, rate, exp_date, mrp,userid, login_id, session_id )     ");
              // particular is built with +. Under SQL Server's default CONCAT_NULL_YIELDS_NULL, a
              // missing purch or calendar match (NULL bill_no or bs_date) makes the whole
              // particular NULL.
              sb.Append(" select b.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.particular, ' ') as Naration, ('PU') as ttype, ('P# '+b.bill_no+'  '+d.bs_date) as particular, a.qty as q_in , 0 as q_out,0 as free,      ");
              sb.Append("  a.i_price as Rate,      ");
              sb.Append("  a.Exp_date,a.Mrp,     ");
              sb.Append("  @userid as userid, @login_id as login_id, @session_id as session_id     ");
              // Every join is a LEFT JOIN, so a purchase line with no header, account or calendar
              // entry still produces a row, with NULLs in the joined columns. The two calendar
              // joins give the bill date and the entry date separately.
              sb.Append("  from ((((purcdet a left join purch b on a.inv_no=b.inv_no)left join  ac_code c on a.pt_code=c.ac_code) left join calendar d on b.bill_date=d.ad_date) left join calendar e on a.ddate=e.ad_date)      ");
              // Both date bounds are inclusive and compare full datetime values. If @final carries
              // a time of midnight, rows later on that day fall outside the range. The
              // paid-quantity purchase row has no qty > 0 test, so zero-quantity lines still
              // appear.
              sb.Append("  where  a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store else @store end     ");
              sb.Append("  union all     ");
              sb.Append("       ");
              sb.Append("  select b.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.particular, '') as Naration,      ");
              sb.Append("  ('PU') as ttype,      ");
              sb.Append("  ('P# '+b.bill_no+'  '+d.bs_date) as particular,      ");
              // Free goods get their own row: q_in is the free quantity and the free column
              // repeats it as a positive number. Only lines with free > 0 produce this row, so a
              // line with qty 10 and free 2 gives two rows, q_in 10 and q_in 2.
              sb.Append("  a.free  as q_in , 0 as q_out,a.free  as free,      ");
              sb.Append("   a.i_price as Rate,      ");
              sb.Append("   a.Exp_date,a.Mrp,     ");
              sb.Append("    @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from ((((purcdet a left join purch b on a.inv_no=b.inv_no)left join  ac_code c on a.pt_code=c.ac_code) left join calendar d on b.bill_date=d.ad_date) left join calendar e on a.ddate=e.ad_date)      ");
              sb.Append("  where a.free>0 and a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store else @store end     ");
              sb.Append("  union all     ");
              sb.Append("       ");
              sb.Append("  select b.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.particular, '') as Naration,      ");
              // Purchase returns take stock out through q_out. Header details come from purretu
              // instead of purch, while the particular text keeps the same 'P# ' form built from
              // bill_no and bs_date.
              sb.Append("  ('PR') as ttype, ('P# '+b.bill_no+'  '+d.bs_date) as particular, 0 as q_in , a.qty as q_out,0 as free, a.rate as Rate, a.Exp_date,a.Mrp, @userid as userid, @login_id as login_id, @session_id as session_id      ");
              sb.Append("  from ((((pretdet a left join purretu b on a.inv_no=b.inv_no)left join  ac_code c on a.pt_code=c.ac_code) left join calendar d on b.bill_date=d.ad_date)      ");
              sb.Append("  left join calendar e on a.ddate=e.ad_date)      ");
              sb.Append("  where a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store else @store end     ");
              sb.Append("  union all     ");
              sb.Append("       ");
              sb.Append("  select b.billtime, a.store,  e.bs_date,a.ddate, a.inv_no, a.batch, isnull(c.particular, '')  as Naration,      ");
              // For outgoing free goods the free column is stored as a negative number while q_out
              // is positive. Summing free therefore gives net free goods: received free minus free
              // goods sent out.
              sb.Append("  ('PR') as ttype, ('P# '+b.bill_no+'  '+d.bs_date) as particular, 0  as q_in , a.free as q_out,-a.free  as free, a.rate as Rate, a.Exp_date,a.Mrp, @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from ((((pretdet a left join purretu b on a.inv_no=b.inv_no)left join  ac_code c on a.pt_code=c.ac_code) left join calendar d on b.bill_date=d.ad_date)      ");
              sb.Append("  left join calendar e on a.ddate=e.ad_date)      ");
              sb.Append("  where a.free>0  and a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store else @store end     ");
              sb.Append("  union all     ");
              sb.Append("       ");
              sb.Append("  select b.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.particular, '') as Naration,      ");
              // Ordinary sales read the party name from ac_code. particular is a single space, and
              // only lines with qty > 0 appear.
              sb.Append("  ('SL') as ttype, ' ' as particular, 0 as q_in , a.qty as q_out,0 as free, a.rate as Rate, a.Exp_date,a.Mrp,  @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from salrec a left join sales b on a.inv_no=b.inv_no left join ac_code c on a.pt_code=c.ac_code left join calendar e on a.ddate=e.ad_date      ");
              sb.Append("  where a.qty>0 and a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store else @store end     ");
              // Sales types 'SC' and 'IS' have their own blocks below. b.ipd = 0 sits in the WHERE
              // after a LEFT JOIN, so a salrec line with no sales header has NULL ipd and is
              // dropped here instead of being kept.
              sb.Append("  AND ( A.SALESTYPE<>'SC' AND A.SALESTYPE<>'IS' ) and b.ipd=0      ");
              sb.Append("  union all     ");
              sb.Append("       ");
              sb.Append("  select b.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.particular, '') as Naration,      ");
              sb.Append("  ('SL') as ttype, ' ' as particular, 0 as q_in , a.free as q_out,-a.free as free, a.rate as Rate, a.Exp_date,a.Mrp, @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from salrec a left join sales b on a.inv_no=b.inv_no left join ac_code c on a.pt_code=c.ac_code left join calendar e on a.ddate=e.ad_date      ");
              sb.Append("  where a.free>0 and a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store else @store end     ");
              sb.Append("  AND ( A.SALESTYPE<>'SC' AND A.SALESTYPE<>'IS' ) and b.ipd=0      ");
              sb.Append("  union all     ");
              sb.Append("       ");
              sb.Append("  select b.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.pname, '') as Naration,      ");
              // The ipd = 1 sales take the name from member through the header's hospid instead of
              // from ac_code, and are marked 'IPD ' in particular.
              sb.Append("  ('SL') as ttype, 'IPD ' as particular, 0 as q_in , a.qty as q_out,0 as free, a.rate as Rate, a.Exp_date,a.Mrp, @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from salrec a left join sales b on a.inv_no=b.inv_no left join member c on b.hospid=c.hospid left join calendar e on a.ddate=e.ad_date      ");
              sb.Append("  where a.qty>0 and a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store else @store end AND ( A.SALESTYPE<>'SC' AND A.SALESTYPE<>'IS' ) and b.ipd=1      ");
              sb.Append("  union all     ");
              sb.Append("       ");
              sb.Append("  select b.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.pname, '') as Naration,      ");
              // Challan sales to ipd = 1 headers count only while the challan header is unposted,
              // matching the unposted filter used for the opening-balance challan total.
              sb.Append("  ('SL') as ttype, 'CHALLAN-IPD SALES' as particular, 0 as q_in , a.qty as q_out,0 as free, a.rate as Rate, a.Exp_date,a.Mrp , @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from challansalrec a left join challansales b on a.inv_no=b.inv_no left join member c on b.hospid=c.hospid left join calendar e on a.ddate=e.ad_date      ");
              sb.Append("  where isnull(b.challanpost,0)=0 and a.qty>0 and a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store else @store end AND ( A.SALESTYPE<>'SC' AND A.SALESTYPE<>'IS' ) and b.ipd=1      ");
              sb.Append("  union all     ");
              sb.Append("       ");
              sb.Append("  select b.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.pname, '') as Naration,      ");
              sb.Append("  ('SL') as ttype, 'IPD ' as particular, 0 as q_in , a.free as q_out,-a.free as free, a.rate as Rate, a.Exp_date,a.Mrp,@userid as userid, @login_id as login_id, @session_id as session_id      ");
              sb.Append("  from salrec a left join sales b on a.inv_no=b.inv_no left join member c on b.hospid=c.hospid left join calendar e on a.ddate=e.ad_date      ");
              sb.Append("  where a.free>0 and a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store else @store end AND ( A.SALESTYPE<>'SC' AND A.SALESTYPE<>'IS' ) and b.ipd=1      ");
              sb.Append("  union all     ");
              sb.Append("      ");
              // The naration joins the party name with the header's ord_no followed by note. If
              // either of those two is NULL, their + gives NULL and ISNULL replaces the pair with
              // a single space, so 'Ward' with ord_no NULL becomes 'Ward' followed by two spaces.
              sb.Append("  select f.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.particular, '')+' '+isnull(f.ord_no+f.note,' ') as Naration,      ");
              sb.Append("  ('IS') as  ttype, ' ' as particular, 0 as q_in , a.qty as q_out, 0 as free, a.rate as Rate, a.Exp_date,a.Mrp , @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from salrec a left join ac_code c on a.pt_code=c.ac_code left join calendar e on a.ddate=e.ad_date left join sales f on a.inv_no=f.inv_no      ");
              // 'IS' lines with DEPARTMENT = 0 are named from ac_code. The DEPARTMENT = 1 lines
              // below use the same pt_code as a division id and are typed 'ISD'.
              sb.Append("  where a.qty>0 and a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store else @store end AND A.SALESTYPE='IS' AND A.DEPARTMENT=0      ");
              sb.Append("  union all     ");
              sb.Append("       ");
              sb.Append("  select f.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.particular, '')+' '+isnull(f.ord_no+f.note,' ') as Naration,      ");
              sb.Append("  ('IS') as ttype, ' ' as particular, 0 as q_in , A.FREE as q_out,-a.FREE as free, a.rate as Rate, a.Exp_date,a.Mrp , @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from salrec a left join ac_code c on a.pt_code=c.ac_code left join calendar e on a.ddate=e.ad_date left join sales f on a.inv_no=f.inv_no      ");
              sb.Append("  where a.free>0 and a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store else @store end AND A.SALESTYPE='IS' AND A.DEPARTMENT=0      ");
              sb.Append("  union all     ");
              sb.Append("       ");
              // Here pt_code is matched against division.dp_id and the group name becomes the
              // naration. No sales header is joined as b, so no ipd test applies to these rows.
              sb.Append("  select f.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.groupname, '') +' '+isnull(f.ord_no+f.note,' ') as Naration ,      ");
              sb.Append("  ('ISD') as ttype, ' ' as particular, 0 as q_in , a.QTY as q_out, 0 as free, a.rate as Rate, a.Exp_date,a.Mrp , @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from salrec a left join division c on a.pt_code=c.dp_id left join calendar e on a.ddate=e.ad_date left join sales f on a.inv_no=f.inv_no      ");
              // The UNION ALL at the end of this string joins the next block. The builder text has
              // no separators of its own, so each block's spacing comes from the strings
              // themselves.
              sb.Append("  where a.qty>0 and a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store else @store end AND A.SALESTYPE='IS' AND A.DEPARTMENT=1    union all     ");
              sb.Append("       ");
              sb.Append("  select f.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.groupname, '') +' '+isnull(f.ord_no+f.note,' ') as Naration,      ");
              sb.Append("  ('ISD') as ttype, ' ' as particular, 0 as q_in , a.free as q_out,-a.free as free, a.rate as Rate, a.Exp_date,a.Mrp , @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from salrec a left join division c on a.pt_code=c.dp_id left join calendar e on a.ddate=e.ad_date left join sales f on a.inv_no=f.inv_no      ");
              sb.Append("  where a.free>0 and a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store else @store end AND A.SALESTYPE='IS' AND A.DEPARTMENT=1      ");
              sb.Append("  union all     ");
              sb.Append("       ");
              sb.Append("  select f.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.particular, '') as Naration,      ");
              // 'SC' sales are split by the header flags ipd, opd and member. This first case,
              // with all three 0, names the party from csparty by the header's pt_code.
              sb.Append("  ('SL') as ttype, ' ' as particular, 0 as q_in , a.qty as q_out,0 as free, a.rate as Rate, a.Exp_date,a.Mrp , @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from salrec a left join sales b on a.inv_no=b.inv_no left join csparty c on b.pt_code=c.code left join calendar e on a.ddate=e.ad_date left join sales f on a.inv_no=f.inv_no      ");
              sb.Append("  where a.qty>0 and a.ddate>=@init and a.ddate<=@final     ");
              // With ipd = 0 and opd = 0, member picks the name source: 0 here uses csparty, and 1
              // in the next block uses member. The opd = 1 block after that does not test member
              // at all.
              sb.Append("  and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store else @store end AND A.SALESTYPE='SC' and b.ipd=0 and b.opd=0 and b.member=0     ");
              sb.Append("  union all     ");
              sb.Append("       ");
              sb.Append("  select b.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.pname, '') as Naration,      ");
              sb.Append("  ('SL') as ttype, ' ' as particular, 0 as q_in , a.qty as q_out,0 as free, a.rate as Rate, a.Exp_date,a.Mrp , @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from salrec a left join sales b on a.inv_no=b.inv_no left join member c on b.hospid=c.hospid left join calendar e on a.ddate=e.ad_date      ");
              sb.Append("  where a.qty>0 and a.ddate>=@init and a.ddate<=@final     ");
              sb.Append("  and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store else @store end AND A.SALESTYPE='SC' and b.ipd=0 and b.opd=0 and b.member=1      ");
              sb.Append("  union all     ");
              sb.Append("       ");
              sb.Append("  select b.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.pname, '') as Naration,      ");
              sb.Append("  ('SL') as ttype, ' ' as particular, 0 as q_in , a.qty as q_out,0 as free, a.rate as Rate, a.Exp_date,a.Mrp , @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from salrec a left join sales b on a.inv_no=b.inv_no left join member c on b.hospid=c.hospid left join calendar e on a.ddate=e.ad_date      ");
              sb.Append("  where a.qty>0 and a.ddate>=@init and a.ddate<=@final     ");
              // The opd = 1 case matches whatever member is, so together with the two ipd = 0, opd
              // = 0 blocks it covers every non-IPD 'SC' line whose header flags are 0 or 1.
              sb.Append("  and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store else @store end AND A.SALESTYPE='SC' and b.ipd=0  and b.opd=1      ");
              sb.Append("  union all     ");
              sb.Append("       ");
              sb.Append("  select b.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.particular, '') as Naration,      ");
              // These three blocks repeat the three 'SC' name cases for free goods, each giving
              // q_out equal to free and a negative free column.
              sb.Append("  ('SL') as ttype, ' ' as particular, 0 as q_in , a.free as q_out,-a.free as free, a.rate as Rate, a.Exp_date,a.Mrp , @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from salrec a left join sales b on a.inv_no=b.inv_no left join  csparty c on b.pt_code=c.code left join calendar e on a.ddate=e.ad_date      ");
              sb.Append("  where a.free>0 and a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store else @store end AND A.SALESTYPE='SC' and b.ipd=0 and b.opd=0 and b.member=0      ");
              sb.Append("  union all     ");
              sb.Append("       ");
              sb.Append("  select b.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.pname, '') as Naration,      ");
              sb.Append("  ('SL') as ttype, ' ' as particular, 0 as q_in , a.free as q_out,-a.free as free, a.rate as Rate, a.Exp_date,a.Mrp , @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from salrec a left join sales b on a.inv_no=b.inv_no left join  member c on b.hospid=c.hospid left join calendar e on a.ddate=e.ad_date      ");
              sb.Append("  where a.free>0 and a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store else @store end AND A.SALESTYPE='SC' and b.ipd=0 and b.opd=0 and b.member=1      ");
              sb.Append("  union all     ");
              sb.Append("       ");
              sb.Append("  select b.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.pname, '') as Naration,      ");
              sb.Append("  ('SL') as ttype, ' ' as particular, 0 as q_in , a.free as q_out,-a.free as free, a.rate as Rate, a.Exp_date,a.Mrp , @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from salrec a left join sales b on a.inv_no=b.inv_no left join  member c on b.hospid=c.hospid left join calendar e on a.ddate=e.ad_date      ");
              sb.Append("  where a.free>0 and a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store else @store end  ");
              sb.Append("  AND A.SALESTYPE='SC' and b.ipd=0 and b.opd=1      ");
              sb.Append("  union all     ");
              sb.Append("      ");
              sb.Append("       ");
              sb.Append("  select b.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.pname, '') as Naration,      ");
              // 'SC' lines with ipd = 1 are named from member and marked 'IPD '. None of the flag
              // tests match rows whose header is missing, because the flags are then NULL.
              sb.Append("  ('SL') as ttype, 'IPD ' as particular, 0 as q_in , a.qty as q_out,0 as free, a.rate as Rate, a.Exp_date,a.Mrp , @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from salrec a left join sales b on a.inv_no=b.inv_no left join member c on b.hospid=c.hospid left join calendar e on a.ddate=e.ad_date      ");
              sb.Append("  where a.qty>0 and a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store else @store end  ");
              sb.Append("  AND A.SALESTYPE='SC' and b.ipd=1      ");
              sb.Append("  union all     ");
              sb.Append("       ");
              sb.Append("  select b.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.pname, '') as Naration,      ");
              sb.Append("  ('SL') as ttype, 'IPD ' as particular, 0 as q_in , a.free as q_out,-a.free as free, a.rate as Rate, a.Exp_date,a.Mrp , @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from salrec a left join sales b on a.inv_no=b.inv_no left join member c on b.hospid=c.hospid left join calendar e on a.ddate=e.ad_date      ");
              sb.Append("  where a.free>0 and a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store else @store end  ");
              sb.Append("  AND A.SALESTYPE='SC' and b.ipd=1      ");
              sb.Append("  union all     ");
              sb.Append("       ");
              sb.Append("  select  f.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.particular, '') as Naration,      ");
              // Returns of types 'IR' and 'IE' bring stock back in and are all labelled 'IR'.
              // billtime comes from the crnote header matched on cr_no; there is no ipd filter, so
              // these rows appear whatever the header's ipd value.
              sb.Append("  ('IR') as  ttype, ' ' as particular, a.qty as q_in , 0 as q_out, 0 as free, a.rate as Rate, a.Exp_date,a.Mrp , @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from salretu a left join ac_code c on a.pt_code=c.ac_code left join calendar e on a.ddate=e.ad_date left join crnote f on a.inv_no=f.cr_no      ");
              sb.Append("  where a.qty>0 and a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store else @store end  ");
              sb.Append("  AND A.SALESTYPE in ( 'IR','IE' )       ");
              sb.Append("  union all     ");
              sb.Append("       ");
              sb.Append("  select f.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.particular, '') as Naration,      ");
              // Free goods returned on 'IR'/'IE' lines go in q_in, with a positive free value,
              // since they come back into stock.
              sb.Append("  ('IR') as ttype, ' ' as particular, A.FREE as q_in , 0 as q_out, a.FREE as free, a.rate as Rate, a.Exp_date,a.Mrp , @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from salretu a left join ac_code c on a.pt_code=c.ac_code left join calendar e on a.ddate=e.ad_date left join crnote f on a.inv_no=f.cr_no      ");
              sb.Append("  where a.free>0 and a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store else @store end  ");
              sb.Append("  AND A.SALESTYPE in ('IR','IE')        ");
              sb.Append("  union all     ");
              sb.Append("       ");
              sb.Append("  select b.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.particular, '') as Naration,      ");
              // General sales returns cover every type except 'VR', 'YD', 'IR' and 'IE'. Those
              // four are listed elsewhere, so no return line is counted twice.
              sb.Append("  ('SR') as ttype, ' ' as particular, a.qty as q_in , 0 as q_out,0 as free, a.rate as Rate, a.Exp_date,a.Mrp , @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from salretu a LEFT JOIN crnote b on a.inv_no=b.cr_no left join ac_code c on a.pt_code=c.ac_code left join calendar e on a.ddate=e.ad_date      ");
              sb.Append("  where a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store else @store end AND A.SALESTYPE not in (   ");
              // b.ipd = 0 needs a crnote match. Return lines without a credit-note header have
              // NULL ipd and are left out of both this block and the ipd = 1 block.
              sb.Append(" 'VR' ,'YD', 'IR', 'IE' ) and a.qty>0 and b.ipd=0      ");
              sb.Append("  union all     ");
              sb.Append("       ");
              sb.Append("  select b.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.particular, '') as Naration,      ");
              sb.Append("  ('SR') as ttype, ' ' as particular, a.free as q_in , 0 as q_out,a.free as free, a.rate as Rate, a.Exp_date,a.Mrp , @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from salretu a LEFT JOIN crnote b on a.inv_no=b.cr_no left join ac_code c on a.pt_code=c.ac_code left join calendar e on a.ddate=e.ad_date      ");
              sb.Append("  where a.free>0  and a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store else @store end  ");
              sb.Append("  and A.SALESTYPE not in ('VR' ,'YD', 'IR', 'IE') and b.ipd=0      ");
              sb.Append("  union all     ");
              sb.Append("       ");
              // Returns on ipd = 1 credit notes take the patient name from member by the crnote's
              // hospid, with 'IPD ' in particular.
              sb.Append("  select b.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.pname, '') as Naration,      ");
              sb.Append("  ('SR') as ttype, 'IPD ' as particular, a.qty as q_in , 0 as q_out,0 as free, a.rate as Rate, a.Exp_date,a.Mrp , @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from salretu a left join crnote b on a.inv_no=b.cr_no left join member c on b.hospid=c.hospid left join calendar e  on a.ddate=e.ad_date      ");
              sb.Append("  where a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store else @store end  ");
              sb.Append("  AND (A.SALESTYPE<>'VR' AND A.SALESTYPE<>'YD' AND A.SALESTYPE<>'IR' AND A.SALESTYPE<>'IE') and a.qty>0 and b.ipd=1      ");
              sb.Append("  union all     ");
              sb.Append("       ");
              sb.Append("  select b.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.pname, '') as Naration,      ");
              // Challan returns on ipd = 1 headers count only while unposted, matching the
              // unposted filter used for the opening-balance challan total.
              sb.Append("  ('SR') as ttype, 'CHALLAN-IPD RETURN' as particular, a.qty as q_in , 0 as q_out,0 as free, a.rate as Rate, a.Exp_date,a.Mrp , @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from challansalretu a left join challancrnote b on a.inv_no=b.cr_no left join member c on b.hospid=c.hospid left join calendar e  on a.ddate=e.ad_date      ");
              sb.Append("  where isnull(b.challanpost,0) = 0 and a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0  ");
              // This block excludes only 'VR' and 'YD', so challan return lines typed 'IR' or 'IE'
              // are also listed here as 'SR'.
              sb.Append("  then a.store else @store end AND (A.SALESTYPE<>'VR' AND A.SALESTYPE<>'YD') and a.qty>0 and b.ipd=1      ");
              sb.Append("  union all     ");
              sb.Append("       ");
              sb.Append("  select b.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.pname, '') as Naration,      ");
              sb.Append("  ('SR') as ttype, 'IPD ' as particular, a.free as q_in , 0 as q_out,a.free as free, a.rate as Rate, a.Exp_date,a.Mrp , @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from salretu a LEFT JOIN crnote b on a.inv_no=b.cr_no left join  member c on b.hospid=c.hospid left join calendar e on a.ddate=e.ad_date      ");
              sb.Append("  where a.free>0  and a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then ");
              sb.Append("  a.store else @store end and (A.SALESTYPE<>'VR' AND A.SALESTYPE<>'YD' AND A.SALESTYPE<>'IR' AND A.SALESTYPE<>'IE') and b.ipd=1      ");
              sb.Append("  union all     ");
              sb.Append("       ");
              // For 'VR'/'YD' returns the naration is the csparty name, a comma, then the address.
              // Each part falls back to an empty string, so a missing party gives a single comma,
              // and the combined text has to fit naration's 50 characters.
              sb.Append("  select b.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.particular, '')+','+isnull(C.ADDRESS,'') as Naration,      ");
              sb.Append("  ('SR') as ttype, ' ' as particular, a.qty as q_in , 0 as q_out,0 as free, a.rate as Rate, a.Exp_date,a.Mrp , @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from salretu a left join crnote b on a.inv_no=b.cr_no left join CSPARTY c on a.pt_code=c.code left join calendar e on a.ddate=e.ad_date      ");
              sb.Append("  where a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store ");
              // The IN list is split across two strings. The text still reads IN ('VR', 'YD') once
              // the strings are joined.
              sb.Append("  else @store end AND A.SALESTYPE in ('VR'   ");
              sb.Append("  , 'YD') and a.qty>0 and b.ipd=0      ");
              sb.Append("  union all     ");
              sb.Append("       ");
              sb.Append("  select b.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.particular, '')+','+isnull(C.ADDRESS,'') as Naration,      ");
              sb.Append("  ('SR') as ttype, ' ' as particular, a.free as q_in , 0 as q_out,a.free as free, a.rate as Rate, a.Exp_date,a.Mrp , @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from salretu a left join crnote b on a.inv_no=b.cr_no left join CSPARTY c on a.pt_code=c.code left join calendar e on a.ddate=e.ad_date      ");
              sb.Append("  where a.free>0  and a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0  ");
              sb.Append("  then a.store else @store end AND A.SALESTYPE in ('VR' , 'YD') and b.ipd=0      ");
              sb.Append("  union all     ");
              sb.Append("       ");
              // 'VR'/'YD' returns on ipd = 1 credit notes are named from member instead of
              // csparty. Mixed-case table and column names here refer to the same objects as the
              // lower-case ones elsewhere when the database collation is case-insensitive.
              sb.Append("  select b.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.pname, '') as Naration,      ");
              sb.Append("  ('SR') as ttype, 'IPD ' as particular, a.qty as q_in , 0 as q_out,0 as free, a.rate as Rate, a.Exp_date,a.Mrp , @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from salretu a left join crnote b on a.inv_no=b.cr_no left join member c on b.HOSPID=c.HOSPID left join calendar e on a.ddate=e.ad_date      ");
              sb.Append("  where a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store ");
              sb.Append("  else @store end AND A.SALESTYPE in ('VR'   ");
              sb.Append("  , 'YD') and a.qty>0 and b.ipd=1      ");
              sb.Append("  union all     ");
              sb.Append("       ");
              sb.Append("  select b.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.pname, '') as Naration,      ");
              sb.Append("  ('SR') as ttype, 'IPD ' as particular, a.free as q_in , 0 as q_out,a.free as free, a.rate as Rate, a.Exp_date,a.Mrp , @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from salretu a left join crnote b on a.inv_no=b.cr_no left join MEMBER c on b.HOSPID=c.HOSPID left join calendar e on a.ddate=e.ad_date      ");
              sb.Append("  where a.free>0  and a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0  ");
              sb.Append("  then a.store else @store end AND A.SALESTYPE in ('VR' , 'YD') and b.ipd=1      ");
              sb.Append("  union all     ");
              sb.Append("       ");
              sb.Append("  select f.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.particular, '') as Naration,      ");
              // Breakage or expiry (SRE) takes stock out. YD is left out here; YD is
              // listed below with its name taken from CSPARTY.
              sb.Append("  ('SRE') as ttype, ' ' as particular, 0 as q_in , a.qty as q_out,0 as free, a.rate as Rate, a.Exp_date,a.Mrp , @userid as userid, @login_id as login_id, @session_id as session_id     ");
              // The billtime for breakage rows comes from crnote matched on the expbrk inv_no.
              // When no credit note matches, billtime is NULL while the rest of the row is still
              // listed.
              sb.Append("  from expbrk a left join ac_code c on a.pt_code=c.ac_code left join calendar e  on a.ddate=e.ad_date left join crnote f on a.inv_no=f.cr_no      ");
              // Unlike most sales blocks, the breakage qty rows have no qty > 0 test, so
              // zero-quantity lines are listed too.
              sb.Append("  where a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store else  ");
              sb.Append("  @store end AND A.SALESTYPE not in (   ");
              sb.Append("  'YD' )      ");
              sb.Append("  union all     ");
              sb.Append("       ");
              sb.Append("  select f.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.particular, '') as Naration,      ");
              // This C# + joins two literals into one Append. The first literal ends with the
              // select list and the second starts the FROM, so the space at the start of the
              // second literal keeps the keywords apart.
              sb.Append("  ('SRE') as ttype, ' ' as particular, 0 as q_in , a.free as q_out,-a.free as free, a.rate as Rate, a.Exp_date,a.Mrp , @userid as userid, @login_id as login_id, @session_id as session_id" +
                  "   from expbrk a left join ac_code c on a.pt_code=c.ac_code left join    ");
              sb.Append(" calendar  e on a.ddate=e.ad_date left join crnote f on a.inv_no=f.cr_no      ");
              sb.Append("  where a.free>0  and a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then  ");
              sb.Append("  a.store else @store end AND A.SALESTYPE not in ('YD')      ");
              sb.Append("  union all     ");
              sb.Append("      ");
              sb.Append("  select f.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.particular, '') as Naration,      ");
              sb.Append("  ('SRE') as ttype, ' ' as particular, 0 as q_in , a.qty as q_out,0 as free, a.rate as Rate, a.Exp_date,a.Mrp , @userid as userid, @login_id as login_id, @session_id as session_id     ");
              // 'YD' breakage names the party from CSPARTY by code, while the non-'YD' rows above
              // use ac_code.
              sb.Append("  from expbrk a left join CSPARTY c on a.pt_code=c.code left join calendar e on a.ddate=e.ad_date left join crnote f on a.inv_no=f.cr_no      ");
              sb.Append("  where a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store else @store end AND A.SALESTYPE='YD'      ");
              sb.Append("  union all     ");
              sb.Append("       ");
              sb.Append("  select f.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(c.particular, '') as Naration,      ");
              sb.Append("  ('SRE') as ttype, ' ' as particular, 0 as q_in , a.free as q_out,-a.free as free, a.rate as Rate, a.Exp_date,a.Mrp , @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from expbrk a left join CSPARTY c on a.pt_code=c.code left join calendar e on a.ddate=e.ad_date left join crnote f on a.inv_no=f.cr_no      ");
              sb.Append("  where a.free>0  and a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end and a.store=case when @store = 0 then a.store else @store end AND  ");
              sb.Append("  A.SALESTYPE='YD'      ");
              sb.Append("  union all     ");
              sb.Append("       ");
              // Adjustments other than 'xces' reduce stock. ttype carries the adjustment's own
              // type value, and naration is the Remarks from the Adjbook header, or an empty
              // string.
              sb.Append("  select b.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(b.Remarks, '') as Naration,      ");
              sb.Append("  (a.type) as ttype, ' ' as particular, 0 as q_in , a.qty as q_out,0 as free, a.rate as Rate, a.Exp_date,a.Mrp , @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from ((adjrec a left join  Adjbook b on  a.inv_no=b.inv_no) left join calendar e on a.ddate=e.ad_date)      ");
              // The edited test matches the one in the opening-balance total. Edited adjustments
              // therefore count neither before nor inside the period.
              sb.Append("  where a.type<>'xces' and a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end  and a.store=case when @store = 0 then a.store else @store end     ");
              sb.Append("  and (a.edited is null or a.edited=0 )      ");
              sb.Append("  union all     ");
              sb.Append("       ");
              sb.Append("  select b.billtime, a.store,  e.bs_date, a.ddate, a.inv_no, a.batch, isnull(b.Remarks, '') as Naration,      ");
              sb.Append("  (a.type) as ttype, ' ' as particular, a.qty as q_in , 0 as q_out,0 as free, a.rate as Rate, a.Exp_date,a.Mrp , @userid as userid, @login_id as login_id, @session_id as session_id     ");
              sb.Append("  from ((adjrec a left join  Adjbook b on  a.inv_no=b.inv_no) left join calendar e on a.ddate=e.ad_date)      ");
              // 'Xces' adjustments add stock, the mirror of the 'xces' opening total. The two
              // spellings match the same rows under a case-insensitive collation.
              sb.Append("  where a.type='Xces' and a.ddate>=@init and a.ddate<=@final and a.firm=case when @firm=0 then a.firm else @firm end  and a.md_code=case when @md_code = 0 then a.md_code else @md_code end  and a.store=case when @store = 0 then a.store else @store end     ");
              sb.Append("  and (a.edited is null or a.edited=0 )      ");
              // The ORDER BY covers the whole UNION ALL. For an INSERT ... SELECT with ORDER BY,
              // SQL Server assigns identity values in that order, so sn runs by date, then
              // invoice, with inflows before outflows within one invoice.
              sb.Append("  order by a.ddate, a.inv_no, q_in Desc;     ");
              sb.Append("      ");
              // The semicolon ending the previous line is required before this second WITH. The
              // CTE adds to each tStkReg row the total of q_in minus q_out over this session's
              // rows with sn up to that row's sn.
              sb.Append(" with CTE as (     ");
              sb.Append(" SELECT t.*,      ");
              // ISNULL keeps a row's NULL q_in or q_out from making the whole sum NULL. The free
              // quantities are already inside q_in and q_out, so bal includes free goods.
              sb.Append("        (SELECT SUM(ISNULL([q_in], 0) - ISNULL([q_out], 0))      ");
              sb.Append("         FROM tStkReg t2      ");
              // The unqualified userid, login_id and session_id resolve to t2, the innermost
              // table. So the running sum only adds this session's rows even though the CTE ranges
              // over the whole table.
              sb.Append("         WHERE t2.sn <= t.sn and userid = @userid and login_id = @login_id and session_id = @session_id) AS running_sum     ");
              sb.Append(" FROM tStkReg t     ");
              sb.Append(" )     ");
              // Worked example: opening row sn 10 with q_in 110, a purchase sn 11 with q_in 20,
              // then a sale sn 12 with q_out 5. bal becomes 110, 130 and 125. The opening row's
              // bal is rewritten to the same value it was inserted with.
              sb.Append(" UPDATE t     ");
              sb.Append(" SET t.bal = c.running_sum     ");
              sb.Append(" FROM tStkReg t     ");
              // Only this session's rows are updated, so other sessions' bal values stay as their
              // own runs left them.
              sb.Append(" JOIN CTE c ON t.sn = c.sn where t.userid = @userid and t.login_id = @login_id and t.session_id = @session_id     ");
              sb.Append("      ");
              // The commit is reached only if every step above succeeded. Otherwise control passes
              // to the catch block and nothing of this run is kept.
              sb.Append("   commit transaction     ");
              sb.Append(" end try      ");
              sb.Append(" begin catch      ");
              // ERROR_NUMBER and ERROR_STATE are read into variables alongside the message.
              sb.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)     ");
              sb.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()      ");
              // The original message is re-raised at severity 16, which does not end the procedure
              // inside a CATCH, so the rollback below still runs. The caller of the procedure then
              // receives the error.
              sb.Append("     raiserror(@err_msg,16,1)     ");
              sb.Append("         rollback transaction     ");
              sb.Append(" end catch     ");
              sb.Append(" end     ");
            try
            {
                // The whole CREATE PROC text goes in one call. If the procedure already exists, or
                // the text does not parse, the exception is caught below instead of stopping the
                // program.
                var result = DapperHelper.ExecuteSqlStatement(sb.ToString());
                // The log entry gets the procedure name, status 1, the text "Success" and the same
                // fixed route string and number used in the failure call below.
                SharedModify.PostModifyLog("sp_StockRegisterInsert", 1, "Success", "api/StockRegisterInsert", 969);

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                // A failure is both printed and logged with status 0 and the exception message, so
                // the log shows why the create did not happen.
                SharedModify.PostModifyLog("sp_StockRegisterInsert", 0, e.Message,  "api/StockRegisterInsert", 969);

            }
        }

        public void StockRegisterSummary()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("  ");
            builder.Append(" create  proc sp_StockRegisterSummary @search varchar(50), @userid int, @login_id int, @session_id int ");
            builder.Append(" as ");
            builder.Append(" begin ");
            // bal is read as stored, not recomputed. When @search filters rows out, each remaining
            // row still shows the running balance of the full register. The query has no ORDER BY,
            // so SQL Server does not guarantee rows come back in sn order.
            builder.Append(" select billtime, sn ,store, ddate, bsdate, inv_no, batch, naration, ttype, particular, q_in, q_out,bal,free, rate, exp_date, mrp from tStkReg where userid = @userid and login_id = @login_id  ");
            // The pattern is @search between two % wildcards. An empty @search gives '%%' and
            // matches every row, since every inserted naration is non-NULL. A NULL @search makes
            // the pattern NULL and returns no rows. A search that does not match 'Opening Balance'
            // drops the opening row.
            builder.Append(" and session_id = @session_id and naration like  '%'+@search+'%' ");
            builder.Append(" end ");
            builder.Append("  ");
            try
            {
                // CREATE PROC fails if sp_StockRegisterSummary is still present, which is why
                // DropProc has to run first. Either way the outcome goes to the log below.
                var result = DapperHelper.ExecuteSqlStatement(builder.ToString());
                SharedModify.PostModifyLog("sp_StockRegisterSummary", 1, "Success", "api/StockRegisterSummary", 969);

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_StockRegisterSummary", 0, e.Message, "api/StockRegisterSummary", 969);

            }

        }
        /// <summary>
        /// Creates sp_StockRegisterSum, which returns one row of totals over the same session and
        /// naration filter as sp_StockRegisterSummary. The two procedures agree on which rows they
        /// cover.
        /// </summary>
        public void StockRegisterSum()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("  ");
            builder.Append(" create  proc sp_StockRegisterSum @search varchar(50), @userid int, @login_id int, @session_id int ");
            builder.Append(" as ");
            builder.Append(" begin ");
            // nBal sums q_in minus q_out over the matched rows, including the opening row when it
            // matches. With an empty @search it equals the last bal of the register: opening 110
            // plus a purchase of 20 minus a sale of 5 gives nBal 125. nFree nets free goods in
            // against free goods out.
            builder.Append("  select sum(Q_in)as nQ_in, sum(Q_out) as nQ_out ,sum(Q_in-Q_out) as nBal, sum(free) as nFree from tStkReg ");
            // When no row matches, SUM returns NULL for all four columns instead of 0, because an
            // aggregate over no rows still returns one row.
            builder.Append("  where userid = @userid and login_id = @login_id and session_id = @session_id and naration like  '%'+@search+'%' ");
            builder.Append(" end ");
            builder.Append("  ");
            try
            {
                // As with the other create methods, this call fails if sp_StockRegisterSum already
                // exists. The result is logged with status 1 or 0.
                var result = DapperHelper.ExecuteSqlStatement(builder.ToString());
                SharedModify.PostModifyLog("sp_StockRegisterSum", 1, "Success", "api/StockRegisterSum", 969);

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_StockRegisterSum", 0, e.Message, "api/StockRegisterSum", 969);

            }
        }
    }
}
