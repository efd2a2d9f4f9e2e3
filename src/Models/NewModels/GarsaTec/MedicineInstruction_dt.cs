using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// A medicine instruction as sp_medicine_instruction_Insert takes it: the medicine (md_code)
    /// and the instruction given with it. The procedure's text is not in the code.
    /// </summary>
    public class MedicineInstruction_dt
    {
        public int md_code { get; set; }
        public string instruction { get; set; }
    }
}
