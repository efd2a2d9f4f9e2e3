using System.Web;

namespace belmedor.api.Belmedor.Models.OnlineCart
{
    /// <summary>
    /// An online order as sp_onlineShoppingOrderInsert takes it (the procedure answers the new
    /// orderid): the columns of OnlineShoppingOrder1 that the customer gives. The procedure's text
    /// is not in the code.
    /// </summary>
    public class OnlineShoppingOrder
    {
        public string fullname { get; set; }
        public string address { get; set; }
        public string region { get; set; }
        public string phone { get; set; }
        public string email { get; set; }
        public bool billtosameaddress { get; set; }
        /// <summary>
        /// Money fields are decimal, so amount, discount and shippingfee add up without binary
        /// rounding.
        /// </summary>
        public decimal amount { get; set; }
        public decimal discount { get; set; }
        public decimal shippingfee { get; set; }
        public int userid { get; set; }
        public string remarks { get; set; }
        public bool prescription { get; set; }
        public string merchant_code { get; set; }
        public string p_type { get; set; }
    }
}
