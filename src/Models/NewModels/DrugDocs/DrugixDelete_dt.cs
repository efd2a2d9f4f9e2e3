/*
 * Carries one integer, md_code, with no other state or behavior.
 */
namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class DrugixDelete_dt
    {
        public int md_code { get; set; }
    }
}
