/*
 * Declares the public class HmisArray, which has no members.
 */
using System.Web;

namespace belmedor.api.Belmedor.Controllers.hmis
{
    public class HmisArray
    {
    }
}
