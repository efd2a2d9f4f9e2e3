using System.Collections.Generic;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DiscountNameList_dt
    {
        public List<DiscountName_dt> Discountname { get; set; }
    }

    /// <summary>
    /// A discount name of the list. No code reads or sets its columns, so it names none.
    /// </summary>
    public class DiscountName_dt
    {
    }
}
