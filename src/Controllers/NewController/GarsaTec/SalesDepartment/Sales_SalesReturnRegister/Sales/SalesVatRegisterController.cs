/*
 * Serves the VAT sales report as a single GET endpoint that forwards a date range, a firm number
 * and an ipdno value to one stored procedure and returns its rows as a list. Any exception becomes
 * a 500 response carrying a Message of false and the error text.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.SalesDepartment.Sales_SalesReturnRegister.Sales
{
    public class SalesVatRegisterController : ApiController
    {
        /// <summary>
        /// ipdno is a plain int parameter, so every call supplies a value for it alongside the
        /// range and firm.
        /// </summary>
        [HttpGet]
        [Route("api/VatSalesReport")]
        public IHttpActionResult Report(DateTime init, DateTime final, int firm, int ipdno)
        {

            try
            {
                var VatSalesReportList = DapperHelper.QueryStoredProcedure<VatSalesReport_dt>("sp_VatSalesReport", new
                {
                    init = init,
                    final = final,
                    firm = firm,
                    ipdno = ipdno

                }).ToList();


                return Ok(VatSalesReportList);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new Message<bool, string>(false, message)));
            }

        }
    }
}
