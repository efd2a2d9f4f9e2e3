/*
 * Pairs an int sect_code with its sector text, which is null until assigned.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    using System.Web;

    public class Sector_dt
    {
        public int sect_code
        {
            get;
            set;
        }
        public string sector
        {
            get;
            set;
        }
    }
}
