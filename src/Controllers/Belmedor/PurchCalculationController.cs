/*
 * Totals a user's working purchase lines in tpurchdet and turns those totals into bill amounts.
 * Get sums the rows for one userid, choosing the cc columns by inclusive or exclusive mode.
 * calculate is plain arithmetic on caller-supplied values. calculateSum counts distinct discount
 * rates on the same rows and passes an adjusted amount to sp_TempPurcdetSum.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Linq;
using System.Web;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Belmedor
{
    public class PurchCalculationController : ApiController
    {
        [HttpGet]
        [Route("api/PurchCalculation")]
        public IHttpActionResult Get(string gVersion,int cc_charge_IncExc,  bool gStockistVersion, bool ccFreeExclude,int userid)
        {
            string strSql = "";
            // amount1 takes cc out of each line value: qty 1, i_price 112 and cc 12 give 112 /
            // 1.12 = 100.
            strSql = @"
            select sum(I_price*qty) as amount,sum(excise*qty)as excise, sum(scheme) as scheme, sum( (qty*i_price)*vat/100 )as vat, sum( (qty*i_price) /((100+ cc)/100) ) as amount1, ";
            if (cc_charge_IncExc == 1)
            {
                strSql = strSql + "  sum(( (I_PRICE+excise)*qty)*(CC1)/100) as cc_charge, ";
                strSql = strSql + "  sum( ( (i_price+excise)*free)*(cc1)/100 ) as ccfree, ";
            }
            else
            {

                // In exclusive mode only free units carry cc. This case takes cc out of the price,
                // so free 2, I_PRICE 105 and CC1 5 give 2 × 5 = 10, while the other case adds cc
                // on top, giving 10.5.
                if ((gVersion == "SUPER" && gStockistVersion == false) || ccFreeExclude == true)
                {
                    strSql = strSql + "  cast( 0 as float) as cc_charge, ";
                    strSql = strSql + "  SUM( FREE *(  I_PRICE - ( I_PRICE / ( (100+CC1)/100 ) ) ) ) AS ccfree, ";
                }
                else
                {
                    strSql = strSql + "  cast( 0 as float) as cc_charge, ";
                    strSql = strSql + "  sum( (i_price*free) * ( cc1/100 )  ) as ccfree, ";
                }
            }
            strSql = strSql + "  sum(discamt*qty) as discount ";
            // Only fixed text is joined into the query; the user id is bound as @userid.
            strSql = strSql + "  from tpurchdet where userid=@userid";

            var result = DapperHelper.QuerySqlStatment<temppurchTotalValue_dt>(strSql, new { userid });

            return Ok(new { result = result.ToList() });
        }

        [HttpGet]
        [Route("api/PurchCalculation/calculate")]
        public IHttpActionResult calculate(decimal amount,
        decimal discount,
        decimal excise,
        decimal vat,
        decimal vatadjust,
        decimal cc_charge,
        decimal cc_free,
        decimal rd,
        decimal freight,
        decimal scheme,
        decimal extra,
        decimal free_vat,
        decimal adjust,
        decimal gXCHNGRT)
        {
            decimal netamt = new decimal();
            decimal bill_amt = new decimal();
            decimal bill_amtrs = new decimal();
            // Example: amount 1000, discount 100, vat 117 and all other inputs 0 give netamt 1017;
            // adjust 0.5 gives bill_amt 1017.5, and gXCHNGRT 1.6 gives bill_amtrs 1628.
            netamt = amount - discount + excise + vat + vatadjust
                         + cc_charge + cc_free - rd + freight - scheme - extra + free_vat;

            bill_amt = netamt + adjust;
            bill_amtrs = bill_amt * gXCHNGRT;

            return Ok(new { netamt, bill_amt, bill_amtrs });
        }


        [HttpGet]
        [Route("api/PurchCalculation/calculateSum")]
        public IHttpActionResult calculateSum(int cc_charge_IncExc,
          int userid,
          decimal rd,
          decimal excise,
          decimal discount,
          bool vat_on_Free_prod)
        {
            int cnt = 0;
            var strSq = "select count( distinct disc) as cnt from tpurchdet where userid=@userid";
            var result = DapperHelper.QuerySqlStatment<calculateSumCnt_dt>(strSq, new { userid });
            // A COUNT without GROUP BY returns one row, so FirstOrDefault finds a row even when
            // the user has no lines.
            cnt = result.FirstOrDefault().cnt;

            strSq = "";
            decimal amount;
            // Several distinct discount rates leave the passed discount out: rd 10, excise 2 and
            // discount 5 give 13 for one rate and 8 for several.
            if (cnt > 1)
            {
                amount = rd - excise;
            }
            else
            {
                amount = discount + rd - excise;
            }
            strSq = "sp_TempPurcdetSum @userid, @amount, @cc_charge_IncExc , @vat_on_Free_prod";

            var result_s= DapperHelper.QuerySqlStatment<calculateSum_dt>(strSq, new { userid, amount, cc_charge_IncExc, vat_on_Free_prod });

            return Ok(new { result= result_s.ToList() });
        }

        public class temppurchTotalValue_dt
        {
            public Decimal amount { set; get; }
            public Decimal scheme { set; get; }
            public Decimal amount1 { set; get; }
            public Decimal cc_charge { set; get; }
            public Decimal ccfree { set; get; }
            public Decimal discount { set; get; }
        }


        public class calculateSumCnt_dt
        {
            public int cnt { set; get; }
        }

        public class calculateSum_dt
        {
            public Decimal taxable { set; get; }

            public Decimal vat { set; get; }

            public Decimal free_vat { set; get; }
        }
    }
}
