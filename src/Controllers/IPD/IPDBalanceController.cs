/*
 * Returns the rows that sp_IPDBalance yields for one inpatient number as a JSON list. Any
 * exception is caught and turned into a 500 reply whose body carries success=false and the
 * exception message.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

namespace belmedor.api.Belmedor.Controllers.IPD
{
    public class IPDBalanceController : ApiController
    {
        [Route("api/IPDBalance")]
        [HttpGet]
        public IHttpActionResult Get(int ipdno)
        {
            try
            {
                var result = DapperHelper.QueryStoredProcedure<IPDBalance_dt>(@"sp_IPDBalance",
                    new
                    {
                        ipdno = ipdno,
                    })
                            .ToList();

                return Ok(result);

                
            }
            catch (Exception ex)
            {
                string exMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = exMessage }));
            }
        }
        /// <summary>
        /// Row shape read back from sp_IPDBalance; the balance column is the only one mapped.
        /// </summary>
        public class IPDBalance_dt
        {
            public decimal balance { get; set; }
            
        }
    }
}
