/*
 * Defines a record of sn plus the transpoter text, a type carrying sn alone, and a wrapper holding
 * a list of those records; the list is null until assigned, not empty.
 */
using System.Collections.Generic;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class Transporter_dt
    {
        public int sn
        {
            get;
            set;
        }
        public string transpoter
        {
            get;
            set;
        }
    }

    public class TransporterDelete_dt
    {
        public int sn
        {
            get;
            set;
        }
    }

    public class TransporterList_dt
    {
        public List<Transporter_dt> Transporter
        {
            get;
            set;
        }
    }
}
