using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedures of the IPD Discharge Report page (form 195), called by
    /// api/DischargeReport/Select and api/DischargeReport/Count. DropProc must run first, because
    /// CREATE PROCEDURE fails while a procedure of that name exists.
    /// </summary>
    public class DischargeReportModify
    {
        private const int FormId = 195;

        // Both procedures take the route's four values and filter alike, so the count matches the
        // listed rows. The route sends an omitted discharge_type as '', which selects every type.
        private const string Parameters = " (@init datetime, @final datetime, @firm int, @discharge_type varchar(20)) as begin ";
        private const string Filter = @" where a.ddate>=@init and a.ddate<=@final and a.firm=@firm 
  and isnull(a.discharge_type,'') = case when @discharge_type='' then isnull(a.discharge_type,'') else @discharge_type end ";

        public void DropProc()
        {
            InstallProcedures.Drop("sp_DischargeReportSelectByDateRange", "sp_DischargeReportCountByDateRange");
        }

        /// <summary>
        /// Lists the discharges of one firm between @init and @final (both included).
        /// </summary>
        public void DischargeReportSelect()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_DischargeReportSelectByDateRange" + Parameters);
            sb.Append(@" select a.*, b.hospid, c.pname, c.address, c.sex, c.telephone, b.bedno, d.bs_date, 
  b.ddate as ad_admit_date, e.bs_date as bs_admit_date, f.referer, g.username 
  from discharge a left join inpatient b on a.ipdno=b.ipdno 
  left join member c on b.hospid=c.hospid 
  left join calendar d on a.ddate=d.ad_date 
  left join calendar e on b.ddate=e.ad_date 
  left join referer f on a.refid=f.refid 
  left join userlist g on a.userid=g.userid ");
            sb.Append(Filter);
            sb.Append(" order by a.ddate, a.dischargeno ");
            sb.Append(" end ");
            InstallProcedures.Create("sp_DischargeReportSelectByDateRange", sb, "api/DischargeReport/Select", FormId);
        }

        /// <summary>
        /// Counts the rows sp_DischargeReportSelectByDateRange lists.
        /// </summary>
        public void DischargeReportCount()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_DischargeReportCountByDateRange" + Parameters);
            sb.Append(" select count(*) as cnt from discharge a ");
            sb.Append(Filter);
            sb.Append(" end ");
            InstallProcedures.Create("sp_DischargeReportCountByDateRange", sb, "api/DischargeReport/Count", FormId);
        }
    }
}
