/*
 * Pairs two integers, md_code and qty, as settable properties without logic.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class IpdRequistionDetail_dt
    {
        
            public int md_code { get; set; }
            public int qty { get; set; }
            
        

    }

}
