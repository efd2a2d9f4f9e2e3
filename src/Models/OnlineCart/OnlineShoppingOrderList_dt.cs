/*
 * Order listing shapes: OnlineShoppingOrder1 extends OnlineShoppingOrder with an order id,
 * per-step dates and usernames, a count and status text. OnlineShoppingOrderStatus pairs an sn and
 * a count with a particular label.
 */
using System;

namespace belmedor.api.Belmedor.Models.OnlineCart
{
    public class OnlineShoppingOrder1 : OnlineShoppingOrder
    {
        public int orderid { get; set; }
        public DateTime ddate { get; set; }
        /// <summary>
        /// The step dates are non-nullable DateTime, so an unset one holds DateTime.MinValue.
        /// </summary>
        public DateTime review_date { get; set; }
        public DateTime inform_date { get; set; }
        public DateTime picked_date { get; set; }
        public DateTime delivered_date { get; set; }
        public string firstname { get; set; }
        public string lastname { get; set; }
        public string username { get; set; }
        public string review_username { get; set; }
        public string inform_username { get; set; }
        public string picked_username { get; set; }
        public string deliver_username { get; set; }
        public string assign_username { get; set; }
        public int cnt { get; set; }
        public string _status { get; set; }
        /// <summary>
        /// pid is a string, not an int like orderid.
        /// </summary>
        public string pid { get; set; }
        public string payment_code { get; set; }
        /// <summary>
        /// payment, like the order's prescription, is a plain bool, so an omitted value binds as false.
        /// </summary>
        public bool payment { get; set; }

    }
    public class OnlineShoppingOrderStatus
    {
        public int sn { get; set; }
        public int cnt { get; set; }
        public string particular { get; set; }

    }
}
