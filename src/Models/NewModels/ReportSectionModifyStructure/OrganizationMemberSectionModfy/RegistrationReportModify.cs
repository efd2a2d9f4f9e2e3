using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedures of the Registration Report page (webmenusys form 263,
    /// /Billing/ReportSection/RegistrationReport) and the registration slip selects. DropProc
    /// must run first, because the texts use a plain CREATE PROCEDURE.
    /// </summary>
    public class RegistrationReportModify
    {
        private const int FormId = 263;

        public void DropProc()
        {
            InstallProcedures.Drop("sp_RegReport", "sp_RegistraionSelectById", "sp_RegistraionSelectByIdWeb",
                "sp_InsuranceRegistrationSelectById", "sp_InsuranceRegistrationSelectByIdWeb", "sp_RegistrationPatientSelectByInv");
        }

        /// <summary>
        /// Registration bills (opdbill.reg = 1) of a date range; @firm 0 means every firm.
        /// </summary>
        public void RegReport()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_RegReport @init datetime, @final datetime, @firm int as begin
 select a.ddate, c.bs_date, a.billtime, a.inv_no, a.hospid, b.pname, b.address, b.sex, b.telephone,
 dbo.fn_AgeDay(a.ageday) as patientage, d.referer, e.referer as consultant, a.insurance, a.er, a.canceled,
 a.amount, a.discount, a.vat, a.amount-a.discount+a.vat-isnull(a.roundoff,0) as net, f.username
 from opdbill a left join member b on a.hospid=b.hospid
 left join calendar c on a.ddate=c.ad_date
 left join referer d on a.refid=d.refid
 left join referer e on a.consid=e.refid
 left join userlist f on a.[user]=f.userid
 where a.reg=1 and a.ddate between @init and @final
 and a.firm = case when @firm=0 then a.firm else @firm end
 order by a.ddate, a.inv_no end ");
            InstallProcedures.Create("sp_RegReport", sb, "api/RegReport", FormId);
        }

        /// <summary>
        /// One row per line of a registration invoice with the patient, referer (refid) and
        /// consultant (consid, as referer1). It returns the columns of RegistraionSlip_dt
        /// (api/RegistraionSlip) and also those of RegistrationPatientSelectByInv_dt and
        /// InsuranceRegistrationSelectById_dt, whose procedures run this one.
        /// </summary>
        public void RegistraionSelectById()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_RegistraionSelectById @inv_no varchar(11) as begin
 select a.inv_no, f.servname, dbo.fn_AgeDay(a.ageday) as ageymd, dbo.fn_AgeDay(a.ageday) as patientage,
 a.ddate, d.bs_date, a.hospid, h.orgname, a.amount-a.discount+a.vat-isnull(a.roundoff,0) as net,
 c.pname, c.address, c.sex, v.detail as speciality, a.consid, g.referer, a.ageday, r.groupname, a.billtime,
 c.telephone, e.username, t.referer as referer1, a.insurance, a.claim_code, c.policyid, a.dailynumber,
 i.ethinics, c.ethinic_code, a.ipd, a.er, a.ssf_pc, a.amount, a.insurance_amount,
 a.amount-a.insurance_amount as copay, k.scheme_id, k.schemename as scheme_name
 from opdbill a left join opdrec b on a.inv_no=b.inv_no left join member c on a.hospid=c.hospid
 left join calendar d on a.ddate=d.ad_date left join userlist e on a.[user]=e.userid
 left join service f on b.servid=f.servid left join servgroup r on f.grpid=r.grpid
 left join referer g on a.refid=g.refid left join referer t on a.consid=t.refid left join speciality v on t.sp_id=v.sp_id
 left join organiz h on c.orgid=h.orgid left join ethinics i on c.ethinic_code=i.ethinic_code
 left join InsuranceClaimCode k on a.inv_no=k.inv_no
 where a.inv_no=@inv_no
 order by b.sn end ");
            InstallProcedures.Create("sp_RegistraionSelectById", sb, "api/RegistraionSlip", FormId);
        }

        /// <summary>The same rows as sp_RegistraionSelectById, for the web front end.</summary>
        public void RegistraionSelectByIdWeb()
        {
            CreateExecOf("sp_RegistraionSelectByIdWeb", "sp_RegistraionSelectById", "api/RegistraionSelectByIdWeb");
        }

        /// <summary>
        /// The rows of InsuranceRegistrationSelectById_dt for an insurance registration invoice;
        /// sp_RegistraionSelectById already joins the claim code row and the insurance amounts.
        /// </summary>
        public void InsuranceRegistrationSelectById()
        {
            CreateExecOf("sp_InsuranceRegistrationSelectById", "sp_RegistraionSelectById", "api/InsuranceRegistrationSelectById");
        }

        /// <summary>The same rows as sp_InsuranceRegistrationSelectById, for the web front end.</summary>
        public void InsuranceRegistrationSelectByIdWeb()
        {
            CreateExecOf("sp_InsuranceRegistrationSelectByIdWeb", "sp_InsuranceRegistrationSelectById", "api/InsuranceRegistrationSelectByIdWeb");
        }

        /// <summary>The rows of RegistrationPatientSelectByInv_dt for one invoice.</summary>
        public void RegistrationPatient()
        {
            CreateExecOf("sp_RegistrationPatientSelectByInv", "sp_RegistraionSelectById", "api/RegistrationPatientSelectByInv");
        }

        /// <summary>
        /// Creates a procedure that takes @inv_no and returns the rows of another one.
        /// </summary>
        private static void CreateExecOf(string procname, string baseproc, string api)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure " + procname + " @inv_no varchar(11) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(" exec " + baseproc + " @inv_no ");
            sb.Append(" end ");
            InstallProcedures.Create(procname, sb, api, FormId);
        }
    }
}
