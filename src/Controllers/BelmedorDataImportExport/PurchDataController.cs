/*
 * Receives a posted list of purch_dt records and, for each in turn, copies it onto one reused
 * purch_dt instance. It then runs sp_PurchInsert through DapperHelper with that instance. Unlike
 * the endpoints that answer with an empty OK, this one sends the received list back in the
 * response body once every record has been handled.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.BelmedorDataImportExport;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.BelmedorDataImportExport
{
    public class PurchDataController : ApiController
    {
        [HttpPost]
        [Route("api/PurchData/")]
        public IHttpActionResult Post(List<purch_dt> data)
        {
            // Shared by all passes. Each pass reassigns every property below, so each call carries
            // only the current record's values.
            var model = new purch_dt();
            foreach (var item in data)
            {
                model.ddate = item.ddate;
                model.fy = item.fy;
                model.inv_no = item.inv_no;
                model.cc_inc = item.cc_inc;
                model.vat_inc = item.vat_inc;
                model.mrn = item.mrn;
                model.bill_no = item.bill_no;
                model.bill_date = item.bill_date;
                model.pt_code = item.pt_code;
                model.amount = item.amount;
                model.discount = item.discount;
                model.vat = item.vat;
                model.freight = item.freight;
                model.excise = item.excise;
                model.cc_charge = item.cc_charge;
                model.cc_free = item.cc_free;
                model.gross_amt = item.gross_amt;
                model.less_amt = item.less_amt;
                model.less_for = item.less_for;
                model.goods = item.goods;
                model.cu_name = item.cu_name;
                model.cu_value = item.cu_value;
                model.cu_regno = item.cu_regno;
                model.cu_regdate = item.cu_regdate;
                model.cu_amount = item.cu_amount;
                model.cu_vat = item.cu_vat;
                model.adv_tax = item.adv_tax;
                model.rec_no = item.rec_no;
                model.localtax = item.localtax;
                model.misctax = item.misctax;
                model.clearance = item.clearance;
                model.transport = item.transport;
                model.posted = item.posted;
                model.user = item.user;
                model.firm = item.firm;
                model.billtime = item.billtime;
                model.remarks = item.remarks;
                model.compcode = item.compcode;
                model.xchange = item.xchange;
                model.taged = item.taged;
                model.tag = item.tag;
                model.nctrade = item.nctrade;
                model.ncbill = item.ncbill;
                model.purchcomp = item.purchcomp;
                model.adjust = item.adjust;
                model.discccon = item.discccon;
                model.discon = item.discon;
                model.cash = item.cash;
                model.tran_type = item.tran_type;
                model.extra_discount = item.extra_discount;
                model.rd = item.rd;
                model.freight_amt = item.freight_amt;
                model.scheme = item.scheme;
                model.extra = item.extra;
                model.salestype = item.salestype;
                model.paid = item.paid;
                model.account_code = item.account_code;
                model.vatadjust = item.vatadjust;
                model.div_id = item.div_id;
                model.ccfreeexclude = item.ccfreeexclude;
                model.vat_on_free = item.vat_on_free;
                model.free_vat = item.free_vat;
                model.tds = item.tds;
                model.tds_vat = item.tds_vat;
                model.bulk_issue = item.bulk_issue;
                model.purch_import = item.purch_import;

                // A purch_dt property without a copy line above reaches the procedure only as its
                // default value. If this call throws, later records are skipped and the client
                // sees no echo.
                DapperHelper.ExecuteStoredProcedure("sp_PurchInsert", model);


            }
            // Returns the client's own input serialized back, not values read from the database.
            // Post two records and the same two come back unchanged.
            return Ok(data);

        }
    }
}
