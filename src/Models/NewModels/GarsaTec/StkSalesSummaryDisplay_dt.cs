/*
 * One display row per product for a stock and sales summary. It has company and product
 * identifiers and pack, then double quantity columns from opst through purch, sretu, total, sales,
 * free and adjust to closing, and Single (float) lrate, stvalue and slvalue. Nothing here derives
 * total or closing from the other columns.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class StkSalesSummaryDisplay_dt
    {
        public int firm { get; set; }
        public int userid { get; set; }
        public int compcode { get; set; }
        public string compname { get; set; }
        public string ref_code { get; set; }
        public string code { get; set; }
        public int md_code { get; set; }
        public string prodname { get; set; }
        public int wsunit { get; set; }
        public string pack { get; set; }
        public double opst { get; set; }
        public double purch { get; set; }
        public double sretu { get; set; }
        public double total { get; set; }
        public double sales { get; set; }
        public double free { get; set; }
        public double adjust { get; set; }
        public double closing { get; set; }
        public Single lrate { get; set; }
        public Single stvalue { get; set; }
        public Single slvalue { get; set; }
        public Boolean insurance { get; set; }
    }
}
