/*
 * Holds a list of strings named item, which stays null until assigned.
 */
using System.Collections.Generic;
using System.Web;
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class ConfigGet_dt
    {
        public List<string> item { get; set; }
    }
}
