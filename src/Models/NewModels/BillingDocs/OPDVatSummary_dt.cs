/*
 * Describes one sales line: date, invoice_no, buyer name and PAN, goods or service name and
 * quantity, then total_sales, nontaxable, taxable_amount and vat, followed by four text fields for
 * export details.
 */
namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs
{
    public class OPDVatSummary_dt
    {

        /// <summary>
        /// date is a string, not a DateTime, so whatever format is assigned is kept as is.
        /// </summary>
        public string date { get; set; }
        public string invoice_no { get; set; }
        public string buyers_name { get; set; }
        public string buyers_pan { get; set; }
        public string name_of_goods_or_services { get; set; }
        public int quantity_of_goods_or_services { get; set; }
        public float total_sales { get; set; }
        public float nontaxable { get; set; }
        public float taxable_amount { get; set; }
        /// <summary>
        /// vat is double while the other amounts are float.
        /// </summary>
        public double vat { get; set; }
        public string exported_goods_or_service_rs { get; set; }
        public string exported_country { get; set; }
        public string exported_pragyapan { get; set; }
        public string exported_pragyapan_date { get; set; }

    }
}
