/*
 * Carries the two values named by the parameters of sp_DatatypeInsert and sp_DatatypeUpdate.
 */
namespace belmedor.api.Belmedor.Models.NewModels.LaboratoryDocs.Catalogue
{
  public class DataTypeInsert_dt
  {
    public int sn { get; set; }
    public string datatype { get; set; }
  }
}
