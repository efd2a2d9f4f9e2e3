/*
 * Drops and recreates two SQL Server stored procedures by sending SQL text through
 * DapperHelper.ExecuteSqlStatement. The first procedure totals sales lines from salrec by product,
 * generic, drug group or referer over a date range. The second lists a user's active divisions.
 * DropProc removes both first, because the CREATE statements fail if a procedure of that name
 * already exists. Each step catches its own exception and writes it to the console, so one failure
 * does not stop the later steps; the create methods also record the outcome through
 * SharedModify.PostModifyLog.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment.SalesSalesReturnRegister.Sales
{
    
    public class ProductwiseSummaryModify
    {

        /// <summary>
        /// The exists test uses a wildcard match, so it is true whenever any procedure name
        /// contains the text, and the named procedure is dropped.
        /// </summary>
        public void DropProc()
        {
            System.Text.StringBuilder vSQl = new System.Text.StringBuilder();

            //drop proc01
            vSQl.Append(" if exists (select name from sys.procedures ");
            vSQl.Append(" where (name like '%sp_ProductwiseSummary%' ) ");
            vSQl.Append(" ) ");
            vSQl.Append(" begin ");
            vSQl.Append(" drop proc sp_ProductwiseSummary   ");
            vSQl.Append(" end ");
            // Each drop has its own try block, so an error on the first drop still lets the second
            // one run.
            try
            {
                global::belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(vSQl.ToString());
            }
            catch (Exception vEx)
            {
                System.Console.Write("Error info:" + vEx.Message);
            }

            //drop proc02
            vSQl.Clear();
            // The builder was cleared just above, so this batch holds only the second drop and
            // none of the first.
            vSQl.Append(" if exists (select name from sys.procedures ");
            vSQl.Append(" where (name like '%sp_ProductwiseSummaryDivision%' ) ");
            vSQl.Append(" ) ");
            vSQl.Append(" begin ");
            vSQl.Append(" drop proc sp_ProductwiseSummaryDivision   ");
            vSQl.Append(" end ");
            try
            {
                global::belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(vSQl.ToString());
            }
            catch (Exception vEx)
            {
                System.Console.Write("Error info:" + vEx.Message);
            }
        }


        public void ProductwiseSummary()
        {
            System.Text.StringBuilder vSQl = new System.Text.StringBuilder();

            //sp_ProductwiseSummary
            vSQl.Append(" CREATE proc sp_ProductwiseSummary @init datetime, @final datetime, @firm int, @pt_code int, @type varchar(20), @search varchar(50)   ");
            vSQl.Append("  as   ");
            vSQl.Append("  begin   ");
            // @type picks one of four independent branches; a value matching none of them returns
            // no result set at all.
            vSQl.Append("  if @type = 'Product'   ");
            vSQl.Append("  begin   ");
            // Free units count in both totals at the paid rate: qty 10, free 2, rate 5 gives qty
            // 12 and amount 60.
            vSQl.Append("  select a.md_code as code, b.prodname as particular, sum(a.qty+a.free) as qty, sum( (a.qty+a.free)*a.rate) as amount    ");
            vSQl.Append("  from salrec a    ");
            // Although this is a left join, the LIKE on b.prodname below drops rows with no
            // matching drug, because a NULL name never satisfies LIKE.
            vSQl.Append("  left join drug b on a.md_code=b.md_code    ");
            // BETWEEN includes both ends; a @final at midnight leaves out later sales on that day.
            vSQl.Append("  where a.ddate between @init and @final   ");
            // The condition 0=0 always holds, so this compares pt_code with itself, the same as
            // the next line when @pt_code is 0.
            vSQl.Append("  and a.pt_code=case when 0=0 then a.pt_code else 0 end    ");
            // A zero @pt_code or @firm turns the filter off by comparing the column to itself;
            // rows where that column is NULL still fail the comparison.
            vSQl.Append("  and a.pt_code=case when @pt_code=0 then a.pt_code else @pt_code end    ");
            vSQl.Append("   and a.firm= case when @firm=0 then a.firm else @firm end   ");
            // An empty @search gives the pattern '%%', which matches every non-NULL name.
            vSQl.Append("  and b.prodname like '%'+@search+'%'   ");
            vSQl.Append("  group by a.md_code, b.prodname   ");
            vSQl.Append("  end   ");
            vSQl.Append("    ");
            vSQl.Append("  if @type = 'Generic'   ");
            vSQl.Append("  begin   ");
            // Generic totals reach the generic table through each sale line's drug record, grouped
            // by its genid.
            vSQl.Append("  select b.genid as code, c.genericname as particular, sum(a.qty+a.free) as qty, sum( (a.qty+a.free)*a.rate) as amount    ");
            vSQl.Append("  from salrec a    ");
            vSQl.Append("  left join drug b on a.md_code=b.md_code    ");
            vSQl.Append("  left join generic c on b.genid=c.genid    ");
            vSQl.Append("  where a.ddate between @init and @final    ");
            vSQl.Append("  and a.pt_code=case when @pt_code=0 then a.pt_code else @pt_code end    ");
            vSQl.Append("   and a.firm= case when @firm=0 then a.firm else @firm end   ");
            vSQl.Append("  and c.genericname like '%'+@search+'%'   ");
            vSQl.Append("  group by b.genid, c.genericname   ");
            vSQl.Append("  end   ");
            vSQl.Append("    ");
            vSQl.Append("    ");
            vSQl.Append("  if @type = 'DrugGroup'   ");
            vSQl.Append("  begin   ");
            // Same shape as the generic branch, but grouped by the drug's grpid and filtered on
            // the druggroup name.
            vSQl.Append("  select b.grpid as code, c.groupname as particular, sum(a.qty+a.free) as qty, sum( (a.qty+a.free)*a.rate) as amount    ");
            vSQl.Append("  from salrec a    ");
            vSQl.Append("  left join drug b on a.md_code=b.md_code    ");
            vSQl.Append("  left join druggroup c on b.grpid=c.grpid    ");
            vSQl.Append("  where a.ddate between @init and @final   ");
            vSQl.Append("  and a.pt_code=case when @pt_code=0 then a.pt_code else @pt_code end    ");
            vSQl.Append("   and a.firm= case when @firm=0 then a.firm else @firm end   ");
            vSQl.Append("  and c.groupname like '%'+@search+'%'   ");
            vSQl.Append("  group by b.grpid, c.groupname   ");
            vSQl.Append(" end   ");
            vSQl.Append("    ");
            vSQl.Append("  if @type = 'Referer'   ");
            vSQl.Append("  begin   ");
            // Referer totals go through the sales header matched on inv_no rather than through the
            // drug, so one invoice's lines all count toward its referer.
            vSQl.Append("  select c.refid as code, c.referer as particular, sum(a.qty+a.free) as qty, sum( (a.qty+a.free)*a.rate) as amount    ");
            vSQl.Append("  from salrec a    ");
            vSQl.Append("  left join sales b on a.inv_no=b.inv_no    ");
            vSQl.Append("  left join referer c on b.refid=c.refid    ");
            vSQl.Append("  where a.ddate between @init and @final   ");
            vSQl.Append("  and a.pt_code=case when @pt_code=0 then a.pt_code else @pt_code end    ");
            vSQl.Append("   and a.firm= case when @firm=0 then a.firm else @firm end   ");
            vSQl.Append("  and c.referer like '%'+@search+'%'   ");
            vSQl.Append("  group by c.refid, c.referer   ");
            vSQl.Append("  end   ");
            vSQl.Append("    ");
            vSQl.Append("  end ");
            try
            {
                // Create and log share one try block: a success entry with status 1 is posted only
                // after the CREATE runs without error.
                global::belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(vSQl.ToString());
global::belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_ProductwiseSummary", 1, "Success", "api/ProductwiseSummary", 717);
            }
            catch (Exception vEx)
            {
                System.Console.Write("Error info:" + vEx.Message);
// On failure the log gets status 0 and the exception message in place of "Success".
global::belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_ProductwiseSummary", 0, vEx.Message, "api/ProductwiseSummary", 717);
            }
        }

        /// <summary>
        /// Builds and runs the CREATE statement for the division lookup procedure; DropProc must
        /// already have removed any existing copy.
        /// </summary>
        public void ProductwiseSummaryDivision()
        {
            System.Text.StringBuilder vSQl = new System.Text.StringBuilder();

            vSQl.Append("    ");
            vSQl.Append(" CREATE proc  sp_ProductwiseSummaryDivision @userid int ,@search varchar(50)    ");
            vSQl.Append(" as   ");
            vSQl.Append(" begin   ");
            vSQl.Append("    ");
            vSQl.Append(" select * from division    ");
            // One search text is matched against both dp_id and groupname, so a hit on either
            // column keeps the row.
            vSQl.Append("  where  ( dp_id like '%'+@search +'%' or  groupname like '%'+@search +'%'  )    ");
            vSQl.Append("  and status='Active'    ");
            // Limits the list to divisions mapped to @userid in userdivision; a user with no
            // mappings gets an empty result.
            vSQl.Append("  AND dp_id in (select dp_id from userdivision where userid=@userid )    ");
            vSQl.Append("  order by groupname   ");
            vSQl.Append("  end ");
            try
            {
                global::belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(vSQl.ToString());
// Logged the same way as the summary procedure, with 1 and "Success" here and 0 with the message
// in the catch.
global::belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_ProductwiseSummaryDivision", 1, "Success", "api/ProductwiseSummaryDivision", 717);
            }
            catch (Exception vEx)
            {
                System.Console.Write("Error info:" + vEx.Message);
global::belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_ProductwiseSummaryDivision", 0, vEx.Message, "api/ProductwiseSummaryDivision", 717);
            }
        }
    }
}
