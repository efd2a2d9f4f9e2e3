/*
 * Reads and writes page content records through stored procedures. Both GET actions use
 * sp_page_contentselect and differ only in the title they pass. Post and Update hand the bound
 * PageContent whole to the insert and update procedures. Every action catches exceptions and
 * returns a 500 with success = false and the exception message, and none checks roles.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using belmedor.api.Belmedor.Helpers;
using System.Linq;
using belmedor.api.Belmedor.Models.Systems;
namespace belmedor.api.Belmedor.Controllers.Systems {
    public class PageContentController : ApiController {
        [HttpGet]
        [Route("api/PageContent/{title}")]
        public IHttpActionResult Get(string title) {
            try {
                // Rows are materialised with ToList inside the try, so a procedure error surfaces
                // here and is caught rather than during serialisation.
                var list = DapperHelper.QueryStoredProcedure<PageContent>("sp_page_contentselect", new {
                    @title = title
                }).ToList();
                return Ok(list);
            } catch (Exception e) {
                var err = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new {
                    success = false,
                    Message = err
                }));
            }
        }
        [HttpGet]
        [Route("api/PageContent")]
        public IHttpActionResult Get() {
            try {
                // Shares the procedure with Get(title) but passes an empty title instead of a
                // route value.
                var list = DapperHelper.QueryStoredProcedure<PageContent>("sp_page_contentselect", new {
                    @title = ""
                }).ToList();
                return Ok(list);
            } catch (Exception e) {
                var err = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new {
                    success = false,
                    Message = err
                }));
            }
        }
        [HttpPost]
        [Route("api/PageContent")]
        public IHttpActionResult Post(PageContent model) {
            try {
                // On success both writes return an empty 200; no identifier or row comes back.
                DapperHelper.ExecuteStoredProcedure("sp_page_contentInsert", model);
                return Ok();
            } catch (Exception e) {
                var err = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new {
                    success = false,
                    Message = err
                }));
            }
        }
        [HttpPost]
        [Route("api/PageContent/Update")]
        public IHttpActionResult Update(PageContent model) {
            try {
                // Uses the same parameter handling as Post, with sp_page_contentupdate.
                DapperHelper.ExecuteStoredProcedure("sp_page_contentupdate", model);
                return Ok();
            } catch (Exception e) {
                var err = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new {
                    success = false,
                    Message = err
                }));
            }
        }
    }
}
