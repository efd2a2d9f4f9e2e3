/*
 * Installs the database objects behind a per-user sales and returns report. DropProc removes the
 * TprodvsSector1 work table and both procedures if they exist. CreateTable recreates the table,
 * and the two Select methods send CREATE PROC text through DapperHelper.ExecuteSqlStatement. The
 * work table is the only shared state: sp_StockMISProduct clears and refills one user's rows and
 * returns a grouped result, and sp_StockMISProductSum totals those same rows. DropProc must run
 * before the other methods, because creating an object that already exists fails. Every failure is
 * only written to the console, so later steps still run.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture
{
    /// <summary>
    /// Has no fields. Each method builds its own SQL text and runs it, so the methods interact only
    /// through what they leave in the database.
    /// </summary>
    public class StockMISModifyProduct
    {
        /// <summary>
        /// Each of the three statements runs in its own try block, so a failed drop does not stop
        /// the remaining drops from being attempted.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            // The existence check turns the drop into a no-op on a database where the table was
            // never created, instead of raising an error.
            sb.Append("  IF EXISTS(SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES ");
            sb.Append("  WHERE TABLE_NAME = 'TprodvsSector1')");
            sb.Append(" drop table  TprodvsSector1 ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            // Clearing lets the builder be reused; without it the procedure check would be
            // appended to the table drop and both would be sent as one statement.
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            // The pattern matches any procedure name containing this text, which includes
            // sp_StockMISProductSum.
            sb.Append(" where (name like '%sp_StockMISProduct%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_StockMISProduct   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_StockMISProductSum%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_StockMISProductSum   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }
        /// <summary>
        /// Has no existence check, so it relies on DropProc having removed any earlier table;
        /// otherwise the error is caught and written to the console.
        /// </summary>
        public void CreateTable()
        {
            StringBuilder sb = new StringBuilder();
            // The procedure's insert never supplies sn, so that column is left null in every row
            // it writes.
            sb.Append("create table TprodvsSector1 (sn integer, pt_code integer, particular varchar(100), sqty integer, samount float, sfree integer, fvalue float,rqty integer, ramount float,userid int );  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        public void StockMISProductSelect()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE proc  sp_StockMISProduct @init datetime, @final datetime,@firm int,@md_code int ,@type varchar(10),@party_type varchar(10),@userid int ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append("    ");
            sb.Append("  IF EXISTS(SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES  ");
            sb.Append("  WHERE TABLE_NAME = 'tprodvssector1') ");
            // Deletes only this user's rows, so other users' results in the shared table survive,
            // and a rerun replaces this user's earlier results instead of adding to them.
            sb.Append(" delete from tprodvssector1 where userid=@userid ");
            sb.Append("  ");
            sb.Append(" insert into tprodvssector1 ( pt_code, particular, sqty, samount, sfree, fvalue,rqty, ramount,userid ) ");
            sb.Append("  select a.pt_code,b.particular, ");
            sb.Append(" sum(a.qty) as Sqty, ");
            // Discount is a percentage of line value: qty 10, rate 5, disco 10 gives 50 - 5 = 45.
            // Free units are valued at the full rate, so Free 2 at rate 5 gives FValue 10.
            sb.Append(" sum( (a.qty*a.rate)-(a.qty*a.rate*a.disco/100) ) as SAmount, ");
            sb.Append(" sum(a.Free) as sFree, ");
            sb.Append(" sum(a.Free*a.rate) as FValue, ");
            sb.Append(" 0 as Rqty, ");
            sb.Append(" 0 as RAmount, ");
            sb.Append("  @userid as userid  ");
            sb.Append(" from Salrec a   ");
            sb.Append(" left join ac_code b on a.pt_code=b.ac_code  ");
            // The join to sales only matches when @type is 'Party'; for other types every c column
            // is null.
            sb.Append(" left join   sales c ON a.inv_no = c.inv_no AND @type = 'Party' ");
            sb.Append(" where a.ddate>=@init and a.ddate<=@final ");
            sb.Append(" and a.firm=@firm and a.md_code=@md_code ");
            // For 'Party', the CASE gives 0 only when the sale has department 0 and no positive
            // dp_id, and it must equal 0. For any other type both sides are 1, so every non-SC row
            // passes. A Party row with no matching sale yields 1 and is dropped.
            sb.Append("  AND (a.SALESTYPE <> 'SC') AND ( CASE WHEN @type = 'Party' THEN CASE WHEN c.department = 0 AND (c.dp_id = 0 OR c.dp_id IS NULL) THEN 0 ELSE 1 END ELSE 1 END) =  ");
            sb.Append("  (CASE WHEN @type = 'Party' THEN 0 ELSE 1 END) ");
            sb.Append(" group by a.pt_code,b.particular ");
            // This HAVING tests only parameters, so it switches the whole branch on or off: it
            // keeps the rows for 'Sector' whatever @party_type is, and for 'Credit'.
            sb.Append(" having @type='Sector' or @party_type='Credit' ");
            sb.Append("  ");
            sb.Append(" union all ");
            sb.Append(" select a.pt_code, b.particular,  ");
            sb.Append("  sum(a.qty) as Sqty,  ");
            sb.Append("  sum( (a.qty*a.rate)-(a.qty*a.rate*a.disco/100) ) as SAmount,  ");
            sb.Append("  sum(a.Free) as sFree,  ");
            sb.Append("  sum(a.Free*a.rate) as FValue,  ");
            sb.Append("  0 as Rqty,  ");
            sb.Append("  0 as RAmount, ");
            sb.Append("   @userid as userid     ");
            sb.Append("  from Salrec a       ");
            // This branch covers SC sales looked up in csparty rather than ac_code, and only for
            // cash party reports.
            sb.Append("  left join csparty b on a.pt_code=b.code  ");
            sb.Append("  left join sales c on a.inv_no=c.inv_no  ");
            sb.Append("  where a.ddate>=@init and a.ddate<=@final  ");
            sb.Append("  and a.firm=@firm and a.md_code=@md_code  ");
            sb.Append("  AND (A.SALESTYPE='SC' ) and c.department=0 and ( c.dp_id=0 or c.dp_id is null )  ");
            sb.Append("  group by a.pt_code,b.particular  ");
            sb.Append("  having @type='party' and @party_type='Cash' ");
            sb.Append("  ");
            sb.Append(" union all ");
            // The pt_code and particular columns are reused to hold the division id and group
            // name, so sales of one division collapse into a single row.
            sb.Append(" select c.dp_id as pt_code, d.groupname as particular,  ");
            sb.Append("  sum(a.qty) as Sqty,  ");
            sb.Append("  sum( (a.qty*a.rate)-(a.qty*a.rate*a.disco/100) ) as SAmount,  ");
            sb.Append("  sum(a.Free) as sFree,  ");
            sb.Append("  sum(a.Free*a.rate) as FValue,  ");
            sb.Append("  0 as Rqty,  ");
            sb.Append("  0 as RAmount , ");
            sb.Append("   @userid as userid  ");
            sb.Append("  from Salrec a  ");
            sb.Append("  left join ac_code b on a.pt_code=b.ac_code  ");
            sb.Append("  left join sales c on a.inv_no=c.inv_no  ");
            sb.Append("  left join division d on c.dp_id=d.dp_id  ");
            sb.Append("  where a.ddate>=@init and a.ddate<=@final  ");
            sb.Append("  and a.firm=@firm and a.md_code=@md_code  ");
            // dp_id > 0 is the complement of the first branch's Party filter, so a department-0
            // sale falls into either the party branch or this division branch.
            sb.Append("  AND (A.SALESTYPE<>'SC' ) and c.department=0 and c.dp_id>0  ");
            sb.Append("  group by c.dp_id, d.groupname  ");
            sb.Append("  HAVING @type = 'Party' and @party_type='Credit' ");
            sb.Append("  ");
            sb.Append("  union all ");
            sb.Append("  ");
            sb.Append("  select c.dp_id as pt_code, d.groupname as particular,  ");
            sb.Append("  sum(a.qty) as Sqty,  ");
            sb.Append("  sum( (a.qty*a.rate)-(a.qty*a.rate*a.disco/100) ) as SAmount,  ");
            sb.Append("  sum(a.Free) as sFree,  ");
            sb.Append("  sum(a.Free*a.rate) as FValue,  ");
            sb.Append("  0 as Rqty,  ");
            sb.Append("  0 as RAmount, ");
            sb.Append("   @userid as userid   ");
            sb.Append("  from Salrec a  ");
            sb.Append("  left join csparty b on a.pt_code=b.code  ");
            sb.Append("  left join sales c on a.inv_no=c.inv_no  ");
            sb.Append("  left join division d on c.dp_id=d.dp_id  ");
            sb.Append("  where a.ddate>=@init and a.ddate<=@final  ");
            sb.Append("  and a.firm=@firm and a.md_code=@md_code  ");
            sb.Append("  AND (A.SALESTYPE='SC' ) and c.department=0 and c.dp_id>0  ");
            sb.Append("  group by c.dp_id, d.groupname  ");
            sb.Append("  HAVING @type = 'Party' and @party_type='Cash' ");
            sb.Append("  ");
            sb.Append("  union all ");
            // With department 1, pt_code itself is treated as a division id, and the name comes
            // from division.
            sb.Append("  select a.pt_code, b.groupname as particular,  ");
            sb.Append("  sum(a.qty) as Sqty,  ");
            sb.Append("  sum( (a.qty*a.rate)-(a.qty*a.rate*a.disco/100) ) as SAmount,  ");
            sb.Append("  sum(a.Free) as sFree,  ");
            sb.Append("  sum(a.Free*a.rate) as FValue,  ");
            sb.Append("  0 as Rqty,  ");
            sb.Append("  0 as RAmount , ");
            sb.Append("   @userid as userid  ");
            sb.Append("  from Salrec a  ");
            sb.Append("  left join division b on a.pt_code=b.dp_id  ");
            sb.Append("  left join sales c on a.inv_no=c.inv_no  ");
            sb.Append("  where a.ddate>=@init and a.ddate<=@final  ");
            sb.Append("  and a.firm=@firm and a.md_code=@md_code  ");
            sb.Append("  AND (A.SALESTYPE<>'SC' ) and c.department=1  ");
            sb.Append("  group by a.pt_code, b.groupname  ");
            // Unlike the other Party branches, this one does not test @party_type, so it
            // contributes for both Credit and Cash.
            sb.Append("  HAVING @type = 'Party' ");
            sb.Append("  ");
            sb.Append(" union all ");
            sb.Append("  ");
            sb.Append(" select a.pt_code,b.particular, ");
            // Return branches fill only the return columns and leave sales at zero, so the final
            // sums can subtract returns from sales for the same code.
            sb.Append(" 0 as Sqty, ");
            sb.Append(" 0 as SAmount, ");
            sb.Append(" 0 as sFree, ");
            sb.Append(" 0 as FValue, ");
            sb.Append(" sum(a.qty+a.free)as Rqty, ");
            // Free units are valued at the rate here: qty 4, rate 5, disc 10, free 1 gives 20 - 2
            // + 5 = 23. Rqty counts the free units as well.
            sb.Append(" sum(  ( (a.qty*a.rate)-(a.qty*a.rate*a.disc/100) ) + (a.free*rate) ) as RAmount, ");
            sb.Append("  @userid as userid  ");
            sb.Append(" from Salretu a left join ac_code b on a.pt_code=b.ac_code  ");
            sb.Append(" where ");
            sb.Append(" a.ddate>=@init and a.ddate<=@final ");
            sb.Append(" and a.firm=@firm and a.md_code=@md_code ");
            sb.Append(" AND ( A.SALESTYPE='UR' or a.salestype='WR' OR A.SALESTYPE='IR' OR A.SALESTYPE='RC' ) ");
            sb.Append(" group by a.pt_code,b.particular ");
            sb.Append(" HAVING @type = 'Sector' or @party_type='Credit' ");
            sb.Append("  ");
            sb.Append("  union all ");
            sb.Append("     ");
            sb.Append("  select a.pt_code,b.particular,  ");
            sb.Append("  0 as Sqty,  ");
            sb.Append("  0 as SAmount,  ");
            sb.Append("  0 as sFree,  ");
            sb.Append("  0 as FValue,  ");
            sb.Append("  sum(a.qty+a.free)as Rqty,  ");
            sb.Append("  sum(  ( (a.qty*a.rate)-(a.qty*a.rate*a.disc/100) ) + (a.free*rate) ) as RAmount , ");
            sb.Append("   @userid as userid  ");
            sb.Append("  from Salretu a   ");
            sb.Append("  left join csparty b  on a.pt_code=b.code  ");
            sb.Append("  where  ");
            sb.Append("  a.ddate>=@init and a.ddate<=@final  ");
            sb.Append("  and a.firm=@firm and a.md_code=@md_code  ");
            sb.Append("  AND a.salestype in ('VR'  )  ");
            sb.Append("  group by a.pt_code, b.particular  ");
            sb.Append("  HAVING  @type = 'Party' and @party_type='Cash' ");
            sb.Append("  ");
            sb.Append(" union all ");
            sb.Append("  ");
            sb.Append(" select a.pt_code,b.particular, ");
            sb.Append(" 0 as Sqty, ");
            sb.Append(" 0 as SAmount, ");
            sb.Append(" 0 as sFree, ");
            sb.Append(" 0 as FValue, ");
            sb.Append(" sum(a.qty+a.free)as Rqty, ");
            // A cc share of the gross value is also removed: qty 10, rate 11, disc 0, cc 10 gives
            // 110 - 1100/110 = 100. Free units still count in Rqty but add nothing to RAmount.
            sb.Append(" sum( (a.qty*a.rate)-(a.qty*a.rate*a.disc/100)-(a.qty*rate*cc/(100+CC)) ) as RAmount, ");
            sb.Append("  @userid as userid  ");
            sb.Append(" from Salretu a left join ac_code b on a.pt_code=b.ac_code  ");
            sb.Append(" where ");
            sb.Append(" a.ddate>=@init and a.ddate<=@final ");
            sb.Append(" and a.firm=@firm and a.md_code=@md_code ");
            sb.Append(" AND ( A.SALESTYPE='XD' or a.salestype='ZD' OR A.SALESTYPE='XC' ) ");
            sb.Append("  ");
            sb.Append(" group by a.pt_code,b.particular ");
            sb.Append(" HAVING @type = 'Sector' or @party_type='Credit' ");
            sb.Append("  ");
            sb.Append("    union all ");
            sb.Append("     ");
            sb.Append("  select a.pt_code,b.particular,  ");
            sb.Append("  0 as Sqty,  ");
            sb.Append("  0 as SAmount,  ");
            sb.Append("  0 as sFree,  ");
            sb.Append("  0 as FValue,  ");
            sb.Append("  sum(a.qty+a.free) as Rqty,  ");
            sb.Append("  sum( (a.qty*a.rate)-(a.qty*a.rate*a.disc/100)-(a.qty*rate*cc/(100+CC)) ) as RAmount , ");
            sb.Append("   @userid as userid  ");
            sb.Append("  from Salretu a  ");
            sb.Append("  left join csparty b on a.pt_code=b.code  ");
            sb.Append("  where  ");
            sb.Append("  a.ddate>=@init and a.ddate<=@final  ");
            sb.Append("  and a.firm=@firm and a.md_code=@md_code  ");
            sb.Append("  AND a.salestype in ('YD' )  ");
            sb.Append("  group by a.pt_code, b.particular  ");
            sb.Append("  HAVING  @type = 'Party' and @party_type='Cash' ");
            sb.Append("  ");
            // The table is filled before this point whatever @type is, but only 'Sector' or
            // 'Party' returns a result set; any other value returns none.
            sb.Append(" if @type='Sector' ");
            sb.Append(" begin ");
            // Party codes are mapped to sectors through ac_code. Rows whose pt_code has no ac_code
            // match, such as division ids, land in one group with a null code and sector.
            sb.Append("  select b.sect_code as code, c.sector as particular, sum(sqty) as ssqty, sum(samount) as ssamount, sum(sfree) as ssfree,  ");
            // nQty is sold plus free minus returned: sqty 10, sfree 2, rqty 3 gives 9. net is
            // sales value plus free value minus returned value.
            sb.Append("  sum(fvalue) as ffvalue, sum(rqty) as rrqty, sum(sqty+sfree-rqty) as nQty, sum(ramount) as rramount,  ");
            sb.Append("  sum(samount+fvalue-ramount) as net ");
            sb.Append("   from  ");
            sb.Append("  tprodvssector1 a left join ac_code b  on a.pt_code=b.ac_code left join sector c on b.sect_code=c.sect_code where a.userid=@userid Group by b.sect_code, c.sector  ");
            sb.Append("  order by c.sector ");
            sb.Append("  end ");
            sb.Append("  ");
            sb.Append("  if @type='Party' ");
            sb.Append("  begin ");
            sb.Append("   select pt_code as code, particular, sum(sqty) as ssqty, sum(samount) as ssamount, sum(sfree) as ssfree,  ");
            sb.Append("  sum(fvalue) as ffvalue, sum(rqty) as rrqty, sum(sqty+sfree-rqty) as nQty, sum(ramount) as rramount,  ");
            sb.Append("  sum(samount+fvalue-ramount) as net ");
            sb.Append("   from  ");
            // The Party grouping reads only this user's rows from the shared table.
            sb.Append("  tprodvssector1 where userid=@userid Group by pt_code, particular  ");
            sb.Append("  order by particular  ");
            sb.Append("  end ");
            sb.Append("  end ");

            try
            {

                // Creates the procedure; the SQL inside runs only when sp_StockMISProduct is later
                // called.
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                // Records the outcome: status 1 with "Success" here, or status 0 with the error
                // message in the catch below.
                SharedModify.PostModifyLog("sp_StockMISProduct", 1, "Success", "api/StockMISProduct", 961);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_StockMISProduct", 0, ex.Message, "api/StockMISProduct", 961);
            }
        }

        public void StockMISProductSumSelect()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  ");
            sb.Append("   CREATE proc sp_StockMISProductSum @userid int    ");
            sb.Append("   as    ");
            sb.Append("   begin     ");
            sb.Append("   select sum(sqty) as ssqty, sum(samount) as ssamount, sum(sfree) as ssfree,     ");
            sb.Append("   sum(fvalue) as ffvalue, sum(rqty) as rrqty, sum(sqty+sfree-rqty) as nQty, sum(ramount) as rramount,     ");
            // The expressions match the per-group ones in sp_StockMISProduct, so this row equals
            // the column sums of that procedure's result.
            sb.Append("   sum(samount+fvalue-ramount) as net    from    tprodvssector1 where userid=@userid   ");
            sb.Append("    end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                // Same logging pattern as the other procedure, keyed by this procedure's name and
                // route.
                SharedModify.PostModifyLog("sp_StockMISProductSum", 1, "Success", "api/StockMISProductSum", 961);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_StockMISProductSum", 0, ex.Message, "api/StockMISProductSum", 961);
            }
        }

    }
}
