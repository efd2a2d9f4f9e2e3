/*
 * Delete shapes for billing sheets and their details, each holding only an int sn.
 */
namespace belmedor.api.Belmedor.Models.NewModels.EmergencyDocs
{
    public class BillingSheetDelete_dt
    {
        public int sn { get; set; }
    }

    public class BillingSheetDetailsDelete_dt
    {
        public int sn { get; set; }
    }


   
}
