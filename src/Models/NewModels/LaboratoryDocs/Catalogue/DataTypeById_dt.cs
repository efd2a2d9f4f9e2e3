/*
 * Holds the sn, id and datatype1 columns that sp_Datatype1Insert writes to datatype1.
 */
namespace belmedor.api.Belmedor.Models.NewModels.LaboratoryDocs.Catalogue
{
  public class DataTypeById_dt
  {
    public int sn { get; set; }
    public int id { get; set; }
    public string datatype1 { get; set; }
  }
}
