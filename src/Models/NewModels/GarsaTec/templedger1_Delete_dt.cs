/*
 * Carries serial as a double, so it can hold non-integer values.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class templedger1_Delete_dt
    {
        public double serial
        {
            get;
            set;
        }
    }
}
