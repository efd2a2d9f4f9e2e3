using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedures of the Referrer Pay Slip (Type2) page (webmenusys form 281,
    /// /Billing/ReportSection/RefererPaySlip). The referer's pay template (referer.templateid,
    /// a referer_analysis_template with its per-service rows in
    /// referer_analysis_template_service_detail: pc, amount, tds, gross) is copied into the
    /// user's rows of tempreferertemplate, and the pay slip applies it to the referer's bill
    /// lines. DropProc must run first, because the texts use a plain CREATE PROCEDURE.
    /// </summary>
    public class RefererPaySlipTypeBModify
    {
        private const int FormId = 281;

        public void DropProc()
        {
            InstallProcedures.Drop("sp_TempRefererTemplateInsert", "sp_RefererPaySlipGetTemplate", "sp_TempRefererTemplateDelete",
                "sp_RefererPaySlipSelect", "sp_RefPaySlipTotal");
        }

        /// <summary>Replaces the user's template rows with those of the referer's template.</summary>
        public void TempRefererTemplateInsert()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_TempRefererTemplateInsert @refid int, @userid int as begin
 if not exists (select table_name from information_schema.tables where table_name='tempreferertemplate')
 create table tempreferertemplate (servid int, sn int, pc numeric(12,2), amount numeric(12,2), tds numeric(12,2), gross bit,
 discount numeric(12,2), userid int)
 delete from tempreferertemplate where userid=@userid
 insert into tempreferertemplate (servid, sn, pc, amount, tds, gross, discount, userid)
 select servid, sn, pc, amount, tds, gross, discount, @userid from referer_analysis_template_service_detail
 where sn = (select templateid from referer where refid=@refid) end ");
            InstallProcedures.Create("sp_TempRefererTemplateInsert", sb, "api/TempRefererTemplateInsert", FormId);
        }

        /// <summary>The user's template rows with the service names.</summary>
        public void RefererPaySlipGetTemplate()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_RefererPaySlipGetTemplate @userid int as begin
 select a.servid, b.servname, a.sn, a.pc, a.amount, a.tds, a.gross, a.discount
 from tempreferertemplate a left join service b on a.servid=b.servid where a.userid=@userid order by b.servname end ");
            InstallProcedures.Create("sp_RefererPaySlipGetTemplate", sb, "api/RefererPaySlipGetTemplate", FormId);
        }

        /// <summary>Removes the user's template rows.</summary>
        public void TempRefererTemplateDelete()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_TempRefererTemplateDelete @userid int as begin
 delete from tempreferertemplate where userid=@userid end ");
            InstallProcedures.Create("sp_TempRefererTemplateDelete", sb, "api/TempRefererTemplateDelete", FormId);
        }

        /// <summary>
        /// The lines of the referer's bills in the range (@firm 0 means every firm) whose service
        /// is in the user's template. share is pc percent of the line's amount (before discount
        /// when gross is set, after it otherwise) plus the template's fixed amount per unit; tds
        /// is the template's tds percent of the share, and payable what is left.
        /// </summary>
        public void RefererPaySlipSelect()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_RefererPaySlipSelect @init datetime, @final datetime, @firm int, @refid int, @userid int as begin
 select x.*, x.share*x.tds_pc/100 as tds, x.share-x.share*x.tds_pc/100 as payable from (
 select d.ddate, c.bs_date, d.inv_no, d.hospid, m.pname, a.servid, b.servname, a.qty, a.qty*a.rate as amount, a.disc_amt,
 t.pc, isnull(t.tds,0) as tds_pc,
 (case when isnull(t.gross,0)=1 then a.qty*a.rate else a.qty*a.rate-a.disc_amt end)*isnull(t.pc,0)/100+isnull(t.amount,0)*a.qty as share
 from opdrec a join opdbill d on a.inv_no=d.inv_no join tempreferertemplate t on a.servid=t.servid and t.userid=@userid
 left join service b on a.servid=b.servid left join member m on d.hospid=m.hospid left join calendar c on a.ddate=c.ad_date
 where d.refid=@refid and a.ddate between @init and @final and d.firm = case when @firm=0 then d.firm else @firm end
 ) x order by x.ddate, x.inv_no end ");
            InstallProcedures.Create("sp_RefererPaySlipSelect", sb, "api/RefererPaySlipSelect", FormId);
        }

        /// <summary>The totals of the rows of sp_RefererPaySlipSelect.</summary>
        public void RefPaySlipTotal()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_RefPaySlipTotal @init datetime, @final datetime, @firm int, @refid int, @userid int as begin
 create table #payslip (ddate datetime, bs_date varchar(10), inv_no varchar(11), hospid int, pname varchar(50), servid int,
 servname varchar(200), qty int, amount float, disc_amt float, pc float, tds_pc float, share float, tds float, payable float)
 insert into #payslip exec sp_RefererPaySlipSelect @init, @final, @firm, @refid, @userid
 select sum(amount) as amount, sum(disc_amt) as disc_amt, sum(share) as share, sum(tds) as tds, sum(payable) as payable from #payslip end ");
            InstallProcedures.Create("sp_RefPaySlipTotal", sb, "api/RefPaySlipTotal", FormId);
        }
    }
}
