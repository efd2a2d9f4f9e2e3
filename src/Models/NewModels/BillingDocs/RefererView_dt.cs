/*
 * Carries one referer row. refering and radiologist are bool?, so a NULL column stays null rather
 * than becoming false, while refid and sp_id are plain ints.
 */
namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs
{
    /// <summary>A referer with its speciality, as sp_RefererSelectIpdReg selects it.</summary>
    public class RefererView_dt
    {
        public int refid { get; set; }
        public string referer { get; set; }
        public string regno { get; set; }
        public int sp_id { get; set; }
        public string status { get; set; }
        public bool? refering { get; set; }
        public bool? radiologist { get; set; }
        public string detail { get; set; }
    }
}
