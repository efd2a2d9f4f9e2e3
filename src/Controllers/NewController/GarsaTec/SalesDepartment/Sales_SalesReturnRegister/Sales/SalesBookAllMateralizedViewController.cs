/*
 * Returns sales book rows from sp_SalesViewAll for a date range and firm as a 200 list, and maps
 * any exception to a 500 with success false and the message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.SalesDepartment.Sales_SalesReturnRegister.Sales
{
    public class SalesBookAllMateralizedViewController : ApiController
    {
        #region Sales Book View All Page No.118

        [HttpGet]
        [Route("api/SalesViewAll")]
        public IHttpActionResult SalesViewAll(DateTime init, DateTime final,int firm )
        {
            try
            {
                // ToList loads the whole result into memory before it is sent, so a wider date
                // range yields a correspondingly larger response.
                var list = DapperHelper.QueryStoredProcedure<SalesBookAll_dt>(@"sp_SalesViewAll", new
                {
                    init, final,firm
                }).ToList();

                return Ok(list);

            }
            catch (Exception e)
            {
                var message = e.Message;

                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new
                {
                    success = false,
                    message
                }));
            }

        }

        #endregion
    }   
}
