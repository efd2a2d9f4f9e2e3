/*
 * Adds an integer id, a text rackno and an integer firm to the rackid and md_code pair in
 * DrugrackInsert_dt.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DrugrackSelect_dt
    {
        public int id { get; set; }
        public int rackid { get; set; }
        public int md_code { get; set; }
        public string rackno { get; set; }
        public int firm { get; set; }
    }
}
