/*
 * Receives a posted list of adjbook_dt records and runs sp_adjbookInsert through DapperHelper once
 * per record, in list order. It then answers 200 OK with no body.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.BelmedorDataImportExport;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.BelmedorDataImportExport
{
    public class AdjBookDataController : ApiController
    {
        [HttpPost]
        [Route("api/AdjBookData/")]
        public IHttpActionResult Post(List<adjbook_dt> data)
        {
            // One instance is reused for every record. Each pass assigns the same properties, so
            // no value from an earlier record reaches a later call.
            var model = new adjbook_dt();
            foreach (var item in data)
            {

                model.ddate= item.ddate;
                model.fy = item.fy;
                model.inv_no = item.inv_no;
                model.naration = item.naration;
                model.amount = item.amount;
                model.user = item.user;
                model.firm = item.firm;
                model.remarks = item.remarks;
                model.billtime = item.billtime;
                model.amount1 = item.amount1;
                model.pt_code = item.pt_code;
                DapperHelper.ExecuteStoredProcedure("sp_adjbookInsert", model);
            }
            return Ok();

        }
    }
    }
