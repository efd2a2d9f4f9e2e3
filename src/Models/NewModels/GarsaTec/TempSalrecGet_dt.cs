/*
 * One line of a temporary sales entry as read back. It has product and company codes, pack, batch
 * and expiry, qty and free, and several price and rate fields. It also has vat, excise, disco,
 * amount and vatamt, purchase reference data, and party, hospid, ipdno and session identifiers. It
 * holds values only; amount, vatamt and the rates are not computed from one another here.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class TempSalrecGet_dt
    {
        public int sn { get; set; }
        public int id { get; set; }
        public int nid { get; set; }
        public int comp_code { get; set; }
        public int md_code { get; set; }
        public string particular { get; set; }
        public string pack { get; set; }
        public string batch { get; set; }
        /// <summary>
        /// exp_date and purdate are non-nullable DateTime. A missing date therefore appears as
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime exp_date { get; set; }
        public double qty { get; set; }
        public double free { get; set; }
        public string type { get; set; }
        public double i_price { get; set; }
        public double c_price { get; set; }
        public double s_price { get; set; }
        public double ic_rate { get; set; }
        public double rate { get; set; }
        public double cc { get; set; }
        public double mrp { get; set; }
        public double vat { get; set; }
        public double excise { get; set; }
        public double disco { get; set; }
        public double amount { get; set; }
        public double vatamt { get; set; }
        public string mrnno { get; set; }
        public string remarks { get; set; }
        public DateTime purdate { get; set; }
        public int ac_code { get; set; }
        public double scheme { get; set; }
        public int store { get; set; }
        public int bonus { get; set; }
        public int onminq { get; set; }
        public double t_price { get; set; }
        public string barcode { get; set; }
        public int firm { get; set; }
        public string refno { get; set; }
        /// <summary>
        /// vat_free is a string, unlike the bool pr_flag, so it carries whatever text the source
        /// supplies.
        /// </summary>
        public string vat_free { get; set; }
        public int tran_id { get; set; }
        public int partycode { get; set; }
        public int hospid { get; set; }
        public int ipdno { get; set; }
        public double true_rate { get; set; }
        public Boolean pr_flag { get; set; }
        public string pr_no { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
        public int userid { get; set; }
        public int wsunit { get; set; }

    }
}
