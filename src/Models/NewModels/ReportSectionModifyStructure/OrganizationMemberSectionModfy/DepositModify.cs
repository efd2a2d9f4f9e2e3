using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedures of the IPD Deposit page (form 167): the stay's figures shown beside
    /// the entry, the deposit insert and the balance read by api/IPDBalance. DropProc must run
    /// first, because CREATE PROCEDURE fails while a procedure of that name exists.
    /// </summary>
    public class DepositModify
    {
        private const int FormId = 167;

        public void DropProc()
        {
            InstallProcedures.Drop("sp_DepositGetTotal", "sp_DepositGet", "sp_DepositGetRefund", "sp_DepositGetReceipt",
                "sp_DepositGetAdvance", "sp_DepositInsert", "sp_IPDBalance");
        }

        /// <summary>
        /// The stay's billed total: its credit IPD bills, net as sp_DischargeTotal counts them.
        /// DepositGetTotal_dt (total) is its row.
        /// </summary>
        public void DepositGetTotal()
        {
            StayTotal("sp_DepositGetTotal", "amount-discount+vat-isnull(roundoff,0)", "opdbill", " and ipd=1 and p_type='Credit' ", "api/Deposit/GetTotal");
        }

        /// <summary>
        /// The stay's deposits so far.
        /// </summary>
        public void DepositGet()
        {
            StayTotal("sp_DepositGet", "amount", "deposit", "", "api/Deposit/Get");
        }

        /// <summary>
        /// The stay's refunds so far.
        /// </summary>
        public void DepositGetRefund()
        {
            StayTotal("sp_DepositGetRefund", "amount", "refund", "", "api/Deposit/GetRefund");
        }

        /// <summary>
        /// The stay's cash receipts (receipt rows with ipd = 1), as the discharge statement counts
        /// them.
        /// </summary>
        public void DepositGetReceipt()
        {
            StayTotal("sp_DepositGetReceipt", "amount", "receipt", " and ipd=1 ", "api/Deposit/GetReceipt");
        }

        /// <summary>
        /// Creates a procedure that sums one column expression over a table's rows of one stay
        /// (@ipdno) and firm, as total; 0 when there are none.
        /// </summary>
        private static void StayTotal(string procname, string amount, string table, string filter, string route)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure " + procname + " (@ipdno int, @firm int) as begin ");
            sb.Append(" select isnull(sum(" + amount + "),0) as total from " + table + " with (nolock) ");
            sb.Append(" where ipdno=@ipdno and firm=@firm " + filter);
            sb.Append(" end ");
            InstallProcedures.Create(procname, sb, route, FormId);
        }

        /// <summary>
        /// The patient's advance not yet cleared: advance amount less what sp_AdvanceClearUpdate has
        /// added to paid. DepositGetAdvance_dt (advamt) is its row.
        /// </summary>
        public void DepositGetAdvance()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_DepositGetAdvance @hospid int as begin ");
            sb.Append(" select isnull(sum(amount-isnull(paid,0)),0) as advamt from advance with (nolock) where hospid=@hospid ");
            sb.Append(" end ");
            InstallProcedures.Create("sp_DepositGetAdvance", sb, "api/Deposit/GetAdvance", FormId);
        }

        /// <summary>
        /// Writes one deposit row, with the columns sp_IpdRegistrationInsert fills for the deposit
        /// taken at admission.
        /// </summary>
        public void DepositInsert()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_DepositInsert (@fy varchar(2), @inv_no varchar(11), @ipdno int, @amount numeric(16,2), @userid int, ");
            sb.Append(" @billtime varchar(15), @posted bit, @firm int, @ddate datetime, @p_type varchar(10)) ");
            sb.Append(" as begin ");
            sb.Append(InstallProcedures.InTransaction(@" insert into deposit (fy, inv_no, ipdno, amount, userid, billtime, posted, firm, ddate, p_type) 
 values (@fy, @inv_no, @ipdno, @amount, @userid, @billtime, @posted, @firm, @ddate, @p_type) "));
            sb.Append(" end ");
            InstallProcedures.Create("sp_DepositInsert", sb, "api/Deposit/Insert", FormId);
        }

        /// <summary>
        /// The stay's balance for api/IPDBalance, which sends only @ipdno: deposits less refunds
        /// less credit IPD bills, the formula of sp_DepositRefundBalance over every firm.
        /// IPDBalanceController.IPDBalance_dt (balance) is its row.
        /// </summary>
        public void IPDBalance()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_IPDBalance @ipdno int 
 as begin 
 declare @depositamt numeric(16,2), @refundamt numeric(16,2), @totalexpenses numeric(16,2) 
 set @depositamt = (select isnull(sum(amount),0) from deposit where ipdno = @ipdno) 
 set @refundamt = (select isnull(sum(amount),0) from refund where ipdno = @ipdno) 
 set @totalexpenses = (select isnull(sum(amount-discount+vat- isnull(roundoff,0)),0) from opdbill with (nolock) where ipd=1 and ipdno=@ipdno and p_type='Credit') 
 select @depositamt - @refundamt - @totalexpenses as balance 
 end ");
            InstallProcedures.Create("sp_IPDBalance", sb, "api/IPDBalance", FormId);
        }
    }
}
