/*
 * Creates the stored procedure sp_SalesReturnBook, which lists credit-note rows for firm 1 within
 * a date range and the chosen sales types, filtered by a text search on party name. DropProc must
 * run first, since CREATE fails if the procedure exists. The create outcome is logged through
 * SharedModify.PostModifyLog with status 1 or 0.
 */
using System;
using System.Text;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using belmedor.api.Belmedor.Helpers;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture
{
    public class SalesReturnRegisterModify
    {
        public void DropProc()
        {
            StringBuilder strQuery = new StringBuilder();
            strQuery.Append(" if exists (select name from sys.procedures ");
            strQuery.Append(" where (name like '%sp_SalesReturnBook%' ) ");
            strQuery.Append(" ) ");
            strQuery.Append(" begin ");
            strQuery.Append(" drop proc sp_SalesReturnBook   ");
            strQuery.Append(" end ");
            // A failed drop is only printed to the console, not logged.
            try { DapperHelper.ExecuteSqlStatement(strQuery.ToString()); }
            catch (Exception e) { Console.Write("Error info:" + e.Message); }
        }

        /// <summary>
        /// Creates sp_SalesReturnBook. The procedure builds its result in two session-local temporary
        /// tables and drops them at the end. Each call has its own copies of those tables.
        /// </summary>
        public void SalesReturnRegisterGet()
        {
            StringBuilder strQuery = new StringBuilder();
            strQuery.Append("  ");
            strQuery.Append(" create  PROC sp_SalesReturnBook  @init datetime,@final datetime,@search varchar(50) ");
            strQuery.Append(" AS ");
            strQuery.Append(" BEGIN ");
            // SELECT INTO fails if its target table already exists, so any same-named temporary
            // table is dropped first.
            strQuery.Append("   IF OBJECT_ID('tempdb..#tCrnoteBook1') IS NOT NULL ");
            strQuery.Append("  DROP TABLE #tCrnoteBook1 ");
            strQuery.Append("  ");
            strQuery.Append("  ");
            strQuery.Append("   ");
            strQuery.Append("  select a.div_id, a.paid_id, a.paid_checked, a.rep_code, a.comp_code, a.cc_charge, a.cc_free, a.ddate, a.cr_no, a.pt_code, a.amount as amount,  ");
            strQuery.Append("  a.discount+a.scheme+a.rd+a.claim+a.extra as discount , a.vat+ISNULL(A.VAT_FREE,0) AS VAT , a.ac_code,a.salestype,  ");
            strQuery.Append("  ' ' as ref_no, a.[user],  ");
            // Example: amount 1000, discount 100, vat 130, with rd, claim, extra, scheme, charges
            // and VAT_FREE at 0 and roundoff null, gives Net = 1000 - 100 + 130 = 1030.
            strQuery.Append("  a.naration, a.billtime ,c.bs_date, (a.amount-a.discount-( a.rd+a.claim+a.extra  )+a.vat+ISNULL(A.VAT_FREE,0)+a.cc_charge+a.cc_free-a.scheme-isnull(a.roundoff,0) ) as Net, b.particular, ");
            strQuery.Append("  D.PARTICULAR AS CONTRA, E.USERNAME, a.ipd  ");
            strQuery.Append(" , 0.00 as Non, 0.00 as Taxable  ");

            strQuery.Append("  into #tCrnoteBook1 from  ((((   ");
            strQuery.Append("     crnote a  ");
            // Left joins keep every credit note. Party name, calendar date, contra name or
            // username is null when no match exists.
            strQuery.Append("  left join AC_CODE b on a.pt_code=b.AC_Code) left join calendar c on a.ddate=C.AD_DATE) LEFT JOIN AC_CODE D  ");
            strQuery.Append("  ON A.AC_CODE=D.AC_CODE ) LEFT JOIN USERLIST E ON A.[USER]=E.USERID) where  ");
            strQuery.Append("  a.firm=1 and  ");
            // Both date bounds are inclusive and compare full datetime values.
            strQuery.Append("  a.ddate>=@init and a.ddate<=@final and  ");
            strQuery.Append("  A.SALESTYPE IN ('WR', 'CS'   ");
            strQuery.Append("  , 'ZD'   ");
            strQuery.Append("   )  ");
            strQuery.Append("  ");
            strQuery.Append("    IF OBJECT_ID('tempdb..#tCrNotebookReport1') IS NOT NULL ");
            strQuery.Append("  DROP TABLE #tCrNotebookReport1 ");
            strQuery.Append("  ");
            strQuery.Append("   ");
            strQuery.Append("  select 1 as sn , paid_checked, rep_code, comp_code, ddate, 0 as age, cr_no, pt_code,  ");
            strQuery.Append("  amount/1 as amount,  ");
            strQuery.Append("  discount/1 as discount, vat/1 as vat, ac_code, salestype, naration, billtime,  ");
            strQuery.Append("  bs_date, net/1 as net, particular, contra, username, ipd, ref_no, cc_charge/1 as cc_charge, cc_free/1 as cc_Free  ");
            strQuery.Append("  into #tCrNotebookReport1 ");
            strQuery.Append("  from #tCrnoteBook1 ");
            // An empty @search matches every non-null particular. Rows with a null particular
            // never match.
            strQuery.Append("  where particular like '%'+@search+'%' ");
            strQuery.Append("  order by ddate, cr_no, sn  ");
            strQuery.Append("  ");
            strQuery.Append("   ");
            // A table has no stored order, so this final ORDER BY is what fixes the returned row
            // order.
            strQuery.Append(" select * from #tCrNotebookReport1 ");
            strQuery.Append("  order by ddate, cr_no, sn ");
            strQuery.Append("  ");
            strQuery.Append("     DROP TABLE #tCrnoteBook1 ");
            strQuery.Append("    DROP TABLE #tCrNotebookReport1 ");
            strQuery.Append("  ");
            strQuery.Append("  ");
            strQuery.Append("   ");
            strQuery.Append("  END ");


            try
            {
                DapperHelper.ExecuteSqlStatement(strQuery.ToString());
                SharedModify.PostModifyLog("sp_SalesReturnBook", 1, "Success", "api/SalesReturnRegister", 720);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_SalesReturnBook", 0, e.Message, "api/SalesReturnRegister", 720);
            }
        }
    }
}
