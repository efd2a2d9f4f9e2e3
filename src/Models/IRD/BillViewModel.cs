using System;

namespace belmedor.api.Belmedor.Models.IRD
{
    /// <summary>The fields that a bill and a bill return share, as the IRD CBMS takes them.</summary>
    public class IRDBill
    {
        public string username { get; set; }
        public string password { get; set; }
        public string seller_pan { get; set; }
        public string buyer_pan { get; set; }
        public string fiscal_year { get; set; }
        public string buyer_name { get; set; }
        public double total_sales { get; set; }
        public double taxable_sales_vat { get; set; }
        public double vat { get; set; }
        public double excisable_amount { get; set; }
        public double excise { get; set; }
        public double taxable_sales_hst { get; set; }
        public double hst { get; set; }
        public double amount_for_esf { get; set; }
        public double esf { get; set; }
        public double export_sales { get; set; }
        public double tax_exempted_sales { get; set; }
    }

    /// <summary>A sales bill as the client posts it to IRDSend (isrealtime: 1 or 0).</summary>
    public class BillViewModel1 : IRDBill
    {
        public string invoice_number { get; set; }
        public string invoice_date { get; set; }
        public int isrealtime { get; set; }
    }

    /// <summary>A sales bill as it is sent to the IRD CBMS api/bill.</summary>
    public class BillViewModel : IRDBill
    {
        public string invoice_number { get; set; }
        public string invoice_date { get; set; }
        public bool isrealtime { get; set; }
        public DateTime datetimeClient { get; set; }
    }

    /// <summary>A sales return (credit note) as the client posts it to IRDSend (isrealtime: 1 or 0).</summary>
    public class BillReturnViewModel1 : IRDBill
    {
        public string ref_invoice_number { get; set; }
        public string credit_note_number { get; set; }
        public string credit_note_date { get; set; }
        public string reason_for_return { get; set; }
        public int isrealtime { get; set; }
    }

    /// <summary>A sales return as it is sent to the IRD CBMS api/billreturn.</summary>
    public class BillReturnViewModel : IRDBill
    {
        public string ref_invoice_number { get; set; }
        public string credit_note_number { get; set; }
        public string credit_note_date { get; set; }
        public string reason_for_return { get; set; }
        public bool isrealtime { get; set; }
        public DateTime datetimeClient { get; set; }
    }
}
