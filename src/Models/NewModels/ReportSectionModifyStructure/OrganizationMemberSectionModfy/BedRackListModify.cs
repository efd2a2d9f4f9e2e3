using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedure of the Bed Rack List page (form 172). DropProc must run first,
    /// because CREATE PROCEDURE fails while a procedure of that name exists.
    /// </summary>
    public class BedRackListModify
    {
        public void DropProc()
        {
            InstallProcedures.Drop("sp_BedRackSelect");
        }

        /// <summary>
        /// Lists every bed with its ward and, for a bed in use, the patient and admission date.
        /// Unlike sp_BedrackListSelect it keeps occupied beds. @search matches the bed number or
        /// the ward name.
        /// </summary>
        public void BedRackSelect()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_BedRackSelect @search varchar(50) 
 as begin 
 select a.*, b.particular, d.pname, e.bs_date 
  from bedrack a left join ward b on a.wardno=b.wardno 
  left join inpatient c on a.ipdno=c.ipdno 
  left join member d on c.hospid=d.hospid 
  left join calendar e on a.admitdate=e.ad_date 
  where a.bedno like '%'+@search+'%' or b.particular like '%'+@search+'%' 
  order by b.wardno, a.bedno 
 end ");
            InstallProcedures.Create("sp_BedRackSelect", sb, "api/BedRackList/Select", 172);
        }
    }
}
