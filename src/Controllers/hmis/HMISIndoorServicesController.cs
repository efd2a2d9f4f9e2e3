/*
 * Builds one month's set of counts from the hospital database and posts them in a single JSON
 * request to a DHIS2 dataValueSets endpoint. Get turns the month name into a start and end date
 * with sp_Month2Date. Every later query then takes either those two dates or the month name
 * itself: the inpatient discharge report, the free-service procedures, the discount report and the
 * surgery SQL in SurgeryCount. Each count becomes one value whose data element and category option
 * combo come from the same column of row 0 in the two HMISDataList tables. The static helpers
 * below Get each run one query and return counts, and the nested classes give the shapes of the
 * rows those queries return.
 */
using belmedor.api.Belmedor.Functions;
using belmedor.api.Belmedor.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web.Http;

using static belmedor.api.Belmedor.Controllers.hmis.DHIS2GetUIdValuesController;

namespace belmedor.api.Belmedor.Controllers.hmis
{
    /// <summary>
    /// Web API controller whose only routed action is Get; the public static helpers and nested row
    /// classes sit inside it so Get can call and name them without qualification.
    /// </summary>
    public class HMISIndoorServicesController : ApiController
    {

        /// <summary>
        /// Answers GET api/HMISIndoorServices with monthname taken from the query string. It
        /// returns an empty 200 when the remote server accepts the data, or the remote status code
        /// and body when it does not. monthname must be non-null, because the Replace in the root
        /// initializer runs before any query, and its format must be one that sp_Month2Date and
        /// sp_HMISDiscountReport accept.
        /// </summary>
        [HttpGet]
        [Route("api/HMISIndoorServices")]
        public IHttpActionResult Get(string monthname)
        {
            // Called before any read of HMISDataList.dataelement_uid or categoryoptioncombo_uid;
            // keep it ahead of those reads when moving code around.
            HMISDataList.HmisResult();

            // Every value in the submission is appended to this one list, which is given to the
            // root object before the first Add; nothing is serialized until after the last Add
            // near the end of the method.
            List<DHIS2_DataValue> dataValues = new List<DHIS2_DataValue>();

            // The organisation unit code and the Basic-auth credentials are read by key through
            // ConfigValues, while the endpoint address further down comes straight from
            // AppSettings, so the two kinds of setting can live in different places.
            string Org_Code = ConfigValues.ConfigValue("HMIS_ORG_CODE");
            // Username and Password are used only to build the Authorization header of the
            // outgoing post; no query in this method takes them.
            string Username = ConfigValues.ConfigValue("HMIS_USERNAME");
            string Password = ConfigValues.ConfigValue("HMIS_PASSWORD");

            // Root of the posted JSON: a fixed dataSet identifier, today's date on the server
            // clock formatted yyyy-MM-dd, the month with every slash removed as period (for
            // example "12/34" becomes "1234"), and the configured org unit.
            DHIS2_Root dhis2root = new DHIS2_Root
            {
                dataSet = "CjuEkVeLgsT",
                completeDate = DateTime.Now.ToString("yyyy-MM-dd"),
                period = monthname.Replace("/", ""),
                orgUnit = Org_Code,
                dataValues = dataValues
            };

            // Converts the month name into date bounds, keeping only the first row returned. The
            // indoor report, free-service and surgery lookups all use initdt and finaldt from this
            // row; only the discount report works from monthname instead.
            date_dt date = DapperHelper.QueryStoredProcedure<date_dt>("sp_Month2Date",
                new
                {
                    @monthname = monthname
                }
            ).FirstOrDefault();

            // One row per combination the procedure returns, each carrying a discharge_type text,
            // an agebar number and separate female and male counts held as strings.
            List<hmisIndoorReport_dt> hmisIndoorReport = DapperHelper.QueryStoredProcedure<hmisIndoorReport_dt>("sp_HMISIndoorReport",
                new
                {
                    @init = date.initdt,
                    @final = date.finaldt
                }
            ).ToList();

            // Each row is routed first by exact, case-sensitive string equality on discharge_type
            // and then by integer equality on agebar. A row whose discharge type or agebar matches
            // none of the listed values adds nothing. A row that matches adds exactly two values:
            // the female count under an odd slot and the male count under the next even slot. Two
            // rows with the same pair each append their own two entries, so the list then holds
            // repeats for those slots.
            foreach (hmisIndoorReport_dt tt in hmisIndoorReport)
            {
                // "Recovered" rows fill slots 545 to 568, two slots for each of the twelve handled
                // agebar values: 7, 28, 1, 4, 14, 19, 29, 39, 49, 59, 69 and 70.
                if (tt.discharge_type == "Recovered")
                {
                    // Example: a "Recovered" row with agebar 7, female "3" and male "5" adds "3"
                    // under slot 549 and "5" under slot 550. Each slot number picks that column of
                    // row 0 in both HMISDataList tables, so dataElement and categoryOptionCombo
                    // always come from the same index.
                    if (tt.agebar == 7)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 549], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 549], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 550], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 550], value = tt.male.ToString() }); }
                    // The agebar checks are separate ifs rather than else-if. The result is the
                    // same, because agebar holds one value and so at most one branch fires per
                    // row. Their order therefore has no effect on what is added.
                    if (tt.agebar == 28)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 567], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 567], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 568], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 568], value = tt.male.ToString() }); }
                    // Slot numbers do not follow agebar order: agebar 28 above uses 567/568 while
                    // agebar 1 here uses 555/556. A pair cannot be derived from agebar by
                    // arithmetic; each one is fixed by the literal in its branch.
                    if (tt.agebar == 1)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 555], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 555], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 556], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 556], value = tt.male.ToString() }); }
                    // agebar 4 takes the lowest pair of this block, 545/546, even though agebar 1
                    // is tested before it.
                    if (tt.agebar == 4)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 545], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 545], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 546], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 546], value = tt.male.ToString() }); }
                    if (tt.agebar == 14)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 547], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 547], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 548], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 548], value = tt.male.ToString() }); }
                    if (tt.agebar == 19)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 551], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 551], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 552], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 552], value = tt.male.ToString() }); }
                    if (tt.agebar == 29)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 553], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 553], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 554], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 554], value = tt.male.ToString() }); }
                    if (tt.agebar == 39)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 557], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 557], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 558], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 558], value = tt.male.ToString() }); }
                    if (tt.agebar == 49)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 559], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 559], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 560], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 560], value = tt.male.ToString() }); }
                    if (tt.agebar == 59)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 561], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 561], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 562], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 562], value = tt.male.ToString() }); }
                    if (tt.agebar == 69)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 563], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 563], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 564], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 564], value = tt.male.ToString() }); }
                    // agebar 70 is the last value handled; a row with any agebar outside the
                    // twelve listed values adds nothing under any discharge type.
                    if (tt.agebar == 70)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 565], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 565], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 566], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 566], value = tt.male.ToString() }); }
                }
                // "Referral" rows use slots 513 to 520 and 569 to 584. Agebar 7, 28, 69 and 70 go
                // to the low range and the other eight agebar values to the high range.
                if (tt.discharge_type == "Referral")
                {
                    // Example: a "Referral" row with agebar 7, female "0" and male "2" adds "0"
                    // under slot 515 and "2" under 516. Zero counts are sent as "0" entries
                    // whenever the procedure returns such a row.
                    if (tt.agebar == 7)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 515], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 515], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 516], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 516], value = tt.male.ToString() }); }
                    if (tt.agebar == 28)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 519], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 519], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 520], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 520], value = tt.male.ToString() }); }
                    // agebar 1 here jumps to 577/578 in the high range, between the pairs used by
                    // agebar 29 (575/576) and agebar 39 (579/580).
                    if (tt.agebar == 1)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 577], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 577], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 578], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 578], value = tt.male.ToString() }); }
                    if (tt.agebar == 4)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 569], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 569], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 570], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 570], value = tt.male.ToString() }); }
                    if (tt.agebar == 14)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 571], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 571], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 572], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 572], value = tt.male.ToString() }); }
                    if (tt.agebar == 19)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 573], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 573], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 574], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 574], value = tt.male.ToString() }); }
                    if (tt.agebar == 29)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 575], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 575], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 576], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 576], value = tt.male.ToString() }); }
                    if (tt.agebar == 39)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 579], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 579], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 580], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 580], value = tt.male.ToString() }); }
                    if (tt.agebar == 49)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 581], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 581], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 582], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 582], value = tt.male.ToString() }); }
                    if (tt.agebar == 59)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 583], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 583], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 584], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 584], value = tt.male.ToString() }); }
                    if (tt.agebar == 69)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 517], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 517], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 518], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 518], value = tt.male.ToString() }); }
                    if (tt.agebar == 70)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 513], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 513], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 514], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 514], value = tt.male.ToString() }); }
                }
                // "Not improved" rows fill slots 521 to 544. The text must match exactly,
                // including the space and the lower-case i, or the whole row is skipped.
                if (tt.discharge_type == "Not improved")
                {
                    // Example: a "Not improved" row with agebar 7, female "1" and male "4" adds
                    // "1" under 525 and "4" under 526.
                    if (tt.agebar == 7)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 525], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 525], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 526], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 526], value = tt.male.ToString() }); }
                    if (tt.agebar == 28)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 543], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 543], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 544], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 544], value = tt.male.ToString() }); }
                    if (tt.agebar == 1)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 531], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 531], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 532], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 532], value = tt.male.ToString() }); }
                    if (tt.agebar == 4)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 521], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 521], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 522], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 522], value = tt.male.ToString() }); }
                    if (tt.agebar == 14)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 523], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 523], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 524], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 524], value = tt.male.ToString() }); }
                    if (tt.agebar == 19)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 527], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 527], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 528], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 528], value = tt.male.ToString() }); }
                    if (tt.agebar == 29)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 529], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 529], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 530], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 530], value = tt.male.ToString() }); }
                    if (tt.agebar == 39)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 533], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 533], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 534], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 534], value = tt.male.ToString() }); }
                    if (tt.agebar == 49)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 535], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 535], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 536], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 536], value = tt.male.ToString() }); }
                    if (tt.agebar == 59)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 537], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 537], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 538], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 538], value = tt.male.ToString() }); }
                    if (tt.agebar == 69)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 539], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 539], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 540], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 540], value = tt.male.ToString() }); }
                    if (tt.agebar == 70)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 541], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 541], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 542], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 542], value = tt.male.ToString() }); }
                }
                // "Lama" rows use slots 465 to 484, except agebar 7 and 28, which take 509 to 512.
                // The comparison is case-sensitive, so the procedure must return exactly this
                // spelling.
                if (tt.discharge_type == "Lama")
                {
                    if (tt.agebar == 7)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 509], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 509], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 510], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 510], value = tt.male.ToString() }); }
                    if (tt.agebar == 28)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 511], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 511], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 512], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 512], value = tt.male.ToString() }); }
                    // agebar 1 maps to 477/478, after the pairs for agebar 4 to 29 (469 to 476),
                    // again showing slot order differs from the order of the checks.
                    if (tt.agebar == 1)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 477], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 477], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 478], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 478], value = tt.male.ToString() }); }
                    if (tt.agebar == 4)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 469], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 469], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 470], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 470], value = tt.male.ToString() }); }
                    if (tt.agebar == 14)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 471], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 471], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 472], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 472], value = tt.male.ToString() }); }
                    if (tt.agebar == 19)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 473], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 473], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 474], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 474], value = tt.male.ToString() }); }
                    if (tt.agebar == 29)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 475], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 475], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 476], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 476], value = tt.male.ToString() }); }
                    if (tt.agebar == 39)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 479], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 479], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 480], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 480], value = tt.male.ToString() }); }
                    if (tt.agebar == 49)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 481], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 481], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 482], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 482], value = tt.male.ToString() }); }
                    if (tt.agebar == 59)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 483], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 483], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 484], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 484], value = tt.male.ToString() }); }
                    if (tt.agebar == 69)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 465], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 465], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 466], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 466], value = tt.male.ToString() }); }
                    if (tt.agebar == 70)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 467], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 467], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 468], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 468], value = tt.male.ToString() }); }
                }
                // "Absconded" rows fill slots 485 to 508, laid out so that the four Absconded and
                // Lama groups sit side by side without sharing any slot.
                if (tt.discharge_type == "Absconded")
                {
                    if (tt.agebar == 7)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 501], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 501], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 502], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 502], value = tt.male.ToString() }); }
                    if (tt.agebar == 28)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 507], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 507], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 508], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 508], value = tt.male.ToString() }); }
                    if (tt.agebar == 1)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 493], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 493], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 494], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 494], value = tt.male.ToString() }); }
                    if (tt.agebar == 4)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 485], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 485], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 486], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 486], value = tt.male.ToString() }); }
                    if (tt.agebar == 14)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 487], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 487], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 488], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 488], value = tt.male.ToString() }); }
                    if (tt.agebar == 19)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 489], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 489], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 490], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 490], value = tt.male.ToString() }); }
                    if (tt.agebar == 29)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 491], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 491], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 492], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 492], value = tt.male.ToString() }); }
                    if (tt.agebar == 39)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 495], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 495], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 496], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 496], value = tt.male.ToString() }); }
                    if (tt.agebar == 49)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 497], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 497], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 498], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 498], value = tt.male.ToString() }); }
                    if (tt.agebar == 59)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 499], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 499], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 500], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 500], value = tt.male.ToString() }); }
                    if (tt.agebar == 69)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 503], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 503], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 504], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 504], value = tt.male.ToString() }); }
                    if (tt.agebar == 70)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 505], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 505], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 506], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 506], value = tt.male.ToString() }); }
                }
                // The text "Dead with in 48 Hour", spacing and capitals included, must equal what
                // the procedure returns. The slots of this block interleave pair by pair with
                // those of the next block, and together the two blocks cover 405 to 452 with no
                // slot shared.
                if (tt.discharge_type == "Dead with in 48 Hour")
                {
                    // Example: a "Dead with in 48 Hour" row with agebar 7, female "2" and male "1"
                    // adds "2" under 407 and "1" under 408.
                    if (tt.agebar == 7)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 407], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 407], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 408], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 408], value = tt.male.ToString() }); }
                    if (tt.agebar == 28)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 419], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 419], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 420], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 420], value = tt.male.ToString() }); }
                    if (tt.agebar == 1)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 421], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 421], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 422], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 422], value = tt.male.ToString() }); }
                    if (tt.agebar == 4)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 425], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 425], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 426], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 426], value = tt.male.ToString() }); }
                    if (tt.agebar == 14)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 429], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 429], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 430], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 430], value = tt.male.ToString() }); }
                    if (tt.agebar == 19)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 433], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 433], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 434], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 434], value = tt.male.ToString() }); }
                    if (tt.agebar == 29)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 437], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 437], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 438], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 438], value = tt.male.ToString() }); }
                    if (tt.agebar == 39)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 441], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 441], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 442], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 442], value = tt.male.ToString() }); }
                    if (tt.agebar == 49)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 445], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 445], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 446], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 446], value = tt.male.ToString() }); }
                    if (tt.agebar == 59)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 449], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 449], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 450], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 450], value = tt.male.ToString() }); }
                    if (tt.agebar == 69)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 409], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 409], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 410], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 410], value = tt.male.ToString() }); }
                    if (tt.agebar == 70)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 413], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 413], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 414], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 414], value = tt.male.ToString() }); }
                }
                // "Dead after 48 Hour" takes the remaining pairs of 405 to 452. For example, its
                // agebar 7 goes to 405/406, while the previous block's agebar 7 goes to 407/408.
                if (tt.discharge_type == "Dead after 48 Hour")
                {
                    if (tt.agebar == 7)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 405], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 405], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 406], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 406], value = tt.male.ToString() }); }
                    if (tt.agebar == 28)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 417], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 417], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 418], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 418], value = tt.male.ToString() }); }
                    if (tt.agebar == 1)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 439], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 439], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 440], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 440], value = tt.male.ToString() }); }
                    if (tt.agebar == 4)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 423], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 423], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 424], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 424], value = tt.male.ToString() }); }
                    if (tt.agebar == 14)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 427], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 427], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 428], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 428], value = tt.male.ToString() }); }
                    if (tt.agebar == 19)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 431], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 431], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 432], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 432], value = tt.male.ToString() }); }
                    if (tt.agebar == 29)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 435], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 435], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 436], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 436], value = tt.male.ToString() }); }
                    if (tt.agebar == 39)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 443], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 443], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 444], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 444], value = tt.male.ToString() }); }
                    if (tt.agebar == 49)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 447], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 447], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 448], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 448], value = tt.male.ToString() }); }
                    if (tt.agebar == 59)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 451], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 451], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 452], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 452], value = tt.male.ToString() }); }
                    if (tt.agebar == 69)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 411], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 411], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 412], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 412], value = tt.male.ToString() }); }
                    if (tt.agebar == 70)
                    { dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 415], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 415], value = tt.female.ToString() }); dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 416], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 416], value = tt.male.ToString() }); }
                }
            }

            // Copies the bounds into locals for the free-service and surgery lookups below; the
            // discount report further down is keyed by monthname instead.
            DateTime init = date.initdt, final = date.finaldt;
            // Free-service counts cover seven category texts, each queried four ways. For each
            // category the four results sit in four adjacent slots in the order referrer, OPD with
            // er true, IPD, OPD with er false. For example, "Ultra Poor/Poor" uses 643, 644, 645
            // and 646, and "Disabled" uses 389 to 392. This group passes er false, which gives the
            // highest slot of each four.
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 646], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 646], value = sp_OPDFreeHealth(init, final, "Ultra Poor/Poor", false) });
            // The category text goes to the procedure verbatim. Spelling such as "Voilence" and
            // the punctuation in "Sr. Citizens > 60 Years" must equal the stored text, or the
            // count comes back as whatever the procedure returns for no match.
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 404], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 404], value = sp_OPDFreeHealth(init, final, "Helpless/Destitute", false) });
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 392], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 392], value = sp_OPDFreeHealth(init, final, "Disabled", false) });
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 624], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 624], value = sp_OPDFreeHealth(init, final, "Sr. Citizens > 60 Years", false) });
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 396], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 396], value = sp_OPDFreeHealth(init, final, "FCHV", false) });
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 400], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 400], value = sp_OPDFreeHealth(init, final, "Gender Based Voilence", false) });
            // "Other" is passed as plain text like the other categories; which records it counts
            // is decided inside the procedure, not here.
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 592], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 592], value = sp_OPDFreeHealth(init, final, "Other", false) });

            // The same seven categories are queried with er true. Each lands two slots below its
            // er false counterpart, for example 644 against 646 for "Ultra Poor/Poor".
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 644], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 644], value = sp_OPDFreeHealth(init, final, "Ultra Poor/Poor", true) });
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 402], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 402], value = sp_OPDFreeHealth(init, final, "Helpless/Destitute", true) });
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 390], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 390], value = sp_OPDFreeHealth(init, final, "Disabled", true) });
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 622], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 622], value = sp_OPDFreeHealth(init, final, "Sr. Citizens > 60 Years", true) });
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 394], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 394], value = sp_OPDFreeHealth(init, final, "FCHV", true) });
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 398], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 398], value = sp_OPDFreeHealth(init, final, "Gender Based Voilence", true) });
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 590], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 590], value = sp_OPDFreeHealth(init, final, "Other", true) });

            // IPD counts take no er flag. Each lands one slot below the er false OPD slot of its
            // category, for example 645 against 646.
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 645], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 645], value = sp_IPDFreeHealth(init, final, "Ultra Poor/Poor") });
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 403], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 403], value = sp_IPDFreeHealth(init, final, "Helpless/Destitute") });
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 391], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 391], value = sp_IPDFreeHealth(init, final, "Disabled") });
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 623], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 623], value = sp_IPDFreeHealth(init, final, "Sr. Citizens > 60 Years") });
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 395], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 395], value = sp_IPDFreeHealth(init, final, "FCHV") });
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 399], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 399], value = sp_IPDFreeHealth(init, final, "Gender Based Voilence") });
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 591], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 591], value = sp_IPDFreeHealth(init, final, "Other") });

            // Referrer counts take the lowest slot of each category's group of four, for example
            // 643 for "Ultra Poor/Poor" and 589 for "Other".
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 643], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 643], value = sp_FreeHealthReferer(init, final, "Ultra Poor/Poor") });
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 401], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 401], value = sp_FreeHealthReferer(init, final, "Helpless/Destitute") });
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 389], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 389], value = sp_FreeHealthReferer(init, final, "Disabled") });
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 621], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 621], value = sp_FreeHealthReferer(init, final, "Sr. Citizens > 60 Years") });
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 393], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 393], value = sp_FreeHealthReferer(init, final, "FCHV") });
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 397], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 397], value = sp_FreeHealthReferer(init, final, "Gender Based Voilence") });
            // The helpers fall back to "0" when their procedure returns no row, so all 28
            // free-service entries are appended unless a query itself throws.
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 589], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 589], value = sp_FreeHealthReferer(init, final, "Other") });




            // The discount report is queried by month name and an sn selector rather than by the
            // date bounds. The sn 2 rows are read first.
            List<cnt_dt> cntp = DapperHelper.QueryStoredProcedure<cnt_dt>("sp_HMISDiscountReport",
            new
            {
                @monthname = monthname,
                @sn = 2
            }
            ).ToList();

            // Count and discount are both read from the first row of the same list, so they
            // describe one row. The count is formatted as an integer string.
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 594], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 594], value = cntp.FirstOrDefault().cnt.ToString() });
            // decimal.ToString uses the server's current culture, so the decimal separator in the
            // sent value follows that culture; a discount of twelve and a half may appear as
            // "12.50" or "12,50".
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 383], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 383], value = cntp.FirstOrDefault().disc.ToString() });

            // Reuses cntp for sn 1. The sn 2 values were already converted to strings and appended
            // above, so replacing the list does not change them.
            cntp = DapperHelper.QueryStoredProcedure<cnt_dt>("sp_HMISDiscountReport",
            new
            {
                @monthname = monthname,
                @sn = 1
            }
            ).ToList();

            // The sn 1 results fill 593 and 382, each one slot below the matching sn 2 slot (594
            // and 383).
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 593], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 593], value = cntp.FirstOrDefault().cnt.ToString() });
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 382], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 382], value = cntp.FirstOrDefault().disc.ToString() });


            // SurgeryCount returns its totals in the order female, male, so Item1 is the female
            // total and Item2 the male total.
            var major = SurgeryCount(init, final, "Major");
            var Female = major.Item1;
            var Male = major.Item2;
            // The Major female total goes under slot 587 and the male total under 588.
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 587], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 587], value = Female.ToString() });
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 588], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 588], value = Male.ToString() });

            // Minor totals follow the same order, with female under 631 and male under 632.
            var min = SurgeryCount(init, final, "Minor");
            var Female1 = min.Item1;
            var Male1 = min.Item2;
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 631], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 631], value = Female1.ToString() });
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 632], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 632], value = Male1.ToString() });

            // Item1 is the female total whatever the local is called, so 631 receives the Plaster
            // female total and 632 the male total, the same layout as Minor.
            var plas = SurgeryCount(init, final, "Plaster");
            var Male2 = plas.Item1;
            var Female2 = plas.Item2;
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 631], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 631], value = Male2.ToString() });
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 632], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 632], value = Female2.ToString() });


            // As with Plaster, Male3 holds Item1, the female total, and Female3 holds the male
            // total.
            var inter = SurgeryCount(init, final, "Inter");
            var Male3 = inter.Item1;
            var Female3 = inter.Item2;
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 631], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 631], value = Male3.ToString() });
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 632], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 632], value = Female3.ToString() });



            // "OPD" is just another title for the same SQL: it counts services listed in
            // LabReportService under sn 2 with that exact title.
            var OPD = SurgeryCount(init, final, "OPD");
            var Female4 = OPD.Item1;
            var Male4 = OPD.Item2;
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 631], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 631], value = Female4.ToString() });
            dataValues.Add(new DHIS2_DataValue { dataElement = HMISDataList.dataelement_uid[0, 632], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 632], value = Male4.ToString() });

            // Serialization runs only after the last Add, so the JSON holds the root fields
            // together with every value appended above, in the order they were appended.
            string myJson = Newtonsoft.Json.JsonConvert.SerializeObject(dhis2root);
            // The body is sent as UTF-8 with the content type application/json.
            var content = new StringContent(myJson, Encoding.UTF8, "application/json");
            // A new HttpClient is created for each call and disposed when the block ends,
            // including on the early return for a failed post.
            using (var httpClient = new HttpClient())
            {
                // The address is built by plain string concatenation, so the hmis_api_url setting
                // must end with a slash. A value ending in "api/" gives "api/dataValueSets", while
                // one ending in "api" gives "apidataValueSets".
                var httpPostURL = System.Configuration.ConfigurationManager.AppSettings["hmis_api_url"] + "dataValueSets";
                var response = "";
                var securityProtocol = ServicePointManager.SecurityProtocol;
                // The full endpoint is set as the base address, and the post below uses an empty
                // relative URI, so the request goes to that address itself.
                httpClient.BaseAddress = new Uri(httpPostURL);
                // Basic credentials are "username:password" encoded as ASCII and then as base64;
                // for example, "u:p" becomes "dTpw". Encoding.ASCII replaces any non-ASCII
                // character with '?', so such characters in the credentials would be sent altered.
                var byteArray = Encoding.ASCII.GetBytes(Username + ":" + Password);
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));
                // .Result blocks the request thread until the post completes. A failure to send at
                // all surfaces as an AggregateException from .Result, not as a status code.
                var respond = httpClient.PostAsync("", content).Result;
                // The remote body is read on every outcome, but it is used only on the failure
                // path below.
                response = respond.Content.ReadAsStringAsync().Result;
                // A non-success status is passed back to the caller unchanged, with the remote
                // body as content. On success the body is dropped and Ok() returns an empty 200.
                if (!respond.IsSuccessStatusCode)
                    return Content(respond.StatusCode, response);
            }
            return Ok();
        }

        /// <summary>
        /// Returns, as a string, the OPD free-service count for one category within the inclusive
        /// date bounds. The er flag is passed to the procedure unchanged and selects one of the two
        /// OPD slot groups in Get.
        /// </summary>
        public static string sp_OPDFreeHealth(DateTime init, DateTime final, string particular, bool er)
        {
            List<cnt_dt> result = DapperHelper.QueryStoredProcedure<cnt_dt>("sp_OPDFreeHealth",
            new
            {
                @init = init,
                @final = final,
                @particular = particular,
                @er = er
            }
            ).ToList();

            // "0" stays as the result when the list is empty: FirstOrDefault yields null, reading
            // cnt then throws, and the catch swallows it. Any exception inside the try gives "0",
            // while errors from the query above are outside the try and propagate to Get.
            string ret = "0";
            try { ret = result.FirstOrDefault().cnt.ToString(); } catch (Exception) { }
            return ret;
        }

        /// <summary>
        /// IPD counterpart of sp_OPDFreeHealth without the er flag. It uses the same first-row read
        /// and the same "0" fallback when no row comes back.
        /// </summary>
        public static string sp_IPDFreeHealth(DateTime init, DateTime final, string particular)
        {
            List<cnt_dt> result = DapperHelper.QueryStoredProcedure<cnt_dt>("sp_IPDFreeHealth",
            new
            {
                @init = init,
                @final = final,
                @particular = particular
            }
            ).ToList();

            string ret = "0";
            try { ret = result.FirstOrDefault().cnt.ToString(); } catch (Exception) { }
            return ret;
        }

        /// <summary>
        /// Referrer counterpart, with the same parameters and fallback as the IPD helper; Get
        /// places its result in the lowest slot of each category group.
        /// </summary>
        public static string sp_FreeHealthReferer(DateTime init, DateTime final, string particular)
        {
            List<cnt_dt> result = DapperHelper.QueryStoredProcedure<cnt_dt>("sp_FreeHealthReferer",
            new
            {
                @init = init,
                @final = final,
                @particular = particular
            }
            ).ToList();

            string ret = "0";
            try { ret = result.FirstOrDefault().cnt.ToString(); } catch (Exception) { }
            return ret;
        }

        /// <summary>
        /// Runs sp_HMISDiscountReport the way Get does for sn 1 and 2, but returns only cnt as a
        /// string and ignores disc. It gives "0" when no row comes back.
        /// </summary>
        public static string FreeHealthServices(string monthname, int sn)
        {
            List<cnt_dt> result = DapperHelper.QueryStoredProcedure<cnt_dt>("sp_HMISDiscountReport",
            new
            {
                @monthname = monthname,
                @sn = sn
            }
            ).ToList();

            string ret = "0";
            try { ret = result.FirstOrDefault().cnt.ToString(); } catch (Exception) { }
            return ret;
        }



        /// <summary>
        /// Shape of each sp_HMISIndoorReport row. Get compares agebar against fixed integers.
        /// female and male are strings sent unchanged as values, so text such as "03" goes out
        /// exactly as returned.
        /// </summary>
        public class hmisIndoorReport_dt
        {
            public int agebar { get; set; }
            public string discharge_type { get; set; }
            public string female { get; set; }
            public string male { get; set; }
        }

        /// <summary>
        /// Inclusive start and end bounds produced by sp_Month2Date. Both are passed to the indoor
        /// report and compared with &gt;= and &lt;= in SurgeryCount.
        /// </summary>
        public class date_dt
        {
            public DateTime initdt { get; set; }
            public DateTime finaldt { get; set; }
        }

        /// <summary>
        /// Shared row shape for the count queries. The free-service helpers read only cnt; Get's
        /// discount lines read both cnt and disc.
        /// </summary>
        public class cnt_dt
        {
            public int cnt { get; set; }
            public decimal disc { get; set; }
        }
        /// <summary>
        /// Property names match the SQL aliases Male_Cnt and Female_Cnt produced in SurgeryCount,
        /// which is how each sum reaches its field.
        /// </summary>
        public class sugery_dt
        {
            public int Male_Cnt { get; set; }
            public int Female_Cnt { get; set; }
        }
        /// <summary>
        /// Sums service quantities by patient sex for services whose title matches, within
        /// inclusive date bounds, and returns the female total first. Example: rows with qty 2 for
        /// a Male patient and qty 3 for a Female patient give the tuple (3, 2).
        /// </summary>
        public static Tuple<int, int> SurgeryCount(DateTime init, DateTime final, string title)
        {
            // Each row adds its qty to the male sum only when the member's sex is exactly 'Male',
            // and to the female sum only for 'Female'. Any other text adds to neither.
            string sql = @" select sum( case when b.sex= 'Male' then a.qty else 0 end ) as Male_Cnt, ";
            sql += @" sum( case when b.sex = 'Female' then a.qty else 0 end) as Female_Cnt ";
            // The left join keeps opdrec rows that have no member row. Their sex is null, so they
            // pass the filter but count in neither sum.
            sql += @" from opdrec a left ";
            sql += @" join member b on a.hospid = b.hospid ";
            sql += @" left join opdbill c on a.inv_no = c.inv_no ";
            // servid must be among the LabReportService rows with sn = 2 and the given title. The
            // date conditions are written inside the subquery's parentheses, but they refer to a,
            // the outer opdrec alias, so they still limit which opdrec rows are counted, with both
            // bounds inclusive.
            sql += @" where a.servid in (select servid from LabReportService where sn = 2 and title = @title ";
            sql += @" and a.ddate >= @init and a.ddate <= @final ";
            sql += @"   ) ";

            // The title and the bounds are sent as named parameters rather than placed in the SQL
            // text, so the title is matched exactly as given.
            List<sugery_dt> result = DapperHelper.QuerySqlStatment<sugery_dt>(sql
            ,
            new
            {
                @init = init,
                @final = final,
                @title = title
            }
            ).ToList();

            // The aggregate has no GROUP BY, so the query yields a single row. The tuple reverses
            // the SQL column order, putting Female_Cnt in Item1 and Male_Cnt in Item2, which is
            // the order every caller in Get relies on.
            return new Tuple<int, int>(result.FirstOrDefault().Female_Cnt, result.FirstOrDefault().Male_Cnt);
        }

    }
}
