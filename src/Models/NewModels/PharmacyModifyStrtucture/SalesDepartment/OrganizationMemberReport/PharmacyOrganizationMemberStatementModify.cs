/*
 * Builds and installs two SQL Server stored procedures that report what each member patient of one
 * organization owes over a date range: credit OPD bills plus member sales minus member credit
 * notes. DropProc removes any existing copies. OrganizationMemberStatementSummary then creates the
 * per-member procedure, and OrganizationStatementSelect creates one that returns a single
 * grand-total row over the same per-member query. Each create step passes its script to
 * DapperHelper.ExecuteSqlStatement and records either success (status 1) or the exception message
 * (status 0) through SharedModify.PostModifyLog. CREATE PROC fails when the name already exists,
 * so DropProc has to run before the two create methods.
 */
using System;
using System.Linq;
using System.Text;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment.OrganizationMemberReport
{
    public class PharmacyOrganizationMemberStatementModify
    {
        /// <summary>
        /// Each drop runs in its own try block, so a failure on the first still lets the second
        /// run. Errors are only written to the console; they are not rethrown or logged.
        /// </summary>
        public void DropProc()
        {
            StringBuilder Qry = new StringBuilder();
            Qry.Append(" if exists (select name from sys.procedures ");
            // The existence check is a substring LIKE match, so it is also true for any procedure
            // whose name merely contains this text.
            Qry.Append(" where (name like '%" + "sp_OrganizationMemberStatementSummary" + "%' ) ");
            Qry.Append(" ) ");
            Qry.Append(" begin ");
            Qry.Append(" drop proc sp_OrganizationMemberStatementSummary   ");
            Qry.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(Qry.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }
            // The order matters here because '%sp_OrganizationMemberStatementSum%' also matches
            // sp_OrganizationMemberStatementSummary. Summary is dropped first, so once it is gone
            // this check only finds the Sum procedure itself.
            Qry.Clear();
            Qry.Append(" if exists (select name from sys.procedures ");
            Qry.Append(" where (name like '%" + "sp_OrganizationMemberStatementSum" + "%' ) ");
            Qry.Append(" ) ");
            Qry.Append(" begin ");
            Qry.Append(" drop proc sp_OrganizationMemberStatementSum   ");
            Qry.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(Qry.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

        }

        /// <summary>
        /// Creates sp_OrganizationMemberStatementSummary, which returns one row per member (hospid,
        /// pname, policyid) with amount, discount, Vat and Net. Each of these is computed by three
        /// correlated subqueries over opdbill, sales and CRNOTE. This method does not drop the
        /// procedure first, so calling it while the procedure exists makes CREATE PROC fail; that
        /// failure is caught and logged with status 0.
        /// </summary>
        public void OrganizationMemberStatementSummary()
        {
            StringBuilder Qry = new StringBuilder();
            Qry.Append("    ");
            Qry.Append(" create  proc sp_OrganizationMemberStatementSummary @init datetime, @final datetime, @orgid int   ");
            Qry.Append(" as   ");
            Qry.Append(" begin   ");
            Qry.Append(" select Z.hospid, Z.pname, Z.policyid,   ");
            // A sale or credit note counts as member business when its own member flag or its
            // linked inpatient's flag is 1; the LEFT JOIN keeps rows that have no inpatient.
            // ISNULL turns a subquery with no rows into 0, because otherwise one empty source
            // would make the whole expression NULL. Example: credit bills 500, sales 300 and
            // credit notes 100 give an amount of 700.
            Qry.Append(" isnull( (select cast(sum(A.amount) as numeric(16, 2)) from opdbill A where a.hospid=Z.hospid and p_type='Credit' and A.ddate between @init and @final group by A.hospid ),0)+   ");
            Qry.Append(" isnull( (select cast(sum(A.amount) as numeric(16, 2)) from sales A LEFT JOIN INPATIENT B ON A.IPDNO=B.IPDNO where a.hospid=Z.hospid and salestype<>'SC' and A.ddate between @init and @final and (A.member=1 OR B.MEMBER=1)  group by a.hospid ),0)-   ");
            Qry.Append(" isnull( (select cast(sum(A.amount) as numeric(16, 2)) from CRNOTE a  LEFT JOIN INPATIENT B ON A.IPDNO=B.IPDNO  where a.hospid=Z.hospid and (SALESTYPE<>'VR' AND SALESTYPE<>'YD')  and a.ddate between @init and @final and ( a.member=1 or b.member=1) group by  ");
            Qry.Append(" a.hospid ),0) AS amount ,   ");
            Qry.Append("    ");
            // Discount and Vat follow the same add-add-subtract pattern. Each subtotal is cast to
            // numeric(16,2) before the three are combined, so rounding happens per source.
            Qry.Append(" isnull( (select cast(sum(discount) as numeric(16, 2)) from opdbill A where a.hospid=Z.hospid and p_type='Credit' and A.ddate between @init and @final  group by A.hospid ),0)+   ");
            Qry.Append(" isnull( (select cast(sum(discount) as numeric(16, 2)) from sales A LEFT JOIN INPATIENT B ON A.IPDNO=B.IPDNO where a.hospid=Z.hospid and salestype<>'SC' and A.ddate between @init and @final and (A.member=1 OR B.MEMBER=1)  group by a.hospid),0)-   ");
            Qry.Append(" isnull( (select cast(sum(discount) as numeric(16, 2)) from CRNOTE a  LEFT JOIN INPATIENT B ON A.IPDNO=B.IPDNO  where a.hospid=Z.hospid and (SALESTYPE<>'VR' AND SALESTYPE<>'YD')  and a.ddate between @init and @final and ( a.member=1 or b.member=1) group by  ");
            Qry.Append(" a.hospid  ),0) AS discount ,   ");
            Qry.Append("        ");
            Qry.Append(" isnull( (select cast(sum(vat) as numeric(16, 2)) from opdbill A where a.hospid=Z.hospid and p_type='Credit' and A.ddate between @init and @final group by hospid ),0)+   ");
            Qry.Append(" isnull( (select cast(sum(vat) as numeric(16, 2)) from sales A LEFT JOIN INPATIENT B ON A.IPDNO=B.IPDNO where a.hospid=Z.hospid and salestype<>'SC' and A.ddate between @init and @final and (A.member=1 OR B.MEMBER=1)  group by a.hospid ),0)-   ");
            Qry.Append(" isnull( (select cast(sum(vat) as numeric(16, 2)) from CRNOTE a  LEFT JOIN INPATIENT B ON A.IPDNO=B.IPDNO  where a.hospid=Z.hospid and (SALESTYPE<>'VR' AND SALESTYPE<>'YD')  and a.ddate between @init and @final and ( a.member=1 or b.member=1) group by a.hospid ");
            Qry.Append("   ),0) AS Vat ,   ");
            Qry.Append("      ");
            // Net applies amount-discount+vat row by row in every source. For example, a bill with
            // amount 100, discount 10 and vat 5 contributes 95.
            Qry.Append(" isnull( (select cast(sum(A.amount-discount+vat) as numeric(16, 2)) from opdbill A where a.hospid=Z.hospid and p_type='Credit' and A.ddate between @init and @final group by A.hospid ),0)+   ");
            Qry.Append(" isnull( (select cast(sum(A.amount-discount+vat) as numeric(16, 2)) from sales A LEFT JOIN INPATIENT B ON A.IPDNO=B.IPDNO where a.hospid=Z.hospid and salestype<>'SC' and A.ddate between @init and @final and (A.member=1 OR B.MEMBER=1)  group by a.hospid ),0 ");
            Qry.Append(" )-   ");
            Qry.Append(" isnull( (select cast(sum(A.amount-discount+vat) as numeric(16, 2)) from CRNOTE a  LEFT JOIN INPATIENT B ON A.IPDNO=B.IPDNO  where a.hospid=Z.hospid and (SALESTYPE<>'VR' AND SALESTYPE<>'YD')  and a.ddate between @init and @final and ( a.member=1 or b.member ");
            Qry.Append(" =1) group by a.hospid  ),0) AS Net   ");
            Qry.Append("    ");
            // Only member-flagged people of @orgid are listed. A member qualifies if any credit
            // bill, non-SC sale or non-VR/YD credit note falls in the range. These qualifying
            // tests do not check the member flags, so a listed member can show zero totals.
            Qry.Append(" from member Z where Z.member=1 and Z.orgid=@orgid   ");
            Qry.Append(" and (   ");
            Qry.Append(" Z.hospid in (select hospid from opdbill where p_type='Credit' and ddate between @init and @final ) or   ");
            Qry.Append(" Z.hospid in (select hospid from sales where salestype<>'SC' and ddate between @init and @final) or   ");
            Qry.Append(" Z.hospid in (select hospid from CRNOTE where (SALESTYPE<>'VR' and SALESTYPE<>'YD') and ddate between @init and @final)   ");
            Qry.Append(" )   ");
            Qry.Append("    ");
            Qry.Append(" ORDER BY Z.PNAME   ");
            Qry.Append(" end ");
            // Failures are written to the console and logged with status 0 and the exception
            // message. Nothing is rethrown, so the caller gets no signal of failure.
            try
            {
                DapperHelper.ExecuteSqlStatement(Qry.ToString());
                SharedModify.PostModifyLog("sp_OrganizationMemberStatementSummary", 1, "Success", "api/OrganizationMemberStatementSummary", 744);

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_OrganizationMemberStatementSummary", 0, e.Message, "api/OrganizationMemberStatementSummary", 744);
            }
        }

        /// <summary>
        /// Creates sp_OrganizationMemberStatementSum, which wraps a copy of the per-member query as
        /// derived table a and sums its four columns. Because the inner query is duplicated, a
        /// formula change must be made in both procedures to keep this total equal to the sum of
        /// the summary rows.
        /// </summary>
        public void OrganizationStatementSelect()
        {
            StringBuilder Qry = new StringBuilder();

            Qry.Append("    ");
            Qry.Append(" create proc sp_OrganizationMemberStatementSum @init datetime, @final datetime, @orgid int   ");
            Qry.Append(" as   ");
            Qry.Append(" begin   ");
            // The outer SUM has no GROUP BY, so exactly one row comes back. If no member
            // qualifies, that row holds NULLs.
            Qry.Append(" select sum(amount) as amount, sum(discount) as discount, sum(vat) as vat, sum(net) as net   ");
            Qry.Append(" from   ");
            Qry.Append(" (   ");
            Qry.Append(" select Z.hospid, Z.pname, Z.policyid,   ");
            Qry.Append(" isnull( (select cast(sum(A.amount) as numeric(16, 2)) from opdbill A where a.hospid=Z.hospid and p_type='Credit' and A.ddate between @init and @final group by A.hospid ),0)+   ");
            Qry.Append(" isnull( (select cast(sum(A.amount) as numeric(16, 2)) from sales A LEFT JOIN INPATIENT B ON A.IPDNO=B.IPDNO where A.hospid=Z.hospid and salestype<>'SC' and A.ddate between @init and @final and (A.member=1 OR B.MEMBER=1)  group by a.hospid ),0)-   ");
            Qry.Append(" isnull( (select cast(sum(A.amount) as numeric(16, 2)) from CRNOTE a  LEFT JOIN INPATIENT B ON A.IPDNO=B.IPDNO  where a.hospid=Z.hospid and (SALESTYPE<>'VR' AND SALESTYPE<>'YD')  and a.ddate between @init and @final and ( a.member=1 or b.member=1) group by  ");
            Qry.Append(" a.hospid ),0) AS amount ,   ");
            Qry.Append("    ");
            Qry.Append(" isnull( (select cast(sum(discount) as numeric(16, 2)) from opdbill A where a.hospid=Z.hospid and p_type='Credit' and A.ddate between @init and @final  group by A.hospid ),0)+   ");
            Qry.Append(" isnull( (select cast(sum(discount) as numeric(16, 2)) from sales A LEFT JOIN INPATIENT B ON A.IPDNO=B.IPDNO where A.hospid=Z.hospid and salestype<>'SC' and A.ddate between @init and @final and (A.member=1 OR B.MEMBER=1)  group by a.hospid),0)-   ");
            Qry.Append(" isnull( (select cast(sum(discount) as numeric(16, 2)) from CRNOTE a  LEFT JOIN INPATIENT B ON A.IPDNO=B.IPDNO  where a.hospid=Z.hospid and (SALESTYPE<>'VR' AND SALESTYPE<>'YD')  and a.ddate between @init and @final and ( a.member=1 or b.member=1) group by  ");
            Qry.Append(" a.hospid  ),0) AS discount ,   ");
            Qry.Append("        ");
            Qry.Append(" isnull( (select cast(sum(vat) as numeric(16, 2)) from opdbill A where a.hospid=Z.hospid and p_type='Credit' and A.ddate between @init and @final  group by hospid ),0)+   ");
            Qry.Append(" isnull( (select cast(sum(vat) as numeric(16, 2)) from sales A LEFT JOIN INPATIENT B ON A.IPDNO=B.IPDNO where A.hospid=Z.hospid and salestype<>'SC' and A.ddate between @init and @final and (A.member=1 OR B.MEMBER=1)  group by a.hospid ),0)-   ");
            Qry.Append(" isnull( (select cast(sum(vat) as numeric(16, 2)) from CRNOTE a  LEFT JOIN INPATIENT B ON A.IPDNO=B.IPDNO  where a.hospid=Z.hospid and (SALESTYPE<>'VR' AND SALESTYPE<>'YD')  and a.ddate between @init and @final and ( a.member=1 or b.member=1) group by a.hospid ");
            Qry.Append("   ),0) AS Vat ,   ");
            Qry.Append("        ");
            Qry.Append(" isnull( (select cast(sum(A.amount-discount+vat) as numeric(16, 2)) from opdbill A where a.hospid=Z.hospid and p_type='Credit' and A.ddate between @init and @final   group by A.hospid ),0)+   ");
            Qry.Append(" isnull( (select cast(sum(A.amount-discount+vat) as numeric(16, 2)) from sales A LEFT JOIN INPATIENT B ON A.IPDNO=B.IPDNO where A.hospid=Z.hospid and salestype<>'SC' and A.ddate between @init and @final and (A.member=1 OR B.MEMBER=1)  group by a.hospid ),0 ");
            Qry.Append(" )-   ");
            Qry.Append(" isnull( (select cast(sum(A.amount-discount+vat) as numeric(16, 2)) from CRNOTE a  LEFT JOIN INPATIENT B ON A.IPDNO=B.IPDNO  where a.hospid=Z.hospid and (SALESTYPE<>'VR' AND SALESTYPE<>'YD')  and a.ddate between @init and @final and ( a.member=1 or b.member ");
            Qry.Append(" =1) group by a.hospid  ),0) AS Net   ");
            Qry.Append("    ");
            Qry.Append(" from member Z where Z.member=1 and Z.orgid=@orgid   ");
            Qry.Append(" and ( Z.hospid in (select hospid from opdbill where p_type='Credit' and ddate between @init and @final ) or   ");
            Qry.Append(" Z.hospid in (select hospid from sales where salestype<>'SC' and ddate between @init and @final) or   ");
            Qry.Append(" Z.hospid in (select hospid from CRNOTE where (SALESTYPE<>'VR' and SALESTYPE<>'YD') and ddate between @init and @final) )   ");
            // SQL Server requires the derived table to have an alias (a). ORDER BY is left out
            // because it is not allowed in a derived table without TOP.
            Qry.Append(" ) a   ");
            Qry.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(Qry.ToString());
                // This is logged under the Sum procedure's name and route, with the same number
                // used by the summary procedure.
                SharedModify.PostModifyLog("sp_OrganizationMemberStatementSum", 1, "Success", "api/OrganizationMemberStatementSum", 744);

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_OrganizationMemberStatementSum", 0, e.Message, "api/OrganizationMemberStatementSum", 744);
            }
        }

    }

}
