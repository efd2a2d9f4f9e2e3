/*
 * Two GET routes both run sp_config for the fixed item COMPANY1 and return the rows as dynamic
 * objects under data. A POST writes one header row and its detail rows. The POST opens its own
 * connection from DapperHelper.ClientProfileConnectionString and passes that same connection and
 * transaction to every ExecuteStoredProcedureTran call. It commits only after the header and all
 * details succeed, and any exception rolls everything back and is rethrown.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers
{
    public class TestsController : ApiController
    {
        [HttpGet]
        [Route("api/Tests")]
        public IHttpActionResult Get()
        {
            List<dynamic> records = DapperHelper.QueryStoredProcedure<dynamic>("sp_config", new { item = "COMPANY1" }).ToList();

            return Ok(new { data = records });
        }

        [HttpGet]
        [Route("api/Test")]
        public IHttpActionResult Get1()
        {
            List<dynamic> records = DapperHelper.QueryStoredProcedure<dynamic>("sp_config", new { item = "COMPANY1" }).ToList();

            return Ok(new { data = records });
        }

        [HttpPost]
        [Route("api/Tests")]
        public IHttpActionResult Post(table1_dt model)
        {
            // A connection owned by this method is needed so the header and detail inserts can
            // share one transaction.
            var strConn = DapperHelper.ClientProfileConnectionString;

            using (SqlConnection mySqlConnection = new SqlConnection(strConn))
            {
                mySqlConnection.Open();
                // Start a local transaction.
                using (SqlTransaction sqlTran = mySqlConnection.BeginTransaction())
                {
                    try
                    {
                        DapperHelper.ExecuteStoredProcedureTran("sp_table1insert", new
                        {
                            sn = model.sn,
                            pname = model.pname
                        }, mySqlConnection, sqlTran);

                        // Each detail row reuses model.sn to tie it to its header. A null detail
                        // list throws here, which sends control to the rollback of the header
                        // insert.
                        foreach (table2_dt d in model.detail)
                        {
                            DapperHelper.ExecuteStoredProcedureTran("sp_table2insert", new
                            {
                                sn = model.sn,
                                detail = d.detail
                            }, mySqlConnection, sqlTran);
                        }

                        // Commit runs only when every insert above returned, so either all rows
                        // are written or none.
                        sqlTran.Commit();
                    }
                    catch (Exception)
                    {
                        sqlTran.Rollback();
                        // throw rethrows with the original stack trace. The using blocks then
                        // dispose the transaction and the connection.
                        throw;
                    }
                }
            }
            return Ok();
        }

        /// <summary>
        /// Posted header; sn keys the table1 insert and every detail insert.
        /// </summary>
        public class table1_dt
        {
            public int sn { get; set; }
            public string pname { get; set; }
            public List<table2_dt> detail { get; set; }

        }

        public class table2_dt
        {
            public string detail { get; set; }

        }
    }
}
