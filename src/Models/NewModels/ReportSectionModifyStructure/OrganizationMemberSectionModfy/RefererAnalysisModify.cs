using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the work tables and procedures of the Referrer Analysis page (webmenusys form
    /// 279, /Billing/ReportSection/ReferrerAnalysis). sp_RefererAnaGet takes the filter of
    /// RefererAnalysisPost_dt, copies the matching bills and their lines into tempopdbill and
    /// tempopdrec under the user's id, and the other procedures read the user's rows from
    /// there. DropProc must run first, because the texts use a plain CREATE PROCEDURE.
    /// </summary>
    public class RefererAnalysisModify
    {
        private const int FormId = 279;

        public void DropProc()
        {
            InstallProcedures.Drop("sp_RefererAnaGet", "sp_RefererAnaGetSum", "sp_RefererAnalysisReport",
                "sp_RefererAnalysisDBClickReport", "sp_RefererAnalaysisSummarySelect", "sp_RefererAnalysisExport",
                "sp_ReferwisePagesReport");
        }

        /// <summary>The user's copied lines, with the referer of their bill.</summary>
        public void Tempopdrec()
        {
            InstallProcedures.CreateTable("tempopdrec",
                " inv_no varchar(11), ddate datetime, servid int, grpid int, qty int, rate float, amount float, disc_amt float, " +
                " vatamt float, net float, refid int, userid int ");
        }

        /// <summary>The user's copied bills, with the referer or consultant chosen for the analysis.</summary>
        public void Tempopdbill()
        {
            InstallProcedures.CreateTable("tempopdbill",
                " inv_no varchar(11), ddate datetime, bs_date varchar(10), hospid int, pname varchar(50), refid int, " +
                " amount float, discount float, vat float, net float, userid int ");
        }

        /// <summary>
        /// Refills the user's rows and returns one row per referer. @refid_consid 1 analyses by
        /// the bill's referer (refid), 0 by its consultant (consid), as @val does in the sales
        /// register; @ipd 2 and @insurance 0 mean all bills, @firm 0 every firm; @search is
        /// matched against the referer's name.
        /// </summary>
        public void RefererAnaGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_RefererAnaGet @firm int, @ipd int, @insurance int, @search varchar(50), @init datetime,
 @final datetime, @userid int, @refid_consid int as begin
 delete from tempopdbill where userid=@userid
 delete from tempopdrec where userid=@userid
 insert into tempopdbill (inv_no, ddate, bs_date, hospid, pname, refid, amount, discount, vat, net, userid)
 select a.inv_no, a.ddate, c.bs_date, a.hospid, b.pname, case when @refid_consid=1 then a.refid else a.consid end,
 a.amount, a.discount, a.vat, a.amount-a.discount+a.vat-isnull(a.roundoff,0), @userid
 from opdbill a left join member b on a.hospid=b.hospid left join calendar c on a.ddate=c.ad_date
 left join referer e on e.refid = case when @refid_consid=1 then a.refid else a.consid end
 where a.ddate between @init and @final and a.firm = case when @firm=0 then a.firm else @firm end
 and a.ipd = case when @ipd=2 then a.ipd else @ipd end and a.insurance = case when @insurance=0 then a.insurance else @insurance end
 and isnull(e.referer,'') like '%'+@search+'%'
 insert into tempopdrec (inv_no, ddate, servid, grpid, qty, rate, amount, disc_amt, vatamt, net, refid, userid)
 select d.inv_no, d.ddate, d.servid, s.grpid, d.qty, d.rate, d.qty*d.rate, d.disc_amt, d.vatamt, d.qty*d.rate-d.disc_amt+d.vatamt, t.refid, @userid
 from tempopdbill t join opdrec d on t.inv_no=d.inv_no left join service s on d.servid=s.servid where t.userid=@userid
 select a.refid, e.referer, count(a.inv_no) as nob, sum(a.amount) as amount, sum(a.discount) as discount, sum(a.vat) as vat, sum(a.net) as net
 from tempopdbill a left join referer e on a.refid=e.refid where a.userid=@userid group by a.refid, e.referer order by e.referer end ");
            InstallProcedures.Create("sp_RefererAnaGet", sb, "api/RefererAnaGet", FormId);
        }

        /// <summary>The totals of the user's bills.</summary>
        public void RefererAnaGetSum()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_RefererAnaGetSum @userid int as begin
 select count(inv_no) as nob, sum(amount) as amount, sum(discount) as discount, sum(vat) as vat, sum(net) as net
 from tempopdbill where userid=@userid end ");
            InstallProcedures.Create("sp_RefererAnaGetSum", sb, "api/RefererAnaGetSum", FormId);
        }

        /// <summary>The printed report: one row per referer and service of the user's lines.</summary>
        public void RefererAnalysisReport()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_RefererAnalysisReport @userid int as begin
 select a.refid, e.referer, a.servid, s.servname, sum(a.qty) as qty, sum(a.amount) as amount, sum(a.disc_amt) as disc_amt,
 sum(a.vatamt) as vatamt, sum(a.net) as net
 from tempopdrec a left join referer e on a.refid=e.refid left join service s on a.servid=s.servid where a.userid=@userid
 group by a.refid, e.referer, a.servid, s.servname order by e.referer, s.servname end ");
            InstallProcedures.Create("sp_RefererAnalysisReport", sb, "api/RefererAnalysisReport", FormId);
        }

        /// <summary>The user's bills of one referer (a double click on its row).</summary>
        public void RefererAnalysisDBClickReport()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_RefererAnalysisDBClickReport @userid int, @refid int as begin
 select ddate, bs_date, inv_no, hospid, pname, amount, discount, vat, net from tempopdbill
 where userid=@userid and isnull(refid,0)=@refid order by ddate, inv_no end ");
            InstallProcedures.Create("sp_RefererAnalysisDBClickReport", sb, "api/RefererAnalysisDBClickReport", FormId);
        }

        /// <summary>One row per service group of the user's lines, over all referers.</summary>
        public void RefererAnalaysisSummarySelect()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_RefererAnalaysisSummarySelect @userid int as begin
 select a.grpid, g.groupname, count(distinct a.inv_no) as nob, sum(a.qty) as qty, sum(a.amount) as amount,
 sum(a.disc_amt) as disc_amt, sum(a.vatamt) as vatamt, sum(a.net) as net
 from tempopdrec a left join servgroup g on a.grpid=g.grpid where a.userid=@userid
 group by a.grpid, g.groupname order by g.groupname end ");
            InstallProcedures.Create("sp_RefererAnalaysisSummarySelect", sb, "api/RefererAnalaysisSummarySelect", FormId);
        }

        /// <summary>Every line of the user's bills with its referer, patient and service, for export.</summary>
        public void RefererAnalysisExport()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_RefererAnalysisExport @userid int as begin
 select e.referer, b.ddate, b.bs_date, b.inv_no, b.hospid, b.pname, s.servname, g.groupname, a.qty, a.rate, a.amount,
 a.disc_amt, a.vatamt, a.net
 from tempopdrec a join tempopdbill b on a.inv_no=b.inv_no and a.userid=b.userid left join referer e on a.refid=e.refid
 left join service s on a.servid=s.servid left join servgroup g on a.grpid=g.grpid
 where a.userid=@userid order by e.referer, b.ddate, b.inv_no end ");
            InstallProcedures.Create("sp_RefererAnalysisExport", sb, "api/RefererAnalysisExport", FormId);
        }

        /// <summary>
        /// One row per referer and service group of the user's lines, a page per referer when
        /// printed (ReferwisePagesReport_dt).
        /// </summary>
        public void ReferwisePagesReport()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_ReferwisePagesReport @userid int as begin
 select a.refid, e.referer, a.grpid, g.groupname, count(distinct a.inv_no) as nob, sum(a.net) as namt
 from tempopdrec a left join referer e on a.refid=e.refid left join servgroup g on a.grpid=g.grpid where a.userid=@userid
 group by a.refid, e.referer, a.grpid, g.groupname order by e.referer, g.groupname end ");
            InstallProcedures.Create("sp_ReferwisePagesReport", sb, "api/ReferwisePagesReport", FormId);
        }
    }
}
