/*
 * Holds a single int, newcode, which defaults to 0 when unset.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class ParDisc1SelectMax_dt
    {
        public int newcode { get; set; }
    }
}
