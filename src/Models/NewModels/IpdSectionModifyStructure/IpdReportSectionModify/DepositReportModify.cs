/*
 * Installs three SQL Server procedures over the deposit table: a date-range listing, a total over
 * the same rows, and a listing for a Crystal report that adds a referer name. DropProc removes all
 * three first, since each CREATE PROCEDURE fails if its name already exists. Each drop and each
 * create runs in its own try block, so one failure does not stop the rest. Create results, success
 * or failure, go to SharedModify.PostModifyLog under the procedure name and an api route, while
 * drop errors are only printed.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.IpdSectionModifyStructure.IpdReportSectionModify
{
    public class DepositReportModify
    {
        #region DropProc
        /// <summary>
        /// Three guarded drops share one StringBuilder, cleared between them so each batch sends
        /// only its own statement; a failing drop is printed and the next one still runs.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            //drop proc sp_DepositReportSelectByDateRange
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_DepositReportSelectByDateRange%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DepositReportSelectByDateRange  ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            //drop proc sp_DepositReportSelectTotal
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_DepositReportSelectTotal%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DepositReportSelectTotal  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            //drop proc sp_DepositReportCrystalRep 
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_DepositReportCrystalRep%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DepositReportCrystalRep  ");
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

        #region DepositReportSelect
        public void DepositReportSelect()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE procedure sp_DepositReportSelectByDateRange  (@init datetime, @final datetime,@firm int ) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(" select a.*,c.pname, d.bs_date, e.username  ");
            sb.Append("  from deposit a left join inpatient b on a.ipdno=b.ipdno  ");
            sb.Append("  left join member c on b.hospid=c.hospid  ");
            sb.Append("  left join calendar d on a.ddate=d.ad_date  ");
            sb.Append("  left join userlist e on a.userid=e.userid  ");
            sb.Append("  where a.ddate>=@init and a.ddate<=@final and a.firm=@firm  ");
            // like '%%' excludes rows whose pname is NULL, including deposits whose inpatient or
            // member row is missing. This listing can therefore hold fewer rows than
            // sp_DepositReportCrystalRep over the same range.
            sb.Append("  and c.pname like '%%' ");
            sb.Append(" end ");
            sb.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_DepositReportSelectByDateRange", 1, "Success", "api/DepositReport/Select", 179);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DepositReportSelectByDateRange", 0, ex.Message, "api/DepositReport/Select", 179);
            }
        }
        #endregion

        #region DepositReportSelectSum
        /// <summary>
        /// Creates sp_DepositReportSelectTotal, which sums amount over the same joins and filters
        /// as sp_DepositReportSelectByDateRange, so the total matches that listing. A change to the
        /// filters of one needs the same change in the other.
        /// </summary>
        public void DepositReportSelectSum()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE procedure sp_DepositReportSelectTotal (@init datetime, @final datetime,@firm int ) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            // SUM over zero rows yields NULL rather than 0, so a range with no deposits returns
            // one row whose amount is NULL.
            sb.Append(" select sum(a.amount) as amount  ");
            // The calendar and userlist joins add no selected columns here, but they build the row
            // set the same way as the listing's.
            sb.Append("  from deposit a left join inpatient b on a.ipdno=b.ipdno  ");
            sb.Append("  left join member c on b.hospid=c.hospid  ");
            sb.Append("  left join calendar d on a.ddate=d.ad_date  ");
            sb.Append("  left join userlist e on a.userid=e.userid  ");
            sb.Append("  where a.ddate>=@init and a.ddate<=@final and a.firm=@firm  ");
            sb.Append("  and c.pname like '%%' ");
            sb.Append("  ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_DepositReportSelectTotal", 1, "Success", "api/DepositReport/SelectTotal", 179);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DepositReportSelectTotal", 0, ex.Message, "api/DepositReport/SelectTotal", 179);
            }
        }
        #endregion

        #region DepositCrystalReport
        /// <summary>
        /// Creates sp_DepositReportCrystalRep, which returns the listing's columns plus f.referer.
        /// It has no pname filter, so deposits lacking a member match are kept.
        /// </summary>
        public void DepositCrystalReport()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  ");
            sb.Append(" create proc sp_DepositReportCrystalRep (@init datetime, @final datetime,@firm int ) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(" select  a.*,c.pname, d.bs_date, e.username , f.referer   ");
            sb.Append("  from deposit a left join inpatient b on a.ipdno=b.ipdno  ");
            sb.Append("  left join member c on b.hospid=c.hospid  ");
            sb.Append("  left join calendar d on a.ddate=d.ad_date  ");
            sb.Append("  left join userlist e on a.userid=e.userid  ");
            // The inpatient's consid, not its refid, is the key into referer here, so f.referer is
            // the name of the referer stored in consid.
            sb.Append("  left join referer F on b.consid=f.refid  ");
            sb.Append("  where a.ddate>=@init and a.ddate<=@final and a.firm=@firm  ");
            sb.Append("  end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_DepositReportCrystalRep", 1, "Success", "api/DepositReport/CrystalReport", 179);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DepositReportCrystalRep", 0, ex.Message, "api/DepositReport/CrystalReport", 179);
            }
        }
        #endregion
    }
}
