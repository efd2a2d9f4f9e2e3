/*
 * Pairs a datatype serial number with its name, as sp_DatatypeInsert stores them.
 */
namespace belmedor.api.Belmedor.Models.NewModels.LaboratoryDocs.Catalogue
{
  public class DataType_dt
  {
    public int sn { get; set; }
    public string datatype { get; set; }
  }
}
