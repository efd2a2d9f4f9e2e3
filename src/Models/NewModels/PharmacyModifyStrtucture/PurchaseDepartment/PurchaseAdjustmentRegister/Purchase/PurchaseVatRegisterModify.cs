/*
 * Creates the SQL Server stored procedure sp_PurchaseVatReport, which returns a purchase VAT
 * register: one row for each purchase invoice and one for each posted purchase return in a date
 * range. Return rows carry negated values, so a column total gives net purchases. DropProc removes
 * any existing copy and PurchaseVatReport sends the CREATE. Because CREATE PROCEDURE fails when
 * the name already exists, DropProc has to run before PurchaseVatReport. Inside the procedure, the
 * line-level temp tables (#temp, #temp1) must be filled before the header-level tables
 * (#temp_purch, #temp_purretu) that sum them, and the result is the UNION ALL of those two header
 * tables.
 */
using System;
using System.Linq;
using System.Text;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment.PurchaseAdjustmentRegister.Purchase

{
    public class PurchaseVatRegisterModify
    {
        #region Drop   sp
        /// <summary>
        /// The DROP runs only when sys.procedures has a name containing sp_PurchaseVatReport, so
        /// calling this when no such procedure exists does nothing. Any SQL error is caught and
        /// written to the console, so callers are never told that the drop failed.
        /// </summary>
        public void DropProc()
        {
            StringBuilder a = new StringBuilder();

            a.Append(" if exists (select name from sys.procedures ");
            a.Append(" where (name like '%sp_PurchaseVatReport%' ) ");
            a.Append(" ) ");
            a.Append(" begin ");
            a.Append(" drop proc sp_PurchaseVatReport   ");
            a.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(a.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        #endregion

        /// <summary>
        /// Builds the whole procedure text as a single batch and runs it. Success is logged through
        /// PostModifyLog with status 1 and "Success". A failure is caught, written to the console
        /// and logged with status 0 and the exception message, so this method never throws on a SQL
        /// error.
        /// </summary>
        public void PurchaseVatReport()
        {
            StringBuilder a = new StringBuilder();

            // Setting @firm to 0 matches every firm. Setting @pt_code to 0 matches every party
            // code found in ac_code; any other value matches only that code. The range check uses
            // BETWEEN, so both @init and @final are inclusive.
            a.Append("  create PROCEDURE sp_PurchaseVatReport @init datetime, @final datetime, @firm int, @pt_code int      ");
            a.Append("  as      ");
            a.Append("  declare @PURRETU_POST varchar(3)      ");
            a.Append("  select  @PURRETU_POST=value from config where item='PURRETU_POST'      ");
            // These give per-invoice quantity totals including free goods, later joined as the qty
            // column. The return totals are negated so that they subtract when the register is
            // summed.
            a.Append("  select inv_no, sum(qty+free) as qty into #temp_purcdet_qty from purcdet where ( DDATE between @init and @final )  group by inv_no      ");
            a.Append("  select inv_no, - sum(qty+free) as qty into #temp_pretdet_qty from pretdet where ( DDATE between @init and @final )  group by inv_no      ");
            // #temp holds one row per VAT-relevant purchase line. pc is the line's share of its
            // invoice's gross qty*i_price: for example, lines of 600 and 400 on an invoice give pc
            // values of 0.6 and 0.4.
            a.Append("  select c.salestype, a.INV_NO, C.CC_INC, (qty*i_price) / b.amt as pc, cnt, qty, free, i_price, cc1, disc, discamt,      ");
            a.Append("  case when a.vat>0 then      ");
            a.Append("   case when cnt>1 then      ");
            a.Append("    ( (qty*i_price) )       ");
            a.Append("   else      ");
            a.Append("    ((qty*i_price)   )      ");
            a.Append("   end      ");
            a.Append("   + ((free*i_price*cc1/100)) +       ");
            a.Append("   case when c.CC_INC=1 then      ");
            a.Append("    (qty*i_price*cc1/100)      ");
            a.Append("   else      ");
            a.Append("    0      ");
            a.Append("   end      ");
            a.Append("  else       ");
            a.Append("   0      ");
            a.Append("  end      ");
            a.Append("  as VatAmt,      ");
            // Taxable is line gross minus scheme minus the line discount, plus charges on free
            // goods and on paid goods (the latter only when CC_INC is 1). When the invoice has one
            // distinct disc (cnt=1), the header DISCOUNT plus rd is spread by line share. For
            // example, with DISCOUNT 50, rd 0 and amt 1000, a 600 line loses 30. When cnt>1, the
            // line's own disc percent is used instead and only rd is spread. Lines whose vat is
            // not positive get 0 for both Taxable and VatAmt.
            a.Append("  case when a.vat>0 then      ");
            a.Append("   (qty*i_price)-isnull(a.scheme,0) -       ");
            a.Append("   case when cnt>1 then      ");
            a.Append("    ");
            a.Append("    ( (qty*i_price*disc/100) )      ");
            a.Append("   else 0 end      ");
            a.Append("      ");
            a.Append("   - (( ( case when cnt>1 then 0 else  c.DISCOUNT end +isnull(c.rd,0))*((qty*i_price) / b.amt ) ) )      ");
            a.Append("     ");
            a.Append("   + ((free*i_price*cc1/100)) +       ");
            a.Append("   case when c.CC_INC=1 then      ");
            a.Append("    (qty*i_price*cc1/100)      ");
            a.Append("   else      ");
            a.Append("    0       ");
            a.Append("   end      ");
            a.Append("  else 0 end      ");
            a.Append("  as Taxable      ");
            a.Append("  into #temp       ");
            a.Append("  from purcdet a       ");
            a.Append("  left join PURCH c on a.INV_NO=c.INV_NO      ");
            a.Append("  left join      ");
            // b totals every PURCDET row of the invoice, with no date filter, to get cnt (distinct
            // disc rates) and amt (the divisor for pc). The b.amt>0 condition drops invoices whose
            // gross is not positive.
            a.Append("  (select inv_no, COUNT(distinct disc) as cnt, SUM(qty*i_price) as amt from PURCDET group by INV_NO ) b      ");
            a.Append("  on a.INV_NO=b.INV_NO      ");
            a.Append("  where b.amt>0      ");
            a.Append("  and ( a.DDATE between @init and @final ) and a.FIRM= case when @firm=0 then a.firm else @firm end  and c.salestype='PU'      ");
            // The subquery returns every ac_code when @pt_code is 0, and otherwise returns
            // @pt_code once for each ac_code row, so the IN test matches just that code.
            a.Append("  and a.pt_code in (select case when @pt_code=0 then ac_code else @pt_code end from ac_code )      ");

           

            // #temp_purch has one row per purchase header of type PU, NP, NE or NF. Taxable_Amount
            // is the sum of #temp's line Taxable values plus vatable_amt for NP, NE and NF; it is
            // 0 when no lines qualify. NonTaxable is net-of-discount amount minus Taxable_Amount
            // plus adjust, so TotalSales always equals NonTaxable + Taxable_Amount. For example,
            // amount 1000, discount 50 and taxable 600 give NonTaxable 350 and TotalSales 950.
            a.Append("  select a.salestype, c.Bs_Date, a.bill_no, a.Inv_No,      ");
            a.Append("  a.PT_CODE, e.PARTICULAR , e.REG_NO,      ");
            a.Append("  a.Amount+a.CC_CHARGE+a.CC_FREE as amount, a.Discount+isnull(a.scheme,0)+isnull(a.rd,0) as Discount,       ");
            a.Append("  (a.Amount+a.CC_CHARGE+a.CC_FREE) - a.discount - isnull(a.scheme,0) - isnull(a.rd,0)+isnull(a.adjust,0)  as TotalSales,      ");
            a.Append("  ( (a.Amount+a.CC_CHARGE+a.CC_FREE) - a.discount - isnull(a.scheme,0) - isnull(a.rd,0) ) - isnull(F.Taxable_AMOUNT,0) - ( case when a.salestype IN (  'NP', 'NE', 'NF'   ) then a.vatable_amt else 0 end  )  +isnull(a.adjust,0) as NonTaxable,       ");

            a.Append("     ");
            // Net adds vat and free_vat to TotalSales. total_purchase repeats the same expression.
            a.Append("  isnull(F.Taxable_Amount,0) + case when a.salestype IN (  'NP', 'NE', 'NF'   ) then a.vatable_amt else 0 end as  Taxable_Amount , a.Vat+isnull(a.free_vat,0) as vat, a.adjust,      ");
            a.Append("  a.AMOUNT+a.CC_CHARGE+a.CC_FREE-a.discount-isnull(a.scheme,0)-isnull(a.rd,0)+a.vat+isnull(a.free_vat,0)+isnull(a.adjust,0) as Net,       ");
            a.Append("  a.AMOUNT+a.CC_CHARGE+a.CC_FREE-a.discount-isnull(a.scheme,0)-isnull(a.rd,0)+a.vat+isnull(a.free_vat,0)+isnull(a.adjust,0) as total_purchase, isnull(g.qty,0) as qty      ");
            a.Append("  into #temp_purch      ");
            a.Append("  from purch a      ");
            a.Append("  left join CALENDAR c on a.DDATE=c.AD_DATE       ");
            a.Append("  left join ac_code e on a.pt_code=e.ac_code      ");
            a.Append("  LEFT JOIN      ");
            a.Append("  ( select inv_no, SUM(taxable) as Taxable_AMOUNT, SUM(VatAmt) AS VATAMT from #temp  group by inv_no )F       ");
            a.Append("  ON A.INV_NO=F.INV_NO      ");
            a.Append("  left join (select inv_no, qty from #temp_purcdet_qty  ) g on a.inv_no=g.inv_no      ");
            a.Append("  where ( a.DDATE between @init and @final ) and a.FIRM= case when @firm=0 then a.firm else @firm end and a.salestype IN ( 'PU', 'NP', 'NE', 'NF'   )      ");
            a.Append("  and a.pt_code in (select case when @pt_code=0 then ac_code else @pt_code end from ac_code )      ");

            // #temp1 repeats the #temp calculation for return lines from pretdet/purretu, using
            // rate and cc in place of i_price and cc1. Two differences: the free-goods charge is
            // left out when type is 'Expr', and there is no salestype filter on the return header.
            a.Append("  select c.salestype, a.INV_NO, C.CC_INC, (qty*rate) / b.amt as pc, cnt, qty, free, rate, cc, disc, discamt,       ");
            a.Append("  case when a.vat>0 then      ");
            a.Append("   case when cnt>1 then       ");
            a.Append("    ( (qty*rate) )      ");
            a.Append("   else      ");
            a.Append("    ((qty*rate)   )       ");
            a.Append("   end      ");
            a.Append("   + ((free*rate*cc/100)) +      ");
            a.Append("   case when c.CC_INC=1 then      ");
            a.Append("    (qty*rate*cc/100)      ");
            a.Append("   else      ");
            a.Append("    0       ");
            a.Append("   end      ");
            a.Append("  else      ");
            a.Append("   0      ");
            a.Append("  end      ");
            a.Append("  as VatAmt,      ");
            a.Append("  case when a.vat>0 then       ");
            a.Append("   (qty*rate)-isnull(a.scheme,0) -       ");
            a.Append("   case when cnt>1 then      ");
            a.Append("     ");
            a.Append("    ( (qty*rate*disc/100) )      ");
            a.Append("   else 0 end       ");
            a.Append("     ");
            a.Append("   - (( ( case when cnt>1 then 0 else  c.DISCOUNT end +c.rd)*((qty*rate) / b.amt ) ) )      ");
            a.Append("      ");
            a.Append("   + (case when type='Expr' then 0 else (free*rate*cc/100) end ) +      ");
            a.Append("   case when c.CC_INC=1 then      ");
            a.Append("    (qty*rate*cc/100)      ");
            a.Append("   else      ");
            a.Append("    0      ");
            a.Append("   end      ");
            a.Append("  else 0 end       ");
            a.Append("  as Taxable      ");
            a.Append("  into #temp1       ");
            a.Append("  from pretdet a      ");
            a.Append("  left join purretu c on a.INV_NO=c.INV_NO       ");
            a.Append("  left join      ");
            a.Append("  (select inv_no, COUNT(distinct disc) as cnt, SUM(qty*rate) as amt from pretdet group by INV_NO ) b       ");
            a.Append("  on a.INV_NO=b.INV_NO      ");
            a.Append("  where b.amt>0       ");
            a.Append("  and ( a.DDATE between @init and @final ) and a.FIRM= case when @firm=0  then a.firm else @firm end       ");
            a.Append("  and a.pt_code in (select case when @pt_code=0 then ac_code else @pt_code end from ac_code )      ");

  

            // Return rows are the negation of the purchase-side formulas, with adjust left
            // positive. For a 'PS' return with positive vat, the whole amount is treated as
            // taxable instead of the sum from #temp1. Only posted returns of type PR, PS or blank
            // (including NULL), with bulk_issue 0 or NULL, are included.
            a.Append("  select a.salestype, c.Bs_Date, a.bill_no, a.Inv_No,      ");
            a.Append("  a.PT_CODE, e.PARTICULAR ,  e.REG_NO,       ");
            a.Append("  -(a.Amount+a.CC_CHARGE+a.CC_FREE) as amount, -(a.Discount+a.scheme+a.rd) as Discount,       ");
            a.Append("  -( (a.Amount+a.CC_CHARGE+a.CC_FREE+ISNULL(A.freight,0) ) - a.discount - a.scheme - a.rd -isnull(a.adjust,0) ) as TotalSales,      ");
            a.Append("  -( ( (a.Amount+a.CC_CHARGE+a.CC_FREE) - a.discount - isnull(a.scheme,0) - isnull(a.rd,0) - isnull(a.adjust,0)  ) - case when salestype='PS' AND a.vat>0 then a.amount else  isnull(F.Taxable_AMOUNT,0) end ) as NonTaxable,      ");
            a.Append("      ");
            a.Append("  -case when salestype='PS' and a.vat>0 then a.amount else  isnull(F.Taxable_AMOUNT,0) end  as Taxable_Amount, -(a.Vat+isnull(a.free_vat,0)) as Vat, + isnull(a.adjust,0) as adjust,      ");
            a.Append("   -( a.AMOUNT+a.CC_CHARGE+a.CC_FREE-a.discount-a.scheme-isnull(a.extra,0)-a.rd+a.vat+isnull(a.free_vat,0)+isnull(a.freight,0) -isnull(a.adjust,0)) as Net,       ");
            a.Append("   -( a.AMOUNT+a.CC_CHARGE+a.CC_FREE-a.discount-a.scheme-isnull(a.extra,0)-a.rd+a.vat+isnull(a.free_vat,0)+isnull(a.freight,0) -isnull(a.adjust,0)) as total_purchase, isnull(g.qty,0) as qty      ");
            a.Append("  into #temp_purretu      ");
            a.Append("  from purretu a      ");
            a.Append("  left join CALENDAR c on a.DDATE=c.AD_DATE       ");
            a.Append("  left join ac_code e on a.pt_code=e.ac_code      ");
            a.Append("  LEFT JOIN      ");
            a.Append("  ( select inv_no, SUM(taxable) as Taxable_AMOUNT, SUM(VatAmt) AS VATAMT from #temp1  group by inv_no )F       ");
            a.Append("  ON A.INV_NO=F.INV_NO      ");
            a.Append("  left join (select inv_no, qty from #temp_pretdet_qty  ) g on a.inv_no=g.inv_no      ");
            a.Append("  where  isnull(a.posted,0)=1 and   ( a.DDATE between @init and @final ) and a.FIRM= case when @firm=0 then a.firm else @firm end and isnull(a.salestype,'') in ( '', 'PR', 'PS'  ) and isnull(a.bulk_issue,0)=0       ");
            a.Append("  and a.pt_code in (select case when @pt_code=0 then ac_code else @pt_code end from ac_code )      ");
            // UNION ALL matches columns by position, so #temp_purch and #temp_purretu must keep
            // the same column count and order. Rows are sorted by Bikram Sambat date and then by
            // invoice.
            a.Append("  select 'Purchase' as type, *  from #temp_purch       ");
            a.Append("  union all      ");
            a.Append("  select 'Purchase Return' as type, * from #temp_purretu       ");
            a.Append("  order by BS_DATE, INV_NO      ");
         
            try
            {
                DapperHelper.ExecuteSqlStatement(a.ToString());
                SharedModify.PostModifyLog("sp_PurchaseVatReport", 1, "Success", "api/PurchaseVatReport", 800);
            }

            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PurchaseVatReport", 0, ex.Message, "api/PurchaseVatReport", 800);
            }
        }

    }
}
