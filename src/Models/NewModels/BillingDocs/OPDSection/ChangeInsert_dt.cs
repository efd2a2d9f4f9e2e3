/*
 * Behaviourless holder for a date, ids, invoice text, two double amounts and a time kept as text.
 */
using System;
using Belmedor;
using System.Web.Http;
using System.Data.SqlClient;
using Dapper;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.OPDSection
{
    public class ChangeInsert_dt
    {
        /// <summary>
        /// Unset, this stays DateTime.MinValue, not the current date.
        /// </summary>
        public DateTime ddate { get; set; }
        public int hospid { get; set; }
        public string inv_no { get; set; }
        public string remarks { get; set; }
        public double change { get; set; }
        public double paid { get; set; }
        public int user { get; set; }
        public string billtime { get; set; }
    }
}
