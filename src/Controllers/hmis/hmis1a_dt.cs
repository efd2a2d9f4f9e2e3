/*
 * Holds integer counts for one agegroup value: female and male, plus the tfemale/tmale and
 * erfemale/ermale pairs.
 */
namespace belmedor.api.Belmedor.Controllers.hmis
{
    public class hmis1a_dt
    {
        public int agegroup { get; set; }
        public int female { get; set; }
        public int male { get; set; }
        public int tfemale { get; set; }
        public int tmale { get; set; }
        public int erfemale { get; set; }
        public int ermale { get; set; }

    }
}
