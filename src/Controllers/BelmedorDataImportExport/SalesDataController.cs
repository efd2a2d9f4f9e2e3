/*
 * Receives a posted list of sales_dt records and inserts them one by one. For each record in list
 * order, every listed property is copied onto a single sales_dt instance created before the loop,
 * and sp_salesinsert is run through DapperHelper with that instance. The copy is what the
 * procedure sees, so the property lines below decide which client values are forwarded. When all
 * records have been handled, the endpoint replies 200 OK with no body and gives no per-record
 * result.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.BelmedorDataImportExport;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.BelmedorDataImportExport
{
    public class SalesDataController : ApiController
    {
        [HttpPost]
        [Route("api/SalesData/")]
        public IHttpActionResult Post(List<sales_dt> data)
        {
            // Created once and refilled on every pass. Every pass assigns the same long list of
            // properties, so a call never carries a value left over from the previous record. A
            // conditional assignment here would break that.
            var model = new sales_dt();
            // Records are handled strictly in the order the client sent them, one procedure call
            // each, with no batching.
            foreach (var item in data)
            {
                // Each line copies one independent property, so their order does not matter. A
                // property added to sales_dt is not forwarded until it gets its own line here.
                // Without one it keeps its constructor default on model for every call.
                model.firm = item.firm;
                model.fy = item.fy;
                model.ddate = item.ddate;
                model.inv_no = item.inv_no;
                model.hospid = item.hospid;
                model.pt_code = item.pt_code;
                model.amount = item.amount;
                model.discount = item.discount;
                model.cash_disc = item.cash_disc;
                model.free_disc = item.free_disc;
                model.freight = item.freight;
                model.less1 = item.less1;
                model.less2 = item.less2;
                model.vat = item.vat;
                model.billno = item.billno;
                model.transport = item.transport;
                model.case_ = item.case_;
                model.note = item.note;
                model.user = item.user;
                model.duedate = item.duedate;
                model.freightcap = item.freightcap;
                model.vr_no = item.vr_no;
                model.spl_disc = item.spl_disc;
                model.cc_charge = item.cc_charge;
                model.cc_free = item.cc_free;
                model.ord_no = item.ord_no;
                model.ord_date = item.ord_date;
                model.booked_by = item.booked_by;
                model.doc_thru = item.doc_thru;
                model.ship_via = item.ship_via;
                model.excise = item.excise;
                model.cn_no = item.cn_no;
                model.base_date = item.base_date;
                model.case_no = item.case_no;
                model.comp_code = item.comp_code;
                model.rep_code = item.rep_code;
                model.cn_date = item.cn_date;
                model.fright_type = item.fright_type;
                model.salestype = item.salestype;
                model.billtime = item.billtime;
                model.doctor = item.doctor;
                model.tender = item.tender;
                model.change = item.change;
                model.series = item.series;
                model.member = item.member;
                model.refid = item.refid;
                model.posted = item.posted;
                model.ipd = item.ipd;
                model.ipdno = item.ipdno;
                model.department = item.department;
                model.scheme = item.scheme;
                model.sm_code = item.sm_code;
                model.vat_type = item.vat_type;
                model.opd = item.opd;
                model.challan = item.challan;
                model.bulk_post = item.bulk_post;
                model.bulk_issue = item.bulk_issue;
                model.bulk_code = item.bulk_code;
                model.tran_date = item.tran_date;
                model.claim = item.claim;
                model.rd = item.rd;
                model.extra = item.extra;
                model.dm_code = item.dm_code;
                model.paid = item.paid;
                model.dp_id = item.dp_id;
                model.paymode = item.paymode;
                model.ref_code = item.ref_code;
                model.ref_no = item.ref_no;
                model.cash = item.cash;
                model.card = item.card;
                model.delivery = item.delivery;
                model.billingon = item.billingon;
                model.r_fy = item.r_fy;
                model.r_no = item.r_no;
                model.del_date = item.del_date;
                model.del_userid = item.del_userid;
                model.del_time = item.del_time;
                model.del_discount = item.del_discount;
                model.disc_pc = item.disc_pc;
                model.reqby = item.reqby;
                model.appby = item.appby;
                model.tel_no = item.tel_no;
                model.roundoff = item.roundoff;
                model.naration = item.naration;
                model.prescription_no = item.prescription_no;
                model.taxable_amount = item.taxable_amount;
                model.bedno = item.bedno;
                model.print_count = item.print_count;
                model.cancel_id = item.cancel_id;
                model.cancel_date = item.cancel_date;
                model.cancelled = item.cancelled;
                model.discount_print = item.discount_print;
                model.challan_no = item.challan_no;
                model.challan_date = item.challan_date;
                model.insurance = item.insurance;
                model.safemohter = item.safemohter;
                model.div_id = item.div_id;
                model.countername = item.countername;
                model.sync_with_ird = item.sync_with_ird;
                model.is_realtime = item.is_realtime;
                model.ird_datetime = item.ird_datetime;
                model.vat_free = item.vat_free;
                model.tokenno = item.tokenno;
                model.tokennumber = item.tokennumber;
                model.bank_code = item.bank_code;
                model.card_code = item.card_code;
                model.claim_code = item.claim_code;
                model.discount_id = item.discount_id;
                model.freight_code = item.freight_code;
                model.paid_checked = item.paid_checked;
                model.paid_id = item.paid_id;
                model.paid_date = item.paid_date;
                model.delivery_id = item.delivery_id;
                model.delivery_date = item.delivery_date;
                model.reward_point = item.reward_point;
                model.prev_reward = item.prev_reward;
                model.pay_reward = item.pay_reward;
                model.reward_rate = item.reward_rate;
                model.redeem_amount = item.redeem_amount;
                model.trace_id = item.trace_id;
                model.received = item.received;
                model.received_id = item.received_id;
                model.received_date = item.received_date;
                // For a list of three records this line runs three times, each time with model
                // holding that record's values. If the second call throws, the first has already
                // run and the third is never made.
                DapperHelper.ExecuteStoredProcedure("sp_salesinsert", model);
            }
            // Reached only after every record's call returns without an exception.
            return Ok();
        }

    }
}
