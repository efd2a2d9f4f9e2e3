/*
 * Read-only Web API actions that list referers by calling stored procedures through DapperHelper.
 * The list and by-id actions share one procedure and differ only in the id they send. The
 * department action sends only sp_id. Each Radiologist variant reruns its base query and keeps
 * only rows whose radiologist flag is true, filtering in memory after all rows are fetched.
 * ViewReferer is the one action that turns exceptions into a JSON error body.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.NewModels.BillingDocs;
using belmedor.api.Belmedor.Models.opd;
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace Belmedor.Api.Belmedor.Controllers.Opd
{
    public class RefererController : ApiController
  {
    [HttpGet]
    [Route("api/Referer")]
    public IHttpActionResult Get()
    {
            // Sends id 0 to the same procedure the by-id action uses, so what the full list
            // contains depends on how the procedure treats 0.
            var reason = DapperHelper
                .QueryStoredProcedure<Referer>("sp_refererSelectById",new {
                 id=0
                })
                .ToList();
            return Ok(reason);
    }

    [HttpGet]
    [Route("api/Referer/{id}")]
    public IHttpActionResult Get(int id)
    {
        var reason = DapperHelper
                .QueryStoredProcedure<Referer>("sp_refererSelectById", new {
                  id=id
                })
                .ToList();
            return Ok(reason);
    }

    [HttpGet]
    [Route("api/RefererSpId")]
    public IHttpActionResult Get(int sp_id, string dep)
    {
        // Only sp_id reaches the procedure. Because dep has no default, a request must still
        // supply it for Web API to pick this action.
        var reason = DapperHelper
                .QueryStoredProcedure<Referer>("sp_refererbyDepartment", new {
                  sp_id=sp_id
                })
                .ToList();
            return Ok(reason);
    }

    /// <summary>
    /// Of the actions here, only this one carries an Authorize attribute.
    /// </summary>
    [HttpGet]
    [Authorize(Roles = "admin")]
    [Route("api/Referer/Radiologist")]
    public IHttpActionResult RadiologistGet()
    {
      // The filter runs on the returned rows, so every row comes back from the database before
      // non-radiologists are dropped.
      var reason = DapperHelper
                .QueryStoredProcedure<Referer>("sp_refererSelectById", new
                {
                    id = 0
                })
                .Where(o => o.radiologist == true)
                .ToList();


            return Ok(reason);
    }
    [HttpGet]
    [Route("api/Referer/Radiologist/{id}")]
    public IHttpActionResult RadiologistGet(int id)
    {
        // If the id matches a referer whose radiologist flag isn't true, the result is an empty
        // list rather than a not-found response.
        var reason = DapperHelper
                .QueryStoredProcedure<Referer>("sp_refererSelectById", new
                {
                    id = id
                })
                .Where(o => o.radiologist == true)
                .ToList();


            return Ok(reason);
    }
    [HttpGet]
    [Route("api/RefererSpId/Radiologist")]
    public IHttpActionResult RadiologistGet(int sp_id, string dep)
    {
            // Uses the same department query as the plain SpId action, then applies the
            // radiologist filter in memory.
            var reason = DapperHelper
               .QueryStoredProcedure<Referer>("sp_refererbyDepartment", new
               {
                   sp_id = sp_id
               })
               .Where(o => o.radiologist == true)
               .ToList();


            return Ok(reason);
    }

    [HttpGet]
    [Route("api/Referer/ViewData")]
    public IHttpActionResult ViewReferer(string search = "")
    {
      try
      {

            // Because search defaults to an empty string, the action also matches requests that
            // send no search value, and that empty string is what the procedure receives.
            var response = DapperHelper
                 .QueryStoredProcedure<RefererView_dt>("sp_RefererSelectIpdReg",new
                 {
                   search=search
                 })
                 .ToList();


            return Ok(response);
      }
      catch (Exception ex)
      {
        string message = ex.Message;
        // The failure goes back as a 500 whose body holds Status false and the exception's message
        // text.
        return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { Status = false, Message = message }));
      }
    }

  

  }
}
