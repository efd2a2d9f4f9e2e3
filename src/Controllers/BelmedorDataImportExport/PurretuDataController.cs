/*
 * Imports a posted list of purretu_dt records. Each one is copied, property by property, onto a
 * single purretu_dt instance, which is then handed to DapperHelper to run sp_purretuInsert. Calls
 * happen one per record in list order, and the endpoint returns 200 OK with no body after the last
 * one.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.BelmedorDataImportExport;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net.Http;
using System.Web.Http;
namespace belmedor.api.Belmedor.Controllers.BelmedorDataImportExport
{
    public class PurretuDataController : ApiController
    {
        [HttpPost]
        [Route("api/PurretuData/")]
        public IHttpActionResult Post(List<purretu_dt> data)
        {
            // One instance serves every pass. That only works because each pass overwrites the
            // same properties, so no earlier record's value reaches a later call.
            var model = new purretu_dt();
            foreach (var item in data)
            {

                // The helper receives model, not item, so only the values copied in these lines
                // are forwarded.
                model.ddate = item.ddate;
                model.fy = item.fy;
                model.comp_code = item.comp_code;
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
                model.user = item.user;
                model.firm = item.firm;
                model.billtime = item.billtime;
                model.remarks = item.remarks;
                model.posted = item.posted;
                model.compcode = item.compcode;
                model.bulk_issue = item.bulk_issue;
                model.bulk_post = item.bulk_post;
                model.bulk_code = item.bulk_code;
                model.tag = item.tag;
                model.purchcomp = item.purchcomp;
                model.adjust = item.adjust;
                model.rd = item.rd;
                model.extra = item.extra;
                model.scheme = item.scheme;
                model.salestype = item.salestype;
                model.paid = item.paid;
                model.ac_code = item.ac_code;
                model.rebate_naration = item.rebate_naration;
                model.cancel_id = item.cancel_id;
                model.cancel_date = item.cancel_date;
                model.transpoter = item.transpoter;
                model.cnno = item.cnno;
                model.noofcase = item.noofcase;
                model.cndate = item.cndate;
                model.freight_cap = item.freight_cap;
                model.new_ = item.new_;
                model.div_id = item.div_id;
                model.cash = item.cash;
                model.free_vat = item.free_vat;
                model.vatadjust = item.vatadjust;

                // Runs once per record, each time with model holding just that record's copied
                // values. Any purretu_dt property left out above goes with its default.
                DapperHelper.ExecuteStoredProcedure("sp_purretuInsert", model);
            }
            return Ok();




        }

    }
}
