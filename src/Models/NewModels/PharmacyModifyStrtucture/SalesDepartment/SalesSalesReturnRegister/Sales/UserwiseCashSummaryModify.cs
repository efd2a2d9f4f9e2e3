/*
 * Installs the sp_UserWiseSalesSummary stored procedure through DapperHelper. DropProc removes any
 * existing procedure whose name contains that text. UserWiseSalesSummary then issues the CREATE
 * PROCEDURE batch and records the outcome through SharedModify.PostModifyLog. DropProc must run
 * first, because CREATE PROCEDURE fails when a procedure of that name already exists. Neither
 * method rethrows, so errors only reach the console or the modify log.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment.SalesSalesReturnRegister.Sales
{
    public class UserwiseCashSummaryModify
    {
        #region "User wise cash summary"
        public void DropProc()
        {
            StringBuilder query = new StringBuilder();
            query.Append(" if exists (select name from sys.procedures ");
            query.Append(" where (name like '%sp_UserWiseSalesSummary%' ) ");
            query.Append(" ) ");
            query.Append(" begin ");
            query.Append(" drop proc sp_UserWiseSalesSummary   ");
            query.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }
        public void UserWiseSalesSummary()
        {
            StringBuilder query = new StringBuilder();
            query.Append("    ");
            query.Append(" CREATE PROCEDURE  sp_UserWiseSalesSummary  @ic varchar(10), @userid int,@login_id int,@session_id int   ");
            query.Append("  as   ");
            query.Append(" SELECT [user] as userid, username,    ");
            // Each total is divided by 1 when @ic compares equal to 0 and by 1.6 otherwise, then
            // cast to numeric(16,2). For example, a summed AMOUNT of 160.00 with @ic = '1' comes
            // out as 100.00.
            query.Append(" cast(SUM(AMOUNT)/case when @ic=0 then 1 else 1.6 end as numeric(16,2))   AS nAMOUNT,    ");
            query.Append("  cast(SUM(DISCOUNT) /case when @ic=0 then 1 else 1.6 end as numeric(16,2))   AS nDISCOUNT,    ");
            query.Append("  cast(SUM(CC_CHARGE) /case when @ic=0 then 1 else 1.6 end as numeric(16,2))  AS CC_CHARGE,    ");
            query.Append("  cast(SUM(CC_FREE) /case when @ic=0 then 1 else 1.6 end as numeric(16,2))   AS CC_FREE,    ");
            query.Append("  cast(SUM(VAT) /case when @ic=0 then 1 else 1.6 end as numeric(16,2))   AS nVAT,    ");
            query.Append("  cast(SUM(NET) /case when @ic=0 then 1 else 1.6 end as numeric(16,2))   AS NET    ");
            // Rows are filtered on the userid column but grouped and returned by [user]. The
            // output therefore holds one row per [user] and username pair within that login and
            // session, and no matching rows give an empty result.
            query.Append("  FROM TSALESBOOK  a where  a.userid=@userid and a.login_id=@login_id   ");
            query.Append(" and a.session_id=@session_id   ");
            query.Append(" GROUP BY [user], [username]  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString());
                SharedModify.PostModifyLog("sp_UserWiseSalesSummary", 1, "Success", "api/UserWiseSalesSummary", 708);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_UserWiseSalesSummary", 0, ex.Message, "api/UserWiseSalesSummary", 708);
            }
        }
        #endregion
    }
}
