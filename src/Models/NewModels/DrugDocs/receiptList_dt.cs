using System.Collections.Generic;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class receiptList_dt
    {
        /// <summary>
        /// Null unless the body supplies the list; nothing here creates one.
        /// </summary>
        public List<receipt_dt> Receipt { get; set; }
    }

    public class receiptDelete_dt
    {
        public int r_no { get; set; }
    }

    /// <summary>
    /// A receipt of the list. No code reads or sets its columns, so it names none.
    /// </summary>
    public class receipt_dt
    {
    }
}
