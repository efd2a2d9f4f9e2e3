/*
 * Answers GET with an empty 200 OK whatever monthname holds; the method queries nothing and posts
 * nothing to HMIS.
 */
using belmedor.api.Belmedor.Functions;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.hmis
{
    public class HMISIPDMortalityController : ApiController
    {
        public IHttpActionResult Get(String monthname)
        {
            return Ok();
        }
    }
}
