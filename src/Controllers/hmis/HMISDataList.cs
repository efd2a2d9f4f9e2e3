/*
 * Static lookup tables pair readable names with identifier strings, each held as a two-column
 * string array with the name in column 0 and its identifier in column 1.
 */
using System.Web;

namespace belmedor.api.Belmedor.Controllers.hmis
{
    public static partial class HMISDataList
    {

        public static string[,] datasetname = new string[,] {{"ART_regimens","w3gqKS2FQO4"}};
        /// <summary>
        /// Rows are looked up by name in column 0, so row 1 maps "ART_regimens" to
        /// dataelement_uid[1,1].
        /// </summary>
        public static string[,] dataelement_uid = new string[,] {
            {"PERIOD","Ym2VnHtKUe1"},
            {"ART_regimens","UUHHf3ZSXkP"},
            {"TPT_course","szwoarS7wsC"}
        };
        /// <summary>
        /// These tables have no initializer and stay null until assigned, so indexing them earlier
        /// throws NullReferenceException.
        /// </summary>
        public static string[,] dataelement_name;
        public static string[,] category_name;
        public static string[,] categoryoptioncombo_uid;
        public static string[,] categoryoptioncombo_name;
    
    }
}
