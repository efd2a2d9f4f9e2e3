/*
 * Installs the SQL Server stored procedures behind the death certificate reports. DropProc removes
 * any existing copies, and each of the three create methods sends one CREATE PROCEDURE batch
 * through DapperHelper.ExecuteSqlStatement. DropProc has to run before the create methods, because
 * CREATE PROCEDURE fails when a procedure of that name already exists, and that failure would only
 * be caught and logged. The class holds no state, and every method builds its own StringBuilder.
 * Errors are caught and written to the console, and the create methods also report them through
 * SharedModify.PostModifyLog, so no exception leaves these methods.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.IpdSectionModifyStructure.IpdReportSectionModify
{
    public class DeathCertificateReportModify
    {
        #region DropProc
        /// <summary>
        /// Drops three procedures in turn, each guarded by an existence check against
        /// sys.procedures, so running it on a database that lacks them does nothing. The builder is
        /// cleared and refilled between statements, so each batch holds one guarded drop.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            //drop sp_DeathCertificateReportByDateRange
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_DeathCertificateReportByDateRange%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DeathCertificateReportByDateRange  ");
            sb.Append(" end ");

            // Each drop has its own try block, so a failure here is printed and the next drop
            // still runs; drop errors are not rethrown and not sent to SharedModify.
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            //Crystal Report
            //sp_DeathCertificateCrystalReport
            sb.Clear();
            // The Clear before this line keeps the first drop's text from being sent again with
            // this one.
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_DeathCertificateCrystalReport%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DeathCertificateCrystalReport  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            // Db Click Report
            // sp_DeathCertificateDbClick
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_DeathCertificateDbClick%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DeathCertificateDbClick  ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

        }
        #endregion

        #region DeathCertificateReportGet
        public void DeathCertificateReportGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE procedure sp_DeathCertificateReportByDateRange (@init datetime, @final datetime , @firm int) ");
            sb.Append(" as  ");
            sb.Append(" begin ");
            sb.Append(" select a.*, b.bs_date, d.pname, e.bs_date as bs_expire_date  ");
            // Every join is a left join, so a death row with no matching calendar, inpatient or
            // member row still reaches the where clause, with nulls in those columns.
            sb.Append("  from death a left join calendar b on a.ddate=b.ad_date  ");
            sb.Append("  left join inpatient c on a.ipdno=c.ipdno  ");
            sb.Append("  left join member d on c.hospid=d.hospid  ");
            sb.Append("  left join calendar e on a.expire_date=e.ad_date  ");
            sb.Append("  where a.ddate>=@init and a.ddate<=@final and a.firm=@firm  ");
            // pname like '%%' matches any non-null name but not NULL, so rows whose member lookup
            // found nothing, or whose pname is null, drop out of this report despite the left
            // joins above.
            sb.Append("  and d.pname like '%%' ");
            sb.Append("  ");
            sb.Append(" end ");


            try
            {
                // No parameters are passed, because @init, @final and @firm belong to the
                // procedure and are only filled when it is later executed.
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                // Status 1 with "Success" records the install, and the catch below records status
                // 0 with the exception text under the same procedure name and route.
                SharedModify.PostModifyLog("sp_DeathCertificateReportByDateRange", 1, "Success", "api/IpdSection/DeathCertificateReport", 187);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DeathCertificateReportByDateRange", 0, ex.Message, "api/IpdSection/DeathCertificateReport", 187);
            }

        }
        #endregion

        #region DeathCertificateReportCrystalReport
        /// <summary>
        /// Creates sp_DeathCertificateCrystalReport with the same joins and the same date and firm
        /// filter as the date-range procedure. It has no pname filter, so rows lacking a member
        /// match are kept, and it sorts the rows.
        /// </summary>
        public void DeathCertificateCrystalReport()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  ");
            sb.Append(" create  proc sp_DeathCertificateCrystalReport (@init datetime, @final datetime , @firm int) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(" select a.*, b.bs_date, d.pname, e.bs_date as bs_expire_date ");
            sb.Append(" from death a left join calendar b on a.ddate=b.ad_date ");
            sb.Append(" left join inpatient c on a.ipdno=c.ipdno ");
            sb.Append(" left join member d on c.hospid=d.hospid ");
            sb.Append(" left join calendar e on a.expire_date=e.ad_date ");
            sb.Append(" where a.ddate>= @init and a.ddate<=@final and a.firm=@firm ");
            // Rows are sorted by ddate, and ties on ddate are broken by inv_no, so two deaths on
            // the same date come out in inv_no order.
            sb.Append(" order by a.ddate, a.inv_no ");
            sb.Append(" end ");
            sb.Append("  ");
            sb.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_DeathCertificateCrystalReport", 1, "Success", "api/IpdSection/DeathCertificateCrystalReport", 187);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DeathCertificateCrystalReport", 0, ex.Message, "api/IpdSection/DeathCertificateCrystalReport", 187);
            }
        }
        #endregion

        #region DeathCertificateDbClickCrystalReport
        public void DeathCertificateDbClickCrystalReport()
        {

            StringBuilder sb = new StringBuilder();
            sb.Append(" create proc sp_DeathCertificateDbClick @inv_no varchar(11) ");
            sb.Append("  as ");
            sb.Append(" begin ");
            sb.Append("  select a.*, b.ageday, c.pname, c.sex , b.hospid, d.referer, b.ddate as ad_admitdate,  ");
            sb.Append("  f.bs_date, g.bs_date as bs_expire_date,  ");
            sb.Append("  e.bs_date as bs_admitdate,  ");
            sb.Append("  h.referer as referer1, h.regno  ");
            sb.Append("  from death a  ");
            sb.Append("  left join inpatient b on a.ipdno=b.ipdno  ");
            sb.Append("  left join member c on b.hospid=c.hospid  ");
            // referer is joined twice: d, through the inpatient's refid, supplies referer, and h,
            // through the death row's own refid, supplies referer1 and regno, so the two values
            // can differ.
            sb.Append("  left join referer d on b.refid=d.refid  ");
            // calendar is joined three times under separate aliases, one per date: e for the
            // admission date b.ddate, f for the death row's ddate and g for expire_date.
            sb.Append("  left join calendar e  on b.ddate=e.ad_date  ");
            sb.Append("  left join calendar f  on a.ddate=f.ad_date  ");
            sb.Append("  left join calendar g  on a.expire_date=g.ad_date  ");
            sb.Append("  left join referer h on h.refid=a.refid  ");
            // inv_no is the only filter, with no firm or date condition, so every death row
            // carrying that inv_no is returned.
            sb.Append("  where a.inv_no=@inv_no ");
            sb.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_DeathCertificateDbClick", 1, "Success", "api/IpdSection/DeathCertificateDbClickReport", 187);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DeathCertificateDbClick", 0, ex.Message, "api/IpdSection/DeathCertificateDbClickReport", 187);
            }

        }
        #endregion
    }
}
