using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// A medicine instruction as sp_medicine_instruction_Insert takes it. Neither that procedure's
    /// text nor any use of its members is in the code, so it carries no parameters.
    /// </summary>
    public class MedicineInstruction_dt
    {
    }
}
