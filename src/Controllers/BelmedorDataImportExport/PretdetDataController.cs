/*
 * Accepts a posted list of pretdet_dt records on api/PretDetData/. Each record is copied onto one
 * reused pretdet_dt instance, and sp_pretdetInsert is run via DapperHelper. Records are processed
 * in list order with one procedure call each, and the reply is 200 OK with no body.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.BelmedorDataImportExport;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.BelmedorDataImportExport
{
    public class PretdetDataController : ApiController
    {
        [HttpPost]
        [Route("api/PretDetData/")]
        public IHttpActionResult Post(List<pretdet_dt> data)
        {
            // Reused across passes. Every property listed below is overwritten on each pass, so
            // all values sent with a call come from the current record.
            var model = new pretdet_dt();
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
                model.cc = item.cc;
                model.disc = item.disc;
                model.discamt = item.discamt;
                model.user = item.user;
                model.type = item.type;
                model.purdate = item.purdate;
                model.mrnno = item.mrnno;
                model.ac_code = item.ac_code;
                model.store = item.store;
                model.bonus = item.bonus;
                model.onminq = item.onminq;
                model.barcode = item.barcode;
                model.ref_no = item.ref_no;
                model.t_price = item.t_price;
                model.tran_id = item.tran_id;
                model.wsunit = item.wsunit;
                model.cases = item.cases;
                model.case_free = item.case_free;
                model.loose = item.loose;
                model.loose_free = item.loose_free;
                model.scheme = item.scheme;
                model.bulk = item.bulk;


                // A pretdet_dt property with no copy line above is sent with the value the
                // constructor left on model, never the client's value. An exception here stops the
                // loop, and later records are not sent.
                DapperHelper.ExecuteStoredProcedure("sp_pretdetInsert", model);
            }
            return Ok();




        }

    }
}
