/*
 * Holds one row returned by sp_LabDetailGet: the labdetail columns, aliased columns from the
 * left-joined datatype and lab_params_check rows, and the day limits split into years and months.
 * The property names match those aliases apart from letter case.
 */
namespace belmedor.api.Belmedor.Models.NewModels.LaboratoryDocs.Catalogue
{
  public class GetLabDetail_dt
  {
    public string servname { get; set; }
    public int sn { get; set; }
    public int servid { get; set; }
    public string particular { get; set; }
    public string sex { get; set; }
    public string minvalue { get; set; }
    public string maxvalue { get; set; }
    public string unit { get; set; }
    public int datatype { get; set; }
    public float minday { get; set; }
    public float maxday { get; set; }
    public string remarks { get; set; }
    public bool age { get; set; }
    public int serial { get; set; }
    public int lab_params_check { get; set; }
    public string detail { get; set; }
    public int range { get; set; }
    public string result { get; set; }
    public string specialrange { get; set; }
    public bool inactive { get; set; }
    public string ref_code { get; set; }
    public bool calculation { get; set; }
    public double cal_number { get; set; }
    public string special_sign { get; set; }
    public bool child { get; set; }

    /// <summary>
    /// serialnumber and datatypes hold b.sn and b.datatype from the datatype row, which are NULL in
    /// SQL when labdetail.datatype has no match.
    /// </summary>
    public int serialnumber { get; set; }
    public string datatypes { get; set; }
    /// <summary>
    /// symbolnumber, details and ranges come from c.sn, c.detail and c.range of the matching
    /// lab_params_check row.
    /// </summary>
    public int symbolnumber { get; set; }
    public string details { get; set; }

    public int ranges { get; set; }
    /// <summary>
    /// Years are the truncated day count divided by 365, and months are the leftover days divided
    /// by 30. For example, a minday of 800 gives minyear 2 and minmonth 70/30.
    /// </summary>
    public float minyear { get; set; }
    public float minmonth { get; set; }
    public float maxyear { get; set; }
    public float  maxmonth { get; set; }
    /// <summary>
    /// datatype1 repeats b.datatype, and lab_params_detail repeats c.detail, under a second name.
    /// </summary>
    public string datatype1 { get; set; }
    public string lab_params_detail { get; set; }



  }

}
