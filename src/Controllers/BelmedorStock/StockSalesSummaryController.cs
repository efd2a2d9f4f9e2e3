/*
 * Builds a stock and sales summary in two database steps. sp_StkSalesSummary runs first with the
 * date range, price, exchange rate and firm options. sp_StkSalesSummaryDisplay then reads the rows
 * back using account, company, division and group filters.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.BelmedorStock;
using System.Linq;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.BelmedorStock
{
    public class StockSalesSummaryController : ApiController
    {
        [HttpGet]
        [Route("api/StockSalesSummary")]
        public IHttpActionResult Get(string init, string final, int c_price, double XCHNGRT, int status, int firm, int userid, int all_firm, bool bulk_stk, bool edited, int super, int grpid, int store, int compcode, int ac_code, bool zero, bool sales, string bulksystem , int div_id,string tag="")
        {
            // The XCHNGRT query value goes into gXCHNGRT, and disc is always false here.
            var StkSalesSummary_model = new StkSalesSummaryModel()
            {
                init = init,
                final = final,
                c_price = c_price,
                gXCHNGRT = XCHNGRT,
                status = status,
                firm = firm,
                userid = userid,
                all_firm = all_firm,
                bulk_stk = bulk_stk,
                edited = edited,
                super = super,
                store = store,
                grpid = grpid,
                disc = false,
                tag = tag
            };
            var StkSalesSummaryModel1_model = new StkSalesSummaryModel1()
            {
                userid = userid,
                compcode = compcode,
                firm = firm,
                ac_code = ac_code,
                zero = zero,
                sales = sales,
                bulksystem = bulksystem,
                div_id = div_id,
                grpid = grpid,
                template_id = 0
            };
            // This call must run before the display call, because the dates, price and exchange
            // rate reach the database only through this step. Both models carry userid, firm and
            // grpid.
            DapperHelper.ExecuteStoredProcedure("sp_StkSalesSummary", StkSalesSummary_model);

            var StkSalesSummaryDisplay = DapperHelper.QueryStoredProcedure<StkSalesSummary>("sp_StkSalesSummaryDisplay", StkSalesSummaryModel1_model).ToList();
            return Ok(StkSalesSummaryDisplay);
        }
    }
}
