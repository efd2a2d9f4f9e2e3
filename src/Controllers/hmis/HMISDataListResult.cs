using belmedor.api.Belmedor.Helpers;
using System.Linq;

namespace belmedor.api.Belmedor.Controllers.hmis
{
    public static partial class HMISDataList
    {
        /// <summary>
        /// The number of slots of the lookup, 0 to 4672 (the slots api/DHIS2GetUIdValues copies).
        /// </summary>
        private const int slots = 4673;

        /// <summary>
        /// Fills the lookup arrays from the database, one row per slot: the reports read the
        /// DHIS2 data element and category option combo of a slot as [0, slot].
        /// </summary>
        public static void HmisResult()
        {
            string[,] dataset = new string[1, slots], de_uid = new string[1, slots], de_name = new string[1, slots];
            string[,] cat_name = new string[1, slots], coc_uid = new string[1, slots], coc_name = new string[1, slots];
            foreach (hmisdatalist_dt r in DapperHelper.QueryStoredProcedure<hmisdatalist_dt>("sp_HMISDataList").ToList())
            {
                dataset[0, r.sn] = r.datasetname;
                de_uid[0, r.sn] = r.dataelement_uid;
                de_name[0, r.sn] = r.dataelement_name;
                cat_name[0, r.sn] = r.category_name;
                coc_uid[0, r.sn] = r.categoryoptioncombo_uid;
                coc_name[0, r.sn] = r.categoryoptioncombo_name;
            }
            datasetname = dataset;
            dataelement_uid = de_uid;
            dataelement_name = de_name;
            category_name = cat_name;
            categoryoptioncombo_uid = coc_uid;
            categoryoptioncombo_name = coc_name;
        }

        /// <summary>
        /// One slot of sp_HMISDataList.
        /// </summary>
        public class hmisdatalist_dt
        {
            public int sn { get; set; }
            public string datasetname { get; set; }
            public string dataelement_uid { get; set; }
            public string dataelement_name { get; set; }
            public string category_name { get; set; }
            public string categoryoptioncombo_uid { get; set; }
            public string categoryoptioncombo_name { get; set; }
        }
    }
}
