/*
 * Receives a posted list of adjrec_dt records and inserts them one at a time, running
 * sp_adjrecInsert through DapperHelper for each in the order received. A single adjrec_dt instance
 * is refilled from the current record before each call. The endpoint replies 200 OK without a body
 * once every call has returned.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.BelmedorDataImportExport;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.BelmedorDataImportExport
{
    public class AdjrecDataController : ApiController
    {
        [HttpPost]
        [Route("api/AdjrecData/")]
        public IHttpActionResult Post(List<adjrec_dt> data)
        {
            var model = new adjrec_dt();
            foreach (var item in data)
            {

                model.sn = item.sn;
                model.ddate = item.ddate;
                model.firm = item.firm;
                model.md_code = item.md_code;
                model.fy = item.fy;
                model.inv_no = item.inv_no;
                model.pt_code = item.pt_code;
                model.type = item.type;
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
                model.user = item.user;
                model.cc = item.cc;
                model.remarks = item.remarks;
                model.purdate = item.purdate;
                model.mrnno = item.mrnno;
                model.ac_code = item.ac_code;
                model.store = item.store;
                model.bonus = item.bonus;
                model.onminq = item.onminq;
                model.edited = item.edited;
                model.barcode = item.barcode;
                model.barqty = item.barqty;
                model.t_price = item.t_price;
                model.tran_id = item.tran_id;
                model.stocktransfer = item.stocktransfer;
                // Only the properties assigned above reach the procedure, because the helper gets
                // model, not item. A property added to adjrec_dt needs its own copy line here too.
                DapperHelper.ExecuteStoredProcedure("sp_adjrecInsert", model);
            }
            return Ok();
        }
    }
}
