/*
 * Installs sp_DepositRefundReport on SQL Server. DropProc removes an existing copy and
 * DepositRefundReportSelect creates it anew, so DropProc must run first or the CREATE fails and is
 * only logged. Both methods catch their own errors and print them to the console, and only the
 * create step reports to SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.IpdSectionModifyStructure.IpdReportSectionModify
{
    public class DepositRefundReportModify
    {
        #region DropProc
        /// <summary>
        /// The existence check makes the drop do nothing when the procedure is absent, and any
        /// error is printed and swallowed.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            //sp_DepositRefundReport
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_DepositRefundReport%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DepositRefundReport  ");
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

        #region DepositRefundReportSelect
        public void DepositRefundReportSelect()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE procedure sp_DepositRefundReport(@init datetime, @final datetime,@firm int) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(" select a.*,c.pname, d.bs_date, e.username ");
            sb.Append(" from refund a left join inpatient b on a.ipdno=b.ipdno ");
            sb.Append(" left join member c on b.hospid=c.hospid ");
            sb.Append(" left join calendar d on a.ddate=d.ad_date ");
            sb.Append(" left join userlist e on a.userid=e.userid ");
            sb.Append(" where a.ddate>=@init and a.ddate<=@final and a.firm=@firm ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_DepositRefundReport", 1, "Success", "api/DepositRefundReport/Select", 180);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DepositRefundReport", 0, ex.Message, "api/DepositRefundReport/Select", 180);
            }
        }
        #endregion
    }
}
