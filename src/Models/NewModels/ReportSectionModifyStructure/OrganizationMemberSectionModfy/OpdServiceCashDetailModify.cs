using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedures of the OPD Service Cash Detail page (webmenusys form 274,
    /// /Billing/ReportSection/OpdServiceCashDetail). sp_OpdrecCashDetailPost takes the posted
    /// OpdServiceCashDetailInsert_dt (init, final, userid, firm) and keeps the OPD lines of
    /// the range, summed per service, in the user's rows of tOpdrecCashDetail, which the two
    /// selects read. DropProc must run first, because the texts use a plain CREATE PROCEDURE.
    /// </summary>
    public class OpdServiceCashDetailModify
    {
        private const int FormId = 274;

        public void DropProc()
        {
            InstallProcedures.Drop("sp_OpdrecCashDetailPost", "sp_OpdrecCashDetailSelect", "sp_OpdrecCashDetailSumSelect",
                "sp_OpdServDiscSum");
        }

        /// <summary>
        /// Refills the user's rows: per service of the OPD bills (opdbill.ipd = 0) of the range
        /// (@firm 0 means every firm), the quantity, amount, discount, VAT, net, and the paid
        /// and due amounts of the lines.
        /// </summary>
        public void OpdrecCashDetailPost()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_OpdrecCashDetailPost @init datetime, @final datetime, @userid int, @firm int as begin
 if not exists (select table_name from information_schema.tables where table_name='tOpdrecCashDetail')
 create table tOpdrecCashDetail (servid int, servname varchar(200), grpid int, groupname varchar(200), qty int, amount float,
 disc_amt float, vatamt float, net float, paid float, dueamt float, userid int)
 delete from tOpdrecCashDetail where userid=@userid
 insert into tOpdrecCashDetail (servid, servname, grpid, groupname, qty, amount, disc_amt, vatamt, net, paid, dueamt, userid)
 select a.servid, b.servname, b.grpid, c.groupname, sum(a.qty), sum(a.qty*a.rate), sum(a.disc_amt), sum(a.vatamt),
 sum(a.qty*a.rate-a.disc_amt+a.vatamt), sum(isnull(a.paid,0)), sum(isnull(a.dueamt,0)), @userid
 from opdrec a join opdbill d on a.inv_no=d.inv_no left join service b on a.servid=b.servid left join servgroup c on b.grpid=c.grpid
 where d.ipd=0 and a.ddate between @init and @final and d.firm = case when @firm=0 then d.firm else @firm end
 group by a.servid, b.servname, b.grpid, c.groupname end ");
            InstallProcedures.Create("sp_OpdrecCashDetailPost", sb, "api/OpdrecCashDetailPost", FormId);
        }

        /// <summary>The user's rows, by group and service.</summary>
        public void OpdrecCashDetailSelect()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_OpdrecCashDetailSelect @userid int as begin
 select servid, servname, grpid, groupname, qty, amount, disc_amt, vatamt, net, paid, dueamt from tOpdrecCashDetail
 where userid=@userid order by groupname, servname end ");
            InstallProcedures.Create("sp_OpdrecCashDetailSelect", sb, "api/OpdrecCashDetailSelect", FormId);
        }

        /// <summary>The totals of the user's rows.</summary>
        public void OpdrecCashDetailSumSelect()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_OpdrecCashDetailSumSelect @userid int as begin
 select isnull(sum(qty),0) as qty, sum(amount) as amount, sum(disc_amt) as disc_amt, sum(vatamt) as vatamt, sum(net) as net,
 sum(paid) as paid, sum(dueamt) as dueamt from tOpdrecCashDetail where userid=@userid end ");
            InstallProcedures.Create("sp_OpdrecCashDetailSumSelect", sb, "api/OpdrecCashDetailSumSelect", FormId);
        }

        /// <summary>
        /// For the OPD bills of the range, the invoice discounts (invoicediscount) and the net of
        /// the return bills (amount below 0, as the sales register tells them apart), in the
        /// shape of OpdServDiscServSum_dt.
        /// </summary>
        public void OpdServDiscSum()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_OpdServDiscSum @init datetime, @final datetime, @firm int as begin
 select (select isnull(sum(b.discount),0) from opdbill a join invoicediscount b on a.inv_no=b.inv_no
 where a.ipd=0 and a.ddate between @init and @final and a.firm = case when @firm=0 then a.firm else @firm end) as discount,
 (select isnull(sum(a.amount-a.discount+a.vat-isnull(a.roundoff,0)),0) from opdbill a
 where a.ipd=0 and a.amount<0 and a.ddate between @init and @final and a.firm = case when @firm=0 then a.firm else @firm end) as salesreverse end ");
            InstallProcedures.Create("sp_OpdServDiscSum", sb, "api/OpdServDiscSum", FormId);
        }
    }
}
