/*
 * Builds one month's aggregate report from stored-procedure results and posts it as a JSON data
 * value set to the HMIS server named in configuration. A setup procedure runs first. Then one row
 * of service counts is read, and each positive count becomes a data value. Next, rows broken down
 * by age group are read, and each positive female or male count becomes another data value. Every
 * value takes its data element and category option combo from the two HMISDataList uid arrays at
 * row 0 and one shared column index, so that index alone decides where a count is reported. The
 * finished list is sent with basic authentication, and the remote response decides between Ok and
 * a 502 result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Web.Http;
using System.Web.Http.Description;
using Newtonsoft.Json;
using belmedor.api.Belmedor.Helpers;

namespace belmedor.api.Belmedor.Controllers.hmis
{
    /// <summary>
    /// Web API controller with a single action and no fields, so nothing is kept between requests.
    /// </summary>
    public class HMISReport1Controller : ApiController
    {
        /// <summary>
        /// Answers GET api/HMISReport1 with monthname taken from the query string. The same
        /// monthname goes to every stored procedure and, with its slashes removed, becomes the
        /// reported period.
        /// </summary>
        [System.Web.Http.Route("api/HMISReport1")]
        [System.Web.Http.HttpGet]
        public System.Web.Http.IHttpActionResult Get(string monthname)
        {
            // The organization code goes into the payload as orgUnit. The user name and password
            // are used only to build the Authorization header further down.
            string OrganizationUId = belmedor.api.Belmedor.Functions.ConfigValues.ConfigValue("HMIS_ORG_CODE");
            string UserName = belmedor.api.Belmedor.Functions.ConfigValues.ConfigValue("HMIS_USERNAME");
            string PassWord = belmedor.api.Belmedor.Functions.ConfigValues.ConfigValue("HMIS_PASSWORD");

            // Runs before the first read of HMISDataList.dataelement_uid or
            // categoryoptioncombo_uid below, and anything it returns is ignored.
            HMISDataList.HmisResult();
            // Executed for its effect only and before either report query for the same month;
            // nothing is read back from it.
            belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteStoredProcedure("sp_HMISReportOne3", new
            {
                monthname = monthname,
            });

            // Only the first row of this result is used. Every check below calls FirstOrDefault
            // again on the same list, so extra rows are ignored, and the procedure is expected to
            // return at least one row.
            var hmisone1 = belmedor.api.Belmedor.Helpers.DapperHelper.QueryStoredProcedure<hmis1_dt>("sp_HMISReportOne1", new
            {
                monthname = monthname,
            }).ToList();

            // li starts empty and is assigned to auth.dataValues. Because a List is a reference
            // type, entries added later still end up in the serialized payload.
            List<DHIS2GetUIdValuesController.DHIS2_DataValue> li = new List<DHIS2GetUIdValuesController.DHIS2_DataValue>();

            // period is monthname with every '/' removed, so '12/34' is sent as '1234'.
            // completeDate is the server's local date at request time in yyyy-MM-dd form. dataSet
            // is the same fixed identifier on every call.
            DHIS2GetUIdValuesController.DHIS2_Root auth = new DHIS2GetUIdValuesController.DHIS2_Root
            {
                dataSet = "CjuEkVeLgsT",
                completeDate = DateTime.Now.ToString("yyyy-MM-dd"),
                period = monthname.Replace("/", ""),
                orgUnit = OrganizationUId,
                dataValues = li

            };
            // Each service count is added only when it is greater than zero, so a zero count is
            // left out of the payload rather than sent as 0. inpatient goes to column 361.
            if (hmisone1.FirstOrDefault().inpatient > 0)
            {
                li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                {
                    dataElement = HMISDataList.dataelement_uid[0, 361],
                    categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 361],
                    value = hmisone1.FirstOrDefault().inpatient.ToString()
                });

            }
            // service_days uses column 357. The column index is the only link between a field of
            // hmis1_dt and its target, and both uid arrays must be read at that same index so the
            // element and the combo stay paired.
            if (hmisone1.FirstOrDefault().service_days > 0)
            {
                li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                {
                    dataElement = HMISDataList.dataelement_uid[0, 357],
                    categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 357],
                    value = hmisone1.FirstOrDefault().service_days.ToString()
                });
            }
            // cystoscopy, dexa, dtpa and ect take columns 281 to 284. The order of these blocks
            // only sets the order of entries in the JSON array.
            if (hmisone1.FirstOrDefault().cystoscopy > 0)
            {
                li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                {
                    dataElement = HMISDataList.dataelement_uid[0, 281],
                    categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 281],
                    value = hmisone1.FirstOrDefault().cystoscopy.ToString()
                });
            }
            if (hmisone1.FirstOrDefault().dexa > 0)
            {
                li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                {
                    dataElement = HMISDataList.dataelement_uid[0, 282],
                    categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 282],
                    value = hmisone1.FirstOrDefault().dexa.ToString()
                });
            }
            if (hmisone1.FirstOrDefault().dtpa > 0)
            {
                li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                {
                    dataElement = HMISDataList.dataelement_uid[0, 283],
                    categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 283],
                    value = hmisone1.FirstOrDefault().dtpa.ToString()
                });
            }
            if (hmisone1.FirstOrDefault().ect > 0)
            {
                li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                {
                    dataElement = HMISDataList.dataelement_uid[0, 284],
                    categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 284],
                    value = hmisone1.FirstOrDefault().ect.ToString()
                });
            }
            // other and lab use columns 295 and 296, and mammogram below uses 302.
            if (hmisone1.FirstOrDefault().other > 0)
            {
                li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                {
                    dataElement = HMISDataList.dataelement_uid[0, 295],
                    categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 295],
                    value = hmisone1.FirstOrDefault().other.ToString()
                });
            }
            if (hmisone1.FirstOrDefault().lab > 0)
            {
                li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                {
                    dataElement = HMISDataList.dataelement_uid[0, 296],
                    categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 296],
                    value = hmisone1.FirstOrDefault().lab.ToString()
                });
            }
            if (hmisone1.FirstOrDefault().mammogram > 0)
            {
                li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                {
                    dataElement = HMISDataList.dataelement_uid[0, 302],
                    categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 302],
                    value = hmisone1.FirstOrDefault().mammogram.ToString()
                });
            }
            // bronchoscopy uses 331. colonoscopy, ctscan, echo, ecg, eeg and endoscopy then take
            // the run 350 to 355.
            if (hmisone1.FirstOrDefault().bronchoscopy > 0)
            {
                li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                {
                    dataElement = HMISDataList.dataelement_uid[0, 331],
                    categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 331],
                    value = hmisone1.FirstOrDefault().bronchoscopy.ToString()
                });
            }
            if (hmisone1.FirstOrDefault().colonoscopy > 0)
            {
                li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                {
                    dataElement = HMISDataList.dataelement_uid[0, 350],
                    categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 350],
                    value = hmisone1.FirstOrDefault().colonoscopy.ToString()
                });
            }
            if (hmisone1.FirstOrDefault().ctscan > 0)
            {
                li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                {
                    dataElement = HMISDataList.dataelement_uid[0, 351],
                    categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 351],
                    value = hmisone1.FirstOrDefault().ctscan.ToString()
                });
            }
            if (hmisone1.FirstOrDefault().echo > 0)
            {
                li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                {
                    dataElement = HMISDataList.dataelement_uid[0, 352],
                    categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 352],
                    value = hmisone1.FirstOrDefault().echo.ToString()
                });
            }
            if (hmisone1.FirstOrDefault().ecg > 0)
            {
                li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                {
                    dataElement = HMISDataList.dataelement_uid[0, 353],
                    categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 353],
                    value = hmisone1.FirstOrDefault().ecg.ToString()
                });
            }
            if (hmisone1.FirstOrDefault().eeg > 0)
            {
                li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                {
                    dataElement = HMISDataList.dataelement_uid[0, 354],
                    categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 354],
                    value = hmisone1.FirstOrDefault().eeg.ToString()
                });
            }
            if (hmisone1.FirstOrDefault().endoscopy > 0)
            {
                li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                {
                    dataElement = HMISDataList.dataelement_uid[0, 355],
                    categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 355],
                    value = hmisone1.FirstOrDefault().endoscopy.ToString()
                });
            }
            // mri uses 358 and nuclear uses 360.
            if (hmisone1.FirstOrDefault().mri > 0)
            {
                li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                {
                    dataElement = HMISDataList.dataelement_uid[0, 358],
                    categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 358],
                    value = hmisone1.FirstOrDefault().mri.ToString()
                });
            }
            if (hmisone1.FirstOrDefault().nuclear > 0)
            {
                li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                {
                    dataElement = HMISDataList.dataelement_uid[0, 360],
                    categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 360],
                    value = hmisone1.FirstOrDefault().nuclear.ToString()
                });
            }
            // trademill, usg, xray and tms take 362 to 365, continuing after inpatient's 361.
            if (hmisone1.FirstOrDefault().trademill > 0)
            {
                li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                {
                    dataElement = HMISDataList.dataelement_uid[0, 362],
                    categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 362],
                    value = hmisone1.FirstOrDefault().trademill.ToString()
                });
            }
            if (hmisone1.FirstOrDefault().usg > 0)
            {
                li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                {
                    dataElement = HMISDataList.dataelement_uid[0, 363],
                    categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 363],
                    value = hmisone1.FirstOrDefault().usg.ToString()
                });
            }
            if (hmisone1.FirstOrDefault().xray > 0)
            {
                li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                {
                    dataElement = HMISDataList.dataelement_uid[0, 364],
                    categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 364],
                    value = hmisone1.FirstOrDefault().xray.ToString()
                });
            }
            if (hmisone1.FirstOrDefault().tms > 0)
            {
                li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                {
                    dataElement = HMISDataList.dataelement_uid[0, 365],
                    categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 365],
                    value = hmisone1.FirstOrDefault().tms.ToString()
                });
            }
            // preventive is the last count from the single service row and goes to column 266.
            if (hmisone1.FirstOrDefault().preventive > 0)
            {
                li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                {
                    dataElement = HMISDataList.dataelement_uid[0, 266],
                    categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 266],
                    value = hmisone1.FirstOrDefault().preventive.ToString()
                });
            }

            // The age-group procedure is picked by configuration. Only the exact string YES
            // selects sp_HMISReportOne2Ethinic, and any other value selects sp_HMISReportOne2.
            // Both are read into hmis1a_dt, so both must return the same column names.
            var sp = "";
            if (belmedor.api.Belmedor.Functions.ConfigValues.ConfigValue("NEW_REGISTRATION_SYSTEM") == "YES")
            {
                sp = "sp_HMISReportOne2Ethinic";
            }
            else
            {
                sp = "sp_HMISReportOne2";
            }

            // Each row has an agegroup code plus three female/male pairs: female/male,
            // tfemale/tmale and erfemale/ermale. Unlike the service query, every row here is used.
            var hmisonea = belmedor.api.Belmedor.Helpers.DapperHelper.QueryStoredProcedure<hmis1a_dt>(sp, new
            {
                monthname = monthname,
            }).ToList();
            // Each row is checked against the codes 1, 14, 19, 59, 60 and 70 three times, once per
            // pair. A row with any other code adds nothing. Two rows with the same code would each
            // add their own entries under the same data elements.
            foreach (var ls in hmisonea)
            {
                // First pass over the row covers female and male, each added only when positive.
                // Agegroup 1 maps to columns 303 and 304.
                if (ls.agegroup == 1)
                {

                    if (ls.female > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 303],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 303],
                            value = ls.female.ToString()
                        });
                    }
                    if (ls.male > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 304],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 304],
                            value = ls.male.ToString()
                        });
                    }

                }
                // Agegroup 14 uses 305 and 306. The pairs do not run on without gaps: the next
                // code, 19, uses 309 and 310, not 307 and 308.
                if (ls.agegroup == 14)
                {

                    if (ls.female > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 305],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 305],
                            value = ls.female.ToString()
                        });
                    }
                    if (ls.male > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 306],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 306],
                            value = ls.male.ToString()
                        });
                    }

                }
                // Agegroup 19 uses 309 for female and 310 for male.
                if (ls.agegroup == 19)
                {

                    if (ls.female > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 309],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 309],
                            value = ls.female.ToString()
                        });
                    }
                    if (ls.male > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 310],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 310],
                            value = ls.male.ToString()
                        });
                    }

                }
                // Agegroup 59 uses 311 and 312.
                if (ls.agegroup == 59)
                {

                    if (ls.female > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 311],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 311],
                            value = ls.female.ToString()
                        });
                    }
                    if (ls.male > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 312],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 312],
                            value = ls.male.ToString()
                        });
                    }

                }
                // Agegroup 60 uses 313 and 314.
                if (ls.agegroup == 60)
                {

                    if (ls.female > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 313],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 313],
                            value = ls.female.ToString()
                        });
                    }
                    if (ls.male > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 314],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 314],
                            value = ls.male.ToString()
                        });
                    }

                }
                // Agegroup 70 uses 317 and 318, which ends the female/male pass.
                if (ls.agegroup == 70)
                {

                    if (ls.female > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 317],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 317],
                            value = ls.female.ToString()
                        });
                    }
                    if (ls.male > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 318],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 318],
                            value = ls.male.ToString()
                        });
                    }

                }
                // Second pass over the same row for tfemale and tmale, with agegroup 1 at 332 and
                // 333. One row can therefore add up to two entries in each of the three passes,
                // six in all.
                if (ls.agegroup == 1)
                {

                    if (ls.tfemale > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 332],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 332],
                            value = ls.tfemale.ToString()
                        });
                    }
                    if (ls.tmale > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 333],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 333],
                            value = ls.tmale.ToString()
                        });
                    }

                }
                // Agegroup 14 uses 334 and 335.
                if (ls.agegroup == 14)
                {

                    if (ls.tfemale > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 334],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 334],
                            value = ls.tfemale.ToString()
                        });
                    }
                    if (ls.tmale > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 335],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 335],
                            value = ls.tmale.ToString()
                        });
                    }

                }
                // Agegroup 19 uses 338 and 339.
                if (ls.agegroup == 19)
                {

                    if (ls.tfemale > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 338],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 338],
                            value = ls.tfemale.ToString()
                        });
                    }
                    if (ls.tmale > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 339],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 339],
                            value = ls.tmale.ToString()
                        });
                    }

                }
                // Agegroup 59 uses 340 and 341.
                if (ls.agegroup == 59)
                {

                    if (ls.tfemale > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 340],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 340],
                            value = ls.tfemale.ToString()
                        });
                    }
                    if (ls.tmale > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 341],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 341],
                            value = ls.tmale.ToString()
                        });
                    }

                }
                // Agegroup 60 uses 342 and 343.
                if (ls.agegroup == 60)
                {

                    if (ls.tfemale > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 342],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 342],
                            value = ls.tfemale.ToString()
                        });
                    }
                    if (ls.tmale > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 343],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 343],
                            value = ls.tmale.ToString()
                        });
                    }

                }
                // Agegroup 70 uses 346 and 347, which ends the tfemale/tmale pass.
                if (ls.agegroup == 70)
                {

                    if (ls.tfemale > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 346],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 346],
                            value = ls.tfemale.ToString()
                        });
                    }
                    if (ls.tmale > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 347],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 347],
                            value = ls.tmale.ToString()
                        });
                    }

                }
                // Third pass for erfemale and ermale, with agegroup 1 at 265 and 266.
                if (ls.agegroup == 1)
                {

                    if (ls.erfemale > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 265],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 265],
                            value = ls.erfemale.ToString()
                        });
                    }
                    if (ls.ermale > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 266],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 266],
                            value = ls.ermale.ToString()
                        });
                    }

                }
                // Agegroup 14 uses 267 and 268.
                if (ls.agegroup == 14)
                {

                    if (ls.erfemale > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 267],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 267],
                            value = ls.erfemale.ToString()
                        });
                    }
                    if (ls.ermale > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 268],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 268],
                            value = ls.ermale.ToString()
                        });
                    }

                }
                // Agegroup 19 uses 271 and 272.
                if (ls.agegroup == 19)
                {

                    if (ls.erfemale > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 271],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 271],
                            value = ls.erfemale.ToString()
                        });
                    }
                    if (ls.ermale > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 272],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 272],
                            value = ls.ermale.ToString()
                        });
                    }

                }
                // Agegroup 59 uses 273 and 274.
                if (ls.agegroup == 59)
                {

                    if (ls.erfemale > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 273],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 273],
                            value = ls.erfemale.ToString()
                        });
                    }
                    if (ls.ermale > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 274],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 274],
                            value = ls.ermale.ToString()
                        });
                    }

                }
                // Agegroup 60 uses 275 and 276.
                if (ls.agegroup == 60)
                {

                    if (ls.erfemale > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 275],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 275],
                            value = ls.erfemale.ToString()
                        });
                    }
                    if (ls.ermale > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 276],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 276],
                            value = ls.ermale.ToString()
                        });
                    }

                }
                // Agegroup 70 uses 279 and 280, the last mapping applied to each row.
                if (ls.agegroup == 70)
                {

                    if (ls.erfemale > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 279],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 279],
                            value = ls.erfemale.ToString()
                        });
                    }
                    if (ls.ermale > 0)
                    {
                        li.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue
                        {
                            dataElement = HMISDataList.dataelement_uid[0, 280],
                            categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 280],
                            value = ls.ermale.ToString()
                        });
                    }

                }


            }

            // auth, including every entry collected in li, becomes the request body as UTF-8 JSON.
            var JSONString = JsonConvert.SerializeObject(auth);
            var content = new StringContent(JSONString, Encoding.UTF8, "application/json");
            // The path is joined by plain string concatenation, so hmis_api_url must already end
            // with '/' for dataValueSets to become its own path segment.
            string strURL = System.Configuration.ConfigurationManager.AppSettings["hmis_api_url"] + "dataValueSets";
            // With an empty relative URI, PostAsync sends the request to BaseAddress itself, which
            // is the full strURL.
            string postURI = "";

            var origProtocols = System.Net.ServicePointManager.SecurityProtocol;

            // A new HttpClient is created for this request and disposed when the block ends.
            using (var client = new HttpClient())
            {
                client.BaseAddress = new Uri(strURL);

                // Basic authentication: the ASCII bytes of user:password are Base64-encoded and
                // set as the default header for this client.
                byte[] cred = System.Text.Encoding.ASCII.GetBytes(UserName + ':' + PassWord);
                client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", Convert.ToBase64String(cred));

                // Result blocks the request thread until the remote server answers, and the body
                // is read the same way.
                HttpResponseMessage response = client.PostAsync(postURI, content).Result;

                string result = response.Content.ReadAsStringAsync().Result;
                // Any non-success status is passed back as 502 Bad Gateway with the remote body as
                // content, so the caller sees the server's own error text.
                if (!response.IsSuccessStatusCode)
                {
                    return Content(HttpStatusCode.BadGateway, result);
                }
            }

            // On success the remote response body is discarded and an empty 200 is returned.
            return Ok();
        }
    }
}
