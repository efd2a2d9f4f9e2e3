/*
 * Two data shapes for a drug category: one for writing and one for reading. The read shape adds a
 * count.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace belmedor.api.Belmedor.Models.DrugCategory
{
    public class drugcategory_dt
    {
        public int catid { get; set; }
        public string category_name { get; set; }
        public string category_description { get; set; }
        public bool narcotic { get; set; }
        public bool index_page { get; set; }
        public bool published { get; set; }


    }

    /// <summary>
    /// Same six members as drugcategory_dt plus cnt. cnt is an int that stays 0 when a producer
    /// leaves it unset.
    /// </summary>
    public class drugcategoryget_dt
    {
        public int catid { get; set; }
        public string category_name { get; set; }
        public string category_description { get; set; }
        public bool narcotic { get; set; }
        public bool index_page { get; set; }
        public bool published { get; set; }
        public int cnt { get; set; }

    }
}
