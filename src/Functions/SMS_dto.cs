/*
 * Holds the sender, token, recipient and message text of an SMS as strings.
 */
using System.Linq;

namespace belmedor.api.Belmedor.Functions
{
    public class SMS_dto
    {
        public string from { get; set; }
        public string token { get; set; }
        public string to { get; set; }
        public string text { get; set; }

    }
}
