/*
 * Four property-only data carriers with no logic or validation, so any field left unset keeps its
 * default zero or null value.
 */
namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs
{
    /// <summary>
    /// Nothing here checks that init comes before final.
    /// </summary>
    public class OpdServiceCashDetailInsert_dt
    {
        public System.DateTime init { get; set; }
        public System.DateTime final { get; set; }
        public int userid { get; set; }
        public int firm { get; set; }
    }

    /// <summary>
    /// Both totals are 0.0 unless assigned.
    /// </summary>
    public class OpdServDiscServSum_dt
    {
        public double discount { get; set; }
        public double salesreverse { get; set; }
    }

    /// <summary>
    /// amount and net are float while the other money fields are double, so arithmetic mixing them
    /// widens to double, and storing a result back into a float can lose precision; age is held as
    /// text.
    /// </summary>
    public class ServiceDivisionwiseSalesForLabDbClick_dt
    {
        public string inv_no { get; set; }
        public string pname { get; set; }
        public string list { get; set; }
        public string sex { get; set; }
        public string age { get; set; }
        public string referer { get; set; }
        public float amount { get; set; }
        public double disc { get; set; }
        public double tax { get; set; }
        public float net { get; set; }
        public double received { get; set; }
        public double due { get; set; }
        public double process { get; set; }
        public double duepaid { get; set; }
        public string type { get; set; }
        public string labno { get; set; }
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
    }

    /// <summary>
    /// Holds one double, 0.0 unless set.
    /// </summary>
    public class CdtInvDueClearRptGetTotalt_dt 
    {
        public double paid { get; set; }
    }
}
