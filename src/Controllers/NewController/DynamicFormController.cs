/*
 * Exposes HTTP endpoints that maintain dynamic form field definitions and the groups they belong
 * to, each action being a thin wrapper around one named stored procedure run through DapperHelper.
 * Writes bind a JSON body to a model and return an empty 200 on success, while reads take a
 * form_type query value and return the rows as a JSON array. Every action catches any exception
 * and turns it into a 500 response carrying success=false and the exception message, so callers
 * see database errors as text in the body.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.NewModels;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController
{
    public class DynamicFormController : ApiController
    {
        [HttpPost]
        [Route("api/DynamicForm/Insert/Update")]
        public IHttpActionResult AddForm(DynamicFormPost_dt form)
        {
            try
            {
                // The parameters are built by hand instead of passing form itself, which lets
                // options be flattened before it reaches the procedure; every other field is
                // passed through unchanged.
                var parameter = new Dapper.DynamicParameters();
                parameter.Add("@id", form.id);
                parameter.Add("@name", form.name);
                parameter.Add("@label", form.label);
                parameter.Add("@input_type", form.input_type);
                // Joins the option list with commas, e.g. ["Small","Medium","Large"] becomes
                // "Small,Medium,Large" and an empty list becomes an empty string; a null options
                // value makes String.Join throw, which the catch below reports as a 500.
                parameter.Add("@options", String.Join(",", form.options));
                parameter.Add("@required", form.required);
                parameter.Add("@form_type", form.form_type);
                parameter.Add("@serial", form.serial);
                parameter.Add("@form_group", form.form_group);
                parameter.Add("@width", form.width);
                DapperHelper.ExecuteStoredProcedure("sp_InsertOrUpdateDynamicForm", parameter);

                return Ok();
            }

            catch (Exception ex)
            {
                string Message = ex.Message;
                // The status is 500 for every failure, whether it comes from the database or from
                // bad input such as a null options list.
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = Message }));
            }
        }


        [HttpPost]
        [Route("api/DynamicForm/DeleteById")]
        public IHttpActionResult DeleteById(DeleteDynamicForm_dt model)
        {
            try
            {
                // The whole model is handed over as the parameter object, unlike AddForm, which
                // builds its parameters field by field.
                DapperHelper.ExecuteStoredProcedure("sp_DeletedynamicForms", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string Message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = Message }));
            }
        }




        [HttpGet]
        [Route("api/DynamicForm/Select")]
        public IHttpActionResult View(string form_type = "")
        {
            try
            {
                // form_type is optional in the query string and is sent as the procedure's only
                // parameter; ToList runs inside the try, so errors raised while reading rows also
                // land in the catch.
                var meeting = DapperHelper.QueryStoredProcedure<DynamicForm_dt>("sp_DynamicFormsGetByFormType", new
                {
                    form_type =
                    form_type
                }).ToList();
                //return - if successfull
                return this.Ok(meeting);
            }

            catch (Exception ex)
            {
                string Message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = Message }));
            }
        }



        [HttpPost]
        [Route("api/DynamicFormGroup/Insert")]
        public IHttpActionResult DynamicFormGroupInsert(InsertDynamicFormGroup_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_DynamicFormGroupInsert", model);
                return Ok();
            }

            catch (Exception ex)
            {
                string Message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = Message }));
            }
        }



        [HttpGet]
        [Route("api/DynamicFormGroup/Get")]
        public IHttpActionResult DynamicFormGroupGet(string form_type)
        {
            try
            {
                // Unlike View, form_type has no default here, so the query string must supply it
                // for Web API to select this action; the rows come back typed as the same model
                // used for insert and delete.
                var meeting = DapperHelper.QueryStoredProcedure<InsertDynamicFormGroup_dt>("sp_DynamicFormGroupGet", new { form_type }).ToList();
                //return - if successfull
                return this.Ok(meeting);
            }

            catch (Exception ex)
            {
                string Message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = Message }));
            }
        }



        [HttpPost]
        [Route("api/DynamicFormGroup/Delete")]
        public IHttpActionResult DynamicFormGroupDelete(InsertDynamicFormGroup_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_DynamicFormGroupDelete", model);
                return Ok();
            }

            catch (Exception ex)
            {
                string Message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = Message }));
            }
        }
    }
}
