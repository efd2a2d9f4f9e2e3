/*
 * Carries one flat row of a goods sales report as public get/set properties, with no constructor,
 * validation or behaviour, so each field holds its type's default until something assigns it.
 */
using System;
using System.Web;


namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class GoodSalesReport_dt
    {
        public string billingmode { get; set; }
        public string paymode { get; set; }
        public int print_count { get; set; }
        /// <summary>
        /// totalamount, discount and net are Single, while cash, card, rate, amount, cc and vat are
        /// Double; arithmetic that mixes them widens to double, and storing a double result back
        /// here drops precision.
        /// </summary>
        public Single totalamount { get; set; }
        public Single discount { get; set; }
        public Single net { get; set; }
        public string totalamountinwords { get; set; }
        public Double cash { get; set; }
        public Double card { get; set; }
        /// <summary>
        /// ddate and tran_date are value types, so an unassigned date reads as DateTime.MinValue
        /// rather than null.
        /// </summary>
        public DateTime ddate { get; set; }
        public string inv_no { get; set; }
        public string billtime { get; set; }
        public DateTime tran_date { get; set; }
        public int sn1 { get; set; }
        public int md_code { get; set; }
        /// <summary>
        /// qty and free are int, so fractional quantities can't be held.
        /// </summary>
        public int qty { get; set; }
        public int free { get; set; }
        public Double rate { get; set; }
        public Double amount { get; set; }
        public Double cc { get; set; }
        public string prodname { get; set; }
        public string month { get; set; }
        public int year { get; set; }
        public string unit { get; set; }
        public string batch { get; set; }
        public Double vat { get; set; }
        public string note { get; set; }
        public string referer { get; set; }
        public string username { get; set; }
        public string bs_date { get; set; }
        public string groupname { get; set; }
        public string ward { get; set; }
        public string firmname { get; set; }
        public string regno { get; set; }
        public string particular { get; set; }

    }
}
