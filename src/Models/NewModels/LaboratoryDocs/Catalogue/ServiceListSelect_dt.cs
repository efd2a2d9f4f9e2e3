/*
 * Holds one service row with no logic. Its rates mix types: ratea, insurance_rate and vat are
 * decimal, while rateb, echs_rate, ssf_rate, disc and pc are double. Comparing or adding members
 * across the two groups therefore needs an explicit cast.
 */
namespace belmedor.api.Belmedor.Models.NewModels.LaboratoryDocs.Catalogue
{
  /// <summary>
  /// One row from sp_ServiceSelectForLab: the SERVICE columns (A.*) with the group's AC_CODE and
  /// disc_code.
  /// </summary>
  public class ServiceListSelect_dt
  {
    public int grpid { get; set; }
    public int servid { get; set; }
    public string servname { get; set; }
    public decimal ratea { get; set; }
    public double disc { get; set; }
    public bool patho { get; set; }
    public bool panel { get; set; }
    public string status { get; set; }
    public bool formatted { get; set; }
    public int lines { get; set; }
    public int serial { get; set; }
    public string method { get; set; }
    public string remarks { get; set; }
    public int sdid { get; set; }
    public int cons_code { get; set; }
    public double pc { get; set; }
    public int md_code { get; set; }
    public decimal process { get; set; }
    public int gpid { get; set; }
    public string roomno { get; set; }
    public int userid { get; set; }
    public int refid { get; set; }
    public decimal vat { get; set; }
    public bool registration { get; set; }
    public bool NewMember { get; set; }
    public int external_code { get; set; }
    public decimal less_share_pc { get; set; }
    public bool er { get; set; }
    public decimal insurance_rate { get; set; }
    public string ref_code { get; set; }
    public bool insurance { get; set; }
    public bool echs { get; set; }
    public bool test_panel { get; set; }
    public double rateb { get; set; }
    public string ssf_code { get; set; }
    public bool nightcharge { get; set; }
    public string lab_code { get; set; }
    public bool template { get; set; }
    public double echs_rate { get; set; }
    public double ssf_rate { get; set; }
    /// <summary>
    /// ac_code and disc_code come from the service's group, not from its SERVICE row, so changing a
    /// service's own columns leaves them as they are.
    /// </summary>
    public int ac_code { get; set; }
    public int disc_code { get; set; }
  }
}
