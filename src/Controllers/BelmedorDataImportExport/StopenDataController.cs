/*
 * Receives a posted list of stopen_dt records and, one at a time in list order, copies each onto a
 * reused stopen_dt instance. It then runs sp_StopenInsert through DapperHelper. When all calls
 * return, the received list is sent back in the response body.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.BelmedorDataImportExport;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.BelmedorDataImportExport
{
    public class StopenDataController : ApiController
    {
        [HttpPost]
        [Route("api/StopenData/")]
        public IHttpActionResult Post(List<stopen_dt> data)
        {
            // Refilled on every pass with the same set of properties, so each call carries only
            // the current record's values.
            var model = new stopen_dt();
            foreach (var item in data)
            {
                model.sn = item.sn;
                model.md_code = item.md_code;
                model.batch = item.batch;
                model.exp_date = item.exp_date;
                model.qty = item.qty;
                model.committed = item.committed;
                model.ncommitted = item.ncommitted;
                model.i_price = item.i_price;
                model.c_price = item.c_price;
                model.s_price = item.s_price;
                model.mrp = item.mrp;
                model.excise = item.excise;
                model.locked = item.locked;
                model.onminq = item.onminq;
                model.bonus = item.bonus;
                model.purdate = item.purdate;
                model.mrnno = item.mrnno;
                model.ac_code = item.ac_code;
                model.firm = item.firm;
                model.ddate = item.ddate;
                model.ic_rate = item.ic_rate;
                model.remarks = item.remarks;
                model.store = item.store;
                model.t_price = item.t_price;
                model.id = item.id;
                model.tran_id = item.tran_id;
                model.barcode = item.barcode;
                DapperHelper.ExecuteStoredProcedure("sp_StopenInsert", model);
            }

            // Echoes the client's input list unchanged, not anything read back from the database.
            // An empty list comes straight back without any procedure call.
            return Ok(data);

        }

    }
    }
