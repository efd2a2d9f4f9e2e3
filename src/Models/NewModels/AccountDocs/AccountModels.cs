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
    #endregion
}
