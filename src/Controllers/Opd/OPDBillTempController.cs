/*
 * Web API actions over temporary OPD bill records, each passing straight through to a stored
 * procedure via DapperHelper and returning the result as 200 OK. The three GET actions are told
 * apart by route and query parameters, and none of the actions validates input or catches errors.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.opd;
using System.Web.Http;

namespace Belmedor.Api.Belmedor.Controllers.Opd
{
  public class OPDBillTempController:ApiController
  {
    [HttpGet]
    [Route("api/OPDBillTempUserid")]
    public IHttpActionResult Get(string userid)
    {
        return Ok();
    }
    [HttpGet]
    [Route("api/OPDBillTemp")]
    public IHttpActionResult Get()
    {
            // Null is passed as the parameter object, so the procedure is called with no
            // arguments.
            var expense_setupComplete = DapperHelper.QueryStoredProcedure<temp_opdbillselect>("sp_tmpOpdRecMax", null);
            return Ok(expense_setupComplete);
    }

    [HttpGet]
    [Route("api/OPDBillTempSum")]
    public IHttpActionResult Get(string userid, int sum)
    {
        // Of the two query values, only userid is sent to the procedure.
        var tmp_opdbillScompleteModel = DapperHelper
                .QueryStoredProcedure<temp_opdbillsum>("sp_tmpopdrecSum",new
                {
                  userid = userid
                });

        return Ok(tmp_opdbillScompleteModel);
    }

    [HttpPost]
    [Route("api/OPDBillTemp")]
    public IHttpActionResult Post([FromBody] temp_opdbillselect model)
    {
            // The whole bound body is handed over as the parameter object, and an empty 200
            // follows once the call returns.
            DapperHelper
                .ExecuteStoredProcedure("sp_tmpOpdRecInsert",model);

            return Ok();
    }
  }
}
