/*
 * Rebuilds the stored procedure sp_DischargeSlipDetails, which returns the ledger lines of one
 * discharge for a discharge slip. DropProc removes an existing copy and DischargeSlipDetails then
 * creates it, so they must be called in that order, since CREATE procedure fails while the name
 * exists. Each output row pairs one bill, deposit, refund or receipt entry, matched on the
 * discharge's ipdno, with the same header columns for the discharge, patient, bed, referer, user,
 * firm and account. Only the create step logs its outcome through SharedModify.PostModifyLog; both
 * steps catch exceptions and write them to the console.
 */
using System;
using System.Linq;
using System.Text;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;

namespace belmedor.api.Belmedor.Models.NewModels.IpdSectionModifyStructure.DischargeSectionModify
{
    public class DischargeSlipModify
    {
        public void DropProc()
        {
            StringBuilder QryList = new StringBuilder();

            QryList.Append(" if exists (select name from sys.procedures ");
            QryList.Append(" where (name like '%sp_DischargeSlipDetails%' ) ");
            QryList.Append(" ) ");
            QryList.Append(" begin ");
            QryList.Append(" drop proc sp_DischargeSlipDetails  ");
            QryList.Append(" end ");

            // A failed drop is only printed; if the procedure is still present, the create step
            // then fails and logs status 0.
            try
            {
                DapperHelper.ExecuteSqlStatement(QryList.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates the procedure as four SELECT branches joined by UNION ALL: credit IPD bills,
        /// deposits, refunds and cash receipts. The result is ordered by entry date and time.
        /// </summary>
        public void DischargeSlipDetails()
        {
            StringBuilder QryList = new StringBuilder();

            // Every branch filters on @dischargeno, so the result holds lines of a single
            // discharge and is empty when no discharge matches.
            QryList.Append(" create procedure sp_DischargeSlipDetails @dischargeno varchar(11) ");
            QryList.Append(" as ");
            QryList.Append(" begin ");
            // Debit is the bill net of discount plus VAT: amount 1000, discount 100 and vat 130
            // give 1030.
            QryList.Append(" select m.bs_date, l.ddate, l.inv_no , 'IPD SALES'  AS NARATION, l.amount-l.discount+l.vat as debit, 0 as credit, l.billtime, ");
            QryList.Append(" k.regno,k.firmname ,a.dischargeno,a.ddate as discharged_date,a.ipdno,a.discharge_type,a.p_type,a.billtime as discharged_time, ");
            // These header values repeat on every row; for amount 5000, deposit 2000 and paid
            // 2500, balance is 3000 and due is 2500.
            QryList.Append(" a.amount,a.deposit,(a.amount-a.deposit) as balance ,a.tender,a.paid,(a.amount-a.paid) as due , ");
            QryList.Append("  dbo.Currency_ToWords(a.amount) as amount_in_words, ");
            QryList.Append(" c.pname, c.address, b.bedno, [dbo].[fn_Age_ResultValue](b.ageday)as age ,c.telephone, d.bs_date AS discharged_bs_date, b.ddate as ad_admit_date, ");
            QryList.Append(" e.bs_date as bs_admit_date, f.referer, g.username, ");
            // An ac_code of 0 on the discharge takes the account particular of the patient's
            // organization, reached through member.orgid; any other code takes the discharge's own
            // account particular.
            QryList.Append(" case when  a.ac_code=0 then j.particular else h.particular end as acparticular, c.sex, b.billtime as admit_time  ");
            QryList.Append(" from discharge a ");
            QryList.Append(" left join inpatient b on a.ipdno=b.ipdno ");
            QryList.Append(" left join member c on b.hospid=c.hospid ");
            QryList.Append(" left join calendar d on a.ddate=d.ad_date ");
            QryList.Append(" left join calendar e on b.ddate=e.ad_date ");
            QryList.Append(" left join referer f on b.refid=f.refid ");
            QryList.Append(" left join userlist g on a.userid=g.userid ");
            QryList.Append(" left join ac_code h on a.ac_code=h.ac_code ");
            QryList.Append(" LEFT join organiz i on c.orgid=i.orgid ");
            QryList.Append(" left join ac_code j on i.ac_code=j.ac_code ");
            QryList.Append(" left join firms k on a.firm=k.firm ");
            // Each branch reuses alias l for its own entry table (opdbill here, then deposit,
            // refund, receipt) and m for that entry's BS date, so the shared column list reads the
            // same in all four.
            QryList.Append(" left join opdbill l on a.ipdno=l.ipdno ");
            QryList.Append(" left join calendar m  on m.ad_date=l.ddate ");
            // Testing l.p_type in the WHERE clause removes rows where the left join found no bill,
            // so a discharge with no credit bills adds nothing from this branch.
            QryList.Append(" where a.dischargeno=@dischargeno and l.p_type='Credit' ");
            QryList.Append("  ");
            // Every branch must keep the same column count, order and types. UNION ALL keeps
            // rows that are identical in every column, such as two equal deposits.
            QryList.Append(" union all ");
            QryList.Append("  ");
            QryList.Append(" select m.bs_date, l.ddate, l.inv_no , 'DEPOSIT AMOUNT' AS NARATION,0 as debit, l.AMOUNT as credit, l.billtime, ");
            QryList.Append(" k.regno,k.firmname ,a.dischargeno,a.ddate as discharged_date,a.ipdno,a.discharge_type,a.p_type,a.billtime as discharged_time, ");
            QryList.Append(" a.amount,a.deposit,(a.amount-a.deposit) as balance ,a.tender,a.paid,(a.amount-a.paid) as due , ");
            QryList.Append("  dbo.Currency_ToWords(a.amount) as amount_in_words, ");
            QryList.Append(" c.pname, c.address, b.bedno, [dbo].[fn_Age_ResultValue](b.ageday)as age ,c.telephone, d.bs_date AS discharged_bs_date, b.ddate as ad_admit_date, ");
            QryList.Append(" e.bs_date as bs_admit_date, f.referer, g.username, ");
            QryList.Append(" case when  a.ac_code=0 then j.particular else h.particular end as acparticular, c.sex, b.billtime as admit_time  ");
            QryList.Append(" from discharge a ");
            QryList.Append(" left join inpatient b on a.ipdno=b.ipdno ");
            QryList.Append(" left join member c on b.hospid=c.hospid ");
            QryList.Append(" left join calendar d on a.ddate=d.ad_date ");
            QryList.Append(" left join calendar e on b.ddate=e.ad_date ");
            QryList.Append(" left join referer f on b.refid=f.refid ");
            QryList.Append(" left join userlist g on a.userid=g.userid ");
            QryList.Append(" left join ac_code h on a.ac_code=h.ac_code ");
            QryList.Append(" LEFT join organiz i on c.orgid=i.orgid ");
            QryList.Append(" left join ac_code j on i.ac_code=j.ac_code ");
            QryList.Append(" left join firms k on a.firm=k.firm ");
            QryList.Append(" left join DEPOSIT l on a.ipdno=l.ipdno ");
            QryList.Append(" left join calendar m  on m.ad_date=l.ddate ");
            // l.amount<>0 drops zero deposits and, since a comparison with null is not true, also
            // drops the row the left join makes when there is no deposit.
            QryList.Append(" where a.dischargeno=@dischargeno and  l.amount<>0 ");
            QryList.Append("  ");
            QryList.Append(" union all ");
            QryList.Append("  ");
            QryList.Append("  ");
            QryList.Append("  ");
            QryList.Append("  ");
            // Refunds count as debit like bills, while deposits and receipts count as credit.
            QryList.Append(" select m.bs_date, l.ddate, l.inv_no , 'REFUND AMOUNT'  AS NARATION,  l.AMOUNT as debit, 0 as credit, l.billtime, ");
            QryList.Append(" k.regno,k.firmname ,a.dischargeno,a.ddate as discharged_date,a.ipdno,a.discharge_type,a.p_type,a.billtime as discharged_time, ");
            QryList.Append(" a.amount,a.deposit,(a.amount-a.deposit) as balance ,a.tender,a.paid,(a.amount-a.paid) as due , ");
            QryList.Append("  dbo.Currency_ToWords(a.amount) as amount_in_words, ");
            QryList.Append(" c.pname, c.address, b.bedno, [dbo].[fn_Age_ResultValue](b.ageday)as age ,c.telephone, d.bs_date AS discharged_bs_date, b.ddate as ad_admit_date, ");
            QryList.Append(" e.bs_date as bs_admit_date, f.referer, g.username, ");
            QryList.Append(" case when  a.ac_code=0 then j.particular else h.particular end as acparticular, c.sex, b.billtime as admit_time  ");
            QryList.Append(" from discharge a ");
            QryList.Append(" left join inpatient b on a.ipdno=b.ipdno ");
            QryList.Append(" left join member c on b.hospid=c.hospid ");
            QryList.Append(" left join calendar d on a.ddate=d.ad_date ");
            QryList.Append(" left join calendar e on b.ddate=e.ad_date ");
            QryList.Append(" left join referer f on b.refid=f.refid ");
            QryList.Append(" left join userlist g on a.userid=g.userid ");
            QryList.Append(" left join ac_code h on a.ac_code=h.ac_code ");
            QryList.Append(" LEFT join organiz i on c.orgid=i.orgid ");
            QryList.Append(" left join ac_code j on i.ac_code=j.ac_code ");
            QryList.Append(" left join firms k on a.firm=k.firm ");
            // The inner join keeps only discharges that have refunds, giving one row per refund.
            QryList.Append(" inner join REFUND l on a.ipdno=l.ipdno ");
            QryList.Append(" left join calendar m  on m.ad_date=l.ddate ");
            // Here the <> 0 test is on the discharge total a.amount, not on the refund, so a
            // discharge with amount 0 returns no refund rows.
            QryList.Append(" where a.dischargeno=@dischargeno and  a.amount<>0 ");
            QryList.Append("  ");
            QryList.Append(" union all ");
            QryList.Append("  ");
            QryList.Append("  ");
            QryList.Append("  ");
            // r_no is renamed inv_no so this branch lines up with the document number column of
            // the other branches.
            QryList.Append(" select m.bs_date, l.ddate, l.r_no AS inv_no , 'CASH RECEIPT ' AS NARATION, 0 as debit, l.AMOUNT as credit, l.billtime, ");
            QryList.Append(" k.regno,k.firmname ,a.dischargeno,a.ddate as discharged_date,a.ipdno,a.discharge_type,a.p_type,a.billtime as discharged_time, ");
            QryList.Append(" a.amount,a.deposit,(a.amount-a.deposit) as balance ,a.tender,a.paid,(a.amount-a.paid) as due , ");
            QryList.Append("  dbo.Currency_ToWords(a.amount) as amount_in_words, ");
            QryList.Append(" c.pname, c.address, b.bedno, [dbo].[fn_Age_ResultValue](b.ageday)as age ,c.telephone, d.bs_date AS discharged_bs_date, b.ddate as ad_admit_date, ");
            QryList.Append(" e.bs_date as bs_admit_date, f.referer, g.username, ");
            QryList.Append(" case when  a.ac_code=0 then j.particular else h.particular end as acparticular, c.sex, b.billtime as admit_time  ");
            QryList.Append(" from discharge a ");
            QryList.Append(" left join inpatient b on a.ipdno=b.ipdno ");
            QryList.Append(" left join member c on b.hospid=c.hospid ");
            QryList.Append(" left join calendar d on a.ddate=d.ad_date ");
            QryList.Append(" left join calendar e on b.ddate=e.ad_date ");
            QryList.Append(" left join referer f on b.refid=f.refid ");
            QryList.Append(" left join userlist g on a.userid=g.userid ");
            QryList.Append(" left join ac_code h on a.ac_code=h.ac_code ");
            QryList.Append(" LEFT join organiz i on c.orgid=i.orgid ");
            QryList.Append(" left join ac_code j on i.ac_code=j.ac_code ");
            QryList.Append(" left join firms k on a.firm=k.firm ");
            // As with refunds, only receipts linked by ipdno appear, and a discharge total of 0
            // removes them all.
            QryList.Append(" inner join RECEIPT l on a.ipdno=l.ipdno ");
            QryList.Append(" left join calendar m  on m.ad_date=l.ddate ");
            QryList.Append(" where a.dischargeno=@dischargeno and a.amount<>0 ");
            // This ORDER BY sorts the combined rows of all four branches; entries at the same date
            // and bill time fall back to document number order.
            QryList.Append(" order by l.ddate , l.billtime ,inv_no ");
            QryList.Append("  ");
            QryList.Append("  ");
            QryList.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(QryList.ToString());
                // Status 1 with "Success", or 0 with the exception message, is logged against this
                // procedure name, so failures are recorded rather than thrown.
                SharedModify.PostModifyLog("sp_DischargeSlipDetails", 1, "Success", "api/DischargeSlipDetails", 167);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DischargeSlipDetails", 0, ex.Message, "api/DischargeSlipDetails", 167);
            }
        }
    }

}
