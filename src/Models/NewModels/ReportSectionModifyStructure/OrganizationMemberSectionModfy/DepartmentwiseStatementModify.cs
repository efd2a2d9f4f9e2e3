using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedure of the billing Departmentwise Statement page (form 289). DropProc
    /// must run first, because CREATE PROCEDURE fails while a procedure of that name exists.
    /// </summary>
    public class DepartmentwiseStatementModify
    {
        public void DropProc()
        {
            InstallProcedures.Drop("sp_DeptSelectByDate");
        }

        /// <summary>
        /// The service lines billed on credit between @init and @final to the members of one
        /// department, priced as the service part of the pharmacy sp_DepartmentwiseStatement:
        /// amount = qty*rate, discount = amount*disc/100, tax = (amount-discount)*vat/100.
        /// </summary>
        public void DeptSelectByDate()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_DeptSelectByDate (@init datetime, @final datetime, @dptid int) 
 as begin 
 select a.hospid, m.pname, a.ddate, b.bs_date, a.inv_no, a.servid, c.servname, 
  a.qty*a.rate as amount, 
  a.qty*a.rate*a.disc/100 as discount, 
  ((a.qty*a.rate)-(a.qty*a.rate*a.disc/100))*a.vat/100 as tax, 
  ((a.qty*a.rate)-(a.qty*a.rate*a.disc/100)+(((a.qty*a.rate)-(a.qty*a.rate*a.disc/100))*a.vat/100)) as total 
  from opdrec a left join calendar b on a.ddate=b.ad_date 
  left join service c on a.servid=c.servid 
  left join opdbill d on a.inv_no=d.inv_no 
  left join member m on a.hospid=m.hospid 
  where m.dptid=@dptid and m.member=1 and d.p_type='Credit' 
  and a.ddate between @init and @final 
  order by m.pname, a.ddate, a.inv_no 
 end ");
            InstallProcedures.Create("sp_DeptSelectByDate", sb, "api/DepartmentwiseStatement/SelectByDate", 289);
        }
    }
}
