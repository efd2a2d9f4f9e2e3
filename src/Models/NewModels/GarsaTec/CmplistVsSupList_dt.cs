/*
 * Wraps a list of CompanyVsSupplier_dt entries; the list stays null until it is assigned.
 */
using System.Collections.Generic;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class CmplistVsSupList_dt
    {
        public List<CompanyVsSupplier_dt> CompanyVsSupplier { get; set; }
    }
}
