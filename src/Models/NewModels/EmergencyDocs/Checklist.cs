/*
 * Delete shapes for checklists and their details, each holding only an int checklist_id.
 */
namespace belmedor.api.Belmedor.Models.NewModels.EmergencyDocs
{
    public class ChecklistDelete_dt
    {
        public int checklist_id { get; set; }
    }

    public class ChecklistDetailsDelete_dt
    {
        public int checklist_id { get; set; }
    }
}
