/*
 * Installs the SQL Server stored procedure sp_CashCollectionReport from SQL text. DropProc removes
 * any existing copy, then CashCollectionReport sends the create statement and records the outcome
 * through SharedModify.PostModifyLog. A create fails when a procedure of that name already exists,
 * so DropProc has to run before CashCollectionReport.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment
{
    public class CashCollectionModify
    {
        /// <summary>
        /// Errors are only written to the console here, and nothing is posted to the modify log.
        /// </summary>
        public void DropProc()
        {
            StringBuilder stmt = new StringBuilder();
            stmt.Append(" if exists (select name from sys.procedures ");
            stmt.Append(" where (name like '%sp_CashCollectionReport%' ) ");
            stmt.Append(" ) ");
            stmt.Append(" begin ");
            stmt.Append(" drop proc sp_CashCollectionReport   ");
            stmt.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stmt.ToString());
            }
            catch (Exception err)
            {
                Console.Write("Error info:" + err.Message);
            }
        }

        public void CashCollectionReport()
        {

            StringBuilder stmt = new StringBuilder();
            // The procedure returns one row per active firm. Each total column comes from a
            // correlated subquery filtered on that firm and on ddate between @init and @final,
            // which includes both ends. SUM over no rows gives NULL, so a firm with no activity in
            // the range shows NULL rather than 0.
            stmt.Append(" create proc sp_CashCollectionReport @init datetime, @final datetime   ");
            stmt.Append(" as begin   ");
            stmt.Append(" select a.*,    ");
            // Net sale for each SC row. For example, amount 100 + freight 5 - discount 10 + vat 13
            // - roundoff 0.5, with every other term 0 or NULL, gives 107.5. The cast keeps two
            // decimal places.
            stmt.Append("  (select cast(sum(b.amount+b.freight-b.discount-b.claim-b.rd-b.scheme-b.extra+b.vat+isnull(b.cc_charge,0)+isnull(b.cc_free,0)-isnull(b.roundoff,0) ) as numeric(16, 2)) from sales b where b.salestype='SC' AND A.FIRM=b.FIRM    ");
            stmt.Append("  and b.ddate between @init and @final) AS SALES ,    ");
            stmt.Append("  (SELECT cast(SUM(d.AMOUNT    ");
            stmt.Append("  ) as numeric(16, 2)) FROM RBOOK d WHERE A.FIRM=d.FIRM and d.ddate between @init and @final) AS RECEIPT ,    ");
            stmt.Append("  (SELECT cast(SUM(d.AMOUNT) as numeric(16, 2)) FROM drafts d WHERE A.FIRM=d.FIRM and d.ddate between @init and @final) AS drafts ,    ");
            // Returns cover types VR and YD only. Here cc_charge and cc_free count as 0 when they
            // are NULL.
            stmt.Append("  (select cast(sum(c.amount-c.discOunt+c.vat+isnull(c.cc_charge,0)+isnull(c.cc_free,0) -isnull(c.roundoff,0)) as numeric(16, 2)) from Crnote c where (c.salestype='VR' OR c.SALESTYPE='YD') AND A.FIRM=c.FIRM and c.ddate between @init and @final) AS RET    ");
            stmt.Append("  from firms a where a.active=1   ");
            stmt.Append("  end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(stmt.ToString());
                // The success entry is posted only when the statement returned without throwing.
                // The catch posts status 0 with the exception text instead.
                SharedModify.PostModifyLog("sp_CashCollectionReport", 1, "Success", "api/CashCollectionReport", 928);
            }
            catch (Exception err)
            {
                Console.Write("Error info:" + err.Message);
                SharedModify.PostModifyLog("sp_CashCollectionReport", 0, err.Message, "api/CashCollectionReport", 928);
            }
        }

    }
}
