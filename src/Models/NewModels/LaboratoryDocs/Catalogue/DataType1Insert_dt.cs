/*
 * Carries sn, id and datatype, named like the parameters of sp_Datatype1Insert.
 */
namespace belmedor.api.Belmedor.Models.NewModels.LaboratoryDocs.Catalogue
{
  public class DataType1Insert_dt
  {
    public int sn { get; set; }
    public int id { get; set; }
    public string datatype { get; set; }
  }
}
