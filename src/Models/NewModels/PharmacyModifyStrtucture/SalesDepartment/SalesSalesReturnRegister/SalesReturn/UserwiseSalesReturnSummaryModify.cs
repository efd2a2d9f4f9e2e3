/*
 * Builds and runs the T-SQL for two stored procedures used in sales-return reporting. One totals
 * rows from tCrNotebookReport for a user within one login and session. The other returns the
 * header and line details of a single credit note. DropProc must run first, since each create
 * fails if the procedure already exists. Failures are printed, and the create methods also report
 * them to SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment.SalesSalesReturnRegister.SalesReturn
{
    public class UserwiseSalesReturnSummaryModify
    {

        /// <summary>
        /// Drops both procedures independently; an error in the first is printed and the second
        /// still runs.
        /// </summary>
        public void DropProc()
        {
            StringBuilder objSB = new StringBuilder();

            objSB.Append(" if exists (select name from sys.procedures ");
            objSB.Append(" where (name like '%sp_UserWiseSummaryCrnote%' ) ");
            objSB.Append(" ) ");
            objSB.Append(" begin ");
            objSB.Append(" drop proc sp_UserWiseSummaryCrnote   ");
            objSB.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(objSB.ToString());

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            objSB.Clear();
            objSB.Append(" if exists (select name from sys.procedures ");
            objSB.Append(" where (name like '%sp_SalesRetunInvoiceDetails%' ) ");
            objSB.Append(" ) ");
            objSB.Append(" begin ");
            objSB.Append(" drop proc sp_SalesRetunInvoiceDetails   ");
            objSB.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(objSB.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

        }

        /// <summary>
        /// Creates sp_UserWiseSummaryCrnote, which returns one row per [user] and username pair
        /// among the matching rows.
        /// </summary>
        public void UserWiseSummaryCrnote()
        {
            StringBuilder objSB = new StringBuilder();

            objSB.Append("  CREATE PROCEDURE sp_UserWiseSummaryCrnote @userid int,@login_id int,@session_id int   ");
            objSB.Append("  as   ");
            objSB.Append("  begin    ");
            objSB.Append(" SELECT [user] as userid, username,    ");
            objSB.Append(" cast(SUM(AMOUNT)  as numeric(16,2)) AS nAMOUNT,    ");
            objSB.Append(" cast(SUM(DISCOUNT)  as numeric(16,2)) AS nDISCOUNT,    ");
            objSB.Append(" cast( SUM(CC_CHARGE)as numeric(16,2))  AS CC_CHARGE,    ");
            objSB.Append(" cast( SUM(CC_FREE) as numeric(16,2))  AS CC_FREE,    ");
            objSB.Append(" cast( SUM(VAT)  as numeric(16,2)) AS nVAT,    ");
            objSB.Append(" cast( SUM(NET) as numeric(16,2))  AS NET    ");
            // The rows are filtered by all three parameters together; if none match, the result is
            // empty rather than a row of zeros.
            objSB.Append("  FROM tCrNotebookReport where    login_id=@login_id   ");
            objSB.Append(" and session_id=@session_id   ");
            objSB.Append(" and userid=@userid GROUP BY [user], [username]     ");
            objSB.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(objSB.ToString());

                SharedModify.PostModifyLog("sp_UserWiseSummaryCrnote", 1, "Success", "api/UserWiseSummaryCrnote", 723);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_UserWiseSummaryCrnote", 0, ex.Message, "api/UserWiseSummaryCrnote", 723);
            }
        }
        /// <summary>
        /// Creates sp_SalesRetunInvoiceDetails. It returns one row per salretu line of the credit
        /// note, with the note's header values repeated on each line.
        /// </summary>
        public void SalesRetunInvoiceDetails()
        {
            StringBuilder objSB = new StringBuilder();

            objSB.Append("    ");
            objSB.Append(" CREATE proc sp_SalesRetunInvoiceDetails @cr_no varchar(11)   ");
            objSB.Append(" as   ");
            objSB.Append(" begin   ");
            objSB.Append("    ");
            objSB.Append("  select a.DDATE,a.cr_no,a.hospid,f.pname,h.inv_no,h.MD_CODE,  i.Prodname,    ");
            // Year keeps the last two digits of the expiry year: str right-pads the year to ten
            // characters, ltrim strips the padding, and substring from position 3 keeps the rest,
            // so 1999 gives 99. Month takes the first three letters of the nepalimonth row whose
            // sn equals the expiry month.
            objSB.Append("  substring(j.engmonth,1,3) as Month, substring(ltrim(str(datepart(year, h.exp_date))),3,4) as Year,    ");
            objSB.Append("  i.unit, h.batch ,h.qty, h.free, h.rate, h.cc,(h.qty*h.rate)as amount,cast(a.amount as numeric(16,2))as total ,cast(a.discount as numeric(16,2)) as discount,   ");
            // Example: amount 1000, discount 50, rd+claim+extra 20, scheme 10, vat 0, cc_charge 0,
            // cc_free 0 and roundoff 0.5 give 919.5. Only roundoff is wrapped in isnull, so a NULL
            // in any other term makes Net NULL.
            objSB.Append("  cast( (a.amount-a.discount-(a.rd+a.claim+a.extra)-a.scheme+a.vat+a.cc_charge+a.cc_free-isnull(a.roundoff,0) ) as numeric(16,2)) as Net,   ");
            objSB.Append("   dbo.Currency_ToWords((a.amount-a.discount-(a.rd+a.claim+a.extra)-a.scheme+a.vat+a.cc_charge+a.cc_free-isnull(a.roundoff,0) )) AS TotalAmountInWords,   ");
            objSB.Append("    ");
            objSB.Append("  g.orgname,f.p_type,a.billtime,a.note,   ");
            objSB.Append("  C.USERNAME,b.bs_date, d.firmname, d.regno,    ");
            objSB.Append("  e.groupname, dbo.CrnoteRefNo(a.cr_no) as ref_no    ");
            objSB.Append("  from crnote a    ");
            objSB.Append("  left join userlist c on  a.[user]=c.userid    ");
            objSB.Append("  left join calendar b on a.ddate=b.ad_date    ");
            objSB.Append("  left join firms d on a.firm=d.firm    ");
            objSB.Append("  left join division e on a.dp_id=e.dp_id    ");
            objSB.Append("  left join member f on a.hospid=f.hospid    ");
            objSB.Append("  left join ORGANIZ g on f.orgid=g.orgid   ");
            // A left join, so a credit note with no salretu lines still returns one row, with NULL
            // line columns.
            objSB.Append("  left join salretu h on a.cr_no=h.inv_no   ");
            objSB.Append("  left join drug  i on h.md_Code=i.md_code   ");
            objSB.Append("   left join nepalimonth j on month(h.exp_date)=j.sn    ");
            objSB.Append("    ");
            objSB.Append("  WHERE A.CR_NO=@cr_no   ");
            objSB.Append("  end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(objSB.ToString());

                SharedModify.PostModifyLog("sp_SalesRetunInvoiceDetails", 1, "Success", "api/SalesRetunInvoiceDetails", 723);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_SalesRetunInvoiceDetails", 0, ex.Message, "api/SalesRetunInvoiceDetails", 723);
            }
        }
    }

}
