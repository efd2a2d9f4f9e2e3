using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// A row of sp_medicine_instructionSelect. Neither that procedure's text nor any use of its
    /// columns is in the code, so it names none.
    /// </summary>
    public class MedicineInstructionSelect_dt
    {
    }
}
