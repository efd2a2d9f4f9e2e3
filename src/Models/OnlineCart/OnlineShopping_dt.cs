/*
 * Cart shapes of decreasing detail: TempCart adds product description strings, TempCart2 keeps
 * ids, quantity and price, TempCart1 drops the row id, and TempCart3 holds only an amount.
 */
namespace belmedor.api.Belmedor.Models.OnlineCart
{
    public class TempCart
    {
        public int id { get; set; }
        public int userid { get; set; }
        public int md_code { get; set; }
        public string prodname { get; set; }
        public string compname { get; set; }
        public string generic { get; set; }
        public string groupname { get; set; }
        public string unit { get; set; }
        public string packing { get; set; }
        public int qty { get; set; }
        /// <summary>
        /// Prices are decimal, so they avoid the binary rounding of the float dashboard amounts.
        /// </summary>
        public decimal s_price { get; set; }
    }

    public class TempCart2
    {
        public int id { get; set; }
        public int userid { get; set; }
        public int md_code { get; set; }
        public int qty { get; set; }
        public decimal s_price { get; set; }
    }

    public class TempCart1
    {
        public int userid { get; set; }
        public int md_code { get; set; }
        public int qty { get; set; }
        public decimal s_price { get; set; }
    }

    public class TempCart3
    {
        public decimal amount { get; set; }
    }
}
