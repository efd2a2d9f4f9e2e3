using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// A row of sp_medicine_instructionSelect: a saved medicine instruction with its sn.
    /// </summary>
    public class MedicineInstructionSelect_dt : MedicineInstruction_dt
    {
        public int sn { get; set; }
    }
}
