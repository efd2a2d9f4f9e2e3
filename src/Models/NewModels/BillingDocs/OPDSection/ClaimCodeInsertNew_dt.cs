/*
 * Behaviourless holder of claim data: int codes and ids, bool flags, double amounts, a DateTime
 * and text dates. It has every property of ClaimCodeInsert_dt under the same names and types, plus
 * icdcode, so one can be filled from the other by name.
 */
using System;
using Belmedor;
using System.Web.Http;
using System.Data.SqlClient;
using Dapper;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.OPDSection
{
    public class ClaimCodeInsertNew_dt
    {
        public int prefix { get; set; }
        public int claim_code { get; set; }
        public int hospid { get; set; }
        public DateTime ddate { get; set; }
        public string inv_no { get; set; }
        public int userid { get; set; }
        public double insurance_balance { get; set; }
        public bool ipd { get; set; }
        public bool emergency { get; set; }
        public int ageday { get; set; }
        /// <summary>
        /// Held as plain text. Unlike ddate, no date type or format applies.
        /// </summary>
        public string exp_date { get; set; }
        public string last_visit { get; set; }
        public int scheme_id { get; set; }
        public string schemename { get; set; }
        public bool ssf { get; set; }
        public double ssf_pc { get; set; }
        public int scheme_product_id { get; set; }
        public int servid { get; set; }
        public int grpid { get; set; }
        public int refid { get; set; }
        public string icdcode { get; set; }
    }
}
