/*
 * Wraps a List of Member_dt, and the list stays null until it is assigned.
 */
using System.Collections.Generic;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class MemberList_dt
    {
        public List<Member_dt> Member { get; set; }

    }

}
