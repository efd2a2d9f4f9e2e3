/*
 * Imports crnote_dt rows. A posted list is walked in order, and each record's properties are
 * copied onto one shared crnote_dt instance. That instance is passed to DapperHelper to run
 * sp_crnoteInsert, making one procedure call per record with no batching. The response is 200 OK
 * with an empty body after the last call.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.BelmedorDataImportExport;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.BelmedorDataImportExport
{
    public class CrNoteBookDataController : ApiController
    {
        [HttpPost]
        [Route("api/CrNoteBookData/")]
        public IHttpActionResult Post(List<crnote_dt> data)
        {
            // Created once, outside the loop. Every pass assigns the same full set of properties,
            // so each call sees only the current record's values. Making any of these assignments
            // conditional would let the previous record's value carry into the next call.
            var model = new crnote_dt();
            foreach (var item in data)
            {

                // The copy goes property by property. A crnote_dt property with no line here keeps
                // its constructor default on model for every call, whatever the client sent.
                model.ddate = item.ddate;
                model.fy = item.fy;
                model.cr_no = item.cr_no;
                model.hospid = item.hospid;
                model.pt_code = item.pt_code;
                model.name = item.name;
                model.reg_no = item.reg_no;
                model.amount = item.amount;
                model.vat = item.vat;
                model.discount = item.discount;
                model.cc_charge = item.cc_charge;
                model.cc_free = item.cc_free;
                model.vr_no = item.vr_no;
                model.ac_code = item.ac_code;
                model.naration = item.naration;
                model.rep_code = item.rep_code;
                model.user = item.user;
                model.note = item.note;
                model.firm = item.firm;
                model.vr_type = item.vr_type;
                model.billtime = item.billtime;
                model.salestype = item.salestype;
                model.comp_code = item.comp_code;
                model.series = item.series;
                model.remarks = item.remarks;
                model.member = item.member;
                model.posted = item.posted;
                model.ipd = item.ipd;
                model.ipdno = item.ipdno;
                model.scheme = item.scheme;
                model.vat_type = item.vat_type;
                model.sm_code = item.sm_code;
                model.opd = item.opd;
                model.paid = item.paid;
                model.rd = item.rd;
                model.claim = item.claim;
                model.extra = item.extra;
                model.dp_id = item.dp_id;
                model.department = item.department;
                model.dm_code = item.dm_code;
                model.roundoff = item.roundoff;
                model.taxable_amount = item.taxable_amount;
                model.settle = item.settle;
                model.settle_amount = item.settle_amount;
                model.bedno = item.bedno;
                model.prev_no = item.prev_no;
                model.settle_no = item.settle_no;
                model.cancel_id = item.cancel_id;
                model.cancel_date = item.cancel_date;
                model.new_ = item.new_;
                model.div_id = item.div_id;
                model.frieght = item.frieght;
                model.sync_with_ird = item.sync_with_ird;
                model.is_realtime = item.is_realtime;
                model.ird_datetime = item.ird_datetime;
                model.prev_amount = item.prev_amount;
                model.refid = item.refid;
                model.insurance = item.insurance;
                model.freight = item.freight;
                model.vat_free = item.vat_free;
                model.invoice_reverse = item.invoice_reverse;
                model.paid_id = item.paid_id;
                model.paid_date = item.paid_date;
                model.delivery_id = item.delivery_id;
                model.delivery_date = item.delivery_date;
                model.paid_checked = item.paid_checked;
                model.claim_code = item.claim_code;

                // The same model reference is handed over on every pass, and at the moment of the
                // call it holds only the current item's values.
                DapperHelper.ExecuteStoredProcedure("sp_crnoteInsert", model);
            }
            return Ok();




        }

    }
}
