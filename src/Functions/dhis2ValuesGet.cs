using belmedor.api.Belmedor.Controllers.hmis;

namespace belmedor.api.Belmedor.Functions
{
    public partial class dhis2Values
    {
        /// <summary>
        /// The value of one slot of the HMISDataList lookup named by name (datasetname,
        /// dataelement_uid, dataelement_name, category_name, categoryoptioncombo_uid or
        /// categoryoptioncombo_name); null for any other name.
        /// </summary>
        public string dhis2ValuesGet(string name, int sn)
        {
            if (HMISDataList.categoryoptioncombo_uid == null) HMISDataList.HmisResult();
            string[,] list = name switch
            {
                "datasetname" => HMISDataList.datasetname,
                "dataelement_uid" => HMISDataList.dataelement_uid,
                "dataelement_name" => HMISDataList.dataelement_name,
                "category_name" => HMISDataList.category_name,
                "categoryoptioncombo_uid" => HMISDataList.categoryoptioncombo_uid,
                "categoryoptioncombo_name" => HMISDataList.categoryoptioncombo_name,
                _ => null
            };
            return list?[0, sn];
        }
    }
}
