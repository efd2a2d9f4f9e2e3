/*
 * Creates the SQL Server stored procedure sp_ServiceCentreReport by sending SQL text through
 * DapperHelper.ExecuteSqlStatement. DropProc removes any existing copy, and ServiceCentreReport
 * then creates it; run them in that order, because SQL Server rejects create proc for a name that
 * already exists. Errors are caught and written to the console.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment.OrganizationMemberReport
{
    public class PharmacyServiceCentreReportModify
    {
        /// <summary>
        /// Errors are written to the console only; nothing is sent to SharedModify.PostModifyLog.
        /// </summary>
        public void DropProc()
        {

            StringBuilder builder = new StringBuilder();

            builder.Append(" if exists (select name from sys.procedures ");
            // The existence test matches any procedure whose name contains this text, but the drop
            // names only sp_ServiceCentreReport exactly.
            builder.Append(" where (name like '%sp_ServiceCentreReport%' ) ");
            builder.Append(" ) ");
            builder.Append(" begin ");
            builder.Append(" drop proc sp_ServiceCentreReport   ");
            builder.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());


           
            }
            catch(Exception exp)
            {
                Console.Write("Error info:" + exp.Message);
            }
        }

        #region pharmacy service centre report
        public void ServiceCentreReport()
        {
            StringBuilder query = new StringBuilder();
            query.Append("    ");
            // between makes the @init to @final date range inclusive at both ends.
            query.Append(" create  proc sp_ServiceCentreReport @init datetime, @final datetime, @grpid int   ");
            query.Append(" as   ");
            query.Append(" begin   ");
            query.Append(" select a.ddate, b.bs_date,a.inv_no, a.servid, c.Pname, f.orgname,   ");
            query.Append(" cast(a.qty*a.rate as numeric(16, 2)) as amount,   ");
            query.Append(" cast(a.qty*a.rate*a.disc/100 as numeric(16, 2)) as discount,   ");
            // Tax is applied after the discount. For qty 2, rate 50, disc 10 and vat 13: amount
            // 100, discount 10, Tax 11.70, Total 101.70.
            query.Append(" cast(((a.qty*a.rate)-(a.qty*a.rate*a.disc/100))*a.vat/100 as numeric(16, 2)) as Tax,   ");
            query.Append(" cast(((a.qty*a.rate)-(a.qty*a.rate*a.disc/100)+(((a.qty*a.rate)-(a.qty*a.rate*a.disc/100))*a.vat/100)) as numeric(16, 2)) as Total   ");
            // Comma joins with the where conditions act as inner joins, so a row is kept only when
            // its calendar, member, bill, service and organisation rows all match.
            query.Append(" from opdrec a, calendar b, Member c, opdbill d, service e, organiz f   ");
            query.Append(" where a.hospid=c.hospid   ");
            query.Append(" and a.ddate=b.ad_date   ");
            query.Append(" and a.servid=e.servid   ");
            query.Append(" and a.ddate between @init and @final   ");
            query.Append(" and a.inv_no=d.inv_no   ");
            query.Append(" and d.p_type='Credit'   ");
            query.Append(" and e.grpid=@grpid   ");
            query.Append(" and c.orgid=f.orgid   ");
            query.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(query.ToString());

                // Status 1 records success; the catch below logs 0 with the error message.
                SharedModify.PostModifyLog("sp_ServiceCentreReport", 1, "Success", "api/ServiceCentreReport", 748);

            }
            catch(Exception exp)
            {
                Console.Write("Error info:" + exp.Message);
                SharedModify.PostModifyLog("sp_ServiceCentreReport", 0, exp.Message, "api/ServiceCentreReport", 748);
            }

        }
        #endregion
    }
}
