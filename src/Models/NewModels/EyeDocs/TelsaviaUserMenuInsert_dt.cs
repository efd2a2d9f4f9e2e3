/*
 * Holds a single int userid, which reads 0 when not set.
 */
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace belmedor.api.Belmedor.Models.NewModels.EyeDocs
{
    public class TelsaviaUserMenuInsert_dt
    {
        public int userid { get; set; }
    }
}
