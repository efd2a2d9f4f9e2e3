using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedures of the Member Statement page (webmenusys form 290,
    /// /Billing/ReportSection/OrganizationMemberSection/MemberStatement): the member's details
    /// and the age of a date of birth in years, months and days (sp_dob2year, which
    /// api/DOB2Year calls). DropProc must run first, because the texts use a plain CREATE
    /// PROCEDURE.
    /// </summary>
    public class MemberStatementModify
    {
        private const int FormId = 290;

        public void DropProc()
        {
            InstallProcedures.Drop("sp_GetMember", "sp_dob2year");
        }

        /// <summary>One member with its organisation and department.</summary>
        public void GetMember()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_GetMember @hospid int as begin
 select a.hospid, a.pname, a.address, a.sex, a.telephone, a.dob, a.policyid, a.orgid, b.orgname, a.dptid, c.department
 from member a left join organiz b on a.orgid=b.orgid left join empdept c on a.dptid=c.dptid where a.hospid=@hospid end ");
            InstallProcedures.Create("sp_GetMember", sb, "api/GetMember", FormId);
        }

        /// <summary>
        /// The whole years, then months, then days from @date to today, in the shape of
        /// year2dob_dt; for example 2000-03-15 on 2024-05-10 gives 24, 1 and 25.
        /// </summary>
        public void DobToYear()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_dob2year @date datetime as begin
 declare @dob date = @date, @today date = getdate(), @years int, @months int
 set @years = datediff(year, @dob, @today)
 if dateadd(year, @years, @dob) > @today set @years = @years - 1
 set @months = datediff(month, dateadd(year, @years, @dob), @today)
 if dateadd(month, @months, dateadd(year, @years, @dob)) > @today set @months = @months - 1
 select @years as [year], @months as [month], datediff(day, dateadd(month, @months, dateadd(year, @years, @dob)), @today) as [day] end ");
            InstallProcedures.Create("sp_dob2year", sb, "api/DOB2Year", FormId);
        }
    }
}
