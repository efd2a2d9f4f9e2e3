/*
 * Offers one GET endpoint that works through twelve HMIS model objects, drawn through aliases from
 * the CommonTools, InfantAndChildHealth and FamilyHealth namespaces. Each object is created fresh
 * and gets DropProc first. Most of them then get table creation calls before their insert, update
 * and get calls. The objects are handled one after another, and the first exception ends the
 * request with a 500, so later objects are never touched.
 */
using CommonTools = belmedor.api.Belmedor.Models.NewModels.HMISModifyStructure.CommonTools;
using InfantAndChildHealth = belmedor.api.Belmedor.Models.NewModels.HMISModifyStructure.InfantAndChildHealth;
using FamilyHealth = belmedor.api.Belmedor.Models.NewModels.HMISModifyStructure.FamilyHealth;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.HMISModifyStrtucture
{
    public class HMISModifyController : ApiController
    {
        /// <summary>
        /// This single action runs all twelve blocks within one request.
        /// </summary>
        [HttpGet]
        [Route("api/ModifyStructure/HMIS/All")]
        public IHttpActionResult HMIS()
        {
            try
            {

                CommonTools.HealthServiceCardModify hs = new CommonTools.HealthServiceCardModify();
                hs.DropProc();
                hs.TableCreate();
                hs.HealthCardInsert();
                hs.HealthCardGet(); 

                // The empty object initializer adds nothing, so this is the same as calling the
                // parameterless constructor.
                CommonTools.ReferalorTransferSlipModify rt = new CommonTools.ReferalorTransferSlipModify
                {

                };
                rt.DropProc();
                rt.TableCreate();
                rt.ReferSlipInsert();
                rt.ReferSlipGet(); 
                 
                // The return slip calls reuse the same referral object after its refer slip insert
                // and get.
                rt.ReferReturnSlipInsert(); 
                rt.ReferReturnSlipGet(); 

                CommonTools.DefaulterSlipModify ds = new CommonTools.DefaulterSlipModify();
                ds.DropProc();
                ds.TableCreate();
                ds.DefaulterInfoInsert();
                // Defaulter info follows an insert, update, get order. The same order recurs below
                // for child intake, vaccine details, childbirth, the abortion cards, MVA, second
                // trimester and PAC details.
                ds.DefaulterInfoUpdate(); 
                
                ds.DefaulterInfoGet(); 

                InfantAndChildHealth.ChildHealthCardModify cm = new InfantAndChildHealth.ChildHealthCardModify();
                cm.DropProc();
                // Three creation calls, ChildHealthCardTableCreate, TableCreate and
                // VaccineTableCreate, all come before the sixteen child insert, update and get
                // calls.
                cm.ChildHealthCardTableCreate();
                cm.TableCreate();
                cm.VaccineTableCreate();
                cm.ChildHealthCardInsert();
                cm.ChildHealthCardGet();
                cm.ChildManagementInsert();
                cm.ChildManagementGet();
                cm.ChildVaccineInsert();
                cm.ChildVaccineGet();
                cm.ChildVaccineEffectInsert();
                cm.ChildVaccineEffectGet();
                cm.ChildIntakeInfoInsert();
                cm.ChildIntakeInfoUpdate();
                cm.ChildIntakeInfoGet();
                cm.ChildNutritionInsert();
                cm.ChildNutritionGet();
                cm.ChildVaccineDetailsInsert();
                cm.ChildVaccineDetailsUpdate();
                cm.ChildVaccineDetailsGet();

                InfantAndChildHealth.IMAMChildHealthCardModify IMAM = new InfantAndChildHealth.IMAMChildHealthCardModify();
                IMAM.DropProc();
                IMAM.TableCreate();
                IMAM.ImamChildInsert();
                IMAM.ImamChildGet();
                IMAM.ImamChildDetailsInsert();
                IMAM.ImamChildDetailsUpdate();
                IMAM.ImamChildDetailsGet();

                FamilyHealth.MaternalNewbornHealthCardModify mna = new FamilyHealth.MaternalNewbornHealthCardModify();
                mna.DropProc();
                // Five separate creation calls, one per record kind, all run before any insert, so
                // inserts such as LabTestInsert follow their creation call.
                mna.PrevPregnancyCreate();
                mna.LabTestCreate();
                mna.PregDetailsCreate();
                mna.ChildbirthdDetailsCreate();
                mna.PNCDetailsCreate();
                mna.PrevPregDetailsInsert();
                mna.PrevPregDetailsGet();
                
                mna.LabTestInsert();
                mna.LabTestGet();

                mna.PregnancyDetailsInsert();
                mna.PregnancyDetailsGet();

                mna.ChildbirthDetailsInsert();
                mna.ChildbirthDetailsUpdate();
                mna.ChildbirthDetailsGet();

                mna.PNCDetailsInsert();
                mna.PNCDetailsGet();

                FamilyHealth.FaceSheetModify fm = new FamilyHealth.FaceSheetModify();
                fm.DropProc();
                fm.TableCreate();
                // FaceSheetDetailsGet and FaceSheetTreatmentGet each run before the insert of
                // their own kind, unlike the insert-then-get order used elsewhere in this method.
                fm.FaceSheetDetailsGet();
                fm.FaceSheetInsert();
                fm.FaceSheetTreatmentGet();
                fm.FaceSheetTreatmentInsert();
                // This object runs three insert, update, get groups: abortion details, medical
                // abortion and follow-up.
                FamilyHealth.MedicalAbortionClientCardModify mac = new FamilyHealth.MedicalAbortionClientCardModify();
                mac.DropProc();
                mac.TableCreate();
                mac.AbortionDetailsInsert();
                mac.AbortionDetailsUpdate();
                mac.AbortionDetailsGet();
                mac.MedicalAbortionInsert();
                mac.MedicalAbortionUpdate();
                mac.MedicalAbortionGet();
                mac.AbortionFollowupInsert();
                mac.AbortionFollowupUpdate();
                mac.AbortionFollowupGet();

                FamilyHealth.ManualVaccumAspirationCardModify ma = new FamilyHealth.ManualVaccumAspirationCardModify();
                ma.DropProc();
                ma.TableCreate();
                ma.MVAAbortionInsert();
                ma.MVAAbortionUpdate();
                ma.MVAAbortionGet();

                FamilyHealth.SecondTrimesterAbortionClientCardModify stac = new FamilyHealth.SecondTrimesterAbortionClientCardModify();
                stac.DropProc();
                stac.TableCreate();
                stac.SecondTrimesterAbortionInsert();
                stac.SecondTrimesterAbortionUpdate();
                stac.SecondTrimesterAbortionGet();
                // The misoprostol dose calls reuse the same object after the second trimester
                // abortion calls.
                stac.MisoprostolDosesInsert();
                stac.MisoprostolDosesUpdate();
                stac.MisoprostolDosesGet();

                FamilyHealth.PostAbortionCareClientCardModify pacc = new FamilyHealth.PostAbortionCareClientCardModify();
                pacc.DropProc();
                pacc.TableCreate();
                pacc.PACDetailsInsert();
                pacc.PACDetailsUpdate();
                pacc.PACDetailsSelctByHospid();


                // This is the last object, and it gets DropProc and then three register calls with
                // no table creation call before them.
                InfantAndChildHealth.ImmunizationRegisterModify immunization = new InfantAndChildHealth.ImmunizationRegisterModify();
                immunization.DropProc();
                immunization.VaccineDetailsRegister();
                immunization.TDDetailsRegister();
                immunization.ChildVaccineEffectRegister();
                // This is reached only when all twelve objects finished without an exception, and
                // it gives a 200 with no body.
                return Ok();
            }
            catch (Exception dx)
            {
                // A failure in any of the twelve objects lands here and becomes a 500 with status
                // false and the exception message, and objects already processed are not undone.
                string rx = dx.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = rx }));
            }
        }
    }
} 
