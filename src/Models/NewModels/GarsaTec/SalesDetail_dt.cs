using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// A sale of the date range as sp_SalesDetailsByDateRange returns it: the party, the number
    /// of its lines (inv_count), its delivery status columns with the names of the users who
    /// moved it on, its status (Pending when none) and the status it moves to next.
    /// </summary>
    public class SalesDetail_dt
    {
        public string compname { get; set; }
        public string particular { get; set; }
        public string inv_no { get; set; }
        public int inv_count { get; set; }
        public DateTime ddate { get; set; }
        public string salestype { get; set; }
        public int pt_code { get; set; }
        public int comp_code { get; set; }
        public string status { get; set; }
        public int Pending_id { get; set; }
        public DateTime Pending_date { get; set; }
        public int Packing_id { get; set; }
        public DateTime Packing_date { get; set; }
        public int Packed_id { get; set; }
        public DateTime Packed_date { get; set; }
        public int OutforDelivery_id { get; set; }
        public DateTime OutforDelivery_date { get; set; }
        public int Delivered_id { get; set; }
        public DateTime Delivered_date { get; set; }
        public int Payment_status { get; set; }
        public int Paytype { get; set; }
        public string Bank { get; set; }
        public string ChequeNo { get; set; }
        public DateTime Chequedate { get; set; }
        public string packing_name { get; set; }
        public string packed_name { get; set; }
        public string ofd_name { get; set; }
        public string delivered_name { get; set; }
        public string SalesStatus { get; set; }
        public string nextstatus { get; set; }
    }
}
