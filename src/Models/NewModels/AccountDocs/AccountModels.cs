using belmedor.api.Belmedor.Models.Belmedor;
using Microsoft.SqlServer.Server;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Security.Policy;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.AccountDocs
{
    #region user interface
    /// <summary>
    /// Non-nullable int, so a request body that omits gr_code binds to 0 rather than failing.
    /// </summary>
    public class Grcode1Delete_dt
    {
        public int gr_code { get; set; }
    }
    public class GrcodeList_dt
    {
        public List<Grcode1_dt> Grcode { get; set; }
    }
    public class GrcodeDbClickReport_dt
    {
        public int gr_code { get; set; }
        public string groupname { get; set; }
        public int sb_code { get; set; }
        public string subgroupname { get; set; }
        public int ac_code { get; set; }
        public string particular { get; set; }
    }
    public class PurchaseTermList_dt
    {
        public List<PurchaseTermselect_dt> Purchaseterm { get; set; }
    }
    public class OpbalList_dt
    {
        public List<OpbalSelect_dt> Opbal { get; set; }
    }
    public class Opbal1Delete_dt
    {
        public int sn { get; set; }
    }
    public class Opbal1Debit_dt
    {
        public Double debit { get; set; }
    }
    public class Opbal1Credit_dt
    {
        public Double Credit { get; set; }
    }
    public class sbcode1Delete_dt
    {
        public int sb_code { get; set; }
    }
    public class CardListList_dt
    {
        public List<CardListSelect_dt> Cardlist { get; set; }
    }
    public class tempSalesOrderSelectSum_dt
    {
        public double amount { get; set; }
        public double temp_amount { get; set; }
    }
    public class tempSalesOrderUpdate_dt
    {
        public string inv_no { get; set; }
        public int userid { get; set; }
    }
    /// <summary>
    /// This has the same fields as tempSalesOrderUpdate_dt. The draft order is picked by the string
    /// inv_no together with userid.
    /// </summary>
    public class tempSalesOrderDetailsInsert_dt
    {
        public string inv_no { get; set; }
        public int userid { get; set; }
    }
    /// <summary>
    /// Picks one draft line by sn, with userid carried alongside it. An omitted sn binds to 0.
    /// </summary>
    public class tempSalesOrderDelete_dt
    {
        public int sn { get; set; }
        public int userid { get; set; }
    }
    public class SalesOrderApproveUpdate_dt
    {
        public string inv_no { get; set; }
        public int approved_id { get; set; }
        /// <summary>
        /// These are non-nullable, so an omitted approved_date binds to DateTime.MinValue and an
        /// omitted approved binds to false.
        /// </summary>
        public DateTime approved_date { get; set; }
        public bool approved { get; set; }
    }
    public class Salesman_dt
    {
        public int sm_code { get; set; }
        public string salesman { get; set; }
    }
    public class SalesmanList_dt
    {
        public List<Salesman_dt> Salesman { get; set; }
    }
    /// <summary>
    /// One gr_code (account group) row, as sp_GrCodeSelect lists the groups.
    /// </summary>
    public class Grcode1_dt
    {
        public int gr_code { get; set; }
        public string particular { get; set; }
        public bool @fixed { get; set; }
        public string ac_type { get; set; }
        public int serial { get; set; }
        public string inactive { get; set; }
        public string groups { get; set; }
        public string details { get; set; }
    }
    /// <summary>
    /// The parameters of sp_PurchaseTermsInsertUpdate: one purchaseTerms row; mode and sn pick
    /// insert or update of row sn, as the other InsertUpdate procedures of the database take them.
    /// </summary>
    public class PurchaseTerm_dt
    {
        public string mode { get; set; }
        public int sn { get; set; }
        public string particular { get; set; }
        public int ac_code { get; set; }
        public int tax_code { get; set; }
    }
    /// <summary>
    /// One purchase term of sp_purchaseTermsSearch, with the names of its account and tax account.
    /// </summary>
    public class PurchaseTermselect_dt
    {
        public string particular { get; set; }
        public int ac_code { get; set; }
        public int tax_code { get; set; }
        public string acname { get; set; }
        public string tax_particular { get; set; }
    }
    /// <summary>
    /// One account's opening balance of a firm (sp_OP_BALSelect), split into debit and credit.
    /// </summary>
    public class OpbalSelect_dt
    {
        public int ac_code { get; set; }
        public string particular { get; set; }
        public decimal Debit { get; set; }
        public decimal Credit { get; set; }
        public decimal lastbal { get; set; }
        public decimal budget { get; set; }
    }
    /// <summary>
    /// One card of sp_cardlistselect with the name of its account.
    /// </summary>
    public class CardListSelect_dt
    {
        public int sn { get; set; }
        public string cardname { get; set; }
        public int ac_code { get; set; }
        public bool status { get; set; }
        public string particular { get; set; }
        public string shortname { get; set; }
    }
    /// <summary>
    /// One sb_code (sub-group) row: the parameters of sp_SB_CODEInsert, sp_SB_CODEUpdate and
    /// sp_SbCodeInsertUpdate.
    /// </summary>
    public class sbcode1_dt
    {
        public int sb_code { get; set; }
        public int gr_code { get; set; }
        public string particular { get; set; }
        public int serial { get; set; }
    }
    /// <summary>
    /// One sub-group with its group (sp_sb_codeInsertSelect, sp_SB_CODESelect): ac_type,
    /// groupname and serial1 come from gr_code.
    /// </summary>
    public class sbcodeSelect_dt : sbcode1_dt
    {
        public string ac_type { get; set; }
        public string groupname { get; set; }
        public int serial1 { get; set; }
    }
    #endregion
}
