/*
 * Installs sp_PartyWiseSummaryCrnote, which totals tCrNotebookReport rows for one user, login and
 * session. DropProc removes an existing procedure whose name contains that text. It must run
 * before PartyWiseSummaryCrnote, whose CREATE PROCEDURE batch fails if the name is taken. The
 * create step logs success or the exception message through SharedModify.PostModifyLog, while the
 * drop step only writes errors to the console.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment.SalesSalesReturnRegister.SalesReturn
{
    public class PartywiseSalesReturnSummaryModify
    {
        #region "Pary wise sales return summary"
        public void DropProc()
        {
            StringBuilder query = new StringBuilder();
            query.Append(" if exists (select name from sys.procedures ");
            query.Append(" where (name like '%sp_PartyWiseSummaryCrnote%' ) ");
            query.Append(" ) ");
            query.Append(" begin ");
            query.Append(" drop proc sp_PartyWiseSummaryCrnote   ");
            query.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString());
            }
            catch (Exception ex)
            {
                // A failed drop is not recorded through PostModifyLog, and execution simply
                // returns to the caller.
                Console.Write("Error info:" + ex.Message);
            }
        }
        public void PartyWiseSummaryCrnote()
        {
            StringBuilder query = new StringBuilder();
            query.Append("    ");
            query.Append("  CREATE PROCEDURE sp_PartyWiseSummaryCrnote @userid int,@login_id int,@session_id int   ");
            query.Append(" as   ");
            query.Append(" begin   ");
            // One row is returned per pt_Code and particular pair, with each money column summed
            // and cast to numeric(16,2). When no rows match the user, login and session, the
            // result is empty.
            query.Append(" SELECT pt_Code, particular,    ");
            query.Append(" cast(SUM(AMOUNT) as numeric(16,2))  AS nAMOUNT,    ");
            query.Append(" cast(SUM(DISCOUNT) as numeric(16,2))  AS nDISCOUNT,    ");
            query.Append(" cast(SUM(CC_CHARGE) as numeric(16,2)) AS CC_CHARGE,    ");
            query.Append(" cast( SUM(CC_FREE) as numeric(16,2))  AS CC_FREE,    ");
            query.Append(" cast( SUM(VAT)as numeric(16,2))   AS nVAT,    ");
            query.Append(" cast( SUM(NET)  as numeric(16,2)) AS NET    ");
            query.Append("  FROM tCrNotebookReport where  login_id=@login_id   ");
            query.Append(" and session_id=@session_id   ");
            query.Append(" and userid=@userid GROUP BY pt_code, particular     ");
            query.Append(" end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString());
                SharedModify.PostModifyLog("sp_PartyWiseSummaryCrnote", 1, "Success", "api/PartyWiseSummaryCrnote", 724);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PartyWiseSummaryCrnote", 0, ex.Message, "api/PartyWiseSummaryCrnote", 724);
            }
        }
        #endregion
    }
}
