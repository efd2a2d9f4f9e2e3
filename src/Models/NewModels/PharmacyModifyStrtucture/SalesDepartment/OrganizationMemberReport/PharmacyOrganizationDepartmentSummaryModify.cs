/*
 * Builds and runs the T-SQL for two reporting stored procedures over one organization and
 * department's members in a date range. One procedure returns a row per service group plus a
 * drug-sales row and a drug-returns row. The other wraps that same query and sums it into a single
 * total row. The two query bodies are copies of each other, so a change to one has to be made in
 * both. DropProc has to run before either create method, because CREATE PROC fails if the name
 * exists. Errors are printed and logged, never rethrown.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment.OrganizationMemberReport
{
    public class PharmacyOrganizationDepartmentSummaryModify
    {

        /// <summary>
        /// Removes both procedures. Each existence check and drop runs in its own try block, so a
        /// failure on the first does not stop the second.
        /// </summary>
        public void DropProc()
        {
            StringBuilder objSB = new StringBuilder();

            objSB.Append(" if exists (select name from sys.procedures ");
            objSB.Append(" where (name like '%sp_OrganizationDepartmentSummary%' ) ");
            objSB.Append(" ) ");
            objSB.Append(" begin ");
            objSB.Append(" drop proc sp_OrganizationDepartmentSummary   ");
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
            // The pattern '%sp_OrganizationDepartmentSum%' also matches
            // sp_OrganizationDepartmentSummary. Dropping that procedure first means this check
            // fires only when sp_OrganizationDepartmentSum itself is present.
            objSB.Append(" if exists (select name from sys.procedures ");
            objSB.Append(" where (name like '%sp_OrganizationDepartmentSum%' ) ");
            objSB.Append(" ) ");
            objSB.Append(" begin ");
            objSB.Append(" drop proc sp_OrganizationDepartmentSum   ");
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
        /// Creates sp_OrganizationDepartmentSummary and reports the result to
        /// SharedModify.PostModifyLog.
        /// </summary>
        public void OrganizationDepartmentSummary()
        {
            StringBuilder objSB = new StringBuilder();


            objSB.Append(" create  proc sp_OrganizationDepartmentSummary @init datetime, @final datetime, @orgid int, @dptid int   ");
            objSB.Append(" as   ");
            objSB.Append(" begin   ");
            // Line values are summed per group and cast to two decimals. Example: qty 2, rate 50,
            // disc 10 and vat 13 contribute 100 amount, 10 discount, 11.7 vat and 101.7 net.
            objSB.Append(" select c.groupname, cast(sum(a.qty*a.rate) as numeric(16, 2)) as amount, cast(sum(a.qty*a.rate*a.disc/100) as numeric(16, 2)) as discount,   ");
            objSB.Append(" cast(sum( ((a.qty*a.rate)-(a.qty*a.rate*a.disc/100))*a.vat/100 ) as numeric(16, 2)) as vat,   ");
            objSB.Append(" cast(sum(  (a.qty*a.rate)-(a.qty*a.rate*a.disc/100)+( ((a.qty*a.rate)-(a.qty*a.rate*a.disc/100))*a.vat/100 ) ) as numeric(16, 2)) as Net   ");
            // The left joins keep lines whose service or group is missing; those lines form one
            // group whose groupname is NULL.
            objSB.Append(" from opdrec a  left join service b on a.servid=b.servid left join servgroup c on b.grpid=c.grpid   ");
            objSB.Append(" where a.hospid in (select hospid from member where orgid=@orgid and dptid=@dptid )   ");
            objSB.Append(" and a.ddate between @init and @final   ");
            // Lines count only when their invoice appears in opdbill with p_type 'Credit'; that
            // check has no date or billMode condition.
            objSB.Append(" and a.inv_no in (select inv_no from opdbill where p_type='Credit')   ");
            objSB.Append(" group by c.groupname, c.grpid   ");
            // UNION, not UNION ALL, so rows identical in every column appear only once in the
            // result.
            objSB.Append(" Union   ");
            // An aggregate without GROUP BY always yields one row. The drug row is therefore
            // present even with no matching sales, holding NULL sums.
            objSB.Append(" select 'PRECRIPTION DRUGS' AS GROUPNAME, cast(SUM(AMOUNT) as numeric(16, 2)), cast(SUM(DISCOUNT) as numeric(16, 2)) AS DISCOUNT, 0 AS VAT, cast(SUM(AMOUNT-DISCOUNT) as numeric(16, 2)) AS NET   ");
            objSB.Append(" from sales a where salestype='SR' AND MEMBER=1 AND HOSPID IN (SELECT HOSPID FROM MEMBER WHERE orgid=@orgid and dptid=@dptid )   ");
            objSB.Append(" and a.ddate between @init and @final   ");
            objSB.Append(" Union   ");
            objSB.Append(" select 'PRECRIPTION DRUGS RETURN' AS GROUPNAME, cast(SUM(-AMOUNT) as numeric(16, 2)), cast(SUM(-DISCOUNT) as numeric(16, 2)) AS DISCOUNT, 0 AS VAT,cast(-SUM(AMOUNT-DISCOUNT) as numeric(16, 2)) AS NET   ");
            // Returns include every salestype except 'VR' and 'YD'. A NULL salestype fails both <>
            // tests and is left out.
            objSB.Append(" from CRNOTE a where (salestype<>'VR' AND SALESTYPE<>'YD') AND MEMBER=1 AND HOSPID IN (SELECT HOSPID FROM MEMBER WHERE orgid=@orgid and dptid=@dptid )   ");
            objSB.Append(" and a.ddate between @init and @final   ");
            objSB.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(objSB.ToString());

                SharedModify.PostModifyLog("sp_OrganizationDepartmentSummary", 1, "Success", "api/OrganizationDepartmentSummary", 743);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_OrganizationDepartmentSummary", 0, ex.Message, "api/OrganizationDepartmentSummary", 743);

            }
        }
        /// <summary>
        /// Creates sp_OrganizationDepartmentSum, reusing the summary query as a derived table.
        /// </summary>
        public void OrganizationDepartmentSum()
        {
            StringBuilder objSB = new StringBuilder();

            objSB.Append(" create  proc sp_OrganizationDepartmentSum @init datetime, @final datetime, @orgid int, @dptid int   ");
            objSB.Append(" as begin   ");
            // SUM ignores the NULL rows from empty parts, and each part is already rounded to two
            // decimals. Example: a group of 100/10/11.7/101.7, drugs of 50/5/0/45 and returns of
            // -20/-2/0/-18 total 130, 13, 11.7 and 128.7.
            objSB.Append(" select cast(sum(amount) as numeric(16, 2)) as amount, cast(sum(discount) as numeric(16, 2)) as discount, cast(sum(vat) as numeric(16, 2)) as vat, cast(sum(net) as numeric(16, 2)) as net   ");
            objSB.Append(" from        (   ");
            objSB.Append(" select c.groupname, cast(sum(a.qty*a.rate) as numeric(16, 2)) as amount, cast(sum(a.qty*a.rate*a.disc/100) as numeric(16, 2)) as discount,   ");
            objSB.Append(" cast(sum( ((a.qty*a.rate)-(a.qty*a.rate*a.disc/100))*a.vat/100 ) as numeric(16, 2)) as vat,   ");
            objSB.Append(" cast(sum(  (a.qty*a.rate)-(a.qty*a.rate*a.disc/100)+( ((a.qty*a.rate)-(a.qty*a.rate*a.disc/100))*a.vat/100 ) ) as numeric(16, 2)) as Net   ");
            objSB.Append(" from opdrec a  left join service b on a.servid=b.servid left join servgroup c on b.grpid=c.grpid   ");
            objSB.Append(" where a.hospid in (select hospid from member where orgid=@orgid and dptid=@dptid )   ");
            objSB.Append(" and a.ddate between @init and @final   ");
            objSB.Append(" and a.inv_no in (select inv_no from opdbill where p_type='Credit')   ");
            objSB.Append(" group by c.groupname, c.grpid   ");
            objSB.Append(" Union   ");
            objSB.Append(" select 'PRECRIPTION DRUGS' AS GROUPNAME, cast(SUM(AMOUNT) as numeric(16, 2)), cast(SUM(DISCOUNT) as numeric(16, 2)) AS DISCOUNT, 0 AS VAT, cast(SUM(AMOUNT-DISCOUNT) as numeric(16, 2)) AS NET   ");
            objSB.Append(" from sales a where salestype='SR' AND MEMBER=1 AND HOSPID IN (SELECT HOSPID FROM MEMBER WHERE orgid=@orgid and dptid=@dptid )   ");
            objSB.Append(" and a.ddate between @init and @final   ");
            objSB.Append(" Union   ");
            objSB.Append(" select 'PRECRIPTION DRUGS RETURN' AS GROUPNAME, cast(SUM(-AMOUNT) as numeric(16, 2)), cast(SUM(-DISCOUNT) as numeric(16, 2)) AS DISCOUNT, 0 AS VAT,cast(-SUM(AMOUNT-DISCOUNT)as numeric(16, 2)) AS NET   ");
            objSB.Append(" from CRNOTE a where (salestype<>'VR' AND SALESTYPE<>'YD') AND MEMBER=1 AND HOSPID IN (SELECT HOSPID FROM MEMBER WHERE orgid=@orgid and dptid=@dptid )   ");
            objSB.Append(" and a.ddate between @init and @final   ");
            objSB.Append(" ) a   ");
            objSB.Append(" end   ");


            try
            {
                DapperHelper.ExecuteSqlStatement(objSB.ToString());

                SharedModify.PostModifyLog("sp_OrganizationDepartmentSum", 1, "Success", "api/OrganizationDepartmentSum", 743);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_OrganizationDepartmentSum", 0, ex.Message, "api/OrganizationDepartmentSum", 743);

            }
        }
    }


}
