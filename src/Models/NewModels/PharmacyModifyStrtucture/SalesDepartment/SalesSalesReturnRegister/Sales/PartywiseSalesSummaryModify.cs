/*
 * Installs sp_PartyWiseSalesSummary, which totals per party the rows one user session holds in
 * TSALESBOOk. DropProc removes an existing copy, and PartyWiseSalesSummary then sends the CREATE
 * batch and records the result through SharedModify.PostModifyLog.
 */
using System;
using System.Text;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment.SalesSalesReturnRegister.Sales
{
    public class PartywiseSalesSummaryModify
    {

        /// <summary>
        /// The drop is guarded by IF EXISTS, and failures are only printed to the console.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_PartyWiseSalesSummary%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_PartyWiseSalesSummary   ");
            sb.Append(" end ");



            try
            {
                global::belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }


        /// <summary>
        /// CREATE PROCEDURE fails when the name already exists, so DropProc must run first;
        /// otherwise this method logs status 0 with the error message.
        /// </summary>
        public void PartyWiseSalesSummary()
        {
            StringBuilder sb = new StringBuilder();



            // @userid, @login_id and @session_id together select the session's rows, so whatever
            // fills TSALESBOOk must write the same three values.
            sb.Append(" CREATE proc sp_PartyWiseSalesSummary @ic varchar(10),@userid int,@login_id int,@session_id int   ");
            sb.Append(" as   ");
            sb.Append(" begin   ");
            sb.Append(" SELECT pt_Code, particular,    ");
            // Each total is divided by 1 when @ic is 0 and by 1.6 otherwise, then cast to
            // numeric(16,2). Example: amounts summing to 160 give 160.00 for @ic=0 and 100.00 for
            // any other value.
            sb.Append(" cast(SUM(AMOUNT)/case when @ic=0 then 1 else 1.6 end as numeric(16,2))   AS nAMOUNT,    ");
            sb.Append(" cast(SUM(DISCOUNT)/case when @ic=0 then 1 else 1.6 end as numeric(16,2))   AS nDISCOUNT,    ");
            sb.Append(" cast(SUM(CC_CHARGE)/case when @ic=0 then 1 else 1.6 end as numeric(16,2))  AS CC_CHARGE,    ");
            sb.Append(" cast(SUM(CC_FREE)/case when @ic=0 then 1 else 1.6 end as numeric(16,2))   AS CC_FREE,    ");
            sb.Append(" cast(SUM(VAT)/case when @ic=0 then 1 else 1.6 end as numeric(16,2))   AS nVAT,    ");
            sb.Append(" cast(SUM(NET)/case when @ic=0 then 1 else 1.6 end as numeric(16,2))   AS NET    ");
            sb.Append("  FROM TSALESBOOk  a where    ");
            sb.Append("  a.userid=@userid and a.login_id=@login_id   ");
            // Grouping on both pt_code and particular gives one row per distinct pair.
            sb.Append(" and a.session_id=@session_id GROUP BY pt_code, particular    ");
            sb.Append(" end ");

            try
            {
                global::belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_PartyWiseSalesSummary", 1, "Success", "api/PartyWiseSalesSummary", 709);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PartyWiseSalesSummary", 0, ex.Message, "api/PartyWiseSalesSummary", 709);

            }

        }
    }
}
