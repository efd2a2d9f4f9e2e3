using System.Collections.Generic;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DiscountNameList_dt
    {
        public List<DiscountName_dt> Discountname { get; set; }
    }
}
