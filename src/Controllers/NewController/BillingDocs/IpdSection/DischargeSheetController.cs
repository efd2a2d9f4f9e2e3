/*
 * Serves the discharge sheet through separate endpoints, each making exactly one stored-procedure
 * call. Writes pass the posted model straight to the procedure and answer 200 with no body; reads
 * return the procedure's rows as a JSON array. The sheet header, its details and
 * MedicationOnDischargeSheetsSelect are read by inv_no, templates by group id and form type, and
 * template names by form type alone. The t-prefixed medication actions use userid and their own
 * models instead. No state is kept between requests, and every caught failure becomes HTTP 500
 * with status false and the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.BillingDocs.IpdSection
{
    /// <summary>
    /// Every action repeats the same try/catch shape, so a change to the error response must be
    /// made in each one.
    /// </summary>
    public class DischargeSheetController : ApiController
    {
        //Insert
        [HttpPost, Route("api/DischargeSheet/Insert")]
        public IHttpActionResult Insert(belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection.DischargeSheetInsert_dt model)
        {
            try
            {
                // The posted model is handed unchanged to the procedure as its parameter source,
                // and this method checks none of its fields. Ok() answers 200 with no body, so
                // nothing the insert generates is returned to the caller.
                DapperHelper.ExecuteStoredProcedure("sp_DischargeSheetInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError,
                   new { status = false, message = err }));
            }

        }

        //SelectExistingPatient
        [HttpGet, Route("api/DischargeSheet/SelectExistingInpatient")]
        public IHttpActionResult SelectExistingPatient(string search="")
        {
            try
            {
                // search defaults to '', so calling the route without it still runs the procedure,
                // with an empty term rather than null.
                var SelectData = DapperHelper.QueryStoredProcedure<SelectInpatient_dt>
                    ("sp_SelectExistingInpatient",
                    new
                    {
                        search=search
                    }).ToList();

                // ToList has read all rows inside the try, so a failure while reading becomes the
                // 500 response below.
                return Ok(SelectData);
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError,
                   new { status = false, message = err }));
            }

        }

        //Select Discharge Sheet
        [HttpGet, Route("api/DischargeSheet/Select")]
        public IHttpActionResult Select(string inv_no)
        {
            try
            {
                // inv_no is also the key for the details and medication reads below. One invoice
                // number fetches the header here and the related rows there; an unknown number
                // yields an empty array.
                List<DischargeSheetSelect_dt> SelectData =
                    DapperHelper.QueryStoredProcedure<DischargeSheetSelect_dt>("sp_DischargeSheetSelectByInvno",
                        new { inv_no = inv_no }).ToList();

                return Ok(SelectData);
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError,
                   new { status = false, message = err }));
            }
        }


        //Insert
        [HttpPost, Route("api/DischargeSheetDetails/Insert")]
        public IHttpActionResult DetailsInsert(belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection.DischargeSheetDetailsInsert_dt model)
        {
            try
            {
                // Details go to their own route and procedure, separate from the header Insert.
                // Saving both means two requests, and nothing in this class wraps them in one
                // transaction.
                DapperHelper.ExecuteStoredProcedure("sp_DischargeSheetDetailsInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError,
                   new { status = false, message = err }));
            }

        }

        //Select Discharge Sheet Details
        [HttpGet, Route("api/DischargeSheetDetails/Select")]
        public IHttpActionResult DetailsSelect(string inv_no)
        {
            try
            {
                // Reads back what DetailsInsert stored, filtered by the same inv_no the header
                // select uses.
                List<DischargeSheetDetailsSelect_dt> SelectData =
                    DapperHelper.QueryStoredProcedure<DischargeSheetDetailsSelect_dt>("sp_DischargeSheetDetailsSelectByInvno",
                        new { inv_no = inv_no }).ToList();

                return Ok(SelectData);
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError,
                   new { status = false, message = err }));
            }
        }

        //Insert DischargeSheetTemplates
        [HttpPost, Route("api/DischargeSheetTemplatesInsert")]
        public IHttpActionResult DischargeSheetTemplatesInsert(DischargeSheetTemplatesInsert_dt model)
        {
            try
            {
                // The insert returns no identifier, so a caller that needs the new row must read
                // it back through DischargeSheetTemplatesSelect.
                DapperHelper.ExecuteStoredProcedure("sp_DischargeSheetTemplatesInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError,
                   new { status = false, message = err }));
            }

        }

        //Update DischargeSheetTemplates
        [Route("api/DischargeSheetTemplatesUpdate")]
        public IHttpActionResult DischargeSheetTemplatesUpdate(DischargeSheetTemplatesUpdate_dt model)
        {
            // This action has no verb attribute, and its name does not start with an HTTP verb. By
            // Web API convention it is therefore reachable only by POST, like the other writes
            // here.
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_DischargeSheetTemplatesUpdate", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError,
                   new { status = false, message = err }));
            }

        }

        //Select Discharge Sheet Templates
        [HttpGet, Route("api/DischargeSheetTemplatesSelect")]
        public IHttpActionResult DischargeSheetTemplatesSelect(int template_group_id,string form_type)
        {
            try
            {
                // Neither filter has a default, so both template_group_id and form_type must be in
                // the query string.
                List<DischargeSheetTemplatesSelect_dt> SelectData =
                    DapperHelper.QueryStoredProcedure<DischargeSheetTemplatesSelect_dt>("sp_DischargeSheetTemplatesSelect",
                        new { template_group_id = template_group_id, form_type= form_type }).ToList();

                return Ok(SelectData);
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError,
                   new { status = false, message = err }));
            }

        }

        //DynamicTemplateNameInsert
        [HttpPost, Route("api/DynamicTemplateNameInsert")]
        public IHttpActionResult DynamicTemplateNameInsert(belmedor.api.Belmedor.Models.NewModels.BillingDocs.OPDSection.DynamicTemplateName_dt model)
        {
            try
            {
                // The model type comes from the OPDSection namespace rather than IPDSection, so
                // these template-name actions share their request and row types with that
                // namespace.
                DapperHelper.ExecuteStoredProcedure("sp_DynamicTemplateNameInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError,
                   new { status = false, message = err }));
            }

        }


        //DynamicTemplateNameUpdate
        [HttpPost, Route("api/DynamicTemplateNameUpdate")]
        public IHttpActionResult DynamicTemplateNameUpdate(belmedor.api.Belmedor.Models.NewModels.BillingDocs.OPDSection.DynamicTemplateUpdate_dt model)
        {
            try
            {
                // Update has its own procedure and model type, DynamicTemplateUpdate_dt. Like
                // every write here, it reports success only as an empty 200.
                DapperHelper.ExecuteStoredProcedure("sp_DynamicTemplateNameUpdate", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError,
                   new { status = false, message = err }));
            }

        }

        //Select DynamicTemplateName
        [HttpGet, Route("api/DynamicTemplateNameSelect")]
        public IHttpActionResult DynamicTemplateNameSelect(string form_type)
        {
            try
            {
                // Template names are filtered by form_type alone, unlike the templates above,
                // which also need template_group_id.
                List<belmedor.api.Belmedor.Models.NewModels.BillingDocs.OPDSection.DynamicTemplateNameSelect_dt> SelectData =
                    DapperHelper.QueryStoredProcedure<belmedor.api.Belmedor.Models.NewModels.BillingDocs.OPDSection.DynamicTemplateNameSelect_dt>("sp_DynamicTemplateNameSelect",
                        new { form_type = form_type }).ToList();

                return Ok(SelectData);
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError,
                   new { status = false, message = err }));
            }

        }

        //tMedicationOnDischargeSheetsInsert 
        [HttpPost, Route("api/tMedicationOnDischargeSheetsInsert")]
        public IHttpActionResult tInsert(belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection.tMedicationOnDischargeSheetsInsert_dt model)
        {
            try
            {
                // Each call inserts the one posted model. tSelect reads these rows back by userid
                // rather than inv_no, and tDelete removes them through its own model.
                DapperHelper.ExecuteStoredProcedure("sp_tMedicationOnDischargeSheetsInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError,
                   new { status = false, message = err }));
            }

        }

        //tMedicationOnDischargeSheetsSelect
        [HttpGet, Route("api/tMedicationOnDischargeSheetsSelect")]
        public IHttpActionResult tSelect(int userid)
        {
            try
            {
                // userid is an int with no default, and rows come back in whatever order the
                // procedure gives.
                List<tMedicationOnDischargeSheetsSelect_dt> SelectData =
                    DapperHelper.QueryStoredProcedure<tMedicationOnDischargeSheetsSelect_dt>("sp_tMedicationOnDischargeSheetsSelect",
                        new { userid = userid }).ToList();

                return Ok(SelectData);
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError,
                   new { status = false, message = err }));
            }

        }

        //tMedicationOnDischargeSheetsDelete
        [HttpPost, Route("api/tMedicationOnDischargeSheetsDelete")]
        public IHttpActionResult tDelete(tMedicationOnDischargeSheetsDelete_dt model)
        {
            try
            {
                // Deletion is a POST with a body, not an HTTP DELETE, so clients call it the same
                // way as the inserts.
                DapperHelper.ExecuteStoredProcedure("sp_tMedicationOnDischargeSheetsDelete", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError,
                   new { status = false, message = err }));
            }

        }

        //MedicationOnDischargeSheetsSelect
        [HttpGet, Route("api/MedicationOnDischargeSheetsSelect")]
        public IHttpActionResult MedicationOnDischargeSheetsSelect(string inv_no)
        {
            try
            {
                // Reads medications by inv_no, the key the header and details selects use, unlike
                // tSelect, which filters by userid.
                List<MedicationOnDischargeSheetsSelect_dt> SelectData =
                    DapperHelper.QueryStoredProcedure<MedicationOnDischargeSheetsSelect_dt>("sp_MedicationOnDischargeSheetsSelect",
                        new { inv_no = inv_no }).ToList();

                return Ok(SelectData);
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                // As in every action, only ex.Message is sent, with status false, so the client
                // sees the exception text but no stack trace.
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError,
                   new { status = false, message = err }));
            }
        }

    }
}
