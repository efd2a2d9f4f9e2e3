/*
 * Exposes Web API routes for inpatient requisitions. Nearly every action is a thin wrapper: it
 * hands its bound request model, or its query values, to one stored procedure through DapperHelper
 * and answers 200 OK, with the rows as a list for the GET routes. Only the IpdRequisitonForm post
 * does more: it splits one combined model into a master record and a list of detail rows and
 * writes both inside a single transaction. Each action catches any exception and answers 500 with
 * a body of status false and the exception message. The controller keeps no state between calls.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Transactions;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec
{
    public class IpdRequistionController : ApiController
    {
        //sp_IpdRequisitionMaster
        [HttpPost]
        [Route("api/IpdRequisitonForm")]
        public IHttpActionResult Post(IpdRequsitionAll_dt model)
        {
            try
            {
                // Copies the header fields of the combined model into the master parameter object;
                // the detail list is handled separately below.
                IpdRequistion_dt c1 = new IpdRequistion_dt();
                c1.pcode = model.pcode;
                c1.ddate = model.ddate;
                c1.pname = model.pname;
                c1.address = model.address;
                c1.telephone = model.telephone;
                c1.dob = model.dob;
                c1.remarks = model.remarks;
                c1.patno = model.patno;
                c1.bedno = model.bedno;
                // The request's wardname is sent as the master's particular value, not under its
                // own name.
                c1.particular = model.wardname;
                c1.referer = model.referer;
                // req_no is the key that links the master to its detail rows; the same value is
                // copied into each row built below.
                c1.req_no = model.req_no;
                c1.username = model.username;
                // Both procedure calls run inside one TransactionScope. If either throws, Complete
                // is skipped and disposing the scope rolls back the ambient transaction, so
                // nothing enlisted in it stays written.
                using (TransactionScope scope = new TransactionScope())
                {
                DapperHelper.ExecuteStoredProcedure("sp_IpdRequisitionMaster", c1);
                List<IpdRequistionDetail1_dt> m1 = new List<IpdRequistionDetail1_dt>();
                // Each detail row keeps only the medicine code and quantity from the request, plus
                // the master's req_no. For req_no R1 with details (A, 2) and (B, 5), m1 holds {A,
                // 2, R1} and {B, 5, R1}. If model.details is null the foreach throws, the catch
                // answers 500, and the master insert is rolled back with the scope. An empty list
                // sends an empty collection to the detail procedure.
                foreach (IpdRequistionDetail_dt dt in model.details)
                {
                    m1.Add(new IpdRequistionDetail1_dt
                    {
                        md_code = dt.md_code,
                        qty = dt.qty,
                        req_no = model.req_no
                    });
                }
                // The whole list goes to the helper as one parameter object. It runs after the
                // master call, so detail rows are sent only once the master procedure has returned
                // without error.
                DapperHelper.ExecuteStoredProcedure("sp_IpdRequisitionDetialInsert", m1);
                // Marks the work as done so that leaving the using block commits it; returning or
                // throwing before this line rolls everything back.
                scope.Complete();
                }
                return Ok();
            }
            catch (Exception e)
            {
                // Only the message text reaches the caller; the exception type and stack trace are
                // dropped. A null request body also lands here, because reading model.pcode
                // throws.
                String error = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = error }));
            }
        }

        [HttpPost]
        [Route("api/TempIpdRequisitionDetailNew")]
        public IHttpActionResult TempIpdRequisitionDetailNew(TempIpdRequisitionDetailNew_dt model)
        {
            try
            {
                // Passes the bound model unchanged as the procedure's parameters; no field is
                // checked or filled in here.
                DapperHelper.ExecuteStoredProcedure("sp_TempIpdRequisitionDetailNew", model);
                return Ok();
            }
            catch (Exception e)
            {
                String error = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = error }));
            }
        }

        [HttpPost]
        [Route("api/IpdRequisitionInsertNew")]
        public IHttpActionResult IpdRequisitionInsertNew(IpdRequisitionInsertNew_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_IpdRequisitionInsertNew", model);

                return Ok();
            }
            catch (Exception e)
            {
                String error = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = error }));
            }
        }


        [HttpPost]
        [Route("api/IpdRequisitionDetailNew")]
        public IHttpActionResult IpdRequisitionDetailNew(IpdRequisitionDetailNew_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_IpdRequisitionDetailNew", model);


                return Ok();
            }
            catch (Exception e)
            {
                String error = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = error }));
            }
        }


        /// <summary>
        /// Takes the same model type as IpdRequisitionDetailNew but calls a different procedure, so
        /// a change to that type affects both routes.
        /// </summary>
        [HttpPost]
        [Route("api/IpdRequisitionServiceDetail")]
        public IHttpActionResult IpdRequisitionServiceDetail(IpdRequisitionDetailNew_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_IpdRequisitionServiceDetail", model);

                return Ok();
            }
            catch (Exception e)
            {
                String error = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = error }));
            }
        }


        /// <summary>
        /// Reuses the IpdRequisitionInsertNew_dt model with a different procedure, so both routes
        /// share its fields.
        /// </summary>
        [HttpPost]
        [Route("api/IpdRequsitionPost")]
        public IHttpActionResult IpdRequsitionPost(IpdRequisitionInsertNew_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_IpdRequsitionPost", model);

                return Ok();
            }
            catch (Exception e)
            {
                String error = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = error }));
            }
        }



        [HttpPost]
        [Route("api/DeleteFromIpdRequisition")]
        public IHttpActionResult DeleteFromIpdRequisition(DeleteFromIpdRequisition_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_DeleteFromIpdRequisition", model);

                return Ok();
            }
            catch (Exception e)
            {
                String error = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = error }));
            }
        }


        /// <summary>
        /// userid comes from the query string, since Web API binds simple-type parameters from the
        /// URI by default.
        /// </summary>
        [HttpGet]
        [Route("api/TempIpdRequisitionDetailSelect")]
        public IHttpActionResult TempIpdRequisitionDetailSelect(int userid)
        {
            try
            {
                // ToList reads all rows inside the try, so any error while reading is answered
                // here as 500 rather than after the action returns. An empty result is returned as
                // an empty list.
                List<TempIpdRequisitionDetailSelect_dt> add = DapperHelper.QueryStoredProcedure<TempIpdRequisitionDetailSelect_dt>("sp_TempIpdRequisitionDetailSelect", new { userid = userid }).ToList();
                return Ok(add);
            }
            catch (Exception e)
            {
                string text = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = text }));
            }
        }

        [HttpPost]
        [Route("api/TempIpdRequisitionServiceDetail")]
        public IHttpActionResult TempIpdRequisitionServiceDetail(TempIpdRequisitionServiceDetail_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_TempIpdRequisitionServiceDetail", model);
                return Ok();
            }
            catch (Exception e)
            {
                String error = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = error }));
            }
        }

        /// <summary>
        /// Follows the same pattern as TempIpdRequisitionDetailSelect, but for the service temp
        /// rows keyed by userid.
        /// </summary>
        [HttpGet]
        [Route("api/TempIpdRequisitionDetailServiceSelect")]
        public IHttpActionResult TempIpdRequisitionDetailServiceSelect(int userid)
        {
            try
            {
                var add = DapperHelper.QueryStoredProcedure<TempIpdRequisitionDetailServiceSelect_dt>("sp_TempIpdRequisitionDetailServiceSelect", new { userid = userid }).ToList();
                return Ok(add);
            }
            catch (Exception e)
            {
                string text = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = text }));
            }
        }



        /// <summary>
        /// Selects detail rows by a req_no, the same key that the form post writes into both the
        /// master and its details.
        /// </summary>
        [HttpGet]
        [Route("api/RequsitionDetailsSelect")]
        public IHttpActionResult RequsitionDetailsSelect(String req_no)
        {
            try
            {
                var ip = DapperHelper.QueryStoredProcedure<RequsitionDetailsSelect_dt>("sp_RequsitionDetailsSelect", new { req_no= req_no }).ToList();
                return Ok(ip);
            }
            catch (Exception e)
            {
                string text = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = text }));
            }
        }


        /// <summary>
        /// This route and the three GET routes after it take the same hospid and ipdno pair. They
        /// differ only in the procedure they call and the row type they map.
        /// </summary>
        [HttpGet]
        [Route("api/RequsitionMasterSelect")]
        public IHttpActionResult RequsitionMasterSelect(int hospid, int ipdno)
        {
            try
            {
                var ip = DapperHelper.QueryStoredProcedure<RequsitionMasterSelect_dt>("sp_RequsitionMasterSelect", new { hospid = hospid,ipdno=ipdno }).ToList();
                return Ok(ip);
            }
            catch (Exception e)
            {
                string text = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = text }));
            }
        }



        [HttpGet]
        [Route("api/IpdRequisitionMedicineSelect")]
        public IHttpActionResult IpdRequisitionMedicineSelect(int hospid, int ipdno)
        {
            try
            {
                var ip = DapperHelper.QueryStoredProcedure<IpdRequisitionMedicineSelect_dt>("sp_IpdRequisitionMedicineSelect", new { hospid = hospid, ipdno = ipdno }).ToList();
                return Ok(ip);
            }
            catch (Exception e)
            {
                string text = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = text }));
            }
        }


        [HttpGet]
        [Route("api/IpdRequisitionServiceSelect")]
        public IHttpActionResult IpdRequisitionServiceSelect(int hospid, int ipdno)
        {
            try
            {
                var ip = DapperHelper.QueryStoredProcedure<IpdRequisitionServiceSelect_dt>("sp_IpdRequisitionServiceSelect", new { hospid = hospid, ipdno = ipdno }).ToList();
                return Ok(ip);
            }
            catch (Exception e)
            {
                string text = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = text }));
            }
        }


        [HttpGet]
        [Route("api/RequsitionDetailsSelectByHospid")]
        public IHttpActionResult RequsitionDetailsSelectByHospid(int hospid, int ipdno)
        {
            try
            {
                var ip = DapperHelper.QueryStoredProcedure<RequsitionDetailsSelectByHospid_dt>("sp_RequsitionDetailsSelectByHospid", new { hospid = hospid, ipdno = ipdno }).ToList();
                return Ok(ip);
            }
            catch (Exception e)
            {
                string text = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = text }));
            }
        }


    }

}
