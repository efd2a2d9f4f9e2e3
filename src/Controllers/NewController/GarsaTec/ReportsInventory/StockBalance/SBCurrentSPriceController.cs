/*
 * Feeds the current selling price report. A company lookup and a division lookup, each filtered by
 * an optional search text, supply the choices; then the price rows and their sum are read for a
 * firm, company, division and vat value. All four actions call one stored procedure each and
 * return its rows, or a 500 with the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.ReportsInventory.StockBalance

{
    public class SBCurrentSPriceController : ApiController
    {
        [HttpGet]
        [Route("api/CompanySelect")]
        public IHttpActionResult Select(int firm, string search = "")
        {
            try
            {
                // The company lookup calls sp_GeneralLedgerCompanySelect, so this route depends on
                // that procedure's columns fitting CompanySelect_dt.
                List<CompanySelect_dt> obj = DapperHelper.QueryStoredProcedure<CompanySelect_dt>("sp_GeneralLedgerCompanySelect", new { firm, search }).ToList();
                return Ok(obj);
            }
            catch (Exception ex)
            { string err = ex.Message; return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = err })); }
        }

        [HttpGet]
        [Route("api/ProductDivisionSelect")]
        public IHttpActionResult Selects(int compcode, string search = "")
        {
            try
            {
                List<ProductsDivision_dt> obj = DapperHelper.QueryStoredProcedure<ProductsDivision_dt>("sp_ProductDivisionSelect", new { compcode, search }).ToList();
                return Ok(obj);
            }
            catch (Exception ex)
            { string err = ex.Message; return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = err })); }
        }

        /// <summary>
        /// Two actions in this class are named Select; their attribute routes, not the method
        /// names, decide which one runs, so each must keep a distinct route.
        /// </summary>
        [HttpGet]
        [Route("api/CurrentSPrice")]
        public IHttpActionResult Select(int firm, int compcode, int div_id, int store, string vat)
        {
            try
            {
                List<CurrentSPriceGet_dt> obj = DapperHelper.QueryStoredProcedure<CurrentSPriceGet_dt>("sp_SBCurrentSPrice", new { firm, compcode, div_id, store, vat}).ToList();
                return Ok(obj);
            }
            catch (Exception ex)
            { string err = ex.Message; return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = err })); }
        }

        [HttpGet]
        [Route("api/CurrentSPriceSum")]
        public IHttpActionResult get(int firm, int compcode, int div_id, string vat)
        {
            try
            {
                // The sum takes the same filters as the price list except store, so no store value
                // reaches the sum procedure.
                List<CurrentSPriceSumGet_dt> obj = DapperHelper.QueryStoredProcedure<CurrentSPriceSumGet_dt>("sp_SBCurrentSPriceSum", new {firm, compcode, div_id, vat }).ToList();
                return Ok(obj);
            }
            catch (Exception ex)
            { string err = ex.Message; return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = err })); }
        }
    }
}
