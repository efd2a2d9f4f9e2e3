/*
 * Takes a posted list of salrec_dt records and runs sp_salrecinsert once for each, in list order,
 * through DapperHelper. Each record is first copied onto one salrec_dt instance that lives for the
 * whole request, and that instance is what the helper receives. When the loop finishes the
 * endpoint returns 200 OK with no body.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.BelmedorDataImportExport;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.BelmedorDataImportExport
{
    public class SalrecDataController : ApiController
    {
        [HttpPost]
        [Route("api/SalrecData/")]
        public IHttpActionResult Post(List<salrec_dt> data)
        {
            // Reused on every pass. Because each pass overwrites the same properties, the values
            // sent with any call come only from the current record. An empty list skips the loop
            // and still returns OK.
            var model = new salrec_dt();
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
                model.truerate = item.truerate;
                model.rate = item.rate;
                model.i_price = item.i_price;
                model.c_price = item.c_price;
                model.s_price = item.s_price;
                model.excise = item.excise;
                model.mrp = item.mrp;
                model.vat = item.vat;
                model.disco = item.disco;
                model.rep_code = item.rep_code;
                model.cc = item.cc;
                model.salestype = item.salestype;
                model.purdate = item.purdate;
                model.mrnno = item.mrnno;
                model.ac_code = item.ac_code;
                model.billon = item.billon;
                model.department = item.department;
                model.scheme = item.scheme;
                model.store = item.store;
                model.bonus = item.bonus;
                model.onminq = item.onminq;
                model.retqty = item.retqty;
                model.ref_code = item.ref_code;
                model.pc = item.pc;
                model.net = item.net;
                model.c_price2 = item.c_price2;
                model.barcode = item.barcode;
                model.t_price = item.t_price;
                model.tran_id = item.tran_id;
                model.sl_type = item.sl_type;
                model.bulk = item.bulk;
                model.mrrate = item.mrrate;
                model.refno = item.refno;
                model.reserved_qty = item.reserved_qty;
                model.reserved_free = item.reserved_free;
                model.vat_free = item.vat_free;

                // Only the values copied above reach the procedure, and a salrec_dt property
                // without a copy line is sent as its default. No exception is caught, so a failure
                // here stops the loop, returns a 500, and leaves later records unsent.
                DapperHelper.ExecuteStoredProcedure("sp_salrecinsert", model);
            }
            return Ok();
        }

    }
}
