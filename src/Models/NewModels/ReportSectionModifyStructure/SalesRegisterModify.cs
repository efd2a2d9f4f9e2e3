/*
 * Installs the SQL Server stored procedures behind the sales-register and outpatient billing
 * reports. Each method builds one T-SQL batch in a StringBuilder and sends it through
 * DapperHelper.ExecuteSqlStatement. DropProc removes all nine procedures first, and the create
 * methods depend on it having run, because CREATE PROCEDURE fails when a procedure of that name
 * already exists. Every batch has its own try/catch, so one failure does not stop the next call.
 * The create methods report success (1) or failure (0) through SharedModify.PostModifyLog;
 * DropProc only writes errors to the console. At run time the two register procedures rebuild the
 * shared tables topdrecReport and topdbillReport, which sp_SalesRegisterTotal then sums.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure
{
    /// <summary>
    /// Holds no fields, so the methods share no state on the C# side. They are coupled only through
    /// the database: the procedures they create, and the report tables those procedures drop,
    /// recreate and fill when they run.
    /// </summary>
    public class SalesRegisterModify
    {
        /*DROP PROCEDURE START*/
        public void DropProc()
        {
            // One builder is reused for all nine drop batches. Each block after the first calls
            // Clear before appending, so every statement goes out as its own batch and never
            // carries text from the one before.
            StringBuilder _queryText = new StringBuilder();

            // The existence check matches with LIKE and surrounding wildcards, but the drop names
            // the procedure exactly. If only a procedure whose name merely contains the text
            // exists, the check passes and the exact-name drop raises an error, which the catch
            // below writes to the console.
            _queryText.Append("  if exists (select name from sys.procedures  ");
            _queryText.Append("  where (name like '%sp_SalesRegistrationbyDate%' )  ");
            _queryText.Append("  )  ");
            _queryText.Append("  begin  ");
            _queryText.Append("  drop proc sp_SalesRegistrationbyDate   ");
            _queryText.Append("  end  ");

            // A failed drop is printed and then passed over, so the remaining drops still run.
            // Nothing is logged through SharedModify here, unlike the create methods.
            try
            {
                DapperHelper.ExecuteSqlStatement(_queryText.ToString());
            }
            catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }

            #region 

            // Clear empties the builder so the previous drop statement is not sent again along
            // with this one.
            _queryText.Clear();
            _queryText.Append("  if exists (select name from sys.procedures  ");
            _queryText.Append("  where (name like '%sp_SalesRegistrationbyInvoice%' )  ");
            _queryText.Append("  )  ");
            _queryText.Append("  begin  ");
            _queryText.Append("  drop proc sp_SalesRegistrationbyInvoice   ");
            _queryText.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(_queryText.ToString());
            }
            catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }

            #endregion
            #region 

            // Drops the summing procedure that reads the bill report table. It has no dependency
            // on the register procedures at the SQL level, so drop order among these blocks does
            // not matter.
            _queryText.Clear();
            _queryText.Append("  if exists (select name from sys.procedures  ");
            _queryText.Append("  where (name like '%sp_SalesRegisterTotal%' )  ");
            _queryText.Append("  )  ");
            _queryText.Append("  begin  ");
            _queryText.Append("  drop proc sp_SalesRegisterTotal   ");
            _queryText.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(_queryText.ToString());
            }
            catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }

            #endregion
            #region 

            // From here on, each block drops a procedure created by one of the single-statement
            // create methods further down; the pattern is identical to the first block.
            _queryText.Clear();
            _queryText.Append("  if exists (select name from sys.procedures  ");
            _queryText.Append("  where (name like '%sp_NewAndOldPatientList%' )  ");
            _queryText.Append("  )  ");
            _queryText.Append("  begin  ");
            _queryText.Append("  drop proc sp_NewAndOldPatientList   ");
            _queryText.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(_queryText.ToString());
            }
            catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }

            #endregion
            #region 

            _queryText.Clear();
            _queryText.Append("  if exists (select name from sys.procedures  ");
            _queryText.Append("  where (name like '%sp_OpdbillFormatExport%' )  ");
            _queryText.Append("  )  ");
            _queryText.Append("  begin  ");
            _queryText.Append("  drop proc sp_OpdbillFormatExport   ");
            _queryText.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(_queryText.ToString());
            }
            catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }

            #endregion
            #region 

            _queryText.Clear();
            _queryText.Append("  if exists (select name from sys.procedures  ");
            _queryText.Append("  where (name like '%sp_opdbillDetail%' )  ");
            _queryText.Append("  )  ");
            _queryText.Append("  begin  ");
            _queryText.Append("  drop proc sp_opdbillDetail   ");
            _queryText.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(_queryText.ToString());
            }
            catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }

            #endregion
            #region 

            // Drops sp_OPDVatSummary, which OpdVatReturnSummary creates. The names and their
            // creating methods are crossed for this pair, so match by the procedure name in the
            // SQL text, not by the C# method name.
            _queryText.Clear();
            _queryText.Append("  if exists (select name from sys.procedures  ");
            _queryText.Append("  where (name like '%sp_OPDVatSummary%' )  ");
            _queryText.Append("  )  ");
            _queryText.Append("  begin  ");
            _queryText.Append("  drop proc sp_OPDVatSummary   ");
            _queryText.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(_queryText.ToString());
            }
            catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }

            #endregion
            #region 

            // Drops sp_OPDVatReturnSummary, which OpdVatSummary creates.
            _queryText.Clear();
            _queryText.Append("  if exists (select name from sys.procedures  ");
            _queryText.Append("  where (name like '%sp_OPDVatReturnSummary%' )  ");
            _queryText.Append("  )  ");
            _queryText.Append("  begin  ");
            _queryText.Append("  drop proc sp_OPDVatReturnSummary   ");
            _queryText.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(_queryText.ToString());
            }
            catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }

            #endregion

            #region

            // Drops the report-list lookup procedure created by CrystalReportcallSelect, the last
            // of the nine drops.
            _queryText.Clear();
            _queryText.Append("  if exists (select name from sys.procedures  ");
            _queryText.Append("  where (name like '%sp_crystalreportcallselect%' )  ");
            _queryText.Append("  )  ");
            _queryText.Append("  begin  ");
            _queryText.Append("  drop proc sp_crystalreportcallselect   ");
            _queryText.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(_queryText.ToString());
            }
            catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }

            #endregion
        }

        /*DROP PROCEDURE END*/

        /*STORED PROCEDURE START*/
        public void SalesRegDatewise()
        {
            // Builds sp_SalesRegistrationbyDate, the date-range sales register. Its body picks one
            // of three branches: OPD bills limited to one service group (@ipdsave=0,
            // @morbidity=1), all OPD bills (@ipdsave=0, other @morbidity), or saved IPD bills
            // (@ipdsave non-zero). Each branch refills topdbillReport and returns its rows. CREATE
            // PROCEDURE must be the first statement of its batch, so nothing may be appended in
            // front of this text.
            StringBuilder _queryText = new StringBuilder();

            _queryText.Append("  create procedure sp_SalesRegistrationbyDate ");
            // Most integer parameters use 0 to mean "no filter" and any other value as the exact
            // value to match. @ipd uses 2 for "any". @val chooses whether refid or consid is
            // reported and filtered. @initbilltime and @finalbilltime use the string '0' for "no
            // time bound".
            _queryText.Append("  (@init datetime,@final datetime,@firm int,@ipdsave int,@ipd int,@val int,@refid int,@initbilltime varchar(15), ");
            _queryText.Append("  @finalbilltime varchar(15), @er int, @discount int,@canceled int,@insurance int,@salesbill int,@returnbill int,@paymode int,@billmode int, ");
            _queryText.Append("  @morbidity int,@search varchar(50) , @userid int) ");
            _queryText.Append("  as ");

            _queryText.Append("  begin  ");
            // The whole body runs in one explicit transaction inside TRY, so the table drops, the
            // table creation and the inserts commit or roll back together.
            _queryText.Append("  begin try  ");
            _queryText.Append("  begin transaction ");

            // Both report tables are dropped and recreated on every call, so their layout is
            // redefined here each time. sp_SalesRegistrationbyInvoice repeats the same
            // definitions, and the two must stay identical, because either procedure can run after
            // the other.
            _queryText.Append("  IF EXISTS(SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES  ");
            _queryText.Append("  WHERE TABLE_NAME = 'topdrecReport') ");
            _queryText.Append("  DROP TABLE topdrecReport  ");

            _queryText.Append("  IF EXISTS(SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES  ");
            _queryText.Append("  WHERE TABLE_NAME = 'topdbillReport') ");
            _queryText.Append("  DROP TABLE topdbillReport  ");

            // Per-invoice line totals, tagged with the caller's @userid in reportuserid. amt is
            // float while the other money columns are numeric(12,2), so stored values are rounded
            // to two decimals.
            _queryText.Append("  create table topdrecReport( ");
            _queryText.Append("  inv_no varchar(11), amt float, disc_amt numeric(12,2),  ");
            _queryText.Append("  taxable numeric(12,2), nontaxable numeric(12,2),  ");
            _queryText.Append("  net numeric(12,2), reportuserid int  ");
            _queryText.Append("  ) ");

            // Row layout shared by all three branches and by sp_SalesRegisterTotal. Every branch
            // inserts exactly this column list, so any column added here must be supplied by each
            // branch's select and insert.
            _queryText.Append("  create table topdbillReport( ");
            _queryText.Append("  note1 varchar(max),note2 varchar(max),refid int , username varchar(50), insurance bit, canceled bit, note varchar(max), hospid int,  ");
            _queryText.Append("  bs_date varchar(10), ddate datetime, inv_no varchar(11), pname varchar(50), [address] varchar(250),  ");
            _queryText.Append("  telephone varchar(50),sex varchar(10), age int, amount float, discount float, vat float, roundoff numeric(12,2), net float, ipd bit, reg bit,  ");
            _queryText.Append("  icdcode varchar(1), referer varchar(50), appby varchar(30), reqby varchar(30), telno varchar(30),  ");
            _queryText.Append("  consultant varchar(50), taxable float, nontaxable float, patient_type varchar(20), branch_center varchar(20), reportuserid int  ");
            _queryText.Append("  ) ");

            // The OPD path works on opdbill and its opdrec lines. The else part further down reads
            // ipdbill_save instead and skips most filters.
            _queryText.Append("  if @ipdsave=0 ");
            _queryText.Append("  begin ");

            // The restricted variant keeps only invoices that contain at least one service from
            // the group stored in config, as shown in the IN subquery at the end of the WHERE
            // clause.
            _queryText.Append("  if @morbidity=1 ");
            _queryText.Append("  begin ");
            // @value stays NULL if config has no CONS_GROUP row. The later grpid=@value test then
            // matches nothing, and this branch returns no bills.
            _queryText.Append("  declare @value varchar(50) ");
            _queryText.Append("  select @value = value from config where item='CONS_GROUP' ");

            // Totals each invoice's lines. A line with qty 2, rate 100, disc_amt 10 and vatamt
            // 23.4 adds 190 to taxable, 0 to nontaxable and 213.4 to net. The same line with
            // vatamt 0 adds 190 to nontaxable instead.
            _queryText.Append("  select inv_no, sum(qty*rate) as amt, sum(disc_amt) as disc_amt, ");
            _queryText.Append("  sum(case when vatamt<>0 then (qty*rate)-disc_amt else 0 end) as taxable, ");
            _queryText.Append("  sum(case when vatamt<>0 then 0 else (qty*rate)-disc_amt end) as nontaxable, ");
            _queryText.Append("  sum(vatamt) as vatamt, sum( (qty*rate)-disc_amt+vatamt ) as net ");
            _queryText.Append("  into #tOpdrec ");
            // The line totals use the date range only, not the bill-time window, so they cover
            // whole days. A firm of 0 keeps every firm; otherwise only the matching firm is kept.
            _queryText.Append("  From opdrec where ddate>=@init and ddate<=@final and firm= case when @firm=0 then firm else @firm end ");
            _queryText.Append("  group by inv_no ");
            // Clears this user's earlier rows before inserting the new ones and stamps each row
            // with @userid, so rows left by different users can be told apart by reportuserid.
            _queryText.Append("  delete from topdrecReport where reportuserid=@userid ");
            _queryText.Append("  insert into topdrecReport(inv_no , amt , disc_amt ,taxable , nontaxable ,net , reportuserid) ");
            _queryText.Append("  select inv_no , amt , disc_amt ,taxable , nontaxable ,net , @userid from #topdrec ");

            // @val=1 reports the referrer id and @val=0 the consultant id. Any other value gives
            // NULL here, and also in the group-by expression, which must repeat the same CASE.
            _queryText.Append("  select a.note1, a.note2, (case when @val=1 then a.refid ");
            _queryText.Append("  when @val=0 then a.consid end) as refid , ");
            _queryText.Append("  h.username, a.insurance, a.canceled, a.note, a.hospid, c.bs_Date, a.ddate, a.inv_no, ");
            // Age in whole years from days, e.g. ageday 800 gives 2. The discount adds the
            // invoice's total from invoicediscount on top of the bill's own discount.
            _queryText.Append("  b.pname, b.address, b.telephone, b.sex, cast( a.ageday/365 as int) as age, a.amount, a.discount+isnull(sum(d.discount),0) as discount , ");
            // Net = amount − discount + vat − extra invoice discount − roundoff. Example: 1000 −
            // 50 + 123.5 − 20 − 0.5 = 1053. The roundoff column itself is stored negated, so 0.5
            // shows as −0.5.
            _queryText.Append("  a.vat, -isnull(a.roundoff,0) as roundoff, a.amount-a.discount+a.vat-isnull(sum(d.discount),0)-isnull(a.roundoff,0) as Net, ipd, a.reg, ");
            // IcdCode is 'Y' when at least one opd_morbidity row has this invoice number,
            // otherwise a single space. Grouping the subquery by inv_no keeps it to one row, as a
            // scalar subquery requires.
            _queryText.Append("  isnull( (select 'Y' from opd_morbidity with (nolock) where a.inv_no=inv_no group by inv_no ),' ' ) as IcdCode, e.referer, a.appby, a.reqby, a.telno, f.referer as consultant, ");
            _queryText.Append("  g.taxable, g.nontaxable, a.patient_type, a.branch_center ");
            _queryText.Append("  into #tOpdbill ");

            _queryText.Append("  from opdbill a with (nolock) left join member b with (nolock) on a.hospid=b.hospid left join calendar c with (nolock) on a.ddate=c.ad_date ");
            // invoicediscount is summed per invoice before the join, so d contributes at most one
            // row per bill. The sum(d.discount) in the select then equals that single value and
            // does not multiply bill rows.
            _queryText.Append("  left join (select inv_no, sum(discount) as discount from invoicediscount group by inv_no ) d on a.inv_no=d.inv_no left join referer e with (nolock) on a.refid=e.refid ");
            _queryText.Append("  left join referer f with (nolock) on a.consid=f.refid ");
            // Attaches the taxable and nontaxable split worked out above. Bills with no opdrec
            // lines in the date range get NULL for both.
            _queryText.Append("  left join (select * From #topdrec ) g on a.inv_no=g.inv_no ");
            _queryText.Append("  left join userlist h on a.[user]=h.userid ");
            _queryText.Append("  where ");
            _queryText.Append("  a.ddate>=@init and a.ddate<=@final ");
            // With both times '0', the comparisons reduce to the bill's own time and every bill
            // passes. Otherwise the time text is added to the date bound: @init at midnight plus
            // '09:30' keeps bills stamped 09:30 or later on the first day, counting ddate plus
            // billtime.
            _queryText.Append("  and (a.ddate + (a.billtime)>=case when @initbilltime='0' then a.ddate+a.billtime else @init + @initbilltime end ");
            _queryText.Append("  and a.ddate+(a.billtime)<=case when @finalbilltime='0' then a.ddate + a.billtime else @final + @finalbilltime end) ");
            // For the pattern "column = CASE WHEN @p=0 THEN column ELSE @p END": 0 passes every
            // row whose column is not NULL. A NULL column fails the comparison even then, because
            // NULL = NULL is not true.
            _queryText.Append("  and a.firm= case when @firm=0 then a.firm else @firm end  ");
            // @ipd=2 keeps OPD and IPD bills alike; 0 or 1 keeps only bills with that ipd flag.
            _queryText.Append("  and a.ipd = case when @ipd = 2 then a.ipd else @ipd end ");
            // Contains-match on patient name or hospital id. An empty @search turns the pattern
            // into '%%', which every non-NULL value matches.
            _queryText.Append("  and ( b.pname like '%'+@search+'%' or a.hospid like '%'+@search+'%')  ");
            // Missing ids count as 0, so @refid=0 keeps every bill, including those with no
            // referrer or consultant. Any other @refid keeps only bills whose chosen id, refid or
            // consid according to @val, equals it.
            _queryText.Append("  and ISNULL(case when @val=1 then a.refid when @val=0 then a.consid end,0) =case when @refid=0 ");
            _queryText.Append("  then ISNULL(case when @val=1 then a.refid when @val=0 then a.consid end,0) else @refid end ");
            _queryText.Append("  and a.er = case when @er=0 then a.er else @er end ");
            // @discount=0 keeps all bills. With @discount=1, a bill with discount 0 gets NULL from
            // the CASE and is dropped, so only discounted bills remain. Any other @discount value
            // yields NULL for every bill and drops them all.
            _queryText.Append("  and a.discount=case when @discount=1 and a.DISCOUNT<>0 then a.discount ");
            _queryText.Append(" when @discount=0 then a.discount end ");
            // @salesbill=1 keeps only positive amounts and @returnbill=1 only negative ones. Each
            // applies on its own, so setting both to 1 leaves no rows, since no amount is both.
            _queryText.Append("  and a.AMOUNT= case when @salesbill=1 and a.amount>0 then a.amount ");
            _queryText.Append(" when @salesbill= 0 then a.AMOUNT end ");
            _queryText.Append("  and a.AMOUNT= case when @returnbill=1 and a.amount<0 then a.amount ");
            _queryText.Append(" when @returnbill= 0 then a.AMOUNT end ");
            // Wrapping canceled in ISNULL lets 0 match bills whose flag is NULL. A non-zero
            // @canceled keeps only bills whose flag equals it.
            _queryText.Append("  and isnull(a.[canceled],0) = case when @canceled=0 then isnull(a.[canceled],0) else @canceled end ");
            _queryText.Append("  and a.insurance = case when @insurance = 0 then a.insurance else @insurance end ");
            _queryText.Append("  and a.[user] = case when 0=0 then a.[user] else 0 end ");
            // 0 = any pay type, 1 = 'cash', 2 = 'credit', 3 = 'card'. Any other value, or a p_type
            // that does not match the chosen one, gives NULL and the bill is dropped.
            _queryText.Append("  and a.p_type=case when @paymode=0 then a.p_type ");
            _queryText.Append("  when @paymode=1 and a.p_type='cash' then a.p_type ");
            _queryText.Append("  when @paymode=2 and a.p_type='credit' then a.p_type ");
            _queryText.Append("  when @paymode=3 and a.p_type='card' then a.p_type end ");
            // 0 = any bill mode, 1 = 'general', 2 = 'member'. As with @paymode, an unlisted value
            // removes every bill.
            _queryText.Append("  and a.billmode=case when @billmode=0 then a.billmode ");
            _queryText.Append("  when @billmode=1 and a.billmode='general' then a.billmode ");
            _queryText.Append("  when @billmode=2 and a.billmode='member' then a.billmode end ");
            // This subquery is what separates this branch from the one after the else. It keeps
            // only invoices with a line in the date range whose service belongs to the configured
            // group.
            _queryText.Append("  and a.inv_no in (select e.inv_no from opdrec e with (nolock) left join service f with (nolock) on e.servid=f.servid ");
            _queryText.Append("  where E.ddate>=@init and E.ddate<=@final and f.grpid=@value ) ");

            // The GROUP BY exists because of sum(d.discount). Every non-aggregated select column,
            // including the CASE over @val and the age expression, must appear here, or the
            // procedure fails to compile when created.
            _queryText.Append("  group by (case when @val=1 then a.refid ");
            _queryText.Append("  when @val=0 then a.consid end) , ");
            _queryText.Append("  a.insurance, a.canceled, a.note, a.hospid, c.bs_Date, a.ddate, a.inv_no, b.pname, b.address, b.telephone, a.amount, a.discount, ");
            _queryText.Append("  a.vat, a.roundoff , ipd, a.reg, e.referer, a.appby, a.reqby, a.telno, f.referer, g.taxable, g.nontaxable, b.sex, cast( a.ageday/365 as int) , H.USERNAME , ");
            _queryText.Append("  a.note1, a.note2, A.PATIENT_TYPE, a.branch_center ");
            _queryText.Append("  order by a.ddate, a.inv_no");

            // Replaces this user's bill rows in topdbillReport with the freshly built set, then
            // returns the table rows. disc_pc is the discount as a percentage of the amount,
            // worked out only for positive discounts.
            _queryText.Append("  delete from topdbillReport where reportuserid=@userid ");

            _queryText.Append("  insert into topdbillReport (note1 ,note2 ,refid , username, insurance, canceled, note , hospid , bs_date , ddate , inv_no , pname , [address] , ");
            _queryText.Append("  telephone ,sex , age, amount , discount , vat , roundoff , net , ipd , reg , icdcode , referer , appby , reqby , telno , consultant , ");
            _queryText.Append("  taxable , nontaxable , patient_type, branch_center , reportuserid ) ");
            _queryText.Append("  select note1 ,note2 ,refid , username, insurance, canceled, note , hospid , bs_date , ddate , inv_no , pname , [address] , ");
            _queryText.Append("  telephone ,sex , age, amount , discount , vat , roundoff , net , ipd , reg , icdcode , referer , appby , reqby , telno , consultant , ");
            _queryText.Append("  taxable , nontaxable , patient_type, branch_center , @userid from #tOpdbill ");

            // The returned rows are read back from topdbillReport, so its column order decides the
            // result's column order. For discount 50 and amount 1000, disc_pc is 5, assuming
            // safeDivide returns the plain quotient.
            _queryText.Append("  select *, case when discount>0 then  DBO.safeDivide( discount,  amount )* 100 else 0 end as disc_pc from topdbillReport ");
            _queryText.Append("  where  ");
            _queryText.Append("  (pname like '%'+@search+'%' or inv_no like '%%' or hospid like '%'+@search+'%' ) ");
            _queryText.Append("  end ");
            // Unrestricted OPD variant: the same steps as above under separate temp-table names
            // (#topdrec1, #tOpdbill1), minus the service-group subquery.
            _queryText.Append("  else ");
            _queryText.Append("  begin ");

            // Builds the same per-invoice line totals as the restricted variant. The example there
            // (190 taxable, 213.4 net) applies unchanged.
            _queryText.Append("  select inv_no, sum(qty*rate) as amt, sum(disc_amt) as disc_amt, ");
            _queryText.Append("  sum(case when vatamt<>0 then (qty*rate)-disc_amt else 0 end) as taxable, ");
            _queryText.Append("  sum(case when vatamt<>0 then 0 else (qty*rate)-disc_amt end) as nontaxable, ");
            _queryText.Append("  sum(vatamt) as vatamt, sum( (qty*rate)-disc_amt+vatamt ) as net ");
            _queryText.Append("  into #topdrec1 ");
            _queryText.Append("  From opdrec where ddate>=@init and ddate<=@final and firm= case when @firm=0 then firm else @firm end ");
            _queryText.Append("  group by inv_no ");
            _queryText.Append("  delete from topdrecReport where reportuserid=@userid ");
            _queryText.Append("  insert into topdrecReport(inv_no , amt , disc_amt ,taxable , nontaxable ,net , reportuserid) ");
            _queryText.Append("  select inv_no , amt , disc_amt ,taxable , nontaxable ,net , @userid from #topdrec1 ");

            _queryText.Append("  select a.note1, a.note2,(case when @val=1 then a.refid ");
            _queryText.Append("  when @val=0 then a.consid end) as refid , ");
            _queryText.Append("  h.username, a.insurance, a.canceled, a.note, a.hospid, c.bs_Date, a.ddate, a.inv_no, ");
            _queryText.Append("  b.pname, b.address, b.telephone, b.sex, cast( a.ageday/365 as int) as age, a.amount, a.discount+isnull(sum(d.discount),0) as discount , ");
            _queryText.Append("  a.vat, -isnull(a.roundoff,0) as roundoff, a.amount-a.discount+a.vat-isnull(sum(d.discount),0)-isnull(a.roundoff,0) as Net, ipd, a.reg, ");
            _queryText.Append("  isnull( (select 'Y' from opd_morbidity with (nolock) where a.inv_no=inv_no group by inv_no ),' ' ) as IcdCode, e.referer, a.appby, a.reqby, ");
            _queryText.Append("  a.telno, f.referer as consultant, g.taxable, g.nontaxable, a.patient_type, a.branch_center ");
            _queryText.Append("  into #tOpdbill1 ");

            _queryText.Append("  from opdbill a with (nolock) left join member b with (nolock) on a.hospid=b.hospid left join calendar c with (nolock) on a.ddate=c.ad_date ");
            _queryText.Append("  left join (select inv_no, sum(discount) as discount from invoicediscount group by inv_no ) d on a.inv_no=d.inv_no left join referer e ");
            _queryText.Append("  with (nolock) on a.refid=e.refid ");
            _queryText.Append("  left join referer f with (nolock) on a.consid=f.refid ");
            _queryText.Append("  left join (select * From #tOpdrec1 ) g on a.inv_no=g.inv_no ");
            _queryText.Append("  left join userlist h on a.[user]=h.userid ");
            // The WHERE clause repeats the restricted variant filter for filter: dates, bill time,
            // firm, ipd, search, referrer, er, discount, sales/return, canceled, insurance, pay
            // and bill mode. A change to one filter has to be made in all four OPD copies across
            // both register procedures.
            _queryText.Append("  where ");
            _queryText.Append("  a.ddate>=@init and a.ddate<=@final ");
            _queryText.Append("  and (a.ddate + (a.billtime)>=case when @initbilltime='0' then a.ddate+a.billtime else @init + @initbilltime end ");
            _queryText.Append("  and a.ddate+(a.billtime)<=case when @finalbilltime='0' then a.ddate + a.billtime else @final + @finalbilltime end) ");
            _queryText.Append("  and a.firm= case when @firm=0 then a.firm else @firm end ");
            _queryText.Append("  and a.ipd = case when @ipd = 2 then a.ipd else @ipd end   ");
            _queryText.Append("  and ( b.pname like '%'+@search+'%' or a.hospid like '%'+@search+'%' ) ");
            _queryText.Append("  and ISNULL(case when @val=1 then a.refid when @val=0 then a.consid end,0) =case when @refid=0 ");
            _queryText.Append("  then ISNULL(case when @val=1 then a.refid when @val=0 then a.consid end,0) else @refid end ");
            _queryText.Append("  and a.er = case when @er=0 then a.er else @er end ");
            _queryText.Append("  ");
            _queryText.Append("  and a.discount=case when @discount=1 and a.DISCOUNT<>0 then a.discount ");
            _queryText.Append(" when @discount=0 then a.discount end ");
            _queryText.Append("  ");
            _queryText.Append("  and a.AMOUNT= case when @salesbill=1 and a.amount>0 then a.amount ");
            _queryText.Append("    when @salesbill= 0 then a.AMOUNT end  ");
            _queryText.Append("  ");
            _queryText.Append("  and a.AMOUNT= case when @returnbill=1 and a.amount<0 then a.amount ");
            _queryText.Append(" when @returnbill= 0 then a.AMOUNT end ");
            _queryText.Append("  ");

            _queryText.Append("  and isnull(a.[canceled],0) = case when @canceled=0 then isnull(a.[canceled],0) else @canceled end ");
            _queryText.Append("  and a.insurance = case when @insurance = 0 then a.insurance else @insurance end ");
            _queryText.Append("  and a.[user] = case when 0=0 then a.[user] else 0 end ");
            _queryText.Append("  and a.p_type=case when @paymode=0 then a.p_type ");
            _queryText.Append("  when @paymode=1 and a.p_type='cash' then a.p_type ");
            _queryText.Append("  when @paymode=2 and a.p_type='credit' then a.p_type ");
            _queryText.Append("  when @paymode=3 and a.p_type='card' then a.p_type end ");
            _queryText.Append("  and a.billmode=case when @billmode=0 then a.billmode ");
            _queryText.Append("  when @billmode=1 and a.billmode='general' then a.billmode ");
            _queryText.Append("  when @billmode=2 and a.billmode='member' then a.billmode end ");
            // The group list matches the restricted variant's list. Keep the two in step with the
            // select columns.
            _queryText.Append("  group by (case when @val=1 then a.refid ");
            _queryText.Append("  when @val=0 then a.consid end) , ");
            _queryText.Append("  a.insurance, a.canceled, a.note, a.hospid, c.bs_Date, a.ddate, a.inv_no, b.pname, b.address, b.telephone, a.amount, a.discount, ");
            _queryText.Append("  a.vat, a.roundoff , ipd, a.reg, e.referer, a.appby, a.reqby, a.telno, f.referer, g.taxable, g.nontaxable, b.sex, cast( a.ageday/365 as int) , ");
            _queryText.Append("  H.USERNAME ,a.note1, a.note2, A.PATIENT_TYPE, a.branch_center ");
            _queryText.Append("  order by a.ddate, a.inv_no");

            _queryText.Append("  delete from topdbillReport where reportuserid=@userid ");

            _queryText.Append("  insert into topdbillReport (note1 ,note2 ,refid , username, insurance, canceled, note , hospid , bs_date , ddate , inv_no , pname , [address] , ");
            _queryText.Append("  telephone ,sex , age, amount , discount , vat , roundoff , net , ipd , reg , icdcode , referer , appby , reqby , telno , consultant , ");
            _queryText.Append("  taxable , nontaxable , patient_type, branch_center , reportuserid ) ");
            _queryText.Append("  select note1 ,note2 ,refid , username, insurance, canceled, note , hospid , bs_date , ddate , inv_no , pname , [address] , ");
            _queryText.Append("  telephone ,sex , age, amount , discount , vat , roundoff , net , ipd , reg , icdcode , referer , appby , reqby , telno , consultant , ");
            _queryText.Append("  taxable , nontaxable , patient_type, branch_center , @userid from #tOpdbill1 ");

            // Returns the refilled report rows with disc_pc, in the same shape as the restricted
            // variant.
            _queryText.Append("  select *, case when discount>0 then  DBO.safeDivide( discount,  amount )* 100 else 0 end as disc_pc from topdbillReport ");
            _queryText.Append("  where  ");
            _queryText.Append("  (pname like '%'+@search+'%' or inv_no like '%%' or hospid like '%'+@search+'%' ) ");
            _queryText.Append("  end ");

            // IPD path (@ipdsave non-zero): reads saved IPD bills, applies only the date, firm and
            // search filters, and ignores the remaining flag parameters.
            _queryText.Append("  end ");
            _queryText.Append("  else ");
            _queryText.Append("  begin ");
            // IPD rows fill the OPD-only columns with constants: reg false, ICDCode and the text
            // fields a single space, taxable and nontaxable 0.00. The rows then fit the shared
            // topdbillReport layout.
            _queryText.Append("  select (case when @val=1 then a.refid ");
            _queryText.Append("  when @val=0 then a.consid end) as refid , ");
            _queryText.Append("  a.note1, a.note2, h.username, a.insurance, a.canceled, a.note, a.hospid, c.bs_Date, a.ddate, a.inv_no, b.pname,b.telephone, ");
            _queryText.Append("  b.sex, cast( a.ageday/365 as int) as age, a.amount, a.discount, ");
            // Net here leaves out roundoff and invoicediscount. Amount 1000, discount 0, vat 130,
            // roundoff 0.4 gives Net 1130, while the roundoff column still shows −0.4.
            _queryText.Append("  -isnull(a.roundoff,0) as roundoff, a.vat, a.amount-a.discount+a.vat as Net, ");
            _queryText.Append("  ipd, cast( 0 as bit) as reg, cast( ' ' as varchar(1) ) as ICDCode, ' ' as referer, ' ' as appby, ' ' as reqby, ' ' as telno, ' ' as consultant, ");
            _queryText.Append("  0.00 as taxable, 0.00 as nontaxable, b.address , a.patient_type, a.branch_center ");
            _queryText.Append("  into #tOpdbill2 ");
            // No aggregation happens on this path, so there is no GROUP BY; each ipdbill_save row
            // in range becomes one report row.
            _queryText.Append("  from ipdbill_save a with (nolock) left join member b with (nolock) on a.hospid=b.hospid left join calendar c with (nolock) ");
            _queryText.Append("  on a.ddate=c.ad_date LEFT JOIN USERLIST H ON A.[USER]=H.USERID ");
            _queryText.Append("  where ");
            _queryText.Append("  a.ddate>=@init and a.ddate<=@final ");
            _queryText.Append("  and a.firm= case when @firm=0 then a.firm else @firm end ");
            _queryText.Append("  and ( b.pname like '%'+@search+'%' or a.hospid like '%'+@search+'%' ) ");
            _queryText.Append("  and a.[user] = case when 0=0 then a.[user] else 0 end ");
            _queryText.Append("  order by a.ddate, a.inv_no");

            // topdrecReport was recreated empty above and is not filled on this path, so it stays
            // empty after an IPD run.
            _queryText.Append("  delete from topdbillReport where reportuserid=@userid ");

            _queryText.Append("  insert into topdbillReport (note1 ,note2 ,refid , username, insurance, canceled, note , hospid , bs_date , ddate , inv_no , pname , [address] , ");
            _queryText.Append("  telephone ,sex , age, amount , discount , vat , roundoff , net , ipd , reg , icdcode , referer , appby , reqby , telno , consultant , ");
            _queryText.Append("  taxable , nontaxable , patient_type, branch_center , reportuserid ) ");
            _queryText.Append("  select note1 ,note2 ,refid , username, insurance, canceled, note , hospid , bs_date , ddate , inv_no , pname , [address] , ");
            _queryText.Append("  telephone ,sex , age, amount , discount , vat , roundoff , net , ipd , reg , icdcode , referer , appby , reqby , telno , consultant , ");
            _queryText.Append("  taxable , nontaxable , patient_type, branch_center , @userid from #tOpdbill2 ");

            _queryText.Append("  select *, case when discount>0 then  DBO.safeDivide( discount,  amount )* 100 else 0 end as disc_pc from topdbillReport ");
            _queryText.Append("  where  ");
            _queryText.Append("  (pname like '%'+@search+'%' or inv_no like '%%' or hospid like '%'+@search+'%' ) ");
            _queryText.Append("  end ");
            // Commit is reached only when every statement in the chosen branch succeeds.
            _queryText.Append("  commit transaction ");
            _queryText.Append("  end try ");

            // Any error jumps here. The message is raised again at severity 16, which reaches the
            // caller as an error, and the transaction is rolled back. The drop and recreate of
            // both report tables is undone with it.
            _queryText.Append("  begin catch ");
            _queryText.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            _queryText.Append("  select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE() ");
            _queryText.Append("  raiserror(@err_msg,16,1) ");
            _queryText.Append("  rollback transaction ");
            _queryText.Append("  end catch ");

            _queryText.Append("  end ");

            // Running this batch only creates the procedure; no report data is touched until the
            // procedure is executed. If the procedure still exists because DropProc was skipped or
            // failed, creation fails and the catch records status 0 with the SQL message.
            try
            {
                DapperHelper.ExecuteSqlStatement(_queryText.ToString());
                // Records a successful creation with status 1 under the procedure's name and its
                // route string. The catch records status 0 and the exception message instead.
                SharedModify.PostModifyLog("sp_SalesRegistrationbyDate", 1, "Success", "api/salesRegisterOpdBillGetbyDate", 241);
            }
            catch (Exception ex) { Console.Write("Error info:" + ex.Message); SharedModify.PostModifyLog("sp_SalesRegistrationbyDate", 0, ex.Message, "api/salesRegisterOpdBillGetbyDate", 241); }

        }
        public void SalesRegInvwise()
        {
            // Builds sp_SalesRegistrationbyInvoice, which selects bills by invoice-number range
            // instead of date and bill time. It reuses the same three branches and the same report
            // tables as the date-wise procedure.
            StringBuilder _queryText = new StringBuilder();
            _queryText.Append(" create procedure sp_SalesRegistrationbyInvoice ");
            _queryText.Append(" (@init datetime,@final datetime,@firm int,@ipdsave int,@ipd int,@val int,@refid int, ");
            _queryText.Append(" @er int, @discount int,@canceled int,@insurance int,@salesbill int,@returnbill int,@paymode int,@billmode int, ");
            // @start and @end are varchar(11), so the range compares text, not numbers. For
            // example, '100' to '200' also takes in '1000', because it sorts between '100' and
            // '101'.
            _queryText.Append(" @morbidity int,@search varchar(50) , @userid int,@start varchar(11),@end varchar(11)) ");
            _queryText.Append(" as ");

            _queryText.Append(" begin ");
            _queryText.Append(" begin try ");
            _queryText.Append(" begin transaction ");

            // Drops and recreates the same two tables as sp_SalesRegistrationbyDate, with
            // identical columns. Whichever register procedure ran last decides the table contents.
            _queryText.Append(" IF EXISTS(SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES ");
            _queryText.Append(" WHERE TABLE_NAME = 'topdrecReport') ");
            _queryText.Append(" DROP TABLE topdrecReport ");

            _queryText.Append(" IF EXISTS(SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES ");
            _queryText.Append(" WHERE TABLE_NAME = 'topdbillReport') ");
            _queryText.Append(" DROP TABLE topdbillReport ");

            _queryText.Append(" create table topdrecReport( ");
            _queryText.Append(" inv_no varchar(11), amt float, disc_amt numeric(12,2), ");
            _queryText.Append(" taxable numeric(12,2), nontaxable numeric(12,2), ");
            _queryText.Append(" net numeric(12,2), reportuserid int ");
            _queryText.Append(" ) ");

            _queryText.Append(" create table topdbillReport( ");
            _queryText.Append(" note1 varchar(max),note2 varchar(max),refid int , username varchar(50), insurance bit, canceled bit, note varchar(max), hospid int, ");
            _queryText.Append(" bs_date varchar(10), ddate datetime, inv_no varchar(11), pname varchar(50), [address] varchar(250), ");
            _queryText.Append(" telephone varchar(50),sex varchar(10), age int, amount float, discount float, vat float, roundoff numeric(12,2), net float, ipd bit, reg bit, ");
            _queryText.Append(" icdcode varchar(1), referer varchar(50), appby varchar(30), reqby varchar(30), telno varchar(30), ");
            _queryText.Append(" consultant varchar(50), taxable float, nontaxable float, patient_type varchar(20), branch_center varchar(20), reportuserid int ");
            _queryText.Append(" ) ");

            _queryText.Append(" if @ipdsave=0 ");
            _queryText.Append(" begin ");

            // Restricted variant. Here the service group is a fixed id in the subquery below
            // rather than a config lookup, so no @value is declared.
            _queryText.Append(" if @morbidity=1 ");
            _queryText.Append(" begin ");

            // The line totals are still limited by @init and @final, even though bills are picked
            // by invoice range. A bill outside the date range gets NULL taxable and nontaxable
            // from the later left join.
            _queryText.Append(" select inv_no, sum(qty*rate) as amt, sum(disc_amt) as disc_amt, ");
            _queryText.Append(" sum(case when vatamt<>0 then (qty*rate)-disc_amt else 0 end) as taxable, ");
            _queryText.Append(" sum(case when vatamt<>0 then 0 else (qty*rate)-disc_amt end) as nontaxable, ");
            _queryText.Append(" sum(vatamt) as vatamt, sum( (qty*rate)-disc_amt+vatamt ) as net ");
            _queryText.Append(" into #tOpdrecrep ");
            _queryText.Append(" From opdrec where ddate>=@init and ddate<=@final and firm= case when @firm=0 then firm else @firm end ");
            _queryText.Append(" group by inv_no ");
            _queryText.Append(" delete from topdrecReport where reportuserid=@userid ");
            _queryText.Append(" insert into topdrecReport(inv_no , amt , disc_amt ,taxable , nontaxable ,net , reportuserid) ");
            _queryText.Append(" select inv_no , amt , disc_amt ,taxable , nontaxable ,net , @userid from #topdrecrep ");

            _queryText.Append(" select a.note1, a.note2, (case when @val=1 then a.refid ");
            _queryText.Append(" when @val=0 then a.consid end) as refid, h.username, a.insurance, a.canceled, a.note, a.hospid, c.bs_Date, a.ddate, a.inv_no, ");
            _queryText.Append(" b.pname, b.address, b.telephone, b.sex, cast( a.ageday/365 as int) as age, a.amount, a.discount+isnull(sum(d.discount),0) as discount , ");
            _queryText.Append(" a.vat, -isnull(a.roundoff,0) as roundoff, a.amount-a.discount+a.vat-isnull(sum(d.discount),0)-isnull(a.roundoff,0) as Net, ipd, a.reg, ");
            _queryText.Append(" isnull( (select 'Y' from opd_morbidity with (nolock) where a.inv_no=inv_no group by inv_no ),' ' ) as IcdCode, e.referer, a.appby, a.reqby, a.telno, f.referer as consultant, ");
            _queryText.Append(" g.taxable, g.nontaxable, a.patient_type, a.branch_center ");
            _queryText.Append(" into #tOpdbill ");

            _queryText.Append(" from opdbill a with (nolock) left join member b with (nolock) on a.hospid=b.hospid left join calendar c with (nolock) on a.ddate=c.ad_date ");
            _queryText.Append(" left join (select inv_no, sum(discount) as discount from invoicediscount group by inv_no ) d on a.inv_no=d.inv_no left join referer e with (nolock) on a.refid=e.refid ");
            _queryText.Append(" left join referer f with (nolock) on a.consid=f.refid ");
            _queryText.Append(" left join (select * From #topdrecrep ) g on a.inv_no=g.inv_no ");
            _queryText.Append(" left join userlist h on a.[user]=h.userid ");
            _queryText.Append(" where ");
            // The invoice-range test replaces the date and bill-time tests of the date-wise
            // procedure. All the other filters behave as described there.
            _queryText.Append(" a.inv_no>=@start and a.inv_no<=@end ");
            _queryText.Append(" and a.firm= case when @firm=0 then a.firm else @firm end  ");
            _queryText.Append(" and a.ipd = case when @ipd = 2 then a.ipd else @ipd end ");
            _queryText.Append(" and ( b.pname like '%'+@search+'%' or a.hospid like '%'+@search+'%') ");
            _queryText.Append(" and ISNULL(case when @val=1 then a.refid when @val=0 then a.consid end,0) =case when @refid=0 ");
            _queryText.Append(" then ISNULL(case when @val=1 then a.refid when @val=0 then a.consid end,0) else @refid end ");
            _queryText.Append(" and a.er = case when @er=0 then a.er else @er end ");
            _queryText.Append(" and a.discount=case when @discount=1 and a.DISCOUNT<>0 then a.discount ");
            _queryText.Append(" when @discount=0 then a.discount end ");
            _queryText.Append(" and a.AMOUNT= case when @salesbill=1 and a.amount>0 then a.amount ");
            _queryText.Append(" when @salesbill= 0 then a.AMOUNT end ");
            _queryText.Append(" and a.AMOUNT= case when @returnbill=1 and a.amount<0 then a.amount ");
            _queryText.Append(" when @returnbill= 0 then a.AMOUNT end ");
            _queryText.Append(" and isnull(a.[canceled],0) = case when @canceled=0 then isnull(a.[canceled],0) else @canceled end ");
            _queryText.Append(" and a.insurance = case when @insurance = 0 then a.insurance else @insurance end ");
            _queryText.Append(" and a.[user] = case when 0=0 then a.[user] else 0 end ");
            _queryText.Append(" and a.p_type=case when @paymode=0 then a.p_type ");
            _queryText.Append(" when @paymode=1 and a.p_type='cash' then a.p_type ");
            _queryText.Append(" when @paymode=2 and a.p_type='credit' then a.p_type ");
            _queryText.Append(" when @paymode=3 and a.p_type='card' then a.p_type end ");
            _queryText.Append(" and a.billmode=case when @billmode=0 then a.billmode ");
            _queryText.Append(" when @billmode=1 and a.billmode='general' then a.billmode ");
            _queryText.Append(" when @billmode=2 and a.billmode='member' then a.billmode end ");
            // The subquery matches service group 124 within the same invoice range, limiting this
            // branch to invoices that have such a line.
            _queryText.Append(" and a.inv_no in (select e.inv_no from opdrec e with (nolock) left join service f with (nolock) on e.servid=f.servid ");
            _queryText.Append(" where e.inv_no>=@start and e.inv_no<=@end and f.grpid=124 ) ");

            // As in the date-wise procedure, the group list must hold every non-aggregated select
            // column, the @val CASE included.
            _queryText.Append(" group by (case when @val=1 then a.refid ");
            _queryText.Append(" when @val=0 then a.consid end) , a.insurance, a.canceled, a.note, a.hospid, c.bs_Date, a.ddate, a.inv_no, b.pname, b.address, b.telephone, a.amount, a.discount, ");
            _queryText.Append(" a.vat, a.roundoff , ipd, a.reg, e.referer, a.appby, a.reqby, a.telno, f.referer, g.taxable, g.nontaxable, b.sex, cast( a.ageday/365 as int) , H.USERNAME , ");
            _queryText.Append(" a.note1, a.note2, A.PATIENT_TYPE, a.branch_center ");
            _queryText.Append(" order by a.ddate, a.inv_no");
            _queryText.Append(" delete from topdbillReport where reportuserid=@userid ");
            _queryText.Append(" insert into topdbillReport (note1 ,note2 ,refid , username, insurance, canceled, note , hospid , bs_date , ddate , inv_no , pname , [address] , ");
            _queryText.Append(" telephone ,sex , age, amount , discount , vat , roundoff , net , ipd , reg , icdcode , referer , appby , reqby , telno , consultant , ");
            _queryText.Append(" taxable , nontaxable , patient_type, branch_center , reportuserid ) ");
            _queryText.Append(" select note1 ,note2 ,refid , username, insurance, canceled, note , hospid , bs_date , ddate , inv_no , pname , [address] , ");
            _queryText.Append(" telephone ,sex , age, amount , discount , vat , roundoff , net , ipd , reg , icdcode , referer , appby , reqby , telno , consultant , ");
            _queryText.Append(" taxable , nontaxable , patient_type, branch_center , @userid from #tOpdbill ");

            // disc_pc here divides discount by amount directly; 50 of 1000 gives 5. The search
            // also matches inside the invoice number.
            _queryText.Append(" select *, case when discount>0 then (discount/amount)* 100 else 0 end as disc_pc from topdbillReport ");
            _queryText.Append(" where ");
            _queryText.Append(" (pname like '%'+@search+'%' or inv_no like '%'+@search+'%' or hospid like '%'+@search+'%' ) ");
            _queryText.Append(" end ");
            // Unrestricted OPD variant for an invoice range, mirroring the date-wise one but with
            // no service-group subquery.
            _queryText.Append(" else ");
            _queryText.Append(" begin ");

            // As in the restricted variant, the line totals are taken for the date range, not the
            // invoice range.
            _queryText.Append(" select inv_no, sum(qty*rate) as amt, sum(disc_amt) as disc_amt, ");
            _queryText.Append(" sum(case when vatamt<>0 then (qty*rate)-disc_amt else 0 end) as taxable, ");
            _queryText.Append(" sum(case when vatamt<>0 then 0 else (qty*rate)-disc_amt end) as nontaxable, ");
            _queryText.Append(" sum(vatamt) as vatamt, sum( (qty*rate)-disc_amt+vatamt ) as net ");
            _queryText.Append(" into #topdrec1 ");
            _queryText.Append(" From opdrec where ddate>=@init and ddate<=@final and firm= case when @firm=0 then firm else @firm end ");
            _queryText.Append(" group by inv_no ");
            _queryText.Append(" delete from topdrecReport where reportuserid=@userid ");
            _queryText.Append(" insert into topdrecReport(inv_no , amt , disc_amt ,taxable , nontaxable ,net , reportuserid) ");
            _queryText.Append(" select inv_no , amt , disc_amt ,taxable , nontaxable ,net , @userid from #topdrec1 ");

            _queryText.Append(" select a.note1, a.note2,(case when @val=1 then a.refid ");
            _queryText.Append(" when @val=0 then a.consid end) as refid, h.username, a.insurance, a.canceled, a.note, a.hospid, c.bs_Date, a.ddate, a.inv_no, ");
            _queryText.Append(" b.pname, b.address, b.telephone, b.sex, cast( a.ageday/365 as int) as age, a.amount, a.discount+isnull(sum(d.discount),0) as discount , ");
            _queryText.Append(" a.vat, -isnull(a.roundoff,0) as roundoff, a.amount-a.discount+a.vat-isnull(sum(d.discount),0)-isnull(a.roundoff,0) as Net, ipd, a.reg, ");
            _queryText.Append(" isnull( (select 'Y' from opd_morbidity with (nolock) where a.inv_no=inv_no group by inv_no ),' ' ) as IcdCode, e.referer, a.appby, a.reqby, ");
            _queryText.Append(" a.telno, f.referer as consultant, g.taxable, g.nontaxable, a.patient_type, a.branch_center ");
            _queryText.Append(" into #tOpdbill1 ");

            _queryText.Append(" from opdbill a with (nolock) left join member b with (nolock) on a.hospid=b.hospid left join calendar c with (nolock) on a.ddate=c.ad_date ");
            _queryText.Append(" left join (select inv_no, sum(discount) as discount from invoicediscount group by inv_no ) d on a.inv_no=d.inv_no left join referer e ");
            _queryText.Append(" with (nolock) on a.refid=e.refid ");
            _queryText.Append(" left join referer f with (nolock) on a.consid=f.refid ");
            _queryText.Append(" left join (select * From #tOpdrec1 ) g on a.inv_no=g.inv_no ");
            _queryText.Append(" left join userlist h on a.[user]=h.userid ");
            _queryText.Append(" where ");
            // Invoice-range selection, followed by the same filter chain as the restricted
            // variant.
            _queryText.Append(" a.inv_no>=@start and a.inv_no<=@end ");
            _queryText.Append(" and a.firm= case when @firm=0 then a.firm else @firm end ");
            _queryText.Append(" and a.ipd = case when @ipd = 2 then a.ipd else @ipd end ");
            _queryText.Append(" and ( b.pname like '%'+@search+'%' or a.hospid like '%'+@search+'%' ) ");
            _queryText.Append(" and ISNULL(case when @val=1 then a.refid when @val=0 then a.consid end,0) =case when @refid=0 ");
            _queryText.Append(" then ISNULL(case when @val=1 then a.refid when @val=0 then a.consid end,0) else @refid end ");
            _queryText.Append(" and a.er = case when @er=0 then a.er else @er end ");
            _queryText.Append(" and a.discount=case when @discount=1 and a.DISCOUNT<>0 then a.discount ");
            _queryText.Append(" when @discount=0 then a.discount end ");
            _queryText.Append(" and a.AMOUNT= case when @salesbill=1 and a.amount>0 then a.amount ");
            _queryText.Append(" when @salesbill= 0 then a.AMOUNT end ");
            _queryText.Append(" and a.AMOUNT= case when @returnbill=1 and a.amount<0 then a.amount ");
            _queryText.Append(" when @returnbill= 0 then a.AMOUNT end ");
            _queryText.Append(" and isnull(a.[canceled],0) = case when @canceled=0 then isnull(a.[canceled],0) else @canceled end ");
            _queryText.Append(" and a.insurance = case when @insurance = 0 then a.insurance else @insurance end ");
            _queryText.Append(" and a.[user] = case when 0=0 then a.[user] else 0 end ");
            _queryText.Append(" and a.p_type=case when @paymode=0 then a.p_type ");
            _queryText.Append(" when @paymode=1 and a.p_type='cash' then a.p_type ");
            _queryText.Append(" when @paymode=2 and a.p_type='credit' then a.p_type ");
            _queryText.Append(" when @paymode=3 and a.p_type='card' then a.p_type end ");
            _queryText.Append(" and a.billmode=case when @billmode=0 then a.billmode ");
            _queryText.Append(" when @billmode=1 and a.billmode='general' then a.billmode ");
            _queryText.Append(" when @billmode=2 and a.billmode='member' then a.billmode end ");
            _queryText.Append(" group by (case when @val=1 then a.refid ");
            _queryText.Append(" when @val=0 then a.consid end) , a.insurance, a.canceled, a.note, a.hospid, c.bs_Date, a.ddate, a.inv_no, b.pname, b.address, b.telephone, a.amount, a.discount, ");
            _queryText.Append(" a.vat, a.roundoff , ipd, a.reg, e.referer, a.appby, a.reqby, a.telno, f.referer, g.taxable, g.nontaxable, b.sex, cast( a.ageday/365 as int) , ");
            _queryText.Append(" H.USERNAME ,a.note1, a.note2, A.PATIENT_TYPE, a.branch_center ");
            _queryText.Append(" order by a.ddate, a.inv_no");

            _queryText.Append(" delete from topdbillReport where reportuserid=@userid ");

            _queryText.Append(" insert into topdbillReport (note1 ,note2 ,refid , username, insurance, canceled, note , hospid , bs_date , ddate , inv_no , pname , [address] , ");
            _queryText.Append(" telephone ,sex , age, amount , discount , vat , roundoff , net , ipd , reg , icdcode , referer , appby , reqby , telno , consultant , ");
            _queryText.Append(" taxable , nontaxable , patient_type, branch_center , reportuserid ) ");
            _queryText.Append(" select note1 ,note2 ,refid , username, insurance, canceled, note , hospid , bs_date , ddate , inv_no , pname , [address] , ");
            _queryText.Append(" telephone ,sex , age, amount , discount , vat , roundoff , net , ipd , reg , icdcode , referer , appby , reqby , telno , consultant , ");
            _queryText.Append(" taxable , nontaxable , patient_type, branch_center , @userid from #tOpdbill1 ");

            _queryText.Append(" select *, case when discount>0 then (discount/amount)* 100 else 0 end as disc_pc from topdbillReport ");
            _queryText.Append(" where ");
            _queryText.Append(" (pname like '%'+@search+'%' or inv_no like '%'+@search+'%' or hospid like '%'+@search+'%' ) ");
            _queryText.Append(" end ");

            // IPD path for an invoice range: invoice bounds, firm and search only, with the same
            // constant filler columns as the date-wise IPD path.
            _queryText.Append(" end ");
            _queryText.Append(" else ");
            _queryText.Append(" begin ");
            _queryText.Append(" select (case when @val=1 then a.refid ");
            _queryText.Append(" when @val=0 then a.consid end) as refid, a.note1, a.note2, h.username, a.insurance, a.canceled, a.note, a.hospid, c.bs_Date, a.ddate, a.inv_no, b.pname,b.telephone, ");
            _queryText.Append(" b.sex, cast( a.ageday/365 as int) as age, a.amount, a.discount, ");
            // Net is amount − discount + vat with no roundoff, matching the date-wise IPD path.
            _queryText.Append(" -isnull(a.roundoff,0) as roundoff, a.vat, a.amount-a.discount+a.vat as Net, ");
            _queryText.Append(" ipd, cast( 0 as bit) as reg, cast( ' ' as varchar(1) ) as ICDCode, ' ' as referer, ' ' as appby, ' ' as reqby, ' ' as telno, ' ' as consultant, ");
            _queryText.Append(" 0.00 as taxable, 0.00 as nontaxable, b.address , a.patient_type, a.branch_center ");
            _queryText.Append(" into #tOpdbill2 ");
            _queryText.Append(" from ipdbill_save a with (nolock) left join member b with (nolock) on a.hospid=b.hospid left join calendar c with (nolock) ");
            _queryText.Append(" on a.ddate=c.ad_date LEFT JOIN USERLIST H ON A.[USER]=H.USERID ");
            _queryText.Append(" where ");
            _queryText.Append(" a.inv_no>=@start and a.inv_no<=@end ");
            _queryText.Append(" and a.firm= case when @firm=0 then a.firm else @firm end ");
            _queryText.Append(" and ( b.pname like '%'+@search+'%' or a.hospid like '%'+@search+'%' ) ");
            _queryText.Append(" and a.[user] = case when 0=0 then a.[user] else 0 end ");
            _queryText.Append(" order by a.ddate, a.inv_no");

            _queryText.Append(" delete from topdbillReport where reportuserid=@userid ");

            _queryText.Append(" insert into topdbillReport (note1 ,note2 ,refid , username, insurance, canceled, note , hospid , bs_date , ddate , inv_no , pname , [address] , ");
            _queryText.Append(" telephone ,sex , age, amount , discount , vat , roundoff , net , ipd , reg , icdcode , referer , appby , reqby , telno , consultant , ");
            _queryText.Append(" taxable , nontaxable , patient_type, branch_center , reportuserid ) ");
            _queryText.Append(" select note1 ,note2 ,refid , username, insurance, canceled, note , hospid , bs_date , ddate , inv_no , pname , [address] , ");
            _queryText.Append(" telephone ,sex , age, amount , discount , vat , roundoff , net , ipd , reg , icdcode , referer , appby , reqby , telno , consultant , ");
            _queryText.Append(" taxable , nontaxable , patient_type, branch_center , @userid from #tOpdbill2 ");

            _queryText.Append(" select *, case when discount>0 then (discount/amount)* 100 else 0 end as disc_pc from topdbillReport ");
            _queryText.Append(" where ");
            _queryText.Append(" (pname like '%'+@search+'%' or inv_no like '%'+@search+'%' or hospid like '%'+@search+'%' ) ");
            _queryText.Append(" end ");
            // Same commit-or-rollback pattern as the date-wise procedure: the catch re-raises the
            // message at severity 16 and rolls back.
            _queryText.Append(" commit transaction ");
            _queryText.Append(" end try ");

            _queryText.Append(" begin catch ");
            _queryText.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            _queryText.Append(" select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE() ");
            _queryText.Append(" raiserror(@err_msg,16,1) ");
            _queryText.Append(" rollback transaction ");
            _queryText.Append(" end catch ");

            _queryText.Append(" end ");

            // Creation outcome is logged under the invoice procedure's own name and route string.
            try
            {
                DapperHelper.ExecuteSqlStatement(_queryText.ToString());
                SharedModify.PostModifyLog("sp_SalesRegistrationbyInvoice", 1, "Success", "api/salesRegisterOpdBillGetbyInvoice", 241);
            }
            catch (Exception ex) { Console.Write("Error info:" + ex.Message); SharedModify.PostModifyLog("sp_SalesRegistrationbyInvoice", 0, ex.Message, "api/salesRegisterOpdBillGetbyInvoice", 241); }

        }

        public void SalesRegistertotal()
        {
            // Builds sp_SalesRegisterTotal, which returns one row of totals over tOpdbillReport.
            // Under SQL Server's usual case-insensitive collation that is the topdbillReport table
            // rebuilt by the register procedures. It returns meaningful totals only after one of
            // them has run.
            StringBuilder _queryText = new StringBuilder();
            // Takes only the search text. It has no date, invoice or user parameters, so its
            // totals come entirely from the rows already in the table.
            _queryText.Append("  CREATE  proc sp_SalesRegisterTotal @search varchar(50) ");
            _queryText.Append("  as ");

            _queryText.Append("   select sum(amount) as Amount, Sum(discount) as Discount,  ");
            _queryText.Append("  Sum(taxable) as taxable,  ");
            // The stored roundoff is already negated, so negating it again restores the original
            // sign: a stored −0.5 adds 0.5. cnt counts the matching rows. Over an empty table the
            // sums come back NULL and cnt 0.
            _queryText.Append("  sum(-isnull(roundoff,0) ) as roundoff, SUm(vat) as Vat, Sum(Net) as Net, count(*) as cnt  ");
            _queryText.Append("  from tOpdbillReport ");
            _queryText.Append("  where   ");
            _queryText.Append("  ( pname like '%'+@search+'%' or inv_no like '%%' or hospid like '%'+@search+'%')  ");

            // On failure the exception message is both printed and logged with status 0.
            try
            {
                DapperHelper.ExecuteSqlStatement(_queryText.ToString());
                SharedModify.PostModifyLog("sp_SalesRegisterTotal", 1, "Success", "salesRegisterOpdBillGetbyDate/Total", 241);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SalesRegisterTotal", 0, ex.Message, "salesRegisterOpdBillGetbyDate/Total", 241);
            }
        }

        public void NewAndOldPatientList()
        {
            // Builds sp_NewAndOldPatientList, which labels each outpatient visit in a date range
            // as a new or a returning patient.
            StringBuilder _queryText = new StringBuilder();
            // A visit is 'NEW' when the bill date equals the member record's ddate and 'OLD'
            // otherwise, including when no member row matches. BETWEEN includes both bounds. The
            // GROUP BY collapses several bills for one patient on one day into a single row. The
            // embedded CR/LF breaks are whitespace to SQL.
            _queryText.Append("create  proc sp_NewAndOldPatientList @init datetime, @final datetime  \r\n                            as  \r\n                            begin  \r\n                            select case when a.ddate=b.ddate then 'NEW' else 'OLD' end ty, a.ddate, c.bs_date, a.hospid, b.pname, b.sex, a.ageday/365 as age, b.address,  \r\n                            b.telephone, a.patient_type  from opdbill a  left join member b on a.hospid=b.hospid  left join calendar c on a.ddate=c.AD_DATE  where a.ddate between @init and @final group by a.hospid, b.pname,  case when a.ddate=b.ddate then 'NEW' else 'OLD' end   , a.\r\n                            ddate, c.bs_date, b.address, b.sex, a.ageday/365, b.telephone, a.patient_type   \r\n                            end  ");

            // Creation status is logged as for the other procedures.
            try
            {
                DapperHelper.ExecuteSqlStatement(_queryText.ToString());
                SharedModify.PostModifyLog("sp_NewAndOldPatientList", 1, "Success", "NewAndOldPatientList", 241);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_NewAndOldPatientList", 0, ex.Message, "NewAndOldPatientList", 241);

            }
        }

        public void OpdbillFormatExport()

        {
            // Builds sp_OpdbillFormatExport, a flat per-bill export over a date range.
            StringBuilder _queryText = new StringBuilder();
            // price is amount − discount and totalprice adds vat: amount 1000, discount 100, vat
            // 117 gives price 900 and totalprice 1017. creditparty is the account's particular, or
            // '' when no ac_code row matches. branch is the constant 1 on every row.
            _queryText.Append("  create procedure sp_OpdbillFormatExport @init datetime, @final datetime   \r\n                         as   \r\n                         select a.inv_no as billno, a.ddate as billdate, a.amount-a.discount as price, a.vat as billhstamt, a.amount-a.discount+a.vat as totalprice, a.ac_code as patnid , isnull(b.particular,'') as creditparty, 1 as branch   \r\n                         from opdbill a   \r\n                         left join ac_code b on a.ac_code=b.ac_code    \r\n                         where a.ddate between @init and @final   ");

            // Logged with status 1 on success or 0 with the exception message.
            try
            {
                DapperHelper.ExecuteSqlStatement(_queryText.ToString());
                SharedModify.PostModifyLog("sp_OpdbillFormatExport", 1, "Success", "api/OpdbillFormatExport", 241);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_OpdbillFormatExport", 0, ex.Message, "api/OpdbillFormatExport", 241);

            }
        }

        public void OpdbillDetail()
        {
            // Builds sp_opdbillDetail, which lists bill lines with their service, group and
            // division.
            StringBuilder _queryText = new StringBuilder();
            // Gives one row per opdrec line. A bill with no lines still appears once, with NULL
            // line fields, because every join is a left join. Net is qty × rate − disc_amt: qty 3,
            // rate 50, disc_amt 15 gives amt 150 and Net 135. Rows are ordered by date and then
            // invoice number.
            _queryText.Append("  create procedure sp_opdbillDetail @init datetime, @final datetime   \r\n                             as   \r\n                             select a.ddate, a.p_type, a.INV_NO, c.pname, cast( a.AGEDAY/365  as int) as age, c.sex, e.referer,   \r\n                             g.groupname, b.servid, d.servname, b.qty*b.rate as amt, b.disc_amt, (b.QTY*b.rate)-b.disc_amt as Net   \r\n                             from opdbill a   \r\n                             left join opdrec b on a.inv_no=b.inv_no   \r\n                             left join member c on a.hospid=c.hospid   \r\n                             left join service d on b.servid=d.servid   \r\n                             left join referer e on a.refid=e.refid   \r\n                             left join servgroup f on d.grpid=f.grpid   \r\n                             left join division g on f.dp_id=g.dp_id   \r\n                             where a.ddate between @init and @final   \r\n                             order by a.ddate, a.inv_no   ");

            // Logged under the same name the procedure is created with.
            try
            {
                DapperHelper.ExecuteSqlStatement(_queryText.ToString());
                SharedModify.PostModifyLog("sp_opdbillDetail", 1, "Success", "api/OpdbillDetail", 241);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_opdbillDetail", 0, ex.Message, "api/OpdbillDetail", 241);

            }
        }

        public void OpdVatSummary()
        {
            // Creates the procedure named sp_OPDVatReturnSummary. The log calls below record the
            // outcome under sp_OPDVatSummary and the OpdVatSummary route.
            StringBuilder _queryText = new StringBuilder();
            // Only lines with negative quantity are kept, and quantity and amounts are negated so
            // they read as positive. qty −1, rate 500, disc_amt 0 gives quantity 1 and Total_Sales
            // 500. A line falls under nontaxable when its vat is 0 and under taxable_amount when
            // vat > 0. Slashes in the BS date become dots, and the export columns are blank.
            _queryText.Append(" create   procedure sp_OPDVatReturnSummary @init datetime, @final datetime     \r\n                             as     \r\n                             select     \r\n                             REPLACE(bs_date, '/','.' )  as [Date],     \r\n                             inv_no as invoice_no     \r\n                          , c.pname as [Buyers_name], c.regno as  [buyers_PAN]  ,     \r\n                             d.servname as [Name_of_goods_or_services],     \r\n                             -qty [quantity_of_goods_or_services],     \r\n                             -( (a.qty*a.rate)-a.disc_amt ) as  [Total_Sales] ,     \r\n                             -( case when a.vat=0 then (a.qty*a.rate)-a.disc_amt else 0 end ) as nontaxable,     \r\n                             -( case when a.vat>0 then (a.qty*a.rate)-a.disc_amt else 0 end ) as taxable_amount,     \r\n                             -a.vatamt as vat     \r\n                            ,  ' ' as [Exported_goods_or_service_rs], ' ' as [Exported_Country], ' ' as [exported_Pragyapan], ' ' as [Exported_Pragyapan_Date]     \r\n                             from opdrec a     \r\n                             left join calendar b on a.ddate=b.ad_date     \r\n                             left join member c on a.hospid=c.hospid     \r\n                             left join service d on a.servid=d.servid     \r\n                             where a.qty<0 and (a.ddate between @init and @final )  ");

            try
            {
                // Creation outcome is logged here under sp_OPDVatSummary, while the batch above
                // creates sp_OPDVatReturnSummary.
                DapperHelper.ExecuteSqlStatement(_queryText.ToString());
                SharedModify.PostModifyLog("sp_OPDVatSummary", 1, "Success", "api/OpdVatSummary", 241);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_OPDVatSummary", 0, ex.Message, "api/OpdVatSummary", 241);

            }
        }
        public void OpdVatReturnSummary()
        {
            // Creates the procedure named sp_OPDVatSummary, covering positive-quantity lines with
            // signs as stored. Its log entries record the outcome under sp_OPDVatReturnSummary.
            StringBuilder _queryText = new StringBuilder();
            // The column layout matches the return summary, so the two results line up. Here qty
            // 2, rate 100, disc_amt 20 gives Total_Sales 180, with no sign change. Lines with qty
            // 0 appear in neither summary.
            _queryText.Append(" create   procedure sp_OPDVatSummary @init datetime, @final datetime     \r\n                            as     \r\n                            select     \r\n                            REPLACE(bs_date, '/','.' )  as [Date],     \r\n                            inv_no as invoice_no , c.pname as [Buyers_name], c.regno as  [buyers_PAN]  ,     \r\n                            d.servname as [Name_of_goods_or_services],     \r\n                            qty [quantity_of_goods_or_services],     \r\n                            (a.qty*a.rate)-a.disc_amt as  [Total_Sales] ,     \r\n                            case when a.vat=0 then (a.qty*a.rate)-a.disc_amt else 0 end as nontaxable,     \r\n                            case when a.vat>0 then (a.qty*a.rate)-a.disc_amt else 0 end as taxable_amount,     \r\n                            a.vatamt as vat,     \r\n                             '' as [Exported_goods_or_service_RS], '' as [Exported_Country], '' as [exported_Pragyapan], '' as [Exported_Pragyapan_Date]     \r\n                            from opdrec a     \r\n                            left join calendar b on a.ddate=b.ad_date     \r\n                            left join member c on a.hospid=c.hospid     \r\n                            left join service d on a.servid=d.servid     \r\n                            where a.qty>0 and (a.ddate between @init and @final )    ");

            // Logged under the sp_OPDVatReturnSummary name and route, the reverse of the procedure
            // this batch creates.
            try
            {
                DapperHelper.ExecuteSqlStatement(_queryText.ToString());
                SharedModify.PostModifyLog("sp_OPDVatReturnSummary", 1, "Success", "api/OpdVatReturnSummary", 241);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_OPDVatReturnSummary", 0, ex.Message, "api/OpdVatReturnSummary", 241);

            }
        }

        public void CrystalReportcallSelect()
        {
            // Builds sp_crystalreportcallselect, which lists the crystalreportcall entries of one
            // report type.
            StringBuilder _queryText = new StringBuilder();
            // report_type must match exactly, while the description only has to contain @search;
            // an empty search returns every non-NULL description of that type. Results are ordered
            // by serial.
            _queryText.Append(" CREATE procedure sp_crystalreportcallselect @report_type varchar(10), @search varchar(200)   \r\n                        as   \r\n                        select * from  crystalreportcall where report_type=@report_type and\r\n                        report_description like '%'+@search+'%' order by serial       ");

            // Creation status is logged as in the other create methods; a name clash with a
            // leftover procedure shows up here as status 0.
            try
            {
                DapperHelper.ExecuteSqlStatement(_queryText.ToString());
                SharedModify.PostModifyLog("sp_crystalreportcallselect", 1, "Success", "api/CrystalReportcallSelect", 241);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_crystalreportcallselect", 0, ex.Message, "api/CrystalReportcallSelect", 241);

            }
        }



        /*STORED PROCEDURE END*/



    }

}
