using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedures of the Cash Register Summary page (form 278). The register is the
    /// receipt table, which sp_Receipt_Insert fills for paid OPD bills (due ''), and for IPD cash
    /// and discharge (ipd = 1). Canceled receipts are left out everywhere. DropProc must run first,
    /// because CREATE PROCEDURE fails while a procedure of that name exists.
    /// </summary>
    public class CashRegisterSummaryModify
    {
        private const int FormId = 278;

        private const string Parameters = " (@init datetime, @final datetime, @firm int) as begin ";
        private const string UserParameters = " (@init datetime, @final datetime, @firm int, @userid int) as begin ";
        // Rows (receipts, or bills) of one firm between @init and @final that are not canceled.
        private const string InRange = " where a.ddate>=@init and a.ddate<=@final and a.firm=@firm and isnull(a.canceled,0)=0 ";
        // @userid 0 means every user.
        private const string OfUser = " and a.[user]=case when @userid=0 then a.[user] else @userid end ";

        // The summed columns of CashSummaryReport_dt and DatewiseSummmaryReport_dt over
        // Movements; total is what came in less what went out.
        private const string SummedColumns = @" sum(a.opd+a.due_clear+a.discharge+a.deposit-a.deposit_refund+a.advance-a.advance_refund-a.payment) as total, 
  sum(a.opd) as opd, sum(a.due_clear) as due_clear, sum(a.opd+a.due_clear) as opd_plus_due_clear, 
  sum(a.discharge) as discharge, sum(a.opd+a.discharge) as opd_plus_discharge, 
  sum(a.deposit) as deposit, sum(a.deposit_refund) as deposit_refund, 
  sum(a.advance) as advance, sum(a.advance_refund) as advance_refund, sum(a.payment) as payment ";

        /// <summary>
        /// One row per cash movement between @init and @final, with its amount in the column of
        /// its kind and 0 in the others, keyed (kkey) by the receiving user or by the date.
        /// Receipts: OPD bill (due '', no refund), due clear (due set), IPD (ipd = 1) and refund
        /// bill pay-outs (payment). Deposits and refunds come from their tables, advances from
        /// advance (amount by [user] on ddate, clearing by user1 on clear_date).
        /// </summary>
        private static string Movements(string receiptKey, string depositKey, string advanceKey, string clearKey)
        {
            return @" select " + receiptKey + @" as kkey, 
   case when isnull(ipd,0)=0 and isnull(due,'')='' and isnull(refund,0)=0 then amount else 0 end as opd, 
   case when isnull(ipd,0)=0 and isnull(due,'')<>'' then amount else 0 end as due_clear, 
   case when ipd=1 then amount else 0 end as discharge, 
   0 as deposit, 0 as deposit_refund, 0 as advance, 0 as advance_refund, 
   case when isnull(ipd,0)=0 and isnull(due,'')='' and refund=1 then amount else 0 end as payment 
   from receipt where ddate>=@init and ddate<=@final and firm=@firm and isnull(canceled,0)=0 
  union all select " + depositKey + @", 0, 0, 0, amount, 0, 0, 0, 0 from deposit where ddate>=@init and ddate<=@final and firm=@firm 
  union all select " + depositKey + @", 0, 0, 0, 0, amount, 0, 0, 0 from refund where ddate>=@init and ddate<=@final and firm=@firm 
  union all select " + advanceKey + @", 0, 0, 0, 0, 0, amount, 0, 0 from advance where ddate>=@init and ddate<=@final 
  union all select " + clearKey + @", 0, 0, 0, 0, 0, 0, isnull(paid,0), 0 from advance where clear_date>=@init and clear_date<=@final ";
        }

        public void DropProc()
        {
            InstallProcedures.Drop("sp_ReceiptRegGet", "sp_ReceiptRegGetSum", "sp_SummmaryReport", "sp_CashSummaryReport",
                "sp_CashSummarySumReport", "sp_DatewiseSummmaryReport", "sp_CashRegisterSummaryReport");
        }

        /// <summary>
        /// The receipt register.
        /// </summary>
        public void ReceiptRegGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_ReceiptRegGet" + UserParameters);
            sb.Append(@" select a.*, b.bs_date, c.pname, d.username 
  from receipt a left join calendar b on a.ddate=b.ad_date 
  left join member c on a.hospid=c.hospid 
  left join userlist d on a.[user]=d.userid ");
            sb.Append(InRange + OfUser);
            sb.Append(" order by a.ddate, a.billtime, a.r_no ");
            sb.Append(" end ");
            InstallProcedures.Create("sp_ReceiptRegGet", sb, "api/CashRegisterSummary/ReceiptRegGet", FormId);
        }

        /// <summary>
        /// Totals the register sp_ReceiptRegGet lists. CashRegisterSummarySum_dt (amount, rebate)
        /// is its row.
        /// </summary>
        public void ReceiptRegGetSum()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_ReceiptRegGetSum" + UserParameters);
            sb.Append(" select isnull(sum(a.amount),0) as amount, isnull(sum(a.rebate),0) as rebate from receipt a ");
            sb.Append(InRange + OfUser);
            sb.Append(" end ");
            InstallProcedures.Create("sp_ReceiptRegGetSum", sb, "api/CashRegisterSummary/ReceiptRegGetSum", FormId);
        }

        /// <summary>
        /// Receipts per user, OPD (ipd 0) and IPD apart. SummmaryReport_dt (ipd, username, namount)
        /// is its row.
        /// </summary>
        public void SummmaryReport()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_SummmaryReport" + Parameters);
            sb.Append(" select isnull(a.ipd,0) as ipd, b.username, sum(a.amount) as namount ");
            sb.Append(" from receipt a left join userlist b on a.[user]=b.userid ");
            sb.Append(InRange);
            sb.Append(" group by isnull(a.ipd,0), b.username ");
            sb.Append(" order by b.username, isnull(a.ipd,0) ");
            sb.Append(" end ");
            InstallProcedures.Create("sp_SummmaryReport", sb, "api/CashRegisterSummary/SummmaryReport", FormId);
        }

        /// <summary>
        /// The cash summary per user; CashSummaryReport_dt is its row.
        /// </summary>
        public void CashSummaryReport()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_CashSummaryReport" + Parameters);
            sb.Append(" select a.kkey as userid, b.username, " + SummedColumns);
            sb.Append(" from ( " + Movements("[user]", "userid", "[user]", "user1") + " ) a ");
            sb.Append(" left join userlist b on a.kkey=b.userid ");
            sb.Append(" group by a.kkey, b.username ");
            sb.Append(" order by b.username ");
            sb.Append(" end ");
            InstallProcedures.Create("sp_CashSummaryReport", sb, "api/CashRegisterSummary/CashSummaryReport", FormId);
        }

        /// <summary>
        /// Card takings and patients' co-payments over the range. Card is the net of p_type 'Card'
        /// bills; co-payment is a bill's amount less its insurance share on bills with ssf_pc above
        /// zero, as the pharmacy consumption report counts copay. CashSummarySumReport_dt is its
        /// row.
        /// </summary>
        public void CashSummarySumReport()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_CashSummarySumReport" + Parameters);
            sb.Append(" select isnull(sum(case when a.p_type='Card' then a.amount-a.discount+a.vat-isnull(a.roundoff,0) else 0 end),0) as cardamount, ");
            sb.Append(" isnull(sum(case when a.ssf_pc>0 then a.amount-isnull(a.insurance_amount,0) else 0 end),0) as copayamount ");
            sb.Append(" from opdbill a with (nolock) ");
            sb.Append(InRange);
            sb.Append(" end ");
            InstallProcedures.Create("sp_CashSummarySumReport", sb, "api/CashRegisterSummary/CashSummarySumReport", FormId);
        }

        /// <summary>
        /// The same cash summary per day; DatewiseSummmaryReport_dt is its row.
        /// </summary>
        public void DatewiseSummmaryReport()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_DatewiseSummmaryReport" + Parameters);
            sb.Append(" select a.kkey as ad_date, b.bs_date, " + SummedColumns);
            sb.Append(" from ( " + Movements("ddate", "ddate", "ddate", "clear_date") + " ) a ");
            sb.Append(" left join calendar b on a.kkey=b.ad_date ");
            sb.Append(" group by a.kkey, b.bs_date ");
            sb.Append(" order by a.kkey ");
            sb.Append(" end ");
            InstallProcedures.Create("sp_DatewiseSummmaryReport", sb, "api/CashRegisterSummary/DatewiseSummmaryReport", FormId);
        }

        /// <summary>
        /// The register's totals per receiving user.
        /// </summary>
        public void CashRegisterSummaryReport()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_CashRegisterSummaryReport" + Parameters);
            sb.Append(" select a.[user] as userid, b.username, sum(a.amount) as amount, sum(isnull(a.rebate,0)) as rebate ");
            sb.Append(" from receipt a left join userlist b on a.[user]=b.userid ");
            sb.Append(InRange);
            sb.Append(" group by a.[user], b.username ");
            sb.Append(" order by b.username ");
            sb.Append(" end ");
            InstallProcedures.Create("sp_CashRegisterSummaryReport", sb, "api/CashRegisterSummary/CashRegisterSummaryReport", FormId);
        }
    }
}
