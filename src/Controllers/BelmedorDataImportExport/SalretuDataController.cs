/*
 * Accepts a posted list of salretu_dt records and, for each in order, copies it onto a single
 * salretu_dt instance. That instance is passed to DapperHelper to run sp_salretuInsert. There is
 * one call per record, and the response is 200 OK with an empty body after the last one.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.BelmedorDataImportExport;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.BelmedorDataImportExport
{
    public class SalretuDataController : ApiController
    {
        [HttpPost]
        [Route("api/SalretuData/")]
        public IHttpActionResult Post(List<salretu_dt> data)
        {
            // Shared by all passes. Every property below is reassigned each time, so nothing from
            // one record carries into the call for the next.
            var model = new salretu_dt();
            foreach (var item in data)
            {

                model.sn = item.sn;
                model.ddate = item.ddate;
                model.firm = item.firm;
                model.md_code = item.md_code;
                model.fy = item.fy;
                model.inv_no = item.inv_no;
                model.pt_code = item.pt_code;
                model.batch = item.batch;
                model.exp_date = item.exp_date;
                model.qty = item.qty;
                model.free = item.free;
                model.rate = item.rate;
                model.i_price = item.i_price;
                model.c_price = item.c_price;
                model.s_price = item.s_price;
                model.excise = item.excise;
                model.mrp = item.mrp;
                model.vat = item.vat;
                model.disc = item.disc;
                model.rep_code = item.rep_code;
                model.salestype = item.salestype;
                model.cc = item.cc;
                model.scheme = item.scheme;
                model.store = item.store;
                model.bonus = item.bonus;
                model.onminq = item.onminq;
                model.ref_no = item.ref_no;
                model.sales_rate = item.sales_rate;
                model.c_price2 = item.c_price2;
                model.barcode = item.barcode;
                model.barqty = item.barqty;
                model.t_price = item.t_price;
                model.wsunit = item.wsunit;
                model.bulk = item.bulk;
                model.case_qty = item.case_qty;
                model.case_free = item.case_free;
                model.loose_qty = item.loose_qty;
                model.loose_free = item.loose_free;
                model.mrrate = item.mrrate;
                model.true_rate = item.true_rate;


                // Forwards only the properties copied above, and any other salretu_dt property
                // goes with its default. An exception ends the loop with a 500, and later records
                // are not sent.
                DapperHelper.ExecuteStoredProcedure("sp_salretuInsert", model);
            }
            return Ok();

        }

    }
}
