using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedures of the Patient History page (webmenusys form 276,
    /// /Billing/ReportSection/PatientHistory): finding the patient, then every bill line of
    /// that hospid, its invoice discounts and totals. DropProc must run first, because the
    /// texts use a plain CREATE PROCEDURE.
    /// </summary>
    public class PatientHistoryModify
    {
        private const int FormId = 276;

        public void DropProc()
        {
            InstallProcedures.Drop("sp_PatientHisHospidGet", "sp_PatientHisGet", "sp_PatientHisDis", "sp_PatientHisSum");
        }

        /// <summary>The patients whose name or hospid contains the search text.</summary>
        public void PatientHisHospidGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_PatientHisHospidGet @search varchar(50) as begin
 select hospid, pname, address, sex, telephone, dob from member
 where pname like '%'+@search+'%' or hospid like '%'+@search+'%' order by hospid end ");
            InstallProcedures.Create("sp_PatientHisHospidGet", sb, "api/PatientHisHospidGet", FormId);
        }

        /// <summary>
        /// Every bill line of the patient, with the IPD number and bed of the bill, in the shape
        /// of PatientHistoryById_dt (copay is not computed: it is a figure of the whole bill).
        /// </summary>
        public void PatientHisGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_PatientHisGet @hospid int as begin
 select a.ddate, c.bs_date, a.inv_no, d.hospid, d.ipdno, d.bedno, b.servname, a.qty, a.rate, a.qty*a.rate as amount,
 a.disc_amt, a.vatamt, a.qty*a.rate-a.disc_amt+a.vatamt as net
 from opdrec a join opdbill d on a.inv_no=d.inv_no left join service b on a.servid=b.servid left join calendar c on a.ddate=c.ad_date
 where d.hospid=@hospid order by a.ddate, a.inv_no end ");
            InstallProcedures.Create("sp_PatientHisGet", sb, "api/PatientHisGet", FormId);
        }

        /// <summary>
        /// The invoice discounts (invoicediscount) given on the patient's bills, which the lines
        /// do not hold (PatientHistoryDiscount_dt).
        /// </summary>
        public void PatientHisDis()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_PatientHisDis @hospid int as begin
 select isnull(sum(b.discount),0) as discount from opdbill a join invoicediscount b on a.inv_no=b.inv_no where a.hospid=@hospid end ");
            InstallProcedures.Create("sp_PatientHisDis", sb, "api/PatientHisDis", FormId);
        }

        /// <summary>The totals of the rows of sp_PatientHisGet.</summary>
        public void PatientHisSum()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_PatientHisSum @hospid int as begin
 create table #history (ddate datetime, bs_date varchar(10), inv_no varchar(11), hospid int, ipdno int, bedno varchar(50),
 servname varchar(200), qty int, rate float, amount float, disc_amt float, vatamt float, net float)
 insert into #history exec sp_PatientHisGet @hospid
 select sum(amount) as amount, sum(disc_amt) as disc_amt, sum(vatamt) as vatamt, sum(net) as net from #history end ");
            InstallProcedures.Create("sp_PatientHisSum", sb, "api/PatientHisSum", FormId);
        }
    }
}
