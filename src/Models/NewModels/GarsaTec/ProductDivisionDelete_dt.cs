/*
 * Carries one int, div_id, which stays 0 unless explicitly set.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class ProductDivisionDelete_dt
    {
        public int div_id { get; set; }
    }
}
