using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the work table and procedures of the Service Divisionwise Sales Summary For Lab
    /// page (webmenusys form 270, /Billing/ReportSection/ServiceDivisionwiseSalesSummaryForlab):
    /// the bills of the laboratory divisions (division.lab = 1), one row per bill and division,
    /// kept per user session in tInvoiceDetail. DropProc must run first, because the texts use
    /// a plain CREATE PROCEDURE.
    /// </summary>
    public class ServiceDivisionwiseSalesSummaryForLabModify
    {
        private const int FormId = 270;

        public void DropProc()
        {
            InstallProcedures.Drop("sp_ServDivSalesForLab", "sp_ServDivSalesForLabSum", "sp_ServiceDivisionwiseSalesForLabDbClick");
        }

        /// <summary>
        /// The work table, with the columns of ServiceDivisionwiseSalesForLabDbClick_dt and the
        /// division; each session's rows are told apart by userid, login_id and session_id.
        /// </summary>
        public void tInvoiceDetailCreate()
        {
            InstallProcedures.CreateTable("tInvoiceDetail",
                " dp_id int, inv_no varchar(11), pname varchar(50), list varchar(max), sex varchar(10), age varchar(50), " +
                " referer varchar(50), amount float, disc float, tax float, net float, received float, due float, process float, " +
                " duepaid float, [type] varchar(10), labno varchar(50), userid int, login_id int, session_id int ");
        }

        /// <summary>
        /// Refills the session's rows for the range and returns one row per division. list
        /// names the bill's services of that division; received, due, process and duepaid are
        /// the sums of the lines' paid, dueamt, process and duepaid; type is the bill's p_type.
        /// </summary>
        public void ServDivSalesForLab()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_ServDivSalesForLab @init datetime, @final datetime, @firm int, @userid int, @login_id int, @session_id int as begin
 delete from tInvoiceDetail where userid=@userid and login_id=@login_id and session_id=@session_id
 insert into tInvoiceDetail (dp_id, inv_no, pname, list, sex, age, referer, amount, disc, tax, net, received, due, process, duepaid, [type], labno, userid, login_id, session_id)
 select c.dp_id, a.inv_no, m.pname,
 stuff((select ', '+s2.servname from opdrec r2 join service s2 on r2.servid=s2.servid join servgroup g2 on s2.grpid=g2.grpid
 where r2.inv_no=a.inv_no and g2.dp_id=c.dp_id for xml path('')),1,2,'') as list,
 m.sex, dbo.fn_AgeDay(d.ageday), f.referer, sum(a.qty*a.rate), sum(a.disc_amt), sum(a.vatamt), sum(a.qty*a.rate-a.disc_amt+a.vatamt),
 sum(isnull(a.paid,0)), sum(isnull(a.dueamt,0)), sum(isnull(a.process,0)), sum(isnull(a.duepaid,0)), d.p_type, d.labno, @userid, @login_id, @session_id
 from opdrec a join opdbill d on a.inv_no=d.inv_no left join service b on a.servid=b.servid left join servgroup c on b.grpid=c.grpid
 join division e on c.dp_id=e.dp_id left join member m on d.hospid=m.hospid left join referer f on d.refid=f.refid
 where e.lab=1 and a.ddate between @init and @final and d.firm = case when @firm=0 then d.firm else @firm end
 group by c.dp_id, a.inv_no, m.pname, m.sex, d.ageday, f.referer, d.p_type, d.labno
 select a.dp_id, e.groupname, count(a.inv_no) as nob, sum(a.amount) as amount, sum(a.disc) as disc, sum(a.tax) as tax, sum(a.net) as net,
 sum(a.received) as received, sum(a.due) as due, sum(a.process) as process, sum(a.duepaid) as duepaid
 from tInvoiceDetail a left join division e on a.dp_id=e.dp_id
 where a.userid=@userid and a.login_id=@login_id and a.session_id=@session_id
 group by a.dp_id, e.groupname order by a.dp_id end ");
            InstallProcedures.Create("sp_ServDivSalesForLab", sb, "api/ServDivSalesForLab", FormId);
        }

        /// <summary>The totals of the session's rows.</summary>
        public void ServDivSalesForLabSum()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_ServDivSalesForLabSum @userid int, @login_id int, @session_id int as begin
 select count(inv_no) as nob, sum(amount) as amount, sum(disc) as disc, sum(tax) as tax, sum(net) as net, sum(received) as received,
 sum(due) as due, sum(process) as process, sum(duepaid) as duepaid
 from tInvoiceDetail where userid=@userid and login_id=@login_id and session_id=@session_id end ");
            InstallProcedures.Create("sp_ServDivSalesForLabSum", sb, "api/ServDivSalesForLabSum", FormId);
        }

        /// <summary>
        /// The session's bills of one division (a double click on its row), in the shape of
        /// ServiceDivisionwiseSalesForLabDbClick_dt.
        /// </summary>
        public void ServiceDivisionwiseSalesForLabDbClick()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_ServiceDivisionwiseSalesForLabDbClick @dp_id int, @userid int, @login_id int, @session_id int as begin
 select inv_no, pname, list, sex, age, referer, amount, disc, tax, net, received, due, process, duepaid, [type] as type, labno,
 userid, login_id, session_id from tInvoiceDetail
 where dp_id=@dp_id and userid=@userid and login_id=@login_id and session_id=@session_id order by inv_no end ");
            InstallProcedures.Create("sp_ServiceDivisionwiseSalesForLabDbClick", sb, "api/ServiceDivisionwiseSalesForLabDbClick", FormId);
        }
    }
}
