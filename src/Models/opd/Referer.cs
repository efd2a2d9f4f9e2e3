namespace belmedor.api.Belmedor.Models.opd
{
    /// <summary>A doctor (referer) as sp_refererSelectById and sp_refererbyDepartment return it.</summary>
    public class Referer : NewModels.BillingDocs.RefererView_dt
    {
        public string zoom_user { get; set; }
        public string zoom_apikey { get; set; }
        public string zoom_secretkey { get; set; }
    }

    /// <summary>A doctor's hours on a day as sp_referer_time and sp_referer_timeList return them.</summary>
    public class RefererTime
    {
        public int refid { get; set; }
        public string days { get; set; }
    }

    /// <summary>A laboratory report that may be read online, as sp_Online_LabReportSelect returns it.</summary>
    public class OnlineLabReport
    {
        public string inv_no { get; set; }
        public string telephone { get; set; }
    }
}
