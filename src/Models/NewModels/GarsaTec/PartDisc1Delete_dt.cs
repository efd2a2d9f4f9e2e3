/*
 * Carries one int, sn, which stays 0 unless a caller sets it.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class PartDisc1Delete_dt
    {
        public int sn { get; set; }
    }
}
