/*
 * Installs two SQL Server stored procedures by sending their CREATE text through DapperHelper: a
 * company lookup and a dated stock balance report. DropProc removes both, and CompanyGet and
 * StockBalanceGet then re-create them. CREATE PROCEDURE fails when a procedure of that name
 * already exists, so DropProc must run before the other two calls. Every database call has its own
 * try/catch, so a failure is written to the console and does not stop later steps. The create
 * methods also record the outcome through SharedModify.PostModifyLog.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture
{
    public class StockBalanceModify
    {
        /// <summary>
        /// Removes sp_CmplistGetdata and then sp_StockBalanceGet, so that CompanyGet and
        /// StockBalanceGet can create them again without a name clash.
        /// </summary>
        public void DropProc()

        {
            StringBuilder query = new StringBuilder();

            // The existence check matches any procedure whose name contains the text, but the drop
            // names the exact procedure. On a database with no match, the batch does nothing and
            // raises no error.
            query.Append(" if exists (select name from sys.procedures ");
            query.Append(" where (name like '%sp_CmplistGetdata%' ) ");
            query.Append(" ) ");
            query.Append(" begin ");
            query.Append(" drop proc sp_CmplistGetdata   ");
            query.Append(" end ");
            

            // Each drop has its own try/catch, so a failure on the first procedure still lets the
            // second drop run. Exceptions are only printed and are not passed to the caller.
            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString(), null, null);
            }
            catch (Exception ex)
            {

                Console.Write("Error info:" + ex.Message);
            }

            // The same builder is cleared and reused, so the second batch holds only the second
            // drop and none of the first query's text.
            query.Clear();
            query.Append(" if exists (select name from sys.procedures ");
            query.Append(" where (name like '%sp_StockBalanceGet%' ) ");
            query.Append(" ) ");
            query.Append(" begin ");
            query.Append(" drop proc sp_StockBalanceGet   ");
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
        /// Creates sp_CmplistGetdata, which returns cmplist rows ordered by company name, for one
        /// company or for all of them.
        /// </summary>
        public void CompanyGet()

        {
            StringBuilder getProc = new StringBuilder();

            // StringBuilder adds no separators between fragments, so each fragment starts or ends
            // with a space; removing those spaces would run keywords and identifiers together.
            getProc.Append(" create procedure sp_CmplistGetdata ");
            getProc.Append(" (@COMPCODE int) ");
            getProc.Append(" as ");
            getProc.Append(" begin ");
            // Only a.* is selected, so the join to ac_code adds no columns. It can still repeat a
            // company row if ac_code holds more than one matching ac_code.
            getProc.Append(" select a.* FROM cmplist a  left join ac_code b on a.ac_code=b.ac_code     ");
            getProc.Append(" where  ");
            getProc.Append("   ");
            // Passing 0 turns the test into a.COMPCODE=a.COMPCODE, which keeps every row whose
            // COMPCODE is not NULL; passing 5 keeps only rows with COMPCODE 5.
            getProc.Append("  a.COMPCODE=case when @COMPCODE=0 then a.COMPCODE else @COMPCODE end ");
            getProc.Append("  order by A.compname ");
            getProc.Append("  ");
            getProc.Append(" end ");
            getProc.Append("  ");
            
            try
            {
                DapperHelper.ExecuteSqlStatement(getProc.ToString(), null, null);

                // The log call runs only after the create succeeded and uses status 1; the catch
                // path logs status 0 with the exception text, with the same procedure name, route
                // and number.
                SharedModify.PostModifyLog("sp_CmplistGetdata", 1, "Success", "api/CmpListix", 941);
            }
            catch (Exception ex)
            {

                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_CmplistGetdata", 0, ex.Message, "api/CmpListix", 941);
            }
        }

        /// <summary>
        /// Creates sp_StockBalanceGet, which sums stock movements up to a date into permanent work
        /// tables and returns company, product and total rows in display order. The work tables are
        /// dropped before the report returns.
        /// </summary>
        public void StockBalanceGet()

        {
            StringBuilder getProc = new StringBuilder();

            // @ddate limits the dated movement tables to rows on or before it. @batch picks the
            // layout: 0 gives one row per product, 1 gives a row per product batch plus product
            // headers and totals. Any other value, including NULL, creates no
            // tTempStockBalanceAt11, so the final select fails and the catch block runs.
            getProc.Append(" CREATE  proc sp_StockBalanceGet @ddate datetime,@batch bit ");
            getProc.Append(" as ");
            getProc.Append(" begin ");
            getProc.Append(" begin try  ");
            getProc.Append(" \t\t\tbegin transaction ");
            // The work tables are ordinary tables with fixed names, so two calls at once would
            // clash. The exclusive application lock is owned by the transaction, so a second
            // caller waits until commit or rollback releases it.
            getProc.Append(" exec sp_getapplock @Resource = 'sp_StockBalanceGet', @LockMode = 'Exclusive', @LockOwner = 'Transaction' ");
            // These drops clear tables left behind by an earlier run that did not reach its
            // cleanup. Without them, the SELECT INTO statements below would fail because the
            // tables already exist.
            getProc.Append(" IF EXISTS(SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES  ");
            getProc.Append("  WHERE TABLE_NAME = 'tTempStockBalanceAt1') ");
            getProc.Append("  DROP TABLE tTempStockBalanceAt1 ");
            getProc.Append("  ");
            getProc.Append("  ");
            getProc.Append(" IF EXISTS(SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES  ");
            getProc.Append("  WHERE TABLE_NAME = 'tTempStockBalanceAtD1') ");
            getProc.Append("  DROP TABLE tTempStockBalanceAtD1 ");
            getProc.Append("  ");
            getProc.Append("  ");
            getProc.Append(" IF EXISTS(SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES  ");
            getProc.Append("  WHERE TABLE_NAME = 'tTempStockBalanceAt11') ");
            getProc.Append("  DROP TABLE tTempStockBalanceAt11 ");
            getProc.Append("  ");
            getProc.Append("  ");
            getProc.Append(" IF EXISTS(SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES  ");
            getProc.Append("  WHERE TABLE_NAME = 'temp_drug1') ");
            getProc.Append("  DROP TABLE temp_drug1 ");
            getProc.Append("  ");
            getProc.Append("  ");
            getProc.Append(" IF EXISTS(SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES  ");
            getProc.Append("  WHERE TABLE_NAME = 'temp_cmplist1') ");
            getProc.Append("  DROP TABLE temp_cmplist1 ");
            getProc.Append("  ");
            getProc.Append("  ");
            getProc.Append(" IF EXISTS(SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES  ");
            getProc.Append("  WHERE TABLE_NAME = 'tTotaltTempStockBalanceAt11') ");
            getProc.Append("  DROP TABLE tTotaltTempStockBalanceAt11 ");
            getProc.Append("  ");
            getProc.Append("  ");
            // Copies every company into temp_cmplist1 with an identity sn, filled while selecting
            // in compname order. The report later sorts companies on this value as comp_sn.
            getProc.Append(" select identity(int,1,1) as sn, * into temp_cmplist1 From cmplist  ");
            getProc.Append("  where 1=1  ");
            getProc.Append("  order by compname  ");
            getProc.Append("  ");
            getProc.Append("  ");
            getProc.Append("  ");
            // Copies every drug with its own identity sn (in prodname order) and its company's sn
            // as comp_sn. Because of the left join, a drug whose compcode has no company gets a
            // NULL comp_sn.
            getProc.Append("  select b.sn as comp_sn, a.*,identity(int,1,1) as sn into temp_drug1 From drug a  ");
            getProc.Append("  left join temp_cmplist1 b on a.compcode=b.compcode  ");
            getProc.Append("  where 1=1  ");
            getProc.Append("  order by a.prodname  ");
            getProc.Append("  ");
            getProc.Append("  ");
            // Gathers every stock movement into one signed list with columns md_code, batch,
            // exp_date, qty, c_price, amount, mrp, ac_code, mrnno, purdate and type. Inflows carry
            // positive quantities and outflows negative ones, so a plain sum per product or batch
            // gives the balance.
            getProc.Append("  select a.*  into tTempStockBalanceAt1 from (  ");
            getProc.Append("  select a.md_code, a.batch, a.exp_date, a.qty, cast ( a.C_Price as numeric(12,2)) as c_price, cast( a.qty*a.C_Price as numeric(12,2)) as amount, a.mrp, isnull(a.ac_code,0) as ac_code, a.mrnno, a.purdate,  'OP' as type  ");
            // Opening stock from stopen has no date filter and adds qty without free. The firm
            // test reduces to a.firm = 1 because 1=0 is false, and the same reduction applies to
            // every branch below.
            getProc.Append("  from stopen a where a.firm=case when 1=0 then a.firm else 1 end  ");
            getProc.Append("  union all  ");
            // Purchases add paid plus free units, and amount is priced at cost. For example, qty
            // 10, free 2 and C_Price 3.50 give qty 12 and amount 42.00.
            getProc.Append("  select a.md_code, a.batch, a.exp_date, (a.qty+a.free) as qty, cast( a.C_Price as numeric(12,2)) as c_price, cast( (a.qty+a.free)*a.C_Price as numeric(12,2)) as amount, a.mrp, isnull(a.pt_code,0) as ac_code, a.inv_no as mrnno, a.ddate as purdate,  'PU' as ");
            getProc.Append("  type  ");
            getProc.Append("  from purcdet a  ");
            getProc.Append("  where a.ddate<=@ddate and a.firm= case when 1=0 then a.firm else 1 end  ");
            getProc.Append("  union all  ");
            getProc.Append("  select a.md_code, a.batch, a.exp_date, (a.qty+a.free) as qty, cast( a.C_Price as numeric(12,2)) as c_price, cast( (a.qty+a.free)*a.C_Price as numeric (12,2)) as amount,  a.mrp, isnull(a.pt_code,0) as ac_code, a.inv_no as mrnno, a.ddate as purdate,   'SR' ");
            getProc.Append("  as type  ");
            getProc.Append("  from salretu a  ");
            getProc.Append("  where a.ddate<=@ddate and a.firm= case when 1=0 then a.firm else 1 end  ");
            getProc.Append("  union all  ");
            // The expbrk, salrec and pretdet branches negate both qty and amount, so the same 12
            // units at 3.50 would give qty -12 and amount -42.00.
            getProc.Append("  select a.md_code, a.batch, a.exp_date, -(a.qty+a.free) as qty, cast( a.C_Price as numeric(12,2)) as c_price, cast( -( (a.qty+a.free)*a.C_Price) as numeric(12,2)) as amount,  a.mrp, isnull(a.pt_code,0) as ac_code, a.inv_no as mrnno, a.ddate as purdate, 'E ");
            getProc.Append(" X' as type  ");
            getProc.Append("  from expbrk a  ");
            getProc.Append("  where a.ddate<=@ddate and a.firm= case when 1=0 then a.firm else 1 end  ");
            getProc.Append("  union all  ");
            // adjrec rows of type 'Xces' add their qty, and all other adjrec types subtract it.
            // Free units are not counted in either case.
            getProc.Append("  select a.md_code, a.batch, a.exp_date, a.qty, cast( a.C_Price as numeric(12,2)) as c_price, cast( (a.qty)*a.C_Price as numeric(12,2)) as amount,  a.mrp, isnull(a.pt_code,0) as ac_code, a.inv_no as mrnno, a.ddate as purdate,  'XS' as type  ");
            getProc.Append("  from adjrec a  ");
            getProc.Append("  where a.type='Xces'  ");
            getProc.Append("  and a.ddate<=@ddate and a.firm= case when 1=0 then a.firm else 1 end  ");
            getProc.Append("  union all  ");
            getProc.Append("  select a.md_code, a.batch, a.exp_date, -(a.qty+a.free) as qty ,  ");
            getProc.Append("  cast ( a.C_Price as numeric(12,2)) as c_price,   ");
            getProc.Append("  cast( -( (a.qty+a.free)*a.C_Price) as numeric(12,2)) as amount,   ");
            getProc.Append("  a.mrp, isnull(a.ac_code,0) as ac_code, a.mrnno, a.purdate,  'SL' as type  ");
            getProc.Append("  from salrec a  ");
            getProc.Append("  where a.ddate<=@ddate and a.firm= case when 1=0 then a.firm else 1 end  ");
            getProc.Append("  union all  ");
            getProc.Append("  select a.md_code, a.batch, a.exp_date, -(a.qty+a.free) as qty , cast ( a.C_Price as numeric(12,2)) as c_price, cast( -( (a.qty+a.free)*a.C_Price) as numeric(12,2)) as amount, a.mrp, isnull(a.ac_code,0) as ac_code, a.mrnno, a.purdate,  'PR' as type  ");
            getProc.Append("  from pretdet a  ");
            getProc.Append("  where a.ddate<=@ddate and a.firm= case when 1=0 then a.firm else 1 end  ");
            getProc.Append("  union all  ");
            getProc.Append("  select a.md_code, a.batch, a.exp_date, -(a.qty ) as qty , cast( a.C_Price as numeric(12,2)) as c_price, cast( -(a.qty  *a.C_Price) as numeric(12,2)) as amount, a.mrp, isnull(a.ac_code,0) as ac_code, a.mrnno, a.purdate,  'AD' as type  ");
            getProc.Append("  from adjrec a where a.type<>'Xces'  ");
            getProc.Append("  and a.ddate<=@ddate and a.firm= case when 1=0 then a.firm else 1 end  ");
            getProc.Append("  ) a  ");
            getProc.Append("  left join drug b on a.md_code=b.md_code ");
            getProc.Append("  left join cmplist c on b.compcode=c.compcode  ");
            getProc.Append("  where 1=1  ");
            getProc.Append("  ");
            getProc.Append("  ");
            getProc.Append("  ");
            getProc.Append("  ");
            // WITH VALUES follows only Cases and Loose, so existing rows get 0 in those two
            // columns. The other added columns stay NULL in existing rows, because their defaults
            // apply only to later inserts. As a result, the Cases and Loose sums below come out as
            // 0.
            getProc.Append("  alter table tTempStockBalanceAt1 add TotalQty int default 0, TotalFree int default 0, cc numeric(16,2) default 0, WsUnit int default 0, Cases int Default 0 with values,  ");
            getProc.Append("  Loose int Default 0 with values, bonus int default 0 , onminq int default 0  ");
            getProc.Append("  ");
            // Fills cc and wsunit from the drug copy. TotalQty, TotalFree, bonus and onminq are
            // not set here.
            getProc.Append(" update tTempStockBalanceAt1 set cc = temp_drug1.custom, tTempStockBalanceAt1.wsunit=temp_drug1.wsunit  ");
            getProc.Append(" from temp_drug1 where temp_drug1.md_code=tTempStockBalanceAt1.md_code  ");
            getProc.Append("  ");
            getProc.Append("  ");
            // Builds one row per product with its net qty, net amount and the two dbo.fn_bonusqty
            // results (flag 0 for TotalQty, 1 for TotalFree). Only the company total and grand
            // total rows read this table, so those totals include products whose sums are zero.
            getProc.Append("  select 3 as sn, b.compcode,  ");
            getProc.Append("  a.md_code,  ");
            getProc.Append("  b.prodname,  ");
            getProc.Append("  a.md_code as code, b.unit,  ");
            getProc.Append("  null as batch,  ");
            getProc.Append("  getdate() as exp_date,  ");
            getProc.Append("  cast(0 as float) as c_price,  ");
            getProc.Append("  cast(0 as float) as MRP,  ");
            getProc.Append("  ' ' as mrnno, null as ac_code, getdate() as purdate,  ");
            getProc.Append("  sum(a.qty) as qty,  ");
            getProc.Append("  dbo.fn_bonusqty( sum(a.Qty), b.ONMINQ, b.BONUS,0) as TotalQty,  ");
            getProc.Append("  dbo.fn_bonusqty( sum(a.Qty), b.ONMINQ, b.BONUS,1) as TotalFree,  ");
            getProc.Append("  sum(a.amount) as amount, null as Wsunit, sum(a.cases) as Cases, sum(a.loose) as Loose  ");
            getProc.Append("  into tTempStockBalanceAtD1 ");
            getProc.Append("  from tTempStockBalanceAt1 a  ");
            getProc.Append("  left join drug b on a.md_code=b.md_code  ");
            getProc.Append("  group by b.compcode, a.md_code, b.prodname, b.unit, b.ONMINQ, b.BONUS  ");
            getProc.Append("  ");
            // The product-level layout puts every result row into tTempStockBalanceAt11 by SELECT
            // INTO from one UNION ALL. The ORDER BY at its end does not fix row order in the
            // stored table; the final select sorts it again.
            getProc.Append("  if @batch=0 ");
            getProc.Append("  begin ");
            getProc.Append("  ");
            // Adds one header row per company that has any movement, with the company name in
            // prodname and a NULL md_sn. The header appears even when every product of that
            // company is later filtered out.
            getProc.Append("  select 1 as sn, b.comp_sn, b.compcode, null as md_sn, null as md_code, c.compname as prodname, b.compcode as code, null as  unit,  ");
            getProc.Append("  ' ' as batch,  ");
            getProc.Append("  null as exp_date,  ");
            getProc.Append("  null as  c_price,  ");
            getProc.Append("  null as  MRP,  ");
            getProc.Append("  ' ' as mrnno, null as ac_code, null as purdate,  ");
            getProc.Append("  null as qty, null as TotalQty, null as TotalFree, null as amount, null as Wsunit, null as Cases, null as Loose  ");
            getProc.Append("  into tTempStockBalanceAt11 ");
            getProc.Append("  from tTempStockBalanceAt1 a  ");
            getProc.Append("  left join temp_drug1 b on a.md_code=b.md_code  ");
            getProc.Append("  left join temp_cmplist1 c on b.compcode=c.compcode  ");
            getProc.Append("  group by b.compcode, c.compname, b.comp_sn  ");
            getProc.Append("  union all  ");
            // Adds one row per product with its net qty and amount, keeping only products where
            // either sum is not zero. TotalQty and TotalFree are 0 here; bonus figures appear only
            // in the total rows. The exp_date, purdate, c_price and MRP values are not taken from
            // the movements.
            getProc.Append("  select 3 as sn, b.comp_sn, b.compcode, b.sn as md_sn, a.md_code,  ");
            getProc.Append("  b.prodname,  ");
            getProc.Append("  a.md_code as code, b.unit,  ");
            getProc.Append("  null as batch,  ");
            getProc.Append("  getdate() as exp_date,  ");
            getProc.Append("  cast(0 as float) as c_price,  ");
            getProc.Append("  cast(0 as float) as MRP,  ");
            getProc.Append("  ' ' as mrnno, null as ac_code, getdate() as purdate,  ");
            getProc.Append("  sum(a.qty) as qty,  ");
            getProc.Append("  0  as TotalQty,  ");
            getProc.Append("  0 as TotalFree,  ");
            getProc.Append("  cast( sum(a.amount) as numeric(12,2)) as amount, null as Wsunit, sum(a.cases) as Cases, sum(a.loose) as Loose   ");
            getProc.Append("  from tTempStockBalanceAt1 a  ");
            getProc.Append("  left join temp_drug1 b on a.md_code=b.md_code  ");
            getProc.Append("  group by b.comp_sn, b.compcode, b.sn , a.md_code, b.prodname, b.unit, b.onminq, b.bonus  ");
            getProc.Append("  having sum(A.AMOUNT)<>0 OR  sum(a.qty)<>0  ");
            getProc.Append("  union all  ");
            // The company total uses md_sn 99999999 so that it sorts after every product of that
            // company. It sums the per-product rows of tTempStockBalanceAtD1, including their
            // bonus columns.
            getProc.Append("  select 5 as sn, b.comp_sn, b.compcode, 99999999 as md_sn, 99999999 as md_code, 'Total:' as prodname, b.compcode as code, ' ' as unit,  ");
            getProc.Append("   ' ' as batch, null as exp_date, null as c_price, null as mrp,  ");
            getProc.Append("  ' ' as mrnno, null as ac_code, null as purdate,  ");
            getProc.Append("  sum(a.qty) as qty,  sum(a.TotalQty) as TotalQty, sum(TotalFree) as TotalFree, cast( sum(a.amount) as numeric(12,2)) as amount, null as Wsunit, sum(a.cases) as Cases, sum(a.loose) as Loose   ");
            getProc.Append("  from tTempStockBalanceAtD1 a  ");
            getProc.Append("  left join temp_drug1 b on a.md_code=b.md_code  ");
            getProc.Append("  group by b.compcode, b.comp_sn  ");
            getProc.Append("  union all  ");
            // The grand total sets comp_sn to 99999999, so it sorts after all companies. It has no
            // GROUP BY, so it returns a single row over all products.
            getProc.Append("  select 6 as sn, 99999999 as comp_sn, 99999999 as compcode, 99999999 as md_sn, 99999999 as md_code, 'Total Stock:' as prodname, null as code, ' ' as unit,  ");
            getProc.Append("   ' ' as batch, null as exp_date, null as c_price, null as mrp,  ");
            getProc.Append("  ' ' as mrnno, null as ac_code, null as purdate,  ");
            getProc.Append("  sum(a.qty) as qty,  sum(a.TotalQty) as TotalQty, sum(TotalFree) as TotalFree, cast( sum(a.amount) as numeric(12,2)) as amount, null as Wsunit, sum(a.cases) as Cases, sum(a.loose) as Loose   ");
            getProc.Append("  from tTempStockBalanceAtD1 a  ");
            getProc.Append("  left join temp_drug1 b on a.md_code=b.md_code  ");
            getProc.Append("  order by b.comp_sn, md_sn, sn ");
            getProc.Append("  end ");
            getProc.Append("   ");
            // The batch layout adds a product header (sn 2) and a product total (sn 4) around
            // per-batch rows (sn 3). Within a product they sort in that order because they share
            // comp_sn and md_sn.
            getProc.Append("  if @batch=1 ");
            getProc.Append("  begin ");
            getProc.Append("   select 1 as sn, b.comp_sn, b.compcode, null as md_sn, null as md_code, c.compname as prodname, b.compcode as code, null as  unit,  ");
            getProc.Append("  ' ' as batch,  ");
            getProc.Append("  null as exp_date,  ");
            getProc.Append("  null as  c_price,  ");
            getProc.Append("  null as  MRP,  ");
            getProc.Append("  ' ' as mrnno, null as ac_code, null as purdate,  ");
            getProc.Append("  null as qty, null as TotalQty, null as TotalFree, null as amount, null as Wsunit, null as Cases, null as Loose  ");
            getProc.Append("  into tTempStockBalanceAt11 ");
            getProc.Append("  from tTempStockBalanceAt1 a  ");
            getProc.Append("  left join temp_drug1 b on a.md_code=b.md_code  ");
            getProc.Append("  left join temp_cmplist1 c on b.compcode=c.compcode  ");
            getProc.Append("  group by b.compcode, c.compname, b.comp_sn  ");
            getProc.Append("  union all  ");
            // Product headers are made only for products with at least one batch whose net qty is
            // not zero, as found by the IN subquery grouped by batch.
            getProc.Append("  select 2 as sn, b.comp_sn, b.compcode, b.sn as md_sn, a.md_code, b.prodname, a.md_code as code, null as  unit,  ");
            getProc.Append("  ' ' as batch, null as exp_date, null as  c_price, null as MRP,  ");
            getProc.Append("  ' ' as mrnno, null as ac_code, null as purdate,  ");
            getProc.Append("  null as qty, null as TotalQty, null as TotalFree, null as amount, null as Wsunit, null as Cases, null as Loose   ");
            getProc.Append("  from tTempStockBalanceAt1 a  ");
            getProc.Append("  left join temp_drug1 b on a.md_code=b.md_code  ");
            getProc.Append("  where a.md_code in (  select a.md_code  ");
            getProc.Append("  from tTempStockBalanceAt1 a  ");
            getProc.Append("  left join temp_drug1 b on a.md_code=b.md_code  ");
            getProc.Append("  group by b.compcode, b.comp_sn, b.sn, a.md_code, b.prodname, b.unit  ");
            getProc.Append("  , a.batch  ");
            getProc.Append("  having sum(a.qty)<>0  ");
            getProc.Append("  )  ");
            getProc.Append("  group by b.compcode, b.comp_sn, b.sn, a.md_code, b.prodname  ");
            getProc.Append("  union all  ");
            // Adds one row per product and batch with a blank prodname, kept when the batch's
            // amount or qty sum is not zero. Rows of one product differ only in batch, so the sort
            // does not fix their order among themselves.
            getProc.Append("  select 3 as sn, b.comp_sn, b.compcode, b.sn as md_sn, a.md_code,  ");
            getProc.Append("  ' ' as prodname,  ");
            getProc.Append("  a.md_code as code, b.unit,  ");
            getProc.Append("  a.batch,  ");
            getProc.Append("  getdate() as exp_date,  ");
            getProc.Append("  cast(0 as float) as c_price,  ");
            getProc.Append("  cast(0 as float) as MRP,  ");
            getProc.Append("  ' ' as mrnno, null as ac_code, getdate() as purdate,  ");
            getProc.Append("  sum(a.qty) as qty,  ");
            getProc.Append("  0  as TotalQty,  ");
            getProc.Append("  0 as TotalFree,  ");
            getProc.Append("  cast( sum(a.amount) as numeric(12,2)) as amount, null as Wsunit, sum(a.cases) as Cases, sum(a.loose) as Loose   ");
            getProc.Append("  from tTempStockBalanceAt1 a  ");
            getProc.Append("  left join temp_drug1 b on a.md_code=b.md_code  ");
            getProc.Append("  group by b.comp_sn, b.compcode, b.sn , a.md_code, b.prodname, b.unit, b.onminq, b.bonus  ");
            getProc.Append("  , a.batch  ");
            getProc.Append("  having sum(A.AMOUNT)<>0 OR  sum(a.qty)<>0  ");
            getProc.Append("  union all  ");
            // The product total sums all of the product's movements across batches and applies
            // dbo.fn_bonusqty to that net qty. It uses the same nonzero-batch test as the headers,
            // so a product with a header also gets a total.
            getProc.Append("  select 4 as sn, b.comp_sn, b.compcode, b.sn as md_sn, a.md_code, 'Total:' as prodname, a.md_code as code, ' ' as unit,  ");
            getProc.Append("   ' ' as batch, null as exp_date, null as c_price, null as mrp,  ");
            getProc.Append("  ' ' as mrnno, null as ac_code, null as purdate,  ");
            getProc.Append("  sum(a.qty) as qty,  ");
            getProc.Append("  dbo.fn_bonusqty( sum(a.Qty), b.ONMINQ, b.BONUS,0) as TotalQty,  dbo.fn_bonusqty( sum(a.Qty), b.ONMINQ, b.BONUS,1) as TotalFree,  ");
            getProc.Append("  cast( sum(a.amount) as numeric(12,2)) as amount, null as Wsunit, sum(a.cases) as Cases, sum(a.loose) as Loose   ");
            getProc.Append("  from tTempStockBalanceAt1 a  ");
            getProc.Append("  left join temp_drug1 b on a.md_code=b.md_code  ");
            getProc.Append("  where a.md_code in (  select a.md_code  ");
            getProc.Append("  from tTempStockBalanceAt1 a  ");
            getProc.Append("  left join temp_drug1 b on a.md_code=b.md_code  ");
            getProc.Append("  group by b.compcode, b.comp_sn, b.sn, a.md_code, b.prodname, b.unit, b.onminq, b.bonus  ");
            getProc.Append("  , a.batch  ");
            getProc.Append("  having sum(a.qty)<>0  ");
            getProc.Append("  )  ");
            getProc.Append("  group by b.comp_sn, b.compcode, b.sn, a.md_code, b.prodname, b.onminq, b.bonus  ");
            getProc.Append("  union all  ");
            getProc.Append("  select 5 as sn, b.comp_sn, b.compcode, 99999999 as md_sn, 99999999 as md_code, 'Total:' as prodname, b.compcode as code, ' ' as unit,  ");
            getProc.Append("   ' ' as batch, null as exp_date, null as c_price, null as mrp,  ");
            getProc.Append("  ' ' as mrnno, null as ac_code, null as purdate,  ");
            getProc.Append("  sum(a.qty) as qty,  sum(a.TotalQty) as TotalQty, sum(TotalFree) as TotalFree, cast( sum(a.amount) as numeric(12,2)) as amount, null as Wsunit, sum(a.cases) as Cases, sum(a.loose) as Loose   ");
            getProc.Append("  from tTempStockBalanceAtD1 a  ");
            getProc.Append("  left join temp_drug1 b on a.md_code=b.md_code  ");
            getProc.Append("  group by b.compcode, b.comp_sn  ");
            getProc.Append("  union all  ");
            getProc.Append("  select 6 as sn, 99999999 as comp_sn, 99999999 as compcode, 99999999 as md_sn, 99999999 as md_code, 'Total Stock:' as prodname, null as code, ' ' as unit,  ");
            getProc.Append("   ' ' as batch, null as exp_date, null as c_price, null as mrp,  ");
            getProc.Append("  ' ' as mrnno, null as ac_code, null as purdate,  ");
            getProc.Append("  sum(a.qty) as qty,  sum(a.TotalQty) as TotalQty, sum(TotalFree) as TotalFree, cast( sum(a.amount) as numeric(12,2)) as amount, null as Wsunit, sum(a.cases) as Cases, sum(a.loose) as Loose   ");
            getProc.Append("  from tTempStockBalanceAtD1 a  ");
            getProc.Append("  left join temp_drug1 b on a.md_code=b.md_code  ");
            getProc.Append("  order by b.comp_sn, md_sn, sn  ");
            getProc.Append("  ");
            getProc.Append("  end  ");
            getProc.Append("  ");
            // Sorting on comp_sn, md_sn, sn puts rows in report order. For a company with comp_sn
            // 2 and a product with md_sn 7, the keys are (2, NULL, 1) for the header, (2, 7, 3)
            // for the product row, (2, 99999999, 5) for the total, and (99999999, 99999999, 6) for
            // the grand total. NULL sorts first in ascending order, so the header leads.
            getProc.Append("  select * from tTempStockBalanceAt11 ");
            getProc.Append("  order by comp_sn, md_sn, sn  ");
            getProc.Append("  ");
            // The result set has already been sent, so the work tables can be dropped inside the
            // same transaction before the lock is released.
            getProc.Append("  drop table tTempStockBalanceAt1 ");
            getProc.Append("  ");
            getProc.Append(" drop table tTempStockBalanceAtD1 ");
            getProc.Append("  ");
            getProc.Append("  ");
            getProc.Append(" drop table temp_drug1 ");
            getProc.Append("  ");
            getProc.Append("  ");
            getProc.Append(" drop table temp_cmplist1 ");
            getProc.Append("  ");
            getProc.Append("  ");
            getProc.Append(" drop table tTempStockBalanceAt11 ");
            getProc.Append("  ");
            getProc.Append(" IF EXISTS(SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES  ");
            getProc.Append("  WHERE TABLE_NAME = 'tTotaltTempStockBalanceAt11') ");
            getProc.Append("  DROP TABLE tTotaltTempStockBalanceAt11 ");
            getProc.Append("  ");
            getProc.Append("  ");
            // Committing ends the transaction, which releases the application lock taken at the
            // start.
            getProc.Append("  commit transaction ");
            getProc.Append(" \tend try  ");
            // Re-raises the original message at severity 16 so the caller sees the error. That
            // severity does not end the batch, so the rollback after it still runs; it undoes the
            // work tables and releases the lock.
            getProc.Append(" \tbegin catch  ");
            getProc.Append(" \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            getProc.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            getProc.Append("     raiserror(@err_msg,16,1) ");
            getProc.Append(" \trollback transaction ");
            getProc.Append(" \tend catch ");
            getProc.Append("  end ");
            getProc.Append("  ");
            
            try
            {
                // Only the procedure definition is stored here; the report runs later, when
                // sp_StockBalanceGet is executed with a date and a batch flag.
                DapperHelper.ExecuteSqlStatement(getProc.ToString(), null, null);

                SharedModify.PostModifyLog("sp_StockBalanceGet", 1, "Success", "api/StockBalanceReport", 941);
            }
            catch (Exception ex)
            {

                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_StockBalanceGet", 0, ex.Message, "api/StockBalanceReport", 941);
            }
        }
    }

}
