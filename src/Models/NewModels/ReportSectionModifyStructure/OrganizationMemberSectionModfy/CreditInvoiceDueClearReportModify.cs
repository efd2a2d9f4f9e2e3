using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedures of the Credit Invoice Due Clear Report page (form 282): receipts
    /// taken against OPD credit invoices. DropProc must run first, because CREATE PROCEDURE fails
    /// while a procedure of that name exists.
    /// </summary>
    public class CreditInvoiceDueClearReportModify
    {
        private const int FormId = 282;

        // Receipts dated @init to @final whose invoice is an OPD credit bill; canceled receipts
        // are left out. The list and its total use the same filter.
        private const string Filter = @" where a.ddate>=@init and a.ddate<=@final and a.firm=@firm 
  and b.p_type='Credit' and isnull(b.ipd,0)=0 and isnull(a.canceled,0)=0 ";

        public void DropProc()
        {
            InstallProcedures.Drop("sp_CrtInvDueRpt", "sp_CrtInvDueRptSum");
        }

        /// <summary>
        /// Lists the receipts with the invoice's date and net amount.
        /// </summary>
        public void CrtInvDueRpt()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_CrtInvDueRpt (@init datetime, @final datetime, @firm int) 
 as begin 
 select a.ddate, c.bs_date, a.r_no, a.inv_no, b.ddate as inv_date, a.hospid, d.pname, 
  b.amount-b.discount+b.vat-isnull(b.roundoff,0) as inv_amount, a.amount as paid, e.username 
  from receipt a inner join opdbill b on a.inv_no=b.inv_no 
  left join calendar c on a.ddate=c.ad_date 
  left join member d on a.hospid=d.hospid 
  left join userlist e on a.[user]=e.userid ");
            sb.Append(Filter);
            sb.Append(" order by a.ddate, a.r_no ");
            sb.Append(" end ");
            InstallProcedures.Create("sp_CrtInvDueRpt", sb, "api/CreditInvoiceDueClearReport/Select", FormId);
        }

        /// <summary>
        /// Totals the receipts sp_CrtInvDueRpt lists. CdtInvDueClearRptGetTotalt_dt (paid) is its
        /// row.
        /// </summary>
        public void CrtInvDueRptSum()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_CrtInvDueRptSum (@init datetime, @final datetime, @firm int) as begin ");
            sb.Append(" select isnull(sum(a.amount),0) as paid from receipt a inner join opdbill b on a.inv_no=b.inv_no ");
            sb.Append(Filter);
            sb.Append(" end ");
            InstallProcedures.Create("sp_CrtInvDueRptSum", sb, "api/CreditInvoiceDueClearReport/Total", FormId);
        }
    }
}
