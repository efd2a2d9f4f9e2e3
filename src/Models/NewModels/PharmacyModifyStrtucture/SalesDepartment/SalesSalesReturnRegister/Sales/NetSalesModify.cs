/*
 * Installs two SQL Server stored procedures for a party-wise net sales report that merges credit
 * and cash sales. DropProc removes any existing copies. NetSalesCreditCashPartyLedgerPan and
 * NetSalesCreditCashPartyLedgerselect each send one CREATE PROCEDURE batch and record the outcome
 * with SharedModify.PostModifyLog. At run time the two procedures share the table
 * temp_NetSalesCreditCash. The Pan procedure fills it with one row per PAN tagged with @userid,
 * and the select procedure reads back that user's rows. So for a given user, the Pan procedure has
 * to be executed before the select procedure.
 */
using System;
using System.Text;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment.SalesSalesReturnRegister.Sales
{
    /// <summary>
    /// Holds no state. Each method builds its SQL in a local StringBuilder and sends it as its own
    /// batch, so the only ordering rule is that a procedure must be dropped before it is created
    /// again.
    /// </summary>
    public class NetSalesModify
    {
        /// <summary>
        /// Drops both report procedures when present. Each drop is wrapped in IF EXISTS against
        /// sys.procedures, so running this on a database without them does nothing.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_NetSalesCreditCashPartyLedgerPan%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_NetSalesCreditCashPartyLedgerPan   ");
            sb.Append(" end ");

            // Failures are only written to the console and not logged, so this method returns
            // normally even when a drop fails.
            try
            {
                global::belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            // The builder is cleared and reused for a separate batch, so the second drop still
            // runs when the first one throws.
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_NetSalesCreditCashPartyLedgerselect%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_NetSalesCreditCashPartyLedgerselect   ");
            sb.Append(" end ");

            try
            {
                global::belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }




        }


        public void NetSalesCreditCashPartyLedgerPan()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("   create procedure sp_NetSalesCreditCashPartyLedgerPan       ");
            // @init and @final bound DDATE inclusively, and @firm=0 matches every firm. @credit
            // picks both (0), credit only (1) or cash only (2); any other value zeroes the amount
            // columns. @code=0 means every cash party and filters only the cash side. @userid tags
            // the stored rows.
            sb.Append("   @init datetime, @final datetime, @firm int, @credit int, @code int , @userid int      ");
            sb.Append("   ");
            sb.Append("   as        ");
            sb.Append("        ");
            sb.Append("  ");
            sb.Append("         ");
            sb.Append("         ");
            // Each variable is read from config. When an item row is missing the variable stays
            // NULL, so @expiry_manage='YES' is false and expiry figures fall back to the d
            // subquery.
            sb.Append("   declare @expiry_manage varchar(3), @vatable varchar(10), @net_sales_show VARCHAR(3)       ");
            sb.Append("   select @expiry_manage=value from config where item='EXPIRYMANAGE'       ");
            sb.Append("   select @vatable=value from config where item='VATABLE'       ");
            sb.Append("   select @net_sales_show=value from config where item='NET_SALES_SHOW'       ");
            sb.Append("         ");
            sb.Append("      ");
            sb.Append("      ");
            sb.Append("         ");
            // Outer select: credit is one row per PAN from ac_code_pan_view, and cash is CSPARTY
            // totals grouped by registration number. The left join keeps every credit row whether
            // or not cash figures exist.
            sb.Append("   select    ");
            sb.Append("         ");
            sb.Append("   credit.net_sales_show,       ");
            sb.Append("   credit.vatable,       ");
            sb.Append("   credit.ac_code,       ");
            sb.Append("   credit.particular,       ");
            sb.Append("   credit.address,       ");
            sb.Append("   credit.reg_no,      ");
            sb.Append("         ");
            sb.Append("      ");
            // Each amount column adds the credit part when @credit is 0 or 1, and the cash part
            // when @credit is 0 or 2. Cash values are wrapped in isnull because the left join
            // leaves them NULL for PANs with no cash match. Example: credit.purch 100 and
            // cash.purch 40 give 140 for @credit=0, 100 for 1 and 40 for 2.
            sb.Append("   case when ( @credit=0 or @credit=1 ) then credit.roundoff    else 0 end + case when ( @credit=2 or @credit=0)  then isnull(cash.roundoff,0) else 0 end as roundoff ,        ");
            sb.Append("   case when ( @credit=0 or @credit=1 ) then credit.purch    else 0 end + case when ( @credit=2 or @credit=0)  then isnull(cash.purch,0) else 0 end as purch ,       ");
            sb.Append("   case when ( @credit=0 or @credit=1 ) then credit.purretu  else 0 end + case when ( @credit=2 or @credit=0) then  isnull(cash.purretu,0) else 0 end as purretu ,       ");
            sb.Append("   case when ( @credit=0 or @credit=1 ) then credit.expiry  else 0 end + case when ( @credit=2 or @credit=0) then  isnull(cash.expiry,0) else 0 end as expiry ,       ");
            sb.Append("   case when ( @credit=0 or @credit=1 ) then credit.taxable_amount else 0 end + case when ( @credit=2 or @credit=0) then   isnull(cash.taxable_amount,0) else 0 end as taxable_amount ,       ");
            sb.Append("   case when ( @credit=0 or @credit=1 ) then credit.nontaxable else 0 end + case when ( @credit=2 or @credit=0) then   isnull(cash.nontaxable,0) else 0 end as nontaxable ,       ");
            sb.Append("   case when ( @credit=0 or @credit=1 ) then credit.vat  else 0 end + case when ( @credit=2 or @credit=0) then   isnull(cash.vat,0) else 0 end as vat ,       ");
            sb.Append("   case when ( @credit=0 or @credit=1 ) then credit.NetPurch  else 0 end + case when ( @credit=2 or @credit=0) then   isnull(cash.NetPurch,0) else 0 end as NetPurch ,      ");
            sb.Append("       ");
            // Balance and opening come only from the credit side, since the cash subquery fixes
            // both at 0.00.
            sb.Append("   credit.balance,       ");
            sb.Append("   credit.opening      ");
            // Results are staged in a session temp table so the delete and insert at the end can
            // copy them into the per-user table in one step.
            sb.Append("   into #temp      ");
            sb.Append("   from (      ");
            sb.Append("   select       ");
            // The credit side starts from ac_code_pan_view and left joins each aggregate on pan,
            // so a PAN appears even when all its totals are zero. Missing aggregates become 0
            // through isnull.
            sb.Append("   @net_sales_show as net_sales_show, @vatable AS vatable, a.pan as  ac_code, a.particular, a.address,       ");
            sb.Append("    ");
            // The PAN cast to text is the key matched against cash.reg_no in the outer join.
            sb.Append("   cast(a.pan as varchar(100)) as reg_no,       ");
            sb.Append("   isnull(b.roundoff,0)-isnull(c.roundoff,0) as roundoff,       ");
            sb.Append("   isnull(b.net ,0) as PURCH,       ");
            sb.Append("   ISNULL(c.Net,0) as PURRETU,       ");
            // With EXPIRYMANAGE set to YES, expiry comes from g; otherwise it comes from d. The
            // same switch chooses which expiry amounts are subtracted in the taxable, non-taxable,
            // VAT and NetPurch columns below.
            sb.Append("   case when @expiry_manage='YES' then isnull(g.net,0) else ISNULL(d.Net,0) end as Expiry,       ");
            sb.Append("         ");
            sb.Append("   isnull(b.taxable_amount,0)-isnull(c.taxable_amount,0)- case when @expiry_manage='YES' then isnull(g.taxable_amount,0) else ISNULL(d.taxable_amount,0) end   as taxable_amount,       ");
            sb.Append("   isnull(b.NonTaxable,0)-isnull(c.NonTaxable,0)- case when @expiry_manage='YES' then isnull(g.NonTaxable,0) else ISNULL(d.NonTaxable,0) end   as NonTaxable,       ");
            sb.Append("         ");
            sb.Append("   isnull(b.vat,0)-isnull(c.vat,0)- case when @expiry_manage='YES' then isnull(g.vat,0) else ISNULL(d.vat,0) end   as vat,       ");
            sb.Append("         ");
            // NetPurch is net sales minus returns minus expiry, plus VAT reduced by the same
            // deductions. Example with the d branch: net 1000, returns 100, expiry 50, and VAT
            // 130, 13 and 6.5 give 850 + 110.5 = 960.5.
            sb.Append("   ISNULL(b.net,0)-ISNULL(c.Net,0)- case when @expiry_manage='YES' then isnull(g.net,0) else ISNULL(d.Net,0) end +isnull(b.vat,0)-isnull(c.vat,0)-case when @expiry_manage='YES' then isnull(g.vat,0) else ISNULL(d.vat,0) end  as NetPurch,       ");
            // Closing balance is the op_bal total (e) plus ledger debit minus credit up to and
            // including @final (f).
            sb.Append("   isnull(e.balance,0)+isnull(f.balance,0) as balance,        ");
            sb.Append("         ");
            // Opening balance is the same op_bal total (h) plus ledger movement strictly before
            // @init (i). Entries dated from @init to @final therefore count toward balance only.
            sb.Append("   isnull(h.balance,0)+isnull(i.balance,0) as opening       ");
            sb.Append("         ");
            sb.Append("   from ac_code_pan_view a       ");
            sb.Append("         ");
            sb.Append("         ");
            // b holds credit sales: every sales type except SC, within the dates and firm, summed
            // per PAN through ac_code. Roundoff is summed on its own and subtracted inside net, so
            // net excludes it.
            sb.Append("   left join (       ");
            sb.Append("         ");
            sb.Append("   select z.pan,       ");
            sb.Append("   sum( isnull(a.roundoff,0)) as roundoff,      ");
            sb.Append("   sum(a.amount+a.freight-a.discount-a.claim-a.rd-a.scheme-a.extra+isnull(a.cc_charge,0)+     ");
            sb.Append("   isnull(a.cc_free,0)-isnull(a.roundoff,0) ) as net, sum(A.VAT+ISNULL(A.VAT_FREE,0)) as vat ,       ");
            sb.Append("   SUM(a.taxable_amount) as taxable_amount,       ");
            sb.Append("   sum(     ");
            // NonTaxable starts from the invoice amount plus card charges and removes the value of
            // VAT-bearing lines (VatAmt). It then removes scheme and discount, less the part
            // already reflected in the taxable amount. Example: amount 500, VatAmt 300, discount
            // 20, scheme 0 and taxable 280 give 500 - 300 - (20 - 20) = 200.
            sb.Append("   isnull(a.AMOUNT+a.CC_CHARGE+a.CC_FREE,0)-isnull(b.VatAmt,0)- (isnull(a.scheme,0)+isnull(a.discount,0)-(isnull(b.VatAmt,0)-isnull(a.taxable_amount,0)) )    ");
            sb.Append("   ) as NonTaxable       ");
            sb.Append("         ");
            sb.Append("   from sales a  left join ac_code z on a.pt_code=z.ac_code     ");
            sb.Append("         ");
            // VatAmt is the gross value, (qty + free) * rate, of lines with nonzero VAT. It is
            // grouped per invoice so the join adds at most one row to each sales header.
            sb.Append("   left join (select inv_no, SUM((qty+FREE)*rate) as  VatAmt from salrec where VAT<>0 group by inv_no )  b       ");
            sb.Append("   on a.inv_no=b.inv_no       ");
            sb.Append("         ");
            sb.Append("   where a.SALESTYPE not in ('SC') and (DDATE between @init and @final) and a.FIRM=case when @firm=0 then a.firm else  @firm  end      ");
            sb.Append("   group by z.pan       ");
            sb.Append("   ) b on a.pan = b.pan    ");
            sb.Append("         ");
            // c holds credit-side returns: credit notes outside the excluded types listed in its
            // where clause, grouped per PAN through ac_code_view.
            sb.Append("   left join        ");
            sb.Append("   (       ");
            sb.Append("   select  z.pan,       ");
            sb.Append("   sum( isnull(a.roundoff,0)) as roundoff,      ");
            sb.Append("   sum(a.amount+ISNULL(A.FREIGHT,0)-a.discount-(a.rd+a.claim+a.extra)-a.scheme+a.cc_charge+a.cc_free-isnull(a.roundoff,0) ) as Net, sum( A.VAT+ISNULL(A.VAT_FREE,0)) as vat, SUM(a.taxable_amount) as taxable_amount,       ");
            sb.Append("   sum(       ");
            sb.Append("   isnull(a.Amount+a.cc_charge+a.cc_Free,0)-isnull(b.VatAmt,0)- (isnull(a.discount,0)-(isnull(b.VatAmt,0)-isnull(a.taxable_amount,0)) )       ");
            sb.Append("   ) as NonTaxable       ");
            sb.Append("         ");
            sb.Append("   from crnote a  left join ac_code_view z on a.pt_code=z.ac_code    ");
            sb.Append("         ");
            sb.Append("   left join (select inv_no, SUM((qty+free)*rate) as  VatAmt from salretu where VAT<>0 group by inv_no )  b       ");
            sb.Append("   on a.cr_no=b.inv_no       ");
            sb.Append("         ");
            sb.Append("   where salestype not in ('CR', 'VR', 'YD', 'XD', 'ZD', 'CS' )  and (DDATE between @init and @final) and a.FIRM=case when @firm=0 then a.firm else @firm end      ");
            sb.Append("   group by z.pan       ");
            sb.Append("   ) c on a.pan=c.pan    ");
            sb.Append("      ");
            // d holds expiry returns from credit notes of type XD or ZD, and is used when
            // EXPIRYMANAGE is not YES.
            sb.Append("   left join       ");
            sb.Append("   (       ");
            sb.Append("   select z.pan,       ");
            sb.Append("   sum( isnull(a.roundoff,0)) as roundoff,      ");
            sb.Append("   sum(a.amount-a.discount-(a.rd+a.claim+a.extra)-a.scheme+a.cc_charge+a.cc_free-isnull(a.roundoff,0) ) as Net, sum( A.VAT) as vat, SUM(taxable_amount) as taxable_amount ,       ");
            sb.Append("   sum(    ");
            sb.Append("   isnull(a.Amount+a.cc_charge+a.cc_Free,0)-isnull(b.VatAmt,0)- (isnull(a.scheme,0)+isnull(a.discount,0)-(isnull(b.VatAmt,0)-isnull(a.taxable_amount,0)) )       ");
            sb.Append("   )  as NonTaxable       ");
            sb.Append("       ");
            sb.Append("   from crnote a left join ac_code z on a.pt_code=z.ac_code    ");
            sb.Append("         ");
            sb.Append("   left join (select inv_no, SUM((qty+free)*rate) as  VatAmt from salretu where VAT<>0 group by inv_no )  b       ");
            sb.Append("   on a.cr_no=b.inv_no       ");
            sb.Append("         ");
            sb.Append("   where salestype  in ( 'XD', 'ZD' ) and (DDATE between @init and @final) and a.FIRM=case when @firm =0 then a.firm else @firm end      ");
            sb.Append("   group by z.pan        ");
            sb.Append("   ) d on a.pan=d.pan    ");
            sb.Append("         ");
            sb.Append("   left join       ");
            // e sums opening balances from op_bal per PAN under the firm filter, with no date
            // condition.
            sb.Append("   ( select pan, sum(balance) as balance from op_bal a left join ac_code b on a.ac_code=b.ac_code where a.firm=case when @firm=0 then a.firm else @firm end group by pan ) E on a.pan=e.pan       ");
            sb.Append("         ");
            sb.Append("   left join       ");
            // f sums ledger debit minus credit per PAN up to and including @final.
            sb.Append("   (select pan, sum(debit-credit) as balance from ledger a left join ac_code b on a.ac_code=b.AC_CODE  where a.firm=case when @firm=0 then a.firm else @firm end and ddate<=@final group by pan ) f on a.pan=f.pan      ");
            sb.Append("   left join       ");
            sb.Append("   (       ");
            // g holds the expiry figures used when EXPIRYMANAGE is YES. It takes XD and ZD notes
            // whose NEW flag is 0 or NULL, plus CS notes with NEW equal to 1.
            sb.Append("   select z.pan,       ");
            sb.Append("   sum(a.amount+ISNULL(A.VAT_FREE,0)-a.discount-(a.rd+a.claim+a.extra)-a.scheme+a.cc_charge+a.cc_free-isnull(a.roundoff,0) ) as Net, sum(a.vat+ISNULL(A.VAT_FREE,0)) as vat , SUM(a.taxable_amount) as taxable_amount,       ");
            sb.Append("   sum( isnull(a.Amount+a.cc_charge+a.cc_Free,0)-isnull(b.VatAmt,0)- (isnull(a.discount,0)-(isnull(b.VatAmt,0)-isnull(a.taxable_amount,0)) ) ) as NonTaxable           ");
            sb.Append("              ");
            sb.Append("   from crnote a left join ac_code z on a.pt_code=z.ac_code      ");
            sb.Append("   left join (select inv_no, SUM((qty+free)*rate) as  VatAmt from salretu where VAT<>0 group by inv_no )  b       ");
            sb.Append("   on a.cr_no=b.inv_no       ");
            sb.Append("         ");
            sb.Append("   where ( ( SALESTYPE in ('XD','ZD')  AND ISNULL(NEW,0)=0 ) OR ( SALESTYPE='CS' AND ISNULL(NEW,0)=1)   )  and (DDATE between @init and @final) and a.firm=case when @firm=0 then a.firm else @firm end       ");
            sb.Append("         ");
            sb.Append("   group by z.pan       ");
            sb.Append("   ) g on  a.pan=g.pan      ");
            sb.Append("         ");
            sb.Append("         left join       ");
            // h repeats the op_bal sum of e so that the opening column has its own base.
            sb.Append("      ( select b.pan, sum(balance) as balance from op_bal a left join ac_code b on a.ac_code=b.ac_code where a.firm=case when @firm=0 then a.firm else @firm end  group by pan ) h on a.pan=h.pan    ");
            sb.Append("         ");
            sb.Append("      left join       ");
            // i sums ledger movement before @init, which gives the opening balance when added to
            // h.
            sb.Append("      (select pan, sum(debit-credit) as balance from ledger a left join ac_code b on a.ac_code=b.ac_code where a.firm=case when @firm=0 then a.firm else @firm end and ddate<@init group by pan ) i on a.pan=i.pan       ");
            sb.Append("      ");
            sb.Append("   ) credit       ");
            sb.Append("         ");
            // cash holds walk-in party figures from CSPARTY, reduced to one row per registration
            // number so it joins at most one credit row. Its balance and opening are fixed at
            // zero.
            sb.Append("   left join       ");
            sb.Append("   (      ");
            sb.Append("   select       ");
            sb.Append("   net_sales_show, vatable,        ");
            sb.Append("   reg_no,       ");
            sb.Append("   sum(roundoff) as roundoff, sum(purch)as purch, sum(purretu) as purretu, sum(expiry) as expiry, sum(vat) as vat, sum(taxable_amount) as taxable_amount,       ");
            sb.Append("   sum(nontaxable)as nontaxable, sum(netpurch) as NetPurch, 0.00 as balance, 0.00 as opening      ");
            sb.Append("         ");
            sb.Append("   from (      ");
            sb.Append("        ");
            sb.Append("   select       ");
            // reg_no is the PAN as text when the PAN is nonzero, otherwise the party's stored
            // reg_no. This value is the join key with credit and the grouping key below.
            sb.Append("   @net_sales_show as net_sales_show, @vatable AS vatable, a.CODE AS ac_code, a.particular, a.address, case when ( isnull( a.pan,0))=0 then a.reg_no else CAST( a.pan as varchar) end as reg_no,      ");
            sb.Append("   isnull(b.roundoff,0)-isnull(c.roundoff,0) as roundoff,       ");
            sb.Append("   isnull(b.net ,0) as PURCH,       ");
            sb.Append("   ISNULL(c.Net,0) as PURRETU, ISNULL(d.Net,0) as Expiry, isnull(b.vat,0)-isnull(c.vat,0)-isnull(d.vat,0)  as vat,       ");
            sb.Append("         ");
            sb.Append("   isnull(b.taxable_amount,0)-isnull(c.taxable_amount,0)-isnull(d.taxable_amount,0)  as taxable_amount,       ");
            sb.Append("   isnull(b.NonTaxable,0)-isnull(c.NonTaxable,0)-isnull(d.NonTaxable,0)  as NonTaxable,       ");
            sb.Append("         ");
            sb.Append("         ");
            sb.Append("   ISNULL(b.net,0)-ISNULL(c.Net,0)-ISNULL(d.Net,0) +isnull(b.vat,0)-isnull(c.vat,0)-isnull(d.vat,0) as NetPurch, 0.00 as balance, 0.00 as opening       ");
            sb.Append("         ");
            sb.Append("   from CSPARTY a       ");
            sb.Append("   left join (    ");
            sb.Append("         ");
            sb.Append("   select a.pt_code,       ");
            sb.Append("   sum( isnull(a.roundoff,0)) as roundoff,      ");
            sb.Append("   sum(a.amount+a.freight-a.discount-a.claim-a.rd-a.scheme-a.extra+isnull(a.cc_charge,0)+       ");
            sb.Append("   isnull(a.cc_free,0)-isnull(a.roundoff,0) ) as net, sum(A.VAT+ISNULL(A.VAT_FREE,0)) as vat ,       ");
            sb.Append("   SUM(a.taxable_amount) as taxable_amount,       ");
            sb.Append("   sum( isnull(a.AMOUNT+a.CC_CHARGE+a.CC_FREE,0)-isnull(b.VatAmt,0)- (isnull(a.discount,0)-(isnull(b.VatAmt,0)-isnull(a.taxable_amount,0)) ) ) as NonTaxable       ");
            sb.Append("         ");
            sb.Append("   from sales a       ");
            sb.Append("   left join (select inv_no, SUM((qty+FREE)*rate) as  VatAmt from salrec where VAT<>0 group by inv_no )  b       ");
            sb.Append("   on a.inv_no=b.inv_no       ");
            sb.Append("         ");
            // Cash sales are only SC-type invoices, grouped per CSPARTY code rather than per PAN.
            sb.Append("   where a.SALESTYPE in ('SC') and (DDATE between @init and @final) and firm=case when @firm=0 then firm else @firm end        ");
            sb.Append("    group by a.PT_CODE       ");
            sb.Append("    ) b on a.CODE = b.PT_CODE       ");
            sb.Append("    left join       ");
            sb.Append("    (       ");
            sb.Append("    select  a.pt_code,       ");
            sb.Append("    sum( isnull(a.roundoff,0)) as roundoff,      ");
            sb.Append("    sum(a.amount+ISNULL(A.VAT_FREE,0)-a.discount-(a.rd+a.claim+a.extra)-a.scheme+a.cc_charge+a.cc_free-isnull(a.roundoff,0) ) as Net, sum( A.VAT+ISNULL(A.VAT_FREE,0)) as vat,       ");
            sb.Append("    SUM(a.taxable_amount) as taxable_amount,       ");
            sb.Append("    sum( isnull(a.Amount+a.cc_charge+a.cc_Free,0)-isnull(b.VatAmt,0)- (isnull(a.discount,0)-(isnull(b.VatAmt,0)-isnull(a.taxable_amount,0)) ) ) as NonTaxable       ");
            sb.Append("         ");
            sb.Append("    from crnote a       ");
            sb.Append("    left join (select inv_no, SUM((qty+free)*rate) as  VatAmt from salretu where VAT<>0 group by inv_no )  b       ");
            sb.Append("    on a.cr_no=b.inv_no       ");
            sb.Append("         ");
            // Cash returns exclude the listed credit-note types, and d below takes YD notes as
            // expiry. The cash side has no EXPIRYMANAGE switch.
            sb.Append("    where salestype not in ('CR', 'UR', 'YD', 'XD', 'ZD', 'CS', 'WR' )  and (DDATE between @init and @final) and firm=case when @firm=0 then firm else @firm end       ");
            sb.Append("    group by a.PT_CODE       ");
            sb.Append("    ) c on a.code=c.PT_CODE       ");
            sb.Append("    left join       ");
            sb.Append("    (        ");
            sb.Append("    select a.pt_code,       ");
            sb.Append("    sum( isnull(a.roundoff,0)) as roundoff,      ");
            sb.Append("    sum(a.amount+ISNULL(A.FREIGHT,0)-a.discount-(a.rd+a.claim+a.extra)-a.scheme+a.cc_charge+a.cc_free-isnull(a.roundoff,0) ) as Net, sum(A.VAT+ISNULL(A.VAT_FREE,0)) as vat,       ");
            sb.Append("    SUM(a.taxable_amount) as taxable_amount,       ");
            sb.Append("    sum( isnull(a.Amount+a.cc_charge+a.cc_Free,0)-isnull(b.VatAmt,0)- (isnull(a.discount,0)-(isnull(b.VatAmt,0)-isnull(a.taxable_amount,0)) ) ) as NonTaxable       ");
            sb.Append("       ");
            sb.Append("    from crnote a       ");
            sb.Append("    left join (select inv_no, SUM((qty+free)*rate) as  VatAmt from salretu where VAT<>0 group by inv_no )  b       ");
            sb.Append("    on a.cr_no=b.inv_no       ");
            sb.Append("    where salestype  in ( 'YD' ) and (DDATE between @init and @final) and firm=case when @firm=0 then firm else @firm end       ");
            sb.Append("    group by a.PT_CODE       ");
            sb.Append("    ) d on a.code=d.PT_CODE       ");
            sb.Append("         ");
            // Parties with no sales, returns or expiry in range are dropped, and @code=0 keeps
            // every party.
            sb.Append("    where (isnull(b.net,0)<>0 or isnull(c.net,0)<>0 or ISNULL(d.Net,0)<>0)  and a.code=case when @code=0 then a.code else @code end       ");
            // Rows whose reg_no is eight characters or shorter, or NULL, are excluded before
            // grouping, so those cash parties never reach the report.
            sb.Append("   ) j where len(j.reg_no)>8      ");
            sb.Append("   group by j.net_sales_show, j.vatable,       ");
            sb.Append("      ");
            sb.Append("   j.reg_no      ");
            // Cash rows whose reg_no matches no credit PAN are discarded by this left join.
            sb.Append("   ) cash on credit.REG_NO=cash.reg_no      ");
            sb.Append("         ");
            sb.Append("         ");
            // Deleting this user's previous rows first makes a rerun replace the rows instead of
            // adding to them. Rows of other userids are left alone.
            sb.Append("   delete from temp_NetSalesCreditCash where userid=@userid      ");
            sb.Append("   insert into temp_NetSalesCreditCash       ");
            sb.Append("   ( roundoff , net_sales_show  , vatable  , ac_code  , particular  , address  , reg_no  ,      ");
            sb.Append("    purch  , purretu  , expiry  , taxable_amount  , nontaxable , vat , netpurch , balance , opening , userid     )     ");
            sb.Append("   select roundoff , net_sales_show  , vatable  , ac_code  , particular  , address  , reg_no  ,      ");
            sb.Append("    purch  , purretu  , expiry  , taxable_amount  , nontaxable , vat , netpurch , balance , opening ,  @userid From #temp      ");

            // A successful CREATE is logged with status 1 and "Success". Any exception is printed
            // and logged with status 0 and its message.
            try
            {
                global::belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_NetSalesCreditCashPartyLedgerPan", 1, "Success", "api/NetSalesCreditCashPartyLedgerPan", 717);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_NetSalesCreditCashPartyLedgerPan", 0, ex.Message, "api/NetSalesCreditCashPartyLedgerPan", 717);
            }
        }



        public void NetSalesCreditCashPartyLedgerselect()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("  create procedure sp_NetSalesCreditCashPartyLedgerSelect @userid int, @ac_code int    ");
            sb.Append("   as    ");
            // @ac_code=0 returns every account. Rows with purch, purretu and expiry all zero are
            // left out, and the rest are sorted by particular.
            sb.Append("  select * from temp_NetSalesCreditCash where ac_code= case when @ac_code=0 then ac_code else @ac_code end and userid=@userid    ");
            sb.Append("  AND ( purch<>0 or purretu <>0 or expiry<>0 ) order by particular    ");

            try
            {
                // Logging mirrors the Pan method, keyed by this procedure's name and route.
                global::belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_NetSalesCreditCashPartyLedgerselect", 1, "Success", "api/NetSalesCreditCashPartyLedgerselect", 717);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_NetSalesCreditCashPartyLedgerselect", 0, ex.Message, "api/NetSalesCreditCashPartyLedgerselect", 717);
            }
        }

    }
}
