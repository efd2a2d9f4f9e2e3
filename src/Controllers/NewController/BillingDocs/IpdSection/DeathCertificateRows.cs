/*
 * Row shapes for the death certificate procedures. The base type holds the certificate and patient
 * columns, and the derived type adds age, sex, admission and doctor columns for a single
 * certificate.
 */
using System;

namespace belmedor.api.Belmedor.Controllers.NewController.BillingDocs.IpdSection
{
    /// <summary>
    /// A death certificate (death) with its patient, as sp_DeathCertificateReportByDateRange and
    /// sp_DeathCertificateCrystalReport select it.
    /// </summary>
    public class DeathCertificateReport_dt
    {
        public string inv_no { get; set; }
        public DateTime ddate { get; set; }
        public int ipdno { get; set; }
        public int firm { get; set; }
        /// <summary>
        /// Nullable, so a row whose expire_date is NULL maps to null instead of failing.
        /// </summary>
        public DateTime? expire_date { get; set; }
        public string salute { get; set; }
        public string nominee { get; set; }
        /// <summary>
        /// Nullable, like expire_date, so a certificate without a referer id can still be held.
        /// </summary>
        public int? refid { get; set; }
        public string note1 { get; set; }
        public string note2 { get; set; }
        public string note3 { get; set; }
        public string note4 { get; set; }
        public string bs_date { get; set; }
        public string pname { get; set; }
        public string bs_expire_date { get; set; }
    }

    /// <summary>One death certificate with its admission and doctors, as sp_DeathCertificateDbClick selects it.</summary>
    public class DeathCertificateDbReport_dt : DeathCertificateReport_dt
    {
        /// <summary>
        /// Inherits every column of the report row, so one single-certificate row carries both
        /// sets.
        /// </summary>
        public int ageday { get; set; }
        public string sex { get; set; }
        public int hospid { get; set; }
        public string referer { get; set; }
        /// <summary>
        /// Not nullable, unlike expire_date, so this type cannot hold a NULL admit date.
        /// </summary>
        public DateTime ad_admitdate { get; set; }
        public string bs_admitdate { get; set; }
        public string referer1 { get; set; }
        public string regno { get; set; }
    }
}
