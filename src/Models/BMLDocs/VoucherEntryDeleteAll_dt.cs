/*
 * Plain request shapes with no logic; every class carries an int userid, two add a string vr_no
 * and one adds an int sn.
 */
namespace belmedor.api.Belmedor.Models.BMLDocs
{
    public class VoucherEntryDeleteAll_dt
    {
        public int userid { get; set; }
    }
    public class VoucherEntryInsertJbook_dt
    {
        public int userid { get; set; }
        public string vr_no { get; set; }
    }

    public class VoucherEntryDeleteById_dt
    {
        public int userid { get; set; }
        public int sn { get; set; }
    }

    public class Jbook2TempVoucher_dt
    {
        public string vr_no { get; set; }
        public int userid { get; set; }
    }
}
