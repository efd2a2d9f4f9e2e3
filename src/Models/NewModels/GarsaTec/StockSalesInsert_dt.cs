/*
 * Input parameters for a stock and sales query. They are an init-to-final date range, selectors
 * such as firm, store, grpid, status and userid, and bool switches bulk_stk, edited, disc and
 * cl_st_zero. c_price and all_firm are ints, not bools, and gxchngrt is a float.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class StockSalesInsert_dt
    {
        public DateTime init { get; set; }
        public DateTime final { get; set; }
        public int c_price { get; set; }
        public float gxchngrt { get; set; }
        public int status { get; set; }
        public int firm { get; set; }
        public int userid { get; set; }
        public int all_firm { get; set; }
        public Boolean bulk_stk { get; set; }
        public Boolean edited { get; set; }
        public int super { get; set; }
        public int store { get; set; }
        public int grpid { get; set; }
        public Boolean disc { get; set; }
        public string tag { get; set; }
        public Boolean cl_st_zero { get; set; }

    }
}
