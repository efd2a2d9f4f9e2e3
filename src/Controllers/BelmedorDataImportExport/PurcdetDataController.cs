/*
 * Takes a posted list of purcdet_dt records and writes each one through sp_purcdetInsert. One
 * purcdet_dt instance lives for the whole request. For each record in list order, its properties
 * are copied onto that instance, and the instance is then passed to DapperHelper. After the last
 * call the endpoint returns 200 OK with no body. Nothing in the response reflects what the
 * procedure did with each record.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.BelmedorDataImportExport;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.BelmedorDataImportExport
{
    public class PurcdetDataController : ApiController
    {
        [HttpPost]
        [Route("api/PurcdetData/")]
        public IHttpActionResult Post(List<purcdet_dt> data)
        {
            // Created once and refilled on each pass. This relies on every pass assigning the same
            // set of properties, so nothing from the previous record survives into the next call.
            var model = new purcdet_dt();
            foreach (var item in data)
            {
                // Assignment order carries no meaning, since each line copies one independent
                // property. A property missing from this list is always sent with its default.
                model.sn = item.sn;
                model.ddate = item.ddate;
                model.firm = item.firm;
                model.md_code = item.md_code;
                model.fy = item.fy;
                model.inv_no = item.inv_no;
                model.pt_code = item.pt_code;
                model.free = item.free;
                model.batch = item.batch;
                model.exp_date = item.exp_date;
                model.qty = item.qty;
                model.rate = item.rate;
                model.i_price = item.i_price;
                model.c_price = item.c_price;
                model.s_price = item.s_price;
                model.excise = item.excise;
                model.mrp = item.mrp;
                model.vat = item.vat;
                model.cc = item.cc;
                model.disc = item.disc;
                model.discamt = item.discamt;
                model.user = item.user;
                model.onminq = item.onminq;
                model.bonus = item.bonus;
                model.xchange = item.xchange;
                model.wsunit = item.wsunit;
                model.store = item.store;
                model.ic_price = item.ic_price;
                model.free_amout = item.free_amout;
                model.percentage = item.percentage;
                model.invoice_price = item.invoice_price;
                model.new_cc = item.new_cc;
                model.discpercentage = item.discpercentage;
                model.cost_price = item.cost_price;
                model.cc1 = item.cc1;
                model.pc = item.pc;
                model.net = item.net;
                model.c_price1 = item.c_price1;
                model.mrp_ic_nc = item.mrp_ic_nc;
                model.barcode = item.barcode;
                model.barqty = item.barqty;
                model.t_price = item.t_price;
                model.scheme = item.scheme;
                model.bulk = item.bulk;
                model.true_c_price = item.true_c_price;
                model.prev_i_price = item.prev_i_price;
                model.prev_s_price = item.prev_s_price;
                model.prev_mrp = item.prev_mrp;
                model.prev_free = item.prev_free;
                model.prev_disc = item.prev_disc;
                model.prev_inv_no = item.prev_inv_no;
                model.order_qty = item.order_qty;
                model.e_price = item.e_price;
                model.vatable_ = item.vatable_;
                model.pc_ = item.pc_;
                model.purch_amount_ = item.purch_amount_;
                model.extra_ = item.extra_;
                model.rd_ = item.rd_;
                model.discount_ = item.discount_;
                model.freight_ = item.freight_;
                model.vat_adjust_ = item.vat_adjust_;
                model.vat_free_ = item.vat_free_;
                model.adjust_ = item.adjust_;
                model.calculate_cprice = item.calculate_cprice;
                model.cc_inc = item.cc_inc;
                model.calculate_price_correct = item.calculate_price_correct;

                // Called once per record in list order. If the second of three records throws, the
                // first has already been sent and the third never is.
                DapperHelper.ExecuteStoredProcedure("sp_purcdetInsert", model);
            }
            return Ok();


        }

    }
}
