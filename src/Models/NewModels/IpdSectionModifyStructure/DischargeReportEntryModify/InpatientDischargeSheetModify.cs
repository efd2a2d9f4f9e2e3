/*
 * Rebuilds stored procedure sp_InpatientAdministionFormSelectByDate through DapperHelper: DropProc
 * removes any existing copy, then InpatientAdministionFormSelect creates it. Call them in that
 * order, since CREATE procedure fails while the name exists; only the create step logs its
 * outcome.
 */
using System;
using System.Linq;
using System.Text;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;

namespace belmedor.api.Belmedor.Models.NewModels.IpdSectionModifyStructure.DischargeReportEntryModify
{
    public class InpatientDischargeSheetModify
    {
        public void DropProc()
        {
            StringBuilder QryList = new StringBuilder();

            QryList.Append(" if exists (select name from sys.procedures ");
            QryList.Append(" where (name like '%sp_InpatientAdministionFormSelectByDate%' ) ");
            QryList.Append(" ) ");
            QryList.Append(" begin ");
            QryList.Append(" drop proc sp_InpatientAdministionFormSelectByDate  ");
            QryList.Append(" end ");

            // Errors are only written to the console, so a failed drop does not stop the caller
            // from going on to the create step.
            try
            {
                DapperHelper.ExecuteSqlStatement(QryList.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        public void InpatientAdministionFormSelect()
        {
            StringBuilder QryList = new StringBuilder();

            QryList.Append("  ");
            QryList.Append("  CREATE procedure sp_InpatientAdministionFormSelectByDate @init datetime, @final datetime, @search varchar(100)  ");
            QryList.Append("  as  ");
            QryList.Append("  begin ");
            QryList.Append("  ");
            QryList.Append("  select a.ddate, d.bs_date, b.ddate as  ad_admit_date, e.bs_date as bs_admit_date, a.discharge_date,  ");
            // If ageday is an integer column, the division truncates, so 800 days gives age 2.
            QryList.Append("  f.bs_date as bs_discharge_date, a.ipdno, c.pname, c.address, c.telephone, c.sex, b.bedno, b.ageday/365 as age  ");
            QryList.Append("  from InpatientAdministionForm a  ");
            QryList.Append("  left join inpatient b on a.ipdno=b.ipdno  ");
            QryList.Append("  left join member c on b.hospid=c.hospid  ");
            // Three calendar aliases give the BS dates of the form, admission and discharge dates;
            // a date missing from calendar leaves its BS date null.
            QryList.Append("  left join calendar d on a.ddate=d.ad_date  ");
            QryList.Append("  left join calendar e on b.ddate=e.ad_date  ");
            QryList.Append("  left join calendar f on a.discharge_date=f.ad_date  ");
            QryList.Append("  where (a.ddate between @init and @final)  ");
            // A row is kept when either ipdno or pname matches; an empty @search gives the pattern
            // '%%', which matches every non-null value, so the date range alone decides the rows.
            QryList.Append("  AND ( B.IPDNO LIKE '%'+@SEARCH+'%' or c.pname like '%'+@SEARCH+'%' )   ");
            QryList.Append("  order by a.ddate, a.ipdno  ");
            QryList.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(QryList.ToString());
                // Status 1 with "Success", or 0 with the exception message, is logged, so the log
                // shows whether the create succeeded.
                SharedModify.PostModifyLog("sp_InpatientAdministionFormSelectByDate", 1, "Success", "api/Billing/IpdSection/DischargeReprotEntry/Select", 172);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_InpatientAdministionFormSelectByDate", 0, ex.Message, "api/Billing/IpdSection/DischargeReprotEntry/Select", 172);
            }
        }
    }

}
