using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedures of the billing Discount Report page (form 275). Bills of one firm
    /// between @init and @final count, canceled ones never. DropProc must run first, because
    /// CREATE PROCEDURE fails while a procedure of that name exists.
    /// </summary>
    public class DiscountReprotModify
    {
        private const int FormId = 275;

        private const string Parameters = " (@init datetime, @final datetime, @firm int) as begin ";
        private const string Bills = " where a.ddate>=@init and a.ddate<=@final and a.firm=@firm and isnull(a.canceled,0)=0 ";
        // The discounted OPD bills (ipd not set); list and total use the same filter.
        private const string OpdDiscounted = " and isnull(a.ipd,0)=0 and a.discount>0 ";

        public void DropProc()
        {
            InstallProcedures.Drop("sp_DiscountGet", "sp_DiscountRptMemberGet", "sp_OpdDiscountRptGet", "sp_OpdDiscountRptSumGet",
                "sp_DiscoutReportDblClick");
        }

        /// <summary>
        /// The discount given on every bill, OPD and IPD. DiscByDateRange_dt (discount) is its row.
        /// </summary>
        public void DiscountGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_DiscountGet" + Parameters);
            sb.Append(" select isnull(sum(a.discount),0) as discount from opdbill a with (nolock) ");
            sb.Append(Bills);
            sb.Append(" end ");
            InstallProcedures.Create("sp_DiscountGet", sb, "api/DiscountReport/DiscountGet", FormId);
        }

        /// <summary>
        /// The discounted bills of members who carry a discount scheme (member.discount_id, as
        /// sp_DiscountMemberList selects them), with the scheme's name.
        /// </summary>
        public void DiscountRptMemberGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_DiscountRptMemberGet" + Parameters);
            sb.Append(@" select a.ddate, c.bs_date, a.inv_no, a.hospid, b.pname, d.discount_name, a.amount, a.discount 
  from opdbill a left join member b on a.hospid=b.hospid 
  left join calendar c on a.ddate=c.ad_date 
  left join discount_name d on b.discount_id=d.discount_id ");
            sb.Append(Bills);
            sb.Append(" and isnull(b.discount_id,0)>0 and a.discount>0 ");
            sb.Append(" order by d.discount_name, a.ddate, a.inv_no ");
            sb.Append(" end ");
            InstallProcedures.Create("sp_DiscountRptMemberGet", sb, "api/DiscountReport/MemberGet", FormId);
        }

        /// <summary>
        /// Lists the discounted OPD bills with the user who billed them.
        /// </summary>
        public void OpdDiscountRptGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_OpdDiscountRptGet" + Parameters);
            sb.Append(@" select a.ddate, c.bs_date, a.inv_no, a.hospid, b.pname, a.amount, a.discount, e.username 
  from opdbill a left join member b on a.hospid=b.hospid 
  left join calendar c on a.ddate=c.ad_date 
  left join userlist e on a.[user]=e.userid ");
            sb.Append(Bills + OpdDiscounted);
            sb.Append(" order by a.ddate, a.inv_no ");
            sb.Append(" end ");
            InstallProcedures.Create("sp_OpdDiscountRptGet", sb, "api/DiscountReport/OpdDiscountGet", FormId);
        }

        /// <summary>
        /// Totals the bills sp_OpdDiscountRptGet lists. OpdDiscSumByDateRange_dt (amount, discount)
        /// is its row.
        /// </summary>
        public void OpdDiscountRptSumGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_OpdDiscountRptSumGet" + Parameters);
            sb.Append(" select isnull(sum(a.amount),0) as amount, isnull(sum(a.discount),0) as discount from opdbill a with (nolock) ");
            sb.Append(Bills + OpdDiscounted);
            sb.Append(" end ");
            InstallProcedures.Create("sp_OpdDiscountRptSumGet", sb, "api/DiscountReport/OpdDiscountSumGet", FormId);
        }

        /// <summary>
        /// The service lines of the one bill a report row opens.
        /// </summary>
        public void DiscoutReportDblClick()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_DiscoutReportDblClick @inv_no varchar(11) as begin ");
            sb.Append(" select a.* from opdrec a where a.inv_no=@inv_no order by a.sn ");
            sb.Append(" end ");
            InstallProcedures.Create("sp_DiscoutReportDblClick", sb, "api/DiscountReport/DblClick", FormId);
        }
    }
}
