/*
 * Wraps a single DateTime value, servertime, in a settable property.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.OPDSection.AdvanceClear
{
    public class GetCurrentFullDateTime_dt
    {
        public DateTime servertime { get; set; }
    }
}
