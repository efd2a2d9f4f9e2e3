/*
 * Carries one lab test detail row. Its twenty properties match, by name, the twenty parameters of
 * sp_LabDetailInsert and sp_LabDetailUpdate.
 */
namespace belmedor.api.Belmedor.Models.NewModels.LaboratoryDocs.Catalogue
{
  public class LabDetail_dt
  {
    public int sn { get; set; }
    public string particular { get; set; }
    public int servid { get; set; }
    public string sex { get; set; }
    public string minvalue { get; set; }
    public string maxvalue { get; set; }
    public string unit { get; set; }
    public int datatype { get; set; }
    /// <summary>
    /// These are age limits in days, which sp_LabDetailGet turns into whole 365-day years plus
    /// 30-day months.
    /// </summary>
    public float minday { get; set; }
    public float maxday { get; set; }
    public string remarks { get; set; }
    public bool age { get; set; }
    public int serial { get; set; }
    public int lab_params_check { get; set; }
    public string result { get; set; }
    public string specialrange { get; set; }
    public string ref_code { get; set; }
    public bool calculation { get; set; }
    /// <summary>
    /// The procedure parameter is numeric(16,4), so SQL Server keeps four decimal places; for
    /// example, 1.23456 becomes 1.2346.
    /// </summary>
    public double cal_number { get; set; }
    public string special_sign { get; set; }
  }
}
