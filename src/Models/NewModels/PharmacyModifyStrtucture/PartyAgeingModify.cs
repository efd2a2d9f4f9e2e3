/*
 * Installs a SQL Server stored procedure that builds a party ageing report of open balances.
 * DropProc removes any existing procedure and must run before PartyAgeingGet, because CREATE
 * PROCEDURE fails when the name is already taken. PartyAgeingGet sends the whole procedure text as
 * one statement and records the outcome through SharedModify.PostModifyLog. When the procedure
 * runs, it collects unsettled documents per party into the work table tSuperAgeing1 and splits
 * each amount into four age buckets with a running balance. It then lays out headings, details and
 * totals in tSuperAgeings1 and returns that table in report order.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture
{
    /// <summary>
    /// Holds no state; each method builds its SQL in a local StringBuilder, so the two methods
    /// share only the database procedure they act on.
    /// </summary>
    public class PartyAgeingModify
    {
        /// <summary>
        /// Drops sp_PartyAgeings when sys.procedures holds a name containing that text. Errors are
        /// only written to the console and not rethrown, so a failed drop shows up later as a
        /// CREATE failure in PartyAgeingGet.
        /// </summary>
        public void DropProc()
        {

            StringBuilder sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_PartyAgeings%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_PartyAgeings   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

        }

        public void PartyAgeingGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  CREATE  procedure sp_PartyAgeings @limit1 int, @limit2 int, @limit3 int,@pt_code int  ");
            sb.Append("  as  ");
            sb.Append("  begin  ");
            // With XACT_ABORT on, a runtime error rolls back the whole transaction, which also
            // releases the transaction-owned application lock taken next, so a failed run does not
            // leave the lock held.
            sb.Append("   set xact_abort on  ");
            sb.Append("   begin tran  ");
            sb.Append("   exec sp_getapplock @Resource='sp_PartyAgeings', @LockMode='Exclusive', @LockOwner='Transaction'  ");
            // tSuperAgeing1 is a real table, not a temp table, so it is shared by every caller.
            // Each run drops and rebuilds it, so runs hold an exclusive application lock and
            // execute one at a time.
            sb.Append("   IF EXISTS(SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES   ");
            sb.Append("   WHERE TABLE_NAME = 'tSuperAgeing1')  ");
            sb.Append("   DROP TABLE tSuperAgeing1  ");
            sb.Append("    ");
            sb.Append("    ");
            sb.Append("     ");
            sb.Append("   declare @expired_stock_date datetime   ");
            sb.Append("   select @expired_stock_date=ISNULL(value,'2000/01/01' ) from config where item='EXPIRED_STOCK_DATE'    ");
            // Serial 1, type SL: sales documents, where net is the invoice total (amount plus
            // freight, VAT and charges, less discount, claim, rd, scheme, extra and roundoff)
            // minus what was paid. Age counts days from tran_date to the current date. The limit
            // and Total columns start as 0 cast to numeric(12,2), so SELECT INTO creates them with
            // that type for the later updates.
            sb.Append("   select 1 as serial,  'SL' as type, a.pt_code, d.particular+','+ISNULL(d.address,'')+', '+ISNULL(d.reg_no,'')+', Tel:'+ISNULL(d.telephone,'') as particular, a.comp_code, a.ddate, b.bs_date, a.tran_date, e.bs_date as bs_tran_date,  a.inv_no,   ");
            sb.Append("   (a.amount+a.freight-a.discount-a.claim-a.rd-a.scheme-a.extra+a.vat+isnull(a.vat_free,0)+isnull(a.cc_charge,0)+isnull(a.cc_free,0)-isnull(a.roundoff,0)-ISNULL(A.PAID,0) ) as net ,   ");
            sb.Append("   datediff( day, a.tran_date, getdate() ) as Age, a.note, c.compname+' '+isnull(f.division_name,'') as compname, cast( 0 as numeric(12,2)) as limit1, cast( 0 as numeric(12,2))  as limit2,   ");
            sb.Append("   cast( 0 as numeric(12,2))  as limit3, cast( 0 as numeric(12,2))  as limit4, cast( 0 as numeric(12,2))  as Total   ");
            sb.Append("   into tSuperAgeing1  ");
            sb.Append("   from sales a   ");
            sb.Append("   left join calendar b on a.ddate=b.ad_date   ");
            sb.Append("   left join cmplist c on a.comp_code=c.compcode   ");
            sb.Append("   left join ac_code d on a.pt_code=d.ac_code   ");
            sb.Append("   left join calendar e on a.tran_date=e.ad_date   ");
            sb.Append("   left join product_division f on a.div_id=f.div_id   ");
            // Only firm 1 documents whose total and paid amount differ after rounding to two
            // decimals are kept, so fully settled invoices drop out; SC sales are left out
            // entirely.
            sb.Append("   where a.salestype not in ('SC') and a.firm=1 and   ");
            sb.Append("   cast( (a.amount+a.freight-a.discount-a.claim-a.rd-a.scheme-a.extra+a.vat+isnull(a.vat_free,0)+isnull(a.cc_charge,0)+isnull(a.cc_free,0)-isnull(a.roundoff,0) )   ");
            sb.Append("   as numeric(12,2))<>cast(a.paid as numeric(12,2))   ");
            // Passing @pt_code = 0 makes the CASE yield the row's own code, so the test passes for
            // every party with a code; any other value limits the report to that party. Every
            // branch below repeats this filter.
            sb.Append("     and a.pt_code=case when @pt_Code= 0 then a.pt_code else @pt_code end  ");
            sb.Append("   union all   ");
            // Serial 2, type DR: debit notes add to the balance as amount minus paid, aged from
            // ddate, which also fills tran_date.
            sb.Append("   select 2 as serial,  'DR' as type, a.pt_code, d.particular+','+ISNULL(d.address,'')+', '+ISNULL(d.reg_no,'')+', Tel:'+ISNULL(d.telephone,'') as particular,   ");
            sb.Append("   a.comp_code, a.ddate, b.bs_date, a.ddate as tran_date, b.bs_date as bs_tran_date,  a.dr_no as inv_no,   ");
            sb.Append("   a.amount-a.paid as net,   ");
            sb.Append("   datediff( day, a.ddate, getdate() ) as Age, isnull(a.ref_no,'') as note, c.compname+' '+isnull(f.division_name,'') as compname , cast( 0 as numeric(12,2)) as limit1, cast( 0 as numeric(12,2))  as limit2,   ");
            sb.Append("   cast( 0 as numeric(12,2))  as limit3, cast( 0 as numeric(12,2))  as limit4, cast( 0 as numeric(12,2))  as Total    ");
            sb.Append("   from drnote a   ");
            sb.Append("   left join calendar b on a.ddate=b.ad_date   ");
            sb.Append("   left join cmplist c on a.comp_code=c.compcode   ");
            sb.Append("   left join ac_code d on a.pt_code=d.ac_code   ");
            sb.Append("   left join product_division f on a.div_id=f.div_id   ");
            sb.Append("   where cast( (a.amount) as numeric(12,2))<>cast( a.paid as numeric(12,2)) and a.firm=1  ");
            sb.Append("  and a.pt_code=case when @pt_Code= 0 then a.pt_code else @pt_code end  ");
            sb.Append("   union all   ");
            // Serial 3, type CR: credit notes are negated so they reduce the party balance; this
            // branch takes crnote rows except sales types VR, YD and CR.
            sb.Append("   select 3 as serial,  'CR' as type, a.pt_code, d.particular+','+ISNULL(d.address,'')+', '+ISNULL(d.reg_no,'')+', Tel:'+ISNULL(d.telephone,'') as   ");
            sb.Append("   particular, a.comp_code, a.ddate, b.bs_date,  a.ddate as tran_date, b.bs_date as bs_tran_date,  a.cr_no as inv_no,   ");
            sb.Append("   -(a.amount-a.discount-(a.rd+a.claim+a.extra)-a.scheme+a.vat+isnull(a.vat_free,0)+a.cc_charge+a.cc_free-isnull(a.roundoff,0) -a.paid ) as Net,   ");
            sb.Append("   datediff( day, a.ddate, getdate() ) as Age, '' as note, c.compname+' '+isnull(f.division_name,'') as compname,  cast( 0 as numeric(12,2)) as limit1, cast( 0 as numeric(12,2))  as limit2,   ");
            sb.Append("    cast( 0 as numeric(12,2))  as limit3, cast( 0 as numeric(12,2))  as limit4, cast( 0 as numeric(12,2))  as Total    ");
            sb.Append("   from crnote a   ");
            sb.Append("   left join calendar b on a.ddate=b.ad_date   ");
            sb.Append("   left join cmplist c on a.comp_code=c.compcode   ");
            sb.Append("   left join ac_code d on a.pt_code=d.ac_code   ");
            sb.Append("   left join product_division f on a.div_id=f.div_id   ");
            sb.Append("   where a.salestype not in ('VR', 'YD', 'CR' ) and   ");
            sb.Append("   cast( ( a.amount-a.discount-a.scheme+a.vat+isnull(a.vat_free,0)+a.cc_charge+a.cc_free-isnull(a.roundoff,0) ) as numeric(12,2))<>cast( a.paid as numeric(12,2))   ");
            sb.Append("   and a.firm=1  ");
            sb.Append("  and a.pt_code=case when @pt_Code= 0 then a.pt_code else @pt_code end  ");
            sb.Append("   union all   ");
            // A second serial 3 CR branch reads creditnote with the same net formula but keeps
            // only sales type CR, so both tables feed one CR section.
            sb.Append("   select 3 as serial,  'CR' as type, a.pt_code, d.particular+','+ISNULL(d.address,'')+', '+ISNULL(d.reg_no,'')+', Tel:'+ISNULL(d.telephone,'') as   ");
            sb.Append("   particular, a.comp_code, a.ddate, b.bs_date,  a.ddate as tran_date, b.bs_date as bs_tran_date,  a.cr_no as inv_no,   ");
            sb.Append("   -(a.amount-a.discount-(a.rd+a.claim+a.extra)-a.scheme+a.vat+isnull(a.vat_free,0)+a.cc_charge+a.cc_free-isnull(a.roundoff,0) -a.paid ) as Net,   ");
            sb.Append("   datediff( day, a.ddate, getdate() ) as Age, '' as note, c.compname+' '+isnull(f.division_name,'') as compname,  cast( 0 as numeric(12,2)) as limit1, cast( 0 as numeric(12,2))  as limit2,   ");
            sb.Append("    cast( 0 as numeric(12,2))  as limit3, cast( 0 as numeric(12,2))  as limit4, cast( 0 as numeric(12,2))  as Total    ");
            sb.Append("   from creditnote a   ");
            sb.Append("   left join calendar b on a.ddate=b.ad_date   ");
            sb.Append("   left join cmplist c on a.comp_code=c.compcode   ");
            sb.Append("   left join ac_code d on a.pt_code=d.ac_code   ");
            sb.Append("   left join product_division f on a.div_id=f.div_id   ");
            sb.Append("   where a.salestype  in ('CR' ) and cast( ( a.amount-a.discount-a.scheme+a.vat+isnull(a.vat_free,0)+a.cc_charge+a.cc_free-isnull(a.roundoff,0) )   ");
            sb.Append("   as numeric(12,2))<>cast( a.paid as numeric(12,2)) and a.firm=1  ");
            sb.Append("  and a.pt_code=case when @pt_Code= 0 then a.pt_code else @pt_code end  ");
            sb.Append("   union all   ");
            // Serial 4, type DF: drafts are negated as received amounts, net = -(amount - paid);
            // an amount of 500 with 200 paid gives -300.
            sb.Append("   select 4 as serial,  'DF' as type, a.pt_code, d.particular+','+ISNULL(d.address,'')+', '+ISNULL(d.reg_no,'')+', Tel:'+ISNULL(d.telephone,'') as particular,   ");
            sb.Append("   a.comp_code, a.ddate, b.bs_date,  a.ddate as tran_date, b.bs_date as bs_tran_date,  a.df_no as inv_no,   ");
            sb.Append("   -( a.amount-a.paid) as net,   ");
            sb.Append("   datediff( day, a.ddate, getdate() ) as Age, '' as note, c.compname+' '+isnull(f.division_name,'') as compname, cast( 0 as numeric(12,2)) as limit1, cast( 0 as numeric(12,2))  as limit2,   ");
            sb.Append("   cast( 0 as numeric(12,2))  as limit3, cast( 0 as numeric(12,2))  as limit4, cast( 0 as numeric(12,2))  as Total    ");
            sb.Append("   from drafts a   ");
            sb.Append("   left join calendar b on a.ddate=b.ad_date   ");
            sb.Append("   left join cmplist c on a.comp_code=c.compcode   ");
            sb.Append("   left join ac_code d on a.pt_code=d.ac_code   ");
            sb.Append("   left join product_division f on a.div_id=f.div_id   ");
            sb.Append("   where cast( a.amount as numeric(12,2))<>cast( a.paid as numeric(12,2)) and  a.firm=1  ");
            sb.Append("  and a.pt_code=case when @pt_Code= 0 then a.pt_code else @pt_code end  ");
            sb.Append("   union all   ");
            // Serial 5, type RE: receipts count amount plus discount plus TDS (NULL as 0) as
            // cleared, less paid, negated; a receipt of 900 with 100 discount, no TDS and nothing
            // paid gives net -1000.
            sb.Append("   select 5 as serial,  'RE' as type, a.pt_code, d.particular+','+ISNULL(d.address,'')+', '+ISNULL(d.reg_no,'')+', Tel:'+ISNULL(d.telephone,'')  as particular,   ");
            sb.Append("   a.comp_code, a.ddate, b.bs_date,  a.ddate as tran_date, b.bs_date as bs_tran_date,  a.r_no as inv_no,   ");
            sb.Append("   -( (a.amount+a.discount+isnull(a.tds,0))-a.paid) as net,   ");
            sb.Append("   datediff( day, a.ddate, getdate() ) as Age, '' as note, c.compname+' '+isnull(f.division_name,'') as compname, cast( 0 as numeric(12,2)) as limit1, cast( 0 as numeric(12,2))  as limit2,   ");
            sb.Append("   cast( 0 as numeric(12,2))  as limit3, cast( 0 as numeric(12,2))  as limit4, cast( 0 as numeric(12,2))  as Total    ");
            sb.Append("   from rbook a   ");
            sb.Append("   left join calendar b on a.ddate=b.ad_date   ");
            sb.Append("   left join cmplist c on a.comp_code=c.compcode   ");
            sb.Append("   left join ac_code d on a.pt_code=d.ac_code   ");
            sb.Append("   left join product_division f on a.div_id=f.div_id   ");
            sb.Append("   where   ");
            sb.Append("   cast( a.amount+a.discount+isnull(a.tds,0) as numeric(12,2) )<>cast( a.paid as numeric(12,2)) and  a.firm=1  ");
            sb.Append("  and a.pt_code=case when @pt_Code= 0 then a.pt_code else @pt_code end  ");
            sb.Append("   union all   ");
            // Serial 6, type JV: lines of posted vouchers (vr_no found in jmaster with posted = 1)
            // whose account appears as a party in sales, crnote, drnote, rbook or drafts. Net is
            // debit minus credit; comp_code is 0 and compname a fixed placeholder because no
            // company is joined here.
            sb.Append("   select 6 as serial,  'JV' as type, a.ac_code as pt_code, d.particular+','+ISNULL(d.address,'')+', '+ISNULL(d.reg_no,'')+', Tel:'+ISNULL(d.telephone,'') as particular,   ");
            sb.Append("   0 as comp_code, a.ddate, b.bs_date,  a.ddate as tran_date, b.bs_date as bs_tran_date,  a.vr_no as inv_no,   ");
            sb.Append("   a.debit-a.credit as net,   ");
            sb.Append("   datediff( day, a.ddate, getdate() ) as Age, '' as note, '** N/A **' as compname , cast( 0 as numeric(12,2)) as limit1, cast( 0 as numeric(12,2))  as limit2,   ");
            sb.Append("   cast( 0 as numeric(12,2))  as limit3, cast( 0 as numeric(12,2))  as limit4, cast( 0 as numeric(12,2))  as Total    ");
            sb.Append("   from jbook a   ");
            sb.Append("   left join calendar b on a.ddate=b.ad_date   ");
            sb.Append("   left join ac_code d on a.ac_code=d.ac_code   ");
            sb.Append("   where a.vr_no in (select vr_no from jmaster where posted=1) and a.firm=1 and  ( a.ac_code in (select pt_code from sales where salestype not in ('SC')  )   ");
            sb.Append("   or a.ac_code in (select pt_code from crnote where salestype not in ('VR', 'YD'  ) )   ");
            sb.Append("   or a.ac_code in (select pt_code from drnote  )   ");
            sb.Append("   or a.ac_code in (select pt_code from rbook  )   ");
            sb.Append("   or a.ac_code in (select pt_code from drafts  )   ");
            sb.Append("   ) and a.ac_code=case when @pt_Code= 0 then a.ac_code else @pt_code end  ");
            // Rows are ordered by party, section, date and document number before the identity
            // column is added; the running total below treats sn as the row order within a party.
            sb.Append("   order by pt_code, serial, ddate, inv_no   ");
            sb.Append("    ");
            sb.Append("     ");
            // Adds sn as an identity column numbering the collected rows; the running-total update
            // keys on it.
            sb.Append("  alter table tSuperAgeing1 add sn int identity, tag bit default 0   ");
            sb.Append("    ");
            sb.Append("     ");
            // Each row's net is copied into one bucket by age: below @limit1, from @limit1 up to
            // @limit2, from @limit2 up to @limit3, and @limit3 or more. With limits 30, 60 and 90,
            // an age of 45 lands in limit2 and an age of 90 in limit4, while the other three
            // columns keep 0. The ranges assume ascending limits: if @limit2 <= @limit1, limit2
            // matches no row. A NULL age matches no update and stays out of every bucket.
            sb.Append("  update tSuperAgeing1 set limit1=net  ");
            sb.Append("  where age<@limit1  ");
            sb.Append("    ");
            sb.Append("  update tSuperAgeing1 set limit2=net  ");
            sb.Append("  where age>=@limit1 and age<@limit2  ");
            sb.Append("    ");
            sb.Append("    ");
            sb.Append("  update tSuperAgeing1 set limit3=net  ");
            sb.Append("  where age>=@limit2 and age<@limit3  ");
            sb.Append("    ");
            sb.Append("    ");
            sb.Append("  update tSuperAgeing1 set limit4=net  ");
            sb.Append("  where age>=@limit3  ");
            sb.Append("     ");
            // Total is a running balance per party: the sum of net over that party's rows with sn
            // up to the current one. For nets 100, -30 and 50 in sn order, Total becomes 100, 70
            // and 120. The correlated subquery rescans the party's rows for each row.
            sb.Append("  update tSuperAgeing1 set total=(select sum( net) from tSuperAgeing1 a where a.sn<=tSuperAgeing1.sn and a.pt_code=tSuperAgeing1.pt_code)  ");
            sb.Append("    ");
            // The layout table is rebuilt from scratch on each run, like the first; both tables
            // stay in the database after the procedure returns until the next run drops them.
            sb.Append("   IF EXISTS(SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES   ");
            sb.Append("   WHERE TABLE_NAME = 'tSuperAgeings1')  ");
            sb.Append("   DROP TABLE tSuperAgeings1  ");
            sb.Append("     ");
            sb.Append("    ");
            sb.Append("    ");
            sb.Append("     ");

            // Serial 0: one heading row per party and particular, carrying the party details with
            // sn 0; all other rows leave particular blank except the total lines.
            sb.Append("   select 0 as serial, particular,  '' as type, pt_code, NULL AS comp_code, null as ddate, null as bs_date, null as tran_date, null as bs_tran_date, ' ' AS inv_no,   ");
            sb.Append("   NULL AS net,   ");
            sb.Append("   NULL AS Age, null as note, NULL AS compname , null as limit1, null as limit2,   ");
            sb.Append("   null as limit3, null as limit4, null as Total, 0 AS sn   ");
            sb.Append("   into tSuperAgeings1  ");
            sb.Append("   from tSuperAgeing1  group by pt_code, particular   ");
            sb.Append("   union all   ");
            // Each section gets a label row (sn 0, caption in inv_no) only for parties that have
            // rows of that type, followed by the section's detail rows with their original sn;
            // sorting on serial and then sn puts the label first.
            sb.Append("   select 1 as serial, '' as particular,  'SL', pt_code, NULL AS comp_code, null as ddate, null as bs_date, null as tran_date, null as bs_tran_date, 'SALES' AS inv_no,   ");
            sb.Append("   NULL AS net,   ");
            sb.Append("   NULL AS Age, null as note, NULL AS compname , null as limit1, null as limit2,   ");
            sb.Append("   null as limit3, null as limit4, null as Total, 0 AS sn from tSuperAgeing1 where type='SL' group by pt_code   ");
            sb.Append("   union all   ");
            sb.Append("   select serial, '' as particular,  type, pt_code, comp_code, ddate, bs_date, tran_date, bs_tran_date, inv_no,   ");
            sb.Append("   net,   ");
            sb.Append("   Age, note, compname , limit1, limit2,   ");
            sb.Append("   limit3, limit4, Total, sn    ");
            sb.Append("   from tSuperAgeing1 where type='SL'   ");
            sb.Append("   union all   ");
            sb.Append("   select 2 as serial, '' as particular,  'DR', pt_code, NULL AS comp_code, null as ddate, null as bs_date, null as tran_date, null as bs_tran_date, 'DR NOTE' AS inv_no,   ");
            sb.Append("   NULL AS net,   ");
            sb.Append("   NULL AS Age, null as note, NULL AS compname , null as limit1, null as limit2,   ");
            sb.Append("   null as limit3, null as limit4, null as Total, 0 AS sn from tSuperAgeing1 where type='DR' group by pt_code   ");
            sb.Append("   union all   ");
            sb.Append("   select serial, '' as particular,  type, pt_code, comp_code, ddate, bs_date, tran_date, bs_tran_date, inv_no,   ");
            sb.Append("   net,   ");
            sb.Append("   Age, note, compname , limit1, limit2,   ");
            sb.Append("   limit3, limit4, Total, sn    ");
            sb.Append("   from tSuperAgeing1 where type='DR'   ");
            sb.Append("   union all   ");
            sb.Append("   select 3 as serial, '' as particular,  'CR', pt_code, NULL AS comp_code, null as ddate, null as bs_date, null as tran_date, null as bs_tran_date, 'CR NOTE' AS inv_no,   ");
            sb.Append("   NULL AS net,   ");
            sb.Append("   NULL AS Age, null as note, NULL AS compname , null as limit1, null as limit2,   ");
            sb.Append("   null as limit3, null as limit4, null as Total, 0 AS sn from tSuperAgeing1 where type='CR' group by pt_code   ");
            sb.Append("   union all   ");
            sb.Append("   select serial, '' as particular,  type, pt_code, comp_code, ddate, bs_date, tran_date, bs_tran_date, inv_no,   ");
            sb.Append("   net,   ");
            sb.Append("   Age, note, compname , limit1, limit2,   ");
            sb.Append("   limit3, limit4, Total , sn   ");
            sb.Append("   from tSuperAgeing1 where type='CR'   ");
            sb.Append("   union all   ");
            // DF and RE share one RECEIPT label under serial 4; DF details keep serial 4 and RE
            // details serial 5, so drafts are listed before receipts beneath it.
            sb.Append("   select 4 as serial, '' as particular,  'DF', pt_code AS pt_code, NULL AS comp_code, null as ddate, null as bs_date, null as tran_date, null as bs_tran_date, 'RECEIPT' AS inv_no,   ");
            sb.Append("   NULL AS net,   ");
            sb.Append("   NULL AS Age, null as note, NULL AS compname , null as limit1, null as limit2,   ");
            sb.Append("   null as limit3, null as limit4, null as Total, 0 AS sn from  tSuperAgeing1 where  type in ('DF', 'RE')  group by pt_code   ");
            sb.Append("   union all   ");
            sb.Append("   select serial, '' as particular,  type, pt_code, comp_code, ddate, bs_date, tran_date, bs_tran_date, inv_no,   ");
            sb.Append("   net,   ");
            sb.Append("   Age, note, compname , limit1, limit2,   ");
            sb.Append("   limit3, limit4, Total, sn    ");
            sb.Append("   from tSuperAgeing1 where type in ('DF', 'RE')   ");
            sb.Append("   union all   ");
            sb.Append("   select 6 as serial, '' as particular,  'JV', pt_code AS pt_code, NULL AS comp_code, null as ddate, null as bs_date, null as tran_date, null as bs_tran_date, 'VOUCHER' AS inv_no,   ");
            sb.Append("   NULL AS net,   ");
            sb.Append("   NULL AS Age, null as note, NULL AS compname , null as limit1, null as limit2,   ");
            sb.Append("   null as limit3, null as limit4, null as Total, 0 AS sn from  tSuperAgeing1 where  type in ('JV')  group by pt_code   ");
            sb.Append("   union all   ");
            sb.Append("   select serial, '' as particular,  type, pt_code, comp_code, ddate, bs_date, tran_date, bs_tran_date, inv_no,   ");
            sb.Append("   net,   ");
            sb.Append("   Age, note, compname , limit1, limit2,   ");
            sb.Append("   limit3, limit4, Total, sn    ");
            sb.Append("   from tSuperAgeing1 where type in ('JV')   ");
            sb.Append("   union all   ");
            // Serial 9: one total row per party summing each bucket; total adds the four buckets,
            // which matches the party's final running Total when every row landed in a bucket.
            sb.Append("   select 9 as serial, 'Total : ' as particular, ' ', pt_code, null as comp_code, null as ddate, null as bs_date, null as tran_date, null as bs_tran_date, '' as inv_no,   ");
            sb.Append("   null as net,   ");
            sb.Append("   null as age,   ");
            sb.Append("   null as note,   ");
            sb.Append("   null as compname,   ");
            sb.Append("   sum(limit1) as limit1, sum(limit2) as limit2, sum(limit3) as limit3, sum(limit4) as limit4,   ");
            sb.Append("   sum(limit1+limit2+limit3+limit4) as total, 6 as sn from tSuperAgeing1 group by pt_code   ");
            sb.Append("   union all   ");
            // Serial 10: the grand total across all parties, given pt_code 99999999 so it sorts
            // after every party with a lower code. An aggregate without GROUP BY returns a row
            // even from an empty table, so this line appears with NULL sums when no documents were
            // collected.
            sb.Append("   select 10 as serial, 'G. Total : ' as particular, ' ', 99999999 as pt_code, null as comp_code, null as ddate, null as bs_date,   ");
            sb.Append("   null as tran_date, null as bs_tran_date, '' as inv_no,   ");
            sb.Append("   null as net,   ");
            sb.Append("   null as age,   ");
            sb.Append("   null as note,   ");
            sb.Append("   null as compname,   ");
            sb.Append("   sum(limit1) as limit1, sum(limit2) as limit2, sum(limit3) as limit3, sum(limit4) as limit4,   ");
            sb.Append("   sum(limit1+limit2+limit3+limit4) as total, 6 as sn from tSuperAgeing1  ");
            // Final order: party, then serial (heading 0, sections, party total 9, grand total
            // 10), then sn, so labels with sn 0 precede their details.
            sb.Append("   order by pt_code, serial, sn   ");
            sb.Append("    ");
            sb.Append("     ");
            // id numbers the laid-out rows so they can be read back in report order.
            sb.Append("  alter table tSuperAgeings1 add id int identity, tag bit  ");
            sb.Append("    ");
            sb.Append("     ");
            // This SELECT is the result set the procedure returns; the statements before it
            // produce none.
            sb.Append("   select * from tSuperAgeings1 order by id   ");
            sb.Append("    ");
            sb.Append("     ");
            sb.Append("    ");
            sb.Append("    ");
            // Committing ends the transaction and releases the application lock, letting the next
            // caller rebuild the work tables.
            sb.Append("   commit tran  ");
            sb.Append("   end  ");
            sb.Append("    ");

            try
            {
                // Creating the procedure compiles its text but runs none of it, so a failure here
                // means the definition was rejected, for example because the name already exists.
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_PartyAgeings", 1, "Success", "api/PartyAgeings", 500);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PartyAgeings", 0, ex.Message, "api/PartyAgeings", 500);
            }

        }
                
    }
}
