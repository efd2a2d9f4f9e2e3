/*
 * Keeps the sp_StockAdjustmentRegister stored procedure current in two steps: DropProc removes any
 * existing copy, then StockAdjustmentRegister sends the CREATE PROCEDURE text. SQL Server rejects
 * CREATE PROCEDURE for a name already in use, so DropProc has to run first whenever the procedure
 * is rebuilt. Both methods catch any exception and print it to the console without rethrowing, so
 * the caller gets no failure signal from the return.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment.PurchaseAdjustmentRegister.Adjustment
{
    public class AdjustmentBookModify
    {
        /// <summary>
        /// The if exists guard lets this run against a database that has no such procedure without
        /// raising an error.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sbComm = new StringBuilder();
            sbComm.Append(" if exists (select name from sys.procedures ");
            sbComm.Append(" where (name like '%sp_StockAdjustmentRegister%' ) ");
            sbComm.Append(" ) ");
            sbComm.Append(" begin ");
            sbComm.Append(" drop proc sp_StockAdjustmentRegister   ");
            sbComm.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbComm.ToString());
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
            }
        }
        public void StockAdjustmentRegister()
        {
            StringBuilder sbComm = new StringBuilder();
            sbComm.Append(" CREATE PROCEDURE sp_StockAdjustmentRegister    ");
            sbComm.Append("     @init DATETIME,    ");
            sbComm.Append("     @final DATETIME,   ");
            sbComm.Append("     @firm INT,   ");
            sbComm.Append("     @type VARCHAR(10)   ");
            sbComm.Append(" AS   ");
            sbComm.Append(" BEGIN   ");
            sbComm.Append("     SELECT a.*, b.bs_date, c.username, d.particular FROM adjbook a LEFT JOIN calendar b ON a.ddate = b.ad_date LEFT JOIN  userlist c ON a.[user] = c.userid   ");
            sbComm.Append(" LEFT JOIN ac_code d ON a.pt_code = d.ac_code   ");
            sbComm.Append(" LEFT JOIN (SELECT inv_no, SUM(qty * rate) AS rate, SUM(qty * c_price) AS c_price, SUM(qty * s_price) AS s_price   ");
            sbComm.Append(" FROM    ");
            sbComm.Append(" ADJREC   ");
            sbComm.Append(" GROUP BY    ");
            sbComm.Append(" inv_no   ");
            sbComm.Append(" ) z ON a.INV_NO = z.INV_NO    ");
            sbComm.Append(" WHERE     ");
            sbComm.Append(" a.ddate BETWEEN @init AND @final    ");
            sbComm.Append(" AND a.firm = @firm   ");
            // An @type of 'All' keeps every book. 'Xces' keeps books with at least one adjrec line
            // of type 'Xces'. Any other value keeps books with at least one line of a different
            // type, so a book holding both kinds shows up under both.
            sbComm.Append(" AND (@type = 'All' or ((@type <> 'All' and @type = 'Xces' AND EXISTS (SELECT 1 FROM adjrec WHERE type ='Xces'   AND a.inv_no = inv_no)   ");
            sbComm.Append(" or   ");
            sbComm.Append(" (@type <> 'All' and @type <> 'Xces'  AND EXISTS (SELECT 1 FROM adjrec WHERE type <>'Xces'   AND a.inv_no = inv_no)))))   ");
            sbComm.Append(" END   ");
            sbComm.Append("    ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbComm.ToString());
                // The outcome is logged either way: status 1 with 'Success' here, or status 0 with
                // the exception message in the catch.
                SharedModify.PostModifyLog("sp_StockAdjustmentRegister", 1, "Success", "api/StockAdjustmentRegister", 818);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_StockAdjustmentRegister", 0, ex.Message, "api/StockAdjustmentRegister", 818);
            }
        }
    }
}
