/*
 * Keeps the stored procedures for outpatient records in the member table in place. DropProc
 * removes four procedures, and each other method issues a CREATE PROCEDURE through
 * DapperHelper.ExecuteSqlStatement and logs the result with SharedModify.PostModifyLog. The three
 * report and search queries select outpatient rows with a.member=0, while the discount list
 * instead selects rows with a positive discount_id. DropProc must run before the create methods,
 * because CREATE PROCEDURE fails for a name that already exists; such failures are printed and
 * logged with status 0, never thrown.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.PatientInformationEdit
{
    public class PatientInfoOutPatientModify
    {
        /// <summary>
        /// Each guarded drop has its own try block, so one failure leaves the later drops running;
        /// errors reach only the console.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sbsql = new StringBuilder();

            sbsql.Append(" if exists (select name from sys.procedures ");
            sbsql.Append(" where (name like '%sp_PatientHistoryMemberGEt%' ) ");
            sbsql.Append(" ) ");
            sbsql.Append(" begin ");
            sbsql.Append(" drop proc sp_PatientHistoryMemberGEt  ");
            sbsql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbsql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sbsql.Clear();
            sbsql.Append(" if exists (select name from sys.procedures ");
            sbsql.Append(" where (name like '%sp_PatientInfoOutPatientReport%' ) ");
            sbsql.Append(" ) ");
            sbsql.Append(" begin ");
            sbsql.Append(" drop proc sp_PatientInfoOutPatientReport  ");
            sbsql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbsql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sbsql.Clear();
            sbsql.Append(" if exists (select name from sys.procedures ");
            sbsql.Append(" where (name like '%sp_OutPatientReportWithDaterange%' ) ");
            sbsql.Append(" ) ");
            sbsql.Append(" begin ");
            sbsql.Append(" drop proc sp_OutPatientReportWithDaterange  ");
            sbsql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbsql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sbsql.Clear();
            sbsql.Append(" if exists (select name from sys.procedures ");
            sbsql.Append(" where (name like '%sp_DiscountMemberList%' ) ");
            sbsql.Append(" ) ");
            sbsql.Append(" begin ");
            sbsql.Append(" drop proc sp_DiscountMemberList  ");
            sbsql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbsql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

        }
        
        /// <summary>
        /// Creates sp_PatientHistoryMemberGet: a search over outpatient members with discount and
        /// address names joined in, capped at 1000 rows and ordered by hospid.
        /// </summary>
        public void PatientHistoryGet()
        {
            StringBuilder sbsql = new StringBuilder();

            // The discount filter treats 0 as "any". When @discount_id is 0, both sides are
            // isnull(a.discount_id,0), which always matches, including null discounts; with
            // @discount_id 3, only rows whose discount_id is 3 pass. District is reached through
            // nagar_vdc, and province and country through district, so a member with no nagar_vdc
            // match gets null for all four. PNAME is upper-cased before matching but @search is
            // used as given, and a hospid match alone also qualifies a row.
            sbsql.Append("   create procedure sp_PatientHistoryMemberGet @discount_id int,@search varchar(50)  \r\n                                  as  \r\n                                  begin   \r\n                                  select TOP 1000 a.*, b.discount_name,g.country,f.province, c.detail as district , d.nagar_vdc, e.ethinics   \r\n                                  FROM MEMBER a   \r\n                                  left join discount_name b on a.discount_id=b.discount_id    \r\n                                  left join nagar_vdc d on a.nagar_vdc_id=d.sn  \r\n                                   left join district c on d.dis_id=c.dis_id  \r\n                                  left join ethinics e on a.ethinic_code=e.sn \r\n                                  left join Province f on f.province_id=c.province_id\r\n                                  left join country g on g.country_id=f.country_id\r\n                                  where a.member=0  \r\n                                  and isnull(a.discount_id,0)= case when @discount_id=0 then isnull(a.discount_id,0) else @discount_id end   \r\n                                  AND ( upper(PNAME) like '%'+@search+'%'  OR HOSPID like '%'+@search+'%' )  \r\n                                  order by hospid    \r\n                                 end  \r\n                                   ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sbsql.ToString());
                SharedModify.PostModifyLog("sp_PatientHistoryMemberGet", 1, "Success", "api/PatientInfo/OutPatient/Select", 321);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PatientHistoryMemberGet", 0, ex.Message, "api/PatientInfo/OutPatient/Select", 321);
            }
        }

        /// <summary>
        /// Creates sp_PatientInfoOutPatientReport, which returns every member column for
        /// outpatients in a ddate window, plus bs_date from calendar.
        /// </summary>
        public void OutPatientReport()
        {
            StringBuilder sbsql = new StringBuilder();

            sbsql.Append(" create procedure sp_PatientInfoOutPatientReport @init datetime,@final datetime  ");
            sbsql.Append(" as  ");
            sbsql.Append(" begin  ");
            sbsql.Append(" select a.*,b.bs_date from member a left join calendar b on a.ddate=b.ad_date  ");
            sbsql.Append(" where member=0  ");
            // Both bounds are inclusive and compared as datetime, so a @final at midnight leaves
            // out rows later on that same day.
            sbsql.Append(" and a.ddate>=@init and a.ddate<=@final  ");
            sbsql.Append(" end  ");
            sbsql.Append("   ");
            sbsql.Append("   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbsql.ToString());
                SharedModify.PostModifyLog("sp_PatientInfoOutPatientReport", 1, "Success", "api/PatientInfo/OutPatient/Report", 321);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PatientInfoOutPatientReport", 0, ex.Message, "api/PatientInfo/OutPatient/Report", 321);
            }
        }

        /// <summary>
        /// Creates sp_OutPatientReportWithDaterange, a fixed-column version of the report ordered
        /// by patient name.
        /// </summary>
        public void OutPatientReportDateRange()
        {
            StringBuilder sbsql = new StringBuilder();
            sbsql.Append("   ");
            sbsql.Append(" create Procedure sp_OutPatientReportWithDaterange @init datetime,@final datetime  ");
            sbsql.Append(" as  ");
            sbsql.Append(" begin  ");
            sbsql.Append("  select a.ddate, f.bs_date, a.hospid, a.pname as Member, a.sex, a.dob, a.address, a.telephone, a.email, b.discount_name, a.remarks,   ");
            // Unlike sp_PatientHistoryMemberGet, district here joins straight on a.dis_id rather
            // than through nagar_vdc, so the two procedures can show different districts for the
            // same member.
            sbsql.Append("  c.detail as district , d.nagar_vdc, e.ethinics  from member a  left join discount_name b on a.discount_id=b.discount_id  left join district c  ");
            sbsql.Append("   on a.dis_id=c.dis_id  left join nagar_vdc d on a.nagar_vdc_id=d.sn  left join ethinics e on a.ethinic_code=e.sn   left join calendar f on a.ddate=f.ad_date   ");
            // BETWEEN is inclusive at both ends, the same as the >= and <= test in
            // sp_PatientInfoOutPatientReport.
            sbsql.Append("    where a.member=0  and a.ddate between @init and @final order by a.pname   ");
            sbsql.Append(" end  ");
            sbsql.Append("   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sbsql.ToString());
                SharedModify.PostModifyLog("sp_OutPatientReportWithDaterange", 1, "Success", "api/PatientInfo/OutPatient/Report/Daterange", 321);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_OutPatientReportWithDaterange", 0, ex.Message, "api/PatientInfo/OutPatient/Report/Daterange", 321);
            }

        }

        /// <summary>
        /// Creates sp_discountMemberList, which lists members that carry a discount, whatever their
        /// member flag, ordered by discount name.
        /// </summary>
        public void DiscountMemberList()
        {
            StringBuilder sbsql = new StringBuilder();
            // isnull(...,0) > 0 excludes both null and zero discount_id. The body has no
            // BEGIN/END, so the procedure runs to the end of the batch, which is this whole
            // string.
            sbsql.Append("  create procedure sp_discountMemberList as   \r\n                          select a.ddate, a.ORGID, a.hospid, a.pname, a.address, a.CONTACT, a.TELEPHONE, a.discount_id, b.discount_name, a.remarks, a.print_date\r\n                         From member a\r\n                         left join discount_name b on a.discount_id = b.discount_id\r\n                         where isnull(a.discount_id, 0) > 0\r\n                         order by b.discount_name    ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbsql.ToString());
                SharedModify.PostModifyLog("sp_DiscountMemberList", 1, "Success", "api/DiscountMemberList", 321);
            }
            catch(Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DiscountMemberList", 0, ex.Message, "api/DiscountMemberList", 321);
            }
        }
    }
}
