/*
 * Installs the SQL Server procedure sp_PrintMRN, which returns the printable lines of one purchase
 * invoice from purcdet, each combined with its purch header. DropProc removes any existing copy
 * and must run before PrintMRN, because CREATE PROC fails while a procedure of that name exists.
 * Both methods send their SQL through DapperHelper.ExecuteSqlStatement. The procedure builds two
 * CTEs and joins them: one per item line, with margin and price-change flags, and one for the
 * invoice header, with totals and user names. Only the create step reports its outcome to
 * SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment
{
    public class PrintMrnModify
    {
        /// <summary>
        /// Checks sys.procedures before dropping, so the statement also succeeds where the
        /// procedure was never installed. A failure is only written to the console, so the caller
        /// cannot tell whether the drop happened.
        /// </summary>
        public void DropProc()
        {
            StringBuilder str = new StringBuilder();

            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_PrintMRN%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc sp_PrintMRN   ");
            str.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Builds the CREATE PROC script and executes it. The server only stores the procedure
        /// here; its queries run later, when sp_PrintMRN is called with an invoice number of up to
        /// 11 characters.
        /// </summary>
        public void PrintMRN()
        {
            StringBuilder str = new StringBuilder();

            str.Append(" create  proc sp_PrintMRN @mrnNo varchar(11) ");
            str.Append(" as ");
            str.Append(" begin ");
            // An invoice number with no purcdet line raises a severity 16 error naming the number,
            // instead of returning an empty result, and the rest of the body is skipped.
            str.Append(" if not exists (select 1 from purcdet where INV_NO = @mrnNo) ");
            str.Append(" begin ");
            str.Append(" raiserror('Invalid Invoice No. %s', 16, 1, @mrnNo) with nowait; ");
            str.Append(" end ");
            str.Append(" else ");
            str.Append(" begin ");
            str.Append(" with productDetails as ( ");
            str.Append(" select  ");
            str.Append("   a.*,  ");
            str.Append("   b.prodname,  ");
            str.Append("   b.unit,  ");
            // Margin is the percent markup of s_price over landed cost. Cost is i_price, plus cc
            // percent when the header's cc_inc is not 0, plus VAT on that sum; VAT is left out
            // when the VATABLE config value is 'YES' or vat_inc is 0. Example: i_price 100, cc 10,
            // vat 13, both flags on and VATABLE not 'YES' give cost 110 + 14.3 = 124.3. With
            // s_price 150, dbo.safedivide receives 25.7 and 124.3, which comes to about 20.68
            // percent.
            str.Append("   100 * dbo.safedivide ( ");
            str.Append("     ( ");
            str.Append("       ( ");
            str.Append("         a.s_price -( ");
            str.Append("           ( ");
            str.Append("             a.i_price + case when c.cc_inc = 0 then 0 else (a.i_price * a.cc / 100) end + ( ");
            str.Append("               ( ");
            str.Append("                 (a.i_price) + case when c.cc_inc = 0 then 0 else (a.i_price * a.cc / 100) end ");
            str.Append("               ) * case when d.value = 'YES' then 0 else case when c.vat_inc = 0 then 0 else a.vat end end / 100 ");
            str.Append("             ) ");
            str.Append("           ) ");
            str.Append("         ) ");
            str.Append("       ) ");
            str.Append("     ),  ");
            str.Append("     ( ");
            str.Append("       ( ");
            str.Append("         a.i_price + case when c.cc_inc = 0 then 0 else (a.i_price * a.cc / 100) end +( ");
            str.Append("           ( ");
            str.Append("             (a.i_price)+ case when c.cc_inc = 0 then 0 else (a.i_price * a.cc / 100) end ");
            str.Append("           ) * case when d.value = 'YES' then 0 else case when c.vat_inc = 0 then 0 else a.vat end end / 100 ");
            str.Append("         ) ");
            str.Append("       ) ");
            str.Append("     ) ");
            str.Append("   ) as Margin,  ");
            str.Append("   c.billtime,  ");
            // Each flag compares the previous purchase value with this line: 'H' when the value
            // rose and 'L' when it fell. It is an empty string when the values are equal or either
            // side is NULL, because a NULL comparison is not true and falls through to the else
            // branch.
            str.Append("   case when a.prev_s_price < a.s_price then 'H' else case when a.prev_s_price > a.s_price then 'L' else '' end end as s_price_flag,  ");
            str.Append("   case when a.prev_i_price < a.i_price then 'H' else case when a.prev_i_price > a.i_price then 'L' else '' end end as i_price_flag,  ");
            str.Append("   case when a.prev_mrp < a.mrp then 'H' else case when a.prev_mrp > a.mrp then 'L' else '' end end as mrp_flag,  ");
            str.Append("   case when a.prev_disc < a.disc then 'H' else case when a.prev_disc > a.disc then 'L' else '' end end as disc_flag,  ");
            // The free flag compares prev_free with dbo.safeDivide of the product's total free
            // over its total qty on this invoice, taken from subquery e, with missing sums counted
            // as 0. For example, qty 10 and free 2 across a product's lines compare against 0.2.
            str.Append("   case when a.prev_free < dbo.safeDivide( ");
            str.Append("     isnull(e.free, 0),  ");
            str.Append("     isnull(e.qty, 0) ");
            str.Append("   ) then 'H' else case when a.prev_free > dbo.safeDivide( ");
            str.Append("     isnull(e.free, 0),  ");
            str.Append("     isnull(e.qty, 0) ");
            str.Append("   ) then 'L' else '' end end as free_flag  ");
            str.Append(" FROM  ");
            str.Append("   PURCDET a  ");
            str.Append("   left join drug b on a.md_code = b.md_code  ");
            str.Append("   left join purch c on a.inv_no = c.inv_no  ");
            // Subquery e sums qty and free per md_code over the whole invoice, so a product
            // entered on several lines is flagged on its combined quantities.
            str.Append("   left join ( ");
            str.Append("     select  ");
            str.Append("       md_code,  ");
            str.Append("       SUM(qty) as qty,  ");
            str.Append("       SUM(free) as free  ");
            str.Append("     from  ");
            str.Append("       purcdet  ");
            str.Append("     where  ");
            str.Append("       inv_no = @mrnNo ");
            str.Append("     group by  ");
            str.Append("       md_code ");
            str.Append("   ) e on a.md_code = e.md_code,  ");
            // D is joined with a comma, which is a cross join. If config has no row matching
            // 'VATABLE', productDetails returns no rows at all, and each extra matching row
            // repeats every line.
            str.Append("   ( ");
            str.Append("     select  ");
            str.Append("       value  ");
            str.Append("     from  ");
            str.Append("       config  ");
            str.Append("     where  ");
            str.Append("       item like 'VATABLE' ");
            str.Append("   ) D  ");
            str.Append(" where  ");
            str.Append("   a.inv_no = @mrnNo ");
            str.Append("   ), ");
            str.Append("   details as ( ");
            // issue_username comes from a bulk-issue sales row whose inv_no equals this purchase's
            // bill_no. requisition_username comes from the requisition_form row reached through
            // that sale's ord_no.
            str.Append("   select g.username as issue_username, h. username as requisition_username, a.vat+a.FREE_VAT as vatamt, a.*, b.particular, e.particular as SubDept, ");
            str.Append(" a.amount+a.excise as Total, ");
            // Net is amount plus cc_charge, cc_free, excise, VAT, adjust, vatadjust and FREE_VAT,
            // less discount, scheme, rd and extra; NULLs in the isnull-wrapped columns count as 0.
            str.Append(" a.amount+a.cc_charge+a.cc_free+a.excise-a.DISCOUNT+a.VAT+a.adjust+isnull(a.vatadjust,0)- ");
            str.Append(" isnull(a.scheme,0)-isnull(a.rd,0)-isnull(extra,0)+isnull(a.FREE_VAT,0) as Net, ");
            str.Append(" c.bs_date, ");
            str.Append(" d.bs_date as bs_billdate, ");
            str.Append(" f.username, ");
            // TDS is tds percent of amount plus excise and CC charges, less discount and tds_vat,
            // cast to 2 decimals. For example, amount 1000, discount 50, other terms 0 and tds 1.5
            // give 14.25.
            str.Append(" CAST( ( (A.Amount+A.Excise+A.CC_CHARGE+A.CC_FREE-A.Discount-A.tds_vat)*A.tds/100 ) AS NUMERIC(12,2)) as tds_amount ");
            str.Append(" from  purch a left join ac_code b on a.pt_code=b.ac_code ");
            str.Append(" left join calendar c on a.ddate=c.ad_date ");
            str.Append(" left join calendar d on a.bill_date=d.ad_date ");
            str.Append(" left join sb_code e on b.sb_code=e.sb_code ");
            str.Append(" left join userlist f on a.[user]=f.userid ");
            str.Append(" left join ");
            str.Append(" ( ");
            str.Append(" select inv_no, ord_no, b.username From sales a ");
            str.Append(" left join userlist b on a.[user]=b.userid ");
            str.Append(" where a.bulk_issue=1 ");
            str.Append(" ) g on G.inv_no=A.bill_no ");
            str.Append("  ");
            str.Append(" left join  ");
            str.Append(" ( select a.userid,b.username, a.inv_no  from requisition_form a  ");
            // Grouping by userid, username and inv_no gives one row per requesting user for a
            // requisition, not one per form line.
            str.Append(" left join userlist b on a.userid=b.userid group by a.userid, b.username,a.inv_no ) h on g.ord_no=h.inv_no ");
            str.Append(" where a.inv_no=@mrnNo ");
            str.Append("   ) ");
            str.Append("  ");
            // Aliases such as cc_inc_, excise_ and scheme_ keep the header values apart from the
            // item columns p.cc_inc, p.EXCISE and p.scheme in the combined row. Currency_ToWords
            // spells out the net total.
            str.Append("   select d.vatamt, d.fy, d.inv_no, d.cc_inc as cc_inc_, d.vat_inc, d.mrn, d.bill_no, d.bill_date as bill_date_, d.amount, d.discount, d.net, dbo.Currency_ToWords(d.net) as netinwords ,d.vat as details_vat, d.freight, d.excise as excise_, d.cc_charge, d.cc_free, d.billtime, d.remarks, d.nctrade, d.ncbill, d.adjust, d.purchcomp, d.discccon, d.discon, d.cash, d.tran_type, d.rd, d.freight_amt, d.scheme as scheme_, d.extra, d.salestype, d.vatadjust, d.vatable_amt, d.nonvatable_amt, d.vat_free_prod, d.particular, d.subdept, d.bs_date, d.bs_billdate, d.username, d.tds_amount, ");
            str.Append("   p.SN, p.DDATE, p.FREE, p.BATCH, p.EXP_DATE, p.QTY, p.RATE, p.I_PRICE, p.C_PRICE, p.S_PRICE, p.EXCISE, p.MRP, p.VAT, p.CC, p.DISC, p.DISCAMT, p.[USER], p.ONMINQ, p.BONUS, p.xchange, p.wsunit, p.store, p.ic_price, p.cc1, p.mrp_ic_nc, p.barcode, p.barqty, p.t_price, p.scheme, p.[bulk], p.true_c_price, p.prev_i_price, p.prev_s_price, p.prev_mrp, p.prev_free, p.prev_disc, p.prev_inv_no, p.order_qty, p.e_price, p.vatable_, p.pc_, p.purch_amount_, p.extra_, p.rd_, p.discount_, p.freight_, p.vat_adjust_, p.vat_free_, p.adjust_, p.calculate_cprice, p.cc_inc, p.calculate_price_correct, p.vat_, p.cc_free_, p.cc_charge_, p.website_update, p.vat_Free, p.new_cc_charge, p.new_cc_Free, p.new_excise, p.new_extra, p.new_disc, p.new_rd, p.new_freight, p.new_scheme, p.new_vat, p.new_vatadjust, p.new_vat_Free, p.new_adjust, p.new_pc, p.prodname, p.unit, p.Margin, p.s_price_flag, p.i_price_flag, p.mrp_flag, p.disc_flag, p.free_flag ");
            // The join on INV_NO repeats the header on every item line, and ordering by sn keeps
            // the printed lines in entry order.
            str.Append("   from productDetails p join details d on p.INV_NO = d.INV_NO order by p.sn ");
            str.Append(" end ");
            str.Append(" end ");
            str.Append("  ");

            try
            {
                // Both outcomes go to PostModifyLog, with status 1 and "Success" or status 0 and
                // the exception message, so a failed create does not throw to the caller.
                DapperHelper.ExecuteSqlStatement(str.ToString());
                SharedModify.PostModifyLog("sp_PrintMRN", 1, "Success", "api/PrintMRN", 841);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PrintMRN", 0, ex.Message, "api/PrintMRN", 841);
            }
        }

    }
}
