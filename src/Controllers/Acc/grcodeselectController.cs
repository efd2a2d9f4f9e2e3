using Dapper;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.Acc;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Acc
{
    public class grcodeselectController : ApiController
    {

        [HttpGet]
        [Route("api/grcodeselect/")]
        public IHttpActionResult Get()
        {

            List<gr_code_dto> dt = DapperHelper.QueryStoredProcedure<gr_code_dto>(
                    "sp_GrCodeSelect",
                        new
                        {
                            search=""
                        }).ToList();

            return Ok(dt);

        }
        [HttpGet]
        [Route("api/grcodeselect/{search}")]
        public IHttpActionResult Search(string search)
        {

            List<gr_code_dto> dt = DapperHelper.QueryStoredProcedure<gr_code_dto>(
                    "sp_GrCodeSelect",
                        new
                        {
                            search = search
                        }).ToList();

            return Ok(dt);
    }
    }
}
