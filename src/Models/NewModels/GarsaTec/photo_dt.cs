/*
 * Wraps a byte array that is null until set and has no size limit.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class photo_dt
    {
        public Byte[] photo { get; set; }

    }

}
