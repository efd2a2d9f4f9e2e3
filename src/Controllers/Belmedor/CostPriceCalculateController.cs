/*
 * Computes a per-unit trade price and a per-unit selling price for one purchase line, using only
 * query-string values, with no database access or shared state. gVersion, GSTOCKISTVERSION,
 * SuperStock and cc_charge choose a SUPER path or a general path. The general path derives the
 * effective cc percentage and may rebuild ic_price, trade_pc and s_price. It then spreads
 * discount, scheme and cc over paid plus free units before applying excise and the exchange rate.
 */
using belmedor.api.Belmedor.Helpers;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Belmedor
{
    public class CostPriceCalculateController : ApiController
    {

        [HttpGet]
        [Route("api/CostPriceCalculate")]
        public IHttpActionResult Get(bool tradepcCalculate,
                double qty,
                double free,
                string gVersion,
                bool GSTOCKISTVERSION,
                bool SuperStock,
                int cc_charge,
                double i_price,
                double wsunit,
                double discamt,
                double scheme,
                double excise,
                string version,
                bool NC_BILL,
                double gXCHNGRT,
                double cc,
                double stockistcc,
                double trade_pc,
                double ic_price,
                double sales_cc,
                double s_price,
                bool NcTrade,
                bool ccFreeExclude,
                string gVATABLE,
                double vat)
        {
            var message = "";
            double cc_charge2 = 0;
            double unit_trade_price = 0;
            double unit_tp = 0;
            double cc1 = 0;
            double unitnetamt = 0;
            double unit_freeamt = 0;
            double unitnettp = 0;
            // RETAIL and HOSPITAL skip rebuilding ic_price and trade_pc from each other, so the
            // ic_price sent in is used unchanged.
            var tp_from_trade = true;
            if (version == "RETAIL" || version == "HOSPITAL")
            {
                tp_from_trade = false;
            }
            //---Cost price calculation when it is super 
            if (message == "YES")
            {
            }
            else if (gVersion == "SUPER" & GSTOCKISTVERSION == false & cc_charge == 0 || gVersion == "SUPER-STOCKIST" & SuperStock == true & cc_charge == 0)
            {
                cc1 = 0;
                if (cc_charge == 1)                     /*--------cc charge Inc----------*/
                {
                    unit_freeamt =
                        (qty * (i_price / wsunit))
                        / (qty + free)
                        - discamt / wsunit
                        - scheme / wsunit / (qty + free);
                    unitnetamt = (i_price / wsunit) * cc1 / 100;
                    unitnettp = unit_freeamt + unitnetamt;
                    cc_charge2 = i_price * cc1 / 100;
                }
                else //---cc charge exc
                {
                    // Example: qty 10, free 2, i_price 100, discamt 10, wsunit 1 and scheme 0 give
                    // 900 here, and 900 / 12 = 75 per unit below.
                    unit_freeamt = qty * ((i_price - discamt) / wsunit) - scheme / wsunit / (qty + free);
                    unitnetamt = (free * ((i_price / wsunit) * cc1)) / 100;
                    unitnettp = (unit_freeamt + unitnetamt) / (qty + free);
                    cc_charge2 = i_price * cc1 / 100;
                }

                unit_trade_price = unitnettp + excise;
                if (version == "RETAIL" || version == "HOSPITAL")
                {
                }
                else
                {
                    if (NC_BILL == false)
                    {
                        unit_trade_price = unitnettp * gXCHNGRT + excise * gXCHNGRT;
                        if (gVersion == "SUPER" & GSTOCKISTVERSION == false & cc_charge == 0)
                        {
                            unit_trade_price = unitnettp * gXCHNGRT;
                        }
                    }
                }
            }
            else//Cost price calculation except Super
            {
                cc1 = 0;
                if (cc > 0)
                {
                    if (((gVersion == "STOCKIST") || (GSTOCKISTVERSION == true || (gVersion == "SUPER-STOCKIST") || (gVersion == "SUPER" & GSTOCKISTVERSION == false & cc_charge == 0))))
                    {
                        // Stockist-type versions keep only the cc above the stockist's share; for
                        // example, cc 10 and stockistcc 4 give 6. SUPER non-stockist with
                        // cc_charge 0 then resets cc1 to 0.
                        cc1 = cc - stockistcc;
                    }
                    else
                    {
                        cc1 = cc;
                    }

                    if (gVersion == "SUPER" & GSTOCKISTVERSION == false & cc_charge == 0)
                    {
                        cc1 = 0;
                    }
                }
                    if (gVersion != "SUPER" || gVersion != "SUPER" || GSTOCKISTVERSION == true || gVersion == "SUPER" & GSTOCKISTVERSION==false & cc_charge == 1)
                    {
                        
                        if ((tp_from_trade == true))
                        {
                        // A trade_pc above 0, or an ic_price of 0, rebuilds ic_price as i_price
                        // plus trade_pc percent, and the next block derives trade_pc back from
                        // ic_price. For example, i_price 100 and trade_pc 20 give ic_price 120,
                        // while trade_pc 0 with ic_price 130 runs only the second block and yields
                        // trade_pc 30.
                        if (tradepcCalculate)
                        {
                            //Calculate TP from Trade price
                            if (trade_pc > 0 || ic_price == 0) 
                            {
                                unit_tp = i_price * trade_pc / 100;
                                ic_price = i_price + unit_tp;
                            }

                            if (ic_price > 0 || trade_pc == 0)
                            {
                                unit_tp = ic_price - i_price;
                                trade_pc = unit_tp / i_price * 100;

                            }
                        }
                        }

                        // For RETAIL and HOSPITAL nothing below assigns s_price, so it is returned
                        // as sent in.
                        if (version == "RETAIL" || version == "HOSPITAL" || (version == "SUPER" & GSTOCKISTVERSION == false))
                        {
                            if (version == "SUPER" & GSTOCKISTVERSION == false)
                            {
                                if (NC_BILL == false)
                                {
                                    // ic_price converted by gXCHNGRT plus sales_cc percent, per
                                    // wsunit: ic_price 120, gXCHNGRT 1, sales_cc 5 and wsunit 10
                                    // give 126 / 10 = 12.6.
                                    s_price = (ic_price * gXCHNGRT + ic_price * gXCHNGRT * sales_cc / 100) / wsunit;
                                }
                                if (NC_BILL == true)
                                {
                                    // NC bills skip the exchange rate and add sales_cc only when
                                    // NcTrade is set.
                                    if (NcTrade == true)
                                    {
                                        s_price = (ic_price + ic_price * sales_cc / 100) / wsunit;
                                    }
                                    else
                                    {
                                        s_price = ic_price / wsunit;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (NC_BILL == false)
                            {
                                s_price = (ic_price * gXCHNGRT + ic_price * gXCHNGRT * sales_cc / 100) / wsunit;
                            }
                            if (NC_BILL == true)
                            {
                                if (NcTrade == true){
                                    s_price = (ic_price + ic_price * sales_cc / 100) / wsunit;
                                }
                                else
                                {
                                    s_price = ic_price / wsunit;
                                }
                            }
                        }

                    }

                    // With cc inside i_price, discount and scheme come off first, and qty / (qty +
                    // free) spreads the rest over free units. For example, i_price 100, discamt
                    // 10, qty 10, free 2 and wsunit 1 give 90 × 10 / 12 = 75, and cc1 5 adds 5 for
                    // a unit net of 80.
                    if (cc_charge == 1)     /*--------cc charge Inc----------*/
                    {
                        unit_freeamt =
                            (i_price - discamt - scheme)
                            * qty / (qty + free) / wsunit;

                        unitnetamt = (i_price / wsunit) * cc1 / 100;

                        unitnettp = unit_freeamt + unitnetamt;
                        cc_charge2 = i_price * cc1 / 100;
                    }
                    else //---cc charge exc
                    {
                        // With cc outside the price, unit_freeamt totals the paid units and
                        // unitnetamt holds the cc on free units; their sum is divided by qty +
                        // free at the end.
                        if (ccFreeExclude == true)
                        {
                            unit_freeamt =
                                    qty * ((i_price - discamt) / wsunit)
                                    - scheme / wsunit / (qty + free);

                            // Here the cc on free units is taken out of a cc-inclusive price:
                            // i_price 100, wsunit 1 and cc1 5 give about 4.76 per free unit rather
                            // than 5.
                            unitnetamt = free * cc_Calculate(i_price, wsunit, cc1);
                            unitnettp = (unit_freeamt + unitnetamt) / (qty + free);
                            cc_charge2 = i_price * cc1 / 100;
                        }
                        else
                        {
                            try
                            {
                                unit_freeamt = qty * ((i_price - discamt) / wsunit) - scheme / wsunit / (qty + free);
                            }
                            catch
                            {
                                unit_freeamt = 0;
                            }
                            try
                            {
                                unitnetamt = (free * ((i_price / wsunit) * cc1)) / 100;
                            }
                            catch
                            {
                                unitnetamt = 0;
                            }

                            unitnettp = (unit_freeamt + unitnetamt) / (qty + free);
                            cc_charge2 = i_price * cc1 / 100;
                        }
                    }

                    unit_trade_price = unitnettp + excise;
                    // A non-vatable item with cc included is priced at i_price plus vat percent
                    // per unit; for example, 100 and vat 13 give 113. The next block overwrites
                    // this for non-NC bills outside RETAIL and HOSPITAL.
                    if (gVATABLE == "NO" & cc_charge == 1)
                    {
                        unit_trade_price = (i_price + i_price * vat / 100) / wsunit;
                    }
                    if (version == "RETAIL" || version == "HOSPITAL")
                    {
                    }
                    else
                    {
                        if (NC_BILL == false)
                        {
                            // Example: unitnettp 80, excise 2 and gXCHNGRT 1.6 give 131.2. SUPER
                            // non-stockist with cc_charge 0 leaves excise out, giving 128.
                            unit_trade_price = unitnettp * gXCHNGRT + excise * gXCHNGRT;
                            if (gVersion == "SUPER" & GSTOCKISTVERSION == false & cc_charge == 0)
                            {
                                unit_trade_price = unitnettp * gXCHNGRT;
                            }
                        }
                    }
            }
            return Ok(new { unit_trade_price, s_price });
        }
        /// <summary>
        /// Returns the cc share of a cc-inclusive price per wsunit: rate 112, wsunit 1 and cc 12
        /// give 112 − 112 / 1.12 = 12.
        /// </summary>
        public static double cc_Calculate(double rate, double wsunit, double cc)
        {
            //* Rate EXCLUDING CC Charge
            var rate1 = 0d;
            rate1 = rate / wsunit - rate / wsunit / ((cc + 100) / 100);
            return rate1;
        }

    }
}
