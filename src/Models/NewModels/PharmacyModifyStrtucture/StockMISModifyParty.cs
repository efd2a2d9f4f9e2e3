/*
 * Installs the database objects behind a per-user report of sales against returns, grouped by
 * company or by product, plus two party-search procedures. DropProc removes the scratch table
 * partyvscomp and the four procedures, and CreateTable and the Create-procedure methods then
 * rebuild them; CREATE raises an error when the object already exists, so the drop step has to run
 * first. Each method builds one SQL text, runs it through DapperHelper.ExecuteSqlStatement, and
 * catches any exception so that a failed step never stops the caller. sp_StockMISParty fills
 * partyvscomp with rows tagged by userid, and sp_StockMISPartySum totals those same rows, so it
 * reflects only the last report run for that user.
 */
#nullable disable
using System;
using System.Linq;
using System.Web;
using Dapper;
using JWT;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture
{
    /// <summary>
    /// Holds no fields, so calls share no state in memory; everything they share lives in the
    /// database table and procedures they create.
    /// </summary>
    public class StockMISModifyParty
    {
        /// <summary>
        /// Drops the table and the procedures one at a time, each inside its own try block, so an
        /// error on one object is written to the console and the remaining drops still run. Unlike
        /// the create methods, nothing here goes to SharedModify.PostModifyLog.
        /// </summary>
        public void DropProc()
        {
            {
                /********************************partyvscomp***************************/
                System.Text.StringBuilder sQLStatement = new System.Text.StringBuilder();
                // The existence test looks only at TABLE_NAME, so it is satisfied by a partyvscomp
                // table in any schema.
                sQLStatement.Append("  IF EXISTS(SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES ");
                sQLStatement.Append("  WHERE TABLE_NAME = 'partyvscomp')");
                sQLStatement.Append(" drop table  partyvscomp ");

                try
                {
                    // The returned value is not used; success is judged only by whether an
                    // exception is thrown.
                    var rows = DapperHelper.ExecuteSqlStatement(sQLStatement.ToString());
                }
                catch (Exception ex)
                {
                    Console.Write("Error info:" + ex.Message);
                }

                // The IF EXISTS guard keeps DROP PROC from raising an error on a database where
                // the procedure was never created.
                sQLStatement.Append(" if exists (select name from sys.procedures ");
                sQLStatement.Append(" where (name like '%" + "sp_ac_code_viewSelectbyreg_no" + "%' ) ");
                sQLStatement.Append(" ) ");
                sQLStatement.Append(" begin ");
                sQLStatement.Append(" drop proc sp_ac_code_viewSelectbyreg_no   ");
                sQLStatement.Append(" end ");
                try
                {
                    var rows = DapperHelper.ExecuteSqlStatement(sQLStatement.ToString());
                }
                catch (Exception ex)
                {
                    Console.Write("Error info:" + ex.Message);
                }

                sQLStatement.Append(" if exists (select name from sys.procedures ");
                sQLStatement.Append(" where (name like '%" + "sp_CspartySelect1" + "%' ) ");
                sQLStatement.Append(" ) ");
                sQLStatement.Append(" begin ");
                sQLStatement.Append(" drop proc sp_CspartySelect1   ");
                sQLStatement.Append(" end ");
                try
                {
                    var rows = DapperHelper.ExecuteSqlStatement(sQLStatement.ToString());
                }
                catch (Exception ex)
                {
                    Console.Write("Error info:" + ex.Message);
                }

                sQLStatement.Append(" if exists (select name from sys.procedures ");
                sQLStatement.Append(" where (name like '%" + "sp_StockMISParty" + "%' ) ");
                sQLStatement.Append(" ) ");
                sQLStatement.Append(" begin ");
                sQLStatement.Append(" drop proc sp_StockMISParty   ");
                sQLStatement.Append(" end ");
                try
                {
                    var rows = DapperHelper.ExecuteSqlStatement(sQLStatement.ToString());
                }
                catch (Exception ex)
                {
                    Console.Write("Error info:" + ex.Message);
                }

                sQLStatement.Append(" if exists (select name from sys.procedures ");
                sQLStatement.Append(" where (name like '%" + "sp_StockMISPartySum" + "%' ) ");
                sQLStatement.Append(" ) ");
                sQLStatement.Append(" begin ");
                sQLStatement.Append(" drop proc sp_StockMISPartySum   ");
                sQLStatement.Append(" end ");
                try
                {
                    var rows = DapperHelper.ExecuteSqlStatement(sQLStatement.ToString());
                }
                catch (Exception ex)
                {
                    Console.Write("Error info:" + ex.Message);
                }

            }

        }

        /// <summary>
        /// Creates the scratch table that sp_StockMISParty writes and that both report procedures
        /// read. It fails if the table already exists, and that error is caught and printed, so
        /// DropProc should run first. Every column allows NULL and there is no key, so a user can
        /// have several rows for the same company or product.
        /// </summary>
        public void CreateTable()
        {
            {

                /********************************partyvscomp***************************/
                System.Text.StringBuilder sQLStatement = new System.Text.StringBuilder();
                sQLStatement.Append(" CREATE TABLE partyvscomp( ");
                // sn is not filled by the INSERT in sp_StockMISParty, so it stays NULL for report
                // rows.
                sQLStatement.Append(" \t[sn] [int] NULL, ");
                sQLStatement.Append(" \t[compcode] [int] NULL, ");
                sQLStatement.Append(" \t[compname] [varchar](100) NULL, ");
                sQLStatement.Append(" \t[md_code] [int] NULL, ");
                sQLStatement.Append(" \t[prodname] [varchar](100) NULL, ");
                // Quantities are int while amounts are float, and the report procedures multiply
                // by 1.00 before dividing so that integer sums are not truncated.
                sQLStatement.Append(" \t[sqty] [int] NULL, ");
                sQLStatement.Append(" \t[samount] [float] NULL, ");
                sQLStatement.Append(" \t[sfree] [int] NULL, ");
                sQLStatement.Append(" \t[fvalue] [float] NULL, ");
                sQLStatement.Append(" \t[rqty] [int] NULL, ");
                sQLStatement.Append(" \t[ramount] [float] NULL, ");
                // disc_pc is also left out of the INSERT, so report rows hold NULL here.
                sQLStatement.Append(" \t[disc_pc] [numeric](12, 2) NULL, ");
                // userid divides the table between callers: the report deletes, inserts and reads
                // only the rows that carry its own @userid.
                sQLStatement.Append(" \t[userid] [int] NULL ");
                sQLStatement.Append(" ); ");
                try
                {
                    var rows = DapperHelper.ExecuteSqlStatement(sQLStatement.ToString());
                }
                catch (Exception ex)
                {
                    Console.Write("Error info:" + ex.Message);
                }


            }

        }






        /// <summary>
        /// Creates sp_ac_code_viewSelectbyreg_no, a name search over ac_code_view. The result is
        /// logged with PostModifyLog: procedure name, a flag of 1 for success or 0 for failure, the
        /// message, a route text and the number 965.
        /// </summary>
        public void CreditPartySelect()
        {
            System.Text.StringBuilder sQLStatement = new System.Text.StringBuilder();
            sQLStatement.Append(" CREATE proc  sp_ac_code_viewSelectbyreg_no @sb_code int,@firm int ,@search varchar(100) ");
            sQLStatement.Append(" as ");
            sQLStatement.Append(" begin ");
            // reg_number shows the pan when it is set and non-zero, and otherwise falls back to
            // reg_no. For example, pan NULL with reg_no 'R12' gives 'R12', while pan 5501 gives
            // '5501'. The trailing * still returns every view column.
            sQLStatement.Append("  select case when ( isnull( a.pan,0))=0 then a.reg_no else CAST( a.pan as varchar) end as reg_number, * from ac_code_view A  where (  debtor= 1 or sb_code=@sb_code ");
            // A row qualifies when it is a debtor, has the requested sb_code, or has billmode 'Y'.
            // Rows with firm 0 are returned for every @firm.
            sQLStatement.Append("  or a.billmode='Y' ) and (firm=0 or firm=@firm ) AND  ");
            // The text is matched as a substring of the particular, reg_no or ac_code columns; a
            // match in any one of them is enough.
            sQLStatement.Append("   (PARTICULAR LIKE '%'+@search+'%' ");
            sQLStatement.Append("  or reg_no like '%'+@search+'%' or ac_code like '%'+@search+'%' ) ");
            sQLStatement.Append("  order by  ");
            sQLStatement.Append("  particular  ");
            sQLStatement.Append("  end ");
            try
            {
                var rows = DapperHelper.ExecuteSqlStatement(sQLStatement.ToString());

                // A success entry is logged only after the CREATE statement returns without an
                // exception.
                SharedModify.PostModifyLog("sp_ac_code_viewSelectbyreg_no", 1, "Success", "api/PartySelect", 965);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ac_code_viewSelectbyreg_no", 0, ex.Message, "api/PartySelect", 965);
            }
        }


        public void CashPartySelect()
        {
            System.Text.StringBuilder sQLStatement = new System.Text.StringBuilder();
            sQLStatement.Append(" CREATE procedure sp_CspartySelect1 @search varchar(100) ");
            sQLStatement.Append(" as ");
            sQLStatement.Append(" begin ");
            // TOP 50 is applied after the ORDER BY, so the procedure returns the first 50 matches
            // in alphabetical order of particular. WITH (NOLOCK) reads without waiting on locks,
            // so it can see uncommitted rows.
            sQLStatement.Append(" select TOP 50 * from CSPARTY  with (nolock)  ");
            sQLStatement.Append("  where ( CODE LIKE  '%'+@search+'%'  OR particular like '%'+@search+'%' or reg_no like  '%'+@search+'%'  ");
            sQLStatement.Append("   or telephone like  '%'+@search+'%' or ref_code like  '%'+@search+'%'  or mobile like  '%'+@search+'%'  ) and status='Active'  ");
            sQLStatement.Append("  order by particular  ");
            sQLStatement.Append(" end ");
            try
            {
                var rows = DapperHelper.ExecuteSqlStatement(sQLStatement.ToString());
                SharedModify.PostModifyLog("sp_CspartySelect1", 1, "Success", "api/CsParty1", 965);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_CspartySelect1", 0, ex.Message, "api/CsParty1", 965);
            }
        }
        public void StockMISPartySelect()
        {
            System.Text.StringBuilder sQLStatement = new System.Text.StringBuilder();
            sQLStatement.Append("  ");
            sQLStatement.Append(" CREATE PROCEDURE sp_StockMISParty ");
            sQLStatement.Append("     @init DATETIME, ");
            sQLStatement.Append("     @final DATETIME, ");
            sQLStatement.Append("     @firm INT, ");
            sQLStatement.Append("     @pt_code INT, ");
            sQLStatement.Append("     @userid INT, ");
            sQLStatement.Append("     @discount BIT, ");
            sQLStatement.Append("     @type VARCHAR(10), ");
            sQLStatement.Append("     @compcode INT, ");
            sQLStatement.Append("     @divid INT, ");
            sQLStatement.Append(" \t@ptype varchar(10) ");
            sQLStatement.Append(" AS ");
            sQLStatement.Append(" BEGIN ");
            // Clears only this user's earlier rows before the rebuild, so runs made at the same
            // time for other userids keep their data.
            sQLStatement.Append("     IF EXISTS (SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'partyvscomp') ");
            sQLStatement.Append("         DELETE FROM partyvscomp WHERE userid = @userid; ");
            sQLStatement.Append("  ");
            // The rows come from three UNION ALL branches: sales from Salrec, then two groups of
            // returns from Salretu that differ in their sale-type codes and amount formula. Each
            // branch fills only one side, either sales or returns, and puts zeros on the other.
            sQLStatement.Append("     INSERT INTO partyvscomp (compcode, compname, md_code, prodname, sqty, samount, sfree, fvalue, rqty, ramount, userid) ");
            sQLStatement.Append("     SELECT ");
            sQLStatement.Append("         b.compcode, ");
            sQLStatement.Append("         d.compname, ");
            // In Company mode md_code and prodname are NULL, so the grouping below collapses to
            // one row per company.
            sQLStatement.Append("         CASE WHEN @type = 'Product' THEN a.md_code END, ");
            sQLStatement.Append("         CASE WHEN @type = 'Product' THEN b.prodname END, ");
            sQLStatement.Append("         SUM(a.qty) AS Sqty, ");
            // Example: qty 10, rate 5, disco 10 gives 50 - 5 = 45 when @discount is 0, and 50 when
            // it is 1. Any other @discount value matches neither WHEN, so SAmount is NULL.
            sQLStatement.Append("         CASE WHEN @discount = 0 THEN SUM((a.qty * a.rate) - (a.qty * a.rate * a.disco / 100)) ");
            sQLStatement.Append("              WHEN @discount = 1 THEN SUM(a.qty * a.rate) END AS SAmount, ");
            // Free goods are counted separately and valued at the line rate. For example, 2 free
            // units at rate 5 give an FValue of 10.
            sQLStatement.Append("         SUM(a.Free) AS sFree, ");
            sQLStatement.Append("         SUM(a.Free * a.rate) AS FValue, ");
            sQLStatement.Append("         0 AS Rqty, ");
            sQLStatement.Append("         0 AS RAmount, ");
            sQLStatement.Append("         @userid AS userid ");
            sQLStatement.Append("     FROM ");
            sQLStatement.Append("         Salrec a ");
            // LEFT JOINs keep sale lines even without a matching drug row; those lines get a NULL
            // compcode and compname.
            sQLStatement.Append("     LEFT JOIN drug b ON a.md_code = b.md_code ");
            sQLStatement.Append("     LEFT JOIN cmplist d ON b.compcode = d.compcode ");
            sQLStatement.Append("     LEFT JOIN sales i ON a.inv_no = i.inv_no ");
            sQLStatement.Append("     LEFT JOIN member e ON i.hospid = e.hospid ");
            sQLStatement.Append("     LEFT JOIN organiz f ON e.orgid = f.orgid ");
            sQLStatement.Append("     LEFT JOIN bedrack g ON i.bedno = g.bedno ");
            sQLStatement.Append("     LEFT JOIN ward h ON g.wardno = h.wardno ");
            sQLStatement.Append("     WHERE ");
            // Both date bounds are inclusive. With DATETIME, a @final set at midnight leaves out
            // rows timestamped later on that day.
            sQLStatement.Append("         a.ddate >= @init ");
            sQLStatement.Append("         AND a.ddate <= @final ");
            sQLStatement.Append("         AND a.firm = @firm ");
            // When the filter is on, a.pt_code must equal @pt_code. When it is off, both sides
            // evaluate to 1 and the test always holds. For example, @type 'Product' with @ptype
            // neither 'Cash' nor 'Credit' gives 1 = 1.
            sQLStatement.Append("           AND case when @type='Company' or @ptype='Cash' or @ptype='Credit' then a.pt_code else 1 end =  ");
            sQLStatement.Append(" \t\tcase when @type='Company' or @ptype='Cash' or @ptype='Credit' then @pt_code else 1 end ");
            sQLStatement.Append("  ");
            sQLStatement.Append("  ");
            sQLStatement.Append("  ");
            // When the party filter is off, both sides are 'ALL' and every row is kept. With the
            // filter on, any row whose sale type maps to nothing is dropped, because the right
            // side is then NULL.
            sQLStatement.Append("      \t and  ( case when @type='Company' or @ptype='Cash' or @ptype='Credit' then a.salestype else 'ALL' end= ");
            // For Credit, or for Company, rows pass when their salestype equals the mapped code
            // 'SR'. For Cash with Product, rows with salestype 'SC' pass. With @type 'Company' the
            // first WHEN applies even when @ptype is 'Cash'.
            sQLStatement.Append(" \t\t case when (@ptype = 'Credit'  or @type='Company') and a.salestype in ('IS','SR') then 'SR'  ");
            sQLStatement.Append(" \t\t    WHEN @ptype = 'Cash' and @type='Product' and a.salestype = 'SC' THEN 'SC' when @type='Company' or @ptype='Cash' or @ptype='Credit' then null else 'ALL' ");
            sQLStatement.Append(" \t\tend  ) ");
            sQLStatement.Append("  ");
            sQLStatement.Append("  ");
            sQLStatement.Append("  ");
            // In Product mode with @compcode 0, b.compcode is compared with itself, which drops
            // rows whose compcode is NULL because NULL = NULL is not true. A nonzero @compcode,
            // such as 12, keeps only b.compcode 12. In Company mode both sides are 1.
            sQLStatement.Append("   AND  CASE WHEN @type = 'Product' THEN b.compcode else 1 END = case when @type='Product' and @compcode=0 then b.compcode  ");
            sQLStatement.Append(" \t\t when  @type='Product' and @compcode<>0 then @compcode else 1 end ");
            // The division filter works the same way: @divid 0 keeps any non-NULL div_id, and a
            // nonzero value must match exactly.
            sQLStatement.Append(" \t\t AND CASE WHEN @type = 'Product' THEN b.div_id else 1 END = case when @type='Product' and @divid=0 then b.div_id ");
            sQLStatement.Append(" \t\t   when  @type='Product' and @divid<>0 then @divid else 1 end ");
            // The GROUP BY repeats the CASE expressions from the SELECT list so that Company mode
            // groups by company alone.
            sQLStatement.Append("     GROUP BY ");
            sQLStatement.Append("         CASE WHEN @type = 'Product' THEN a.md_code END, ");
            sQLStatement.Append("         CASE WHEN @type = 'Product' THEN b.prodname END, ");
            sQLStatement.Append("         b.compcode, ");
            sQLStatement.Append("         d.compname ");
            sQLStatement.Append("  ");
            // UNION ALL keeps sales and return rows for the same product as separate rows. The
            // final SELECT sums them back together by product or company.
            sQLStatement.Append("     UNION ALL ");
            sQLStatement.Append("  ");
            sQLStatement.Append("     SELECT ");
            sQLStatement.Append("         b.compcode, ");
            sQLStatement.Append("         d.compname, ");
            sQLStatement.Append("         CASE WHEN @type = 'Product' THEN a.md_code END, ");
            sQLStatement.Append("         CASE WHEN @type = 'Product' THEN b.prodname END, ");
            sQLStatement.Append("         0 AS Sqty, ");
            sQLStatement.Append("         0 AS SAmount, ");
            sQLStatement.Append("         0 AS sFree, ");
            sQLStatement.Append("         0 AS FValue, ");
            // Returned free units count toward Rqty. For example, qty 3 plus free 1 gives 4.
            sQLStatement.Append("         SUM(a.qty + a.free) AS Rqty, ");
            // Example with @discount 0: qty 3, rate 10, disc 10, free 1 gives 30 - 3 + 10 = 37.
            // With @discount 1 it gives 40. This table's discount column is disc, while the sales
            // branch uses disco.
            sQLStatement.Append("         CASE WHEN @discount = 0 THEN SUM(((a.qty * a.rate) - (a.qty * a.rate * a.disc / 100)) + (a.free * rate)) ");
            sQLStatement.Append("              WHEN @discount = 1 THEN SUM(((a.qty * a.rate) + (a.free * rate))) END AS RAmount, ");
            sQLStatement.Append("         @userid AS userid ");
            sQLStatement.Append("     FROM ");
            sQLStatement.Append("         Salretu a ");
            sQLStatement.Append("     LEFT JOIN drug b ON a.md_code = b.md_code ");
            sQLStatement.Append("     LEFT JOIN cmplist d ON b.compcode = d.compcode ");
            sQLStatement.Append("     LEFT JOIN sales i ON a.inv_no = i.inv_no ");
            sQLStatement.Append("     LEFT JOIN member e ON i.hospid = e.hospid ");
            sQLStatement.Append("     LEFT JOIN organiz f ON e.orgid = f.orgid ");
            sQLStatement.Append("     LEFT JOIN bedrack g ON i.bedno = g.bedno ");
            sQLStatement.Append("     LEFT JOIN ward h ON g.wardno = h.wardno ");
            sQLStatement.Append("     WHERE ");
            sQLStatement.Append("         a.ddate >= @init ");
            sQLStatement.Append("         AND a.ddate <= @final ");
            sQLStatement.Append("  ");
            sQLStatement.Append("  ");
            sQLStatement.Append("         AND a.firm = @firm ");
            sQLStatement.Append("     AND case when @type='Company' or @ptype='Cash' or @ptype='Credit' then a.pt_code else 1 end =  ");
            sQLStatement.Append(" \t\tcase when @type='Company' or @ptype='Cash' or @ptype='Credit' then @pt_code else 1 end ");
            sQLStatement.Append("  ");
            sQLStatement.Append("  ");
            sQLStatement.Append(" AND ( case when @type='Company' or @ptype='Cash' or @ptype='Credit' then a.salestype else 'ALL' end = CASE ");
            // In this branch, Credit or Company keeps rows whose salestype is 'UR', and Cash with
            // Product keeps rows whose salestype is 'VR'.
            sQLStatement.Append("         WHEN( @ptype = 'Credit' or @type='Company' ) AND a.salestype IN ('UR', 'WR', 'IR', 'RC') THEN 'UR' ");
            sQLStatement.Append("         WHEN (@ptype = 'Cash') and @type='Product' AND a.salestype = 'VR' THEN 'VR' ");
            sQLStatement.Append("         WHEN @type='Company' or @ptype='Cash' or @ptype='Credit' THEN NULL ELSE 'ALL' ");
            sQLStatement.Append("     END) ");
            sQLStatement.Append("  ");
            sQLStatement.Append(" AND  CASE WHEN @type = 'Product' THEN b.compcode else 1 END = case when @type='Product' and @compcode=0 then b.compcode  ");
            sQLStatement.Append(" \t\t when  @type='Product' and @compcode<>0 then @compcode else 1 end ");
            sQLStatement.Append(" \t\t AND CASE WHEN @type = 'Product' THEN b.div_id else 1 END = case when @type='Product' and @divid=0 then b.div_id ");
            sQLStatement.Append(" \t\t   when  @type='Product' and @divid<>0 then @divid else 1 end ");
            sQLStatement.Append("     GROUP BY ");
            sQLStatement.Append("         CASE WHEN @type = 'Product' THEN a.md_code END, ");
            sQLStatement.Append("         CASE WHEN @type = 'Product' THEN b.prodname END, ");
            sQLStatement.Append("         b.compcode, ");
            sQLStatement.Append("         d.compname ");
            sQLStatement.Append("  ");
            sQLStatement.Append("     UNION ALL ");
            sQLStatement.Append("  ");
            // A second pass over Salretu picks up a different set of sale-type codes and uses a
            // different amount formula.
            sQLStatement.Append("     SELECT ");
            sQLStatement.Append("         b.compcode, ");
            sQLStatement.Append("         d.compname, ");
            sQLStatement.Append("         CASE WHEN @type = 'Product' THEN a.md_code END, ");
            sQLStatement.Append("         CASE WHEN @type = 'Product' THEN b.prodname END, ");
            sQLStatement.Append("         0 AS Sqty, ");
            sQLStatement.Append("         0 AS SAmount, ");
            sQLStatement.Append("         0 AS sFree, ");
            sQLStatement.Append("         0 AS FValue, ");
            sQLStatement.Append("         SUM(a.qty + a.free) AS Rqty, ");
            // The amount also deducts the cc share already inside the rate. Example: qty 2, rate
            // 110, disc 0, cc 10 gives 220 - 0 - 220*10/110 = 200. Free units add to Rqty here but
            // add nothing to RAmount.
            sQLStatement.Append("         CASE WHEN @discount = 0 THEN SUM((a.qty * a.rate) - (a.qty * a.rate * a.disc / 100) - (a.qty * rate * cc / (100 + CC))) ");
            sQLStatement.Append("              WHEN @discount = 1 THEN SUM((a.qty * a.rate) - (a.qty * rate * cc / (100 + CC))) END AS RAmount, ");
            sQLStatement.Append("         @userid AS userid ");
            sQLStatement.Append("     FROM ");
            sQLStatement.Append("         Salretu a ");
            sQLStatement.Append("  ");
            sQLStatement.Append("  ");
            sQLStatement.Append("     LEFT JOIN drug b ON a.md_code = b.md_code ");
            sQLStatement.Append("     LEFT JOIN cmplist d ON b.compcode = d.compcode ");
            sQLStatement.Append("     LEFT JOIN sales i ON a.inv_no = i.inv_no ");
            sQLStatement.Append("     LEFT JOIN member e ON i.hospid = e.hospid ");
            sQLStatement.Append("     LEFT JOIN organiz f ON e.orgid = f.orgid ");
            sQLStatement.Append("     LEFT JOIN bedrack g ON i.bedno = g.bedno ");
            sQLStatement.Append("     LEFT JOIN ward h ON g.wardno = h.wardno ");
            sQLStatement.Append("     WHERE ");
            sQLStatement.Append("         a.ddate >= @init ");
            sQLStatement.Append("         AND a.ddate <= @final ");
            sQLStatement.Append("         AND a.firm = @firm ");
            sQLStatement.Append("         AND case when @type='Company' or @ptype='Cash' or @ptype='Credit' then a.pt_code else 1 end =  ");
            sQLStatement.Append(" \t\tcase when @type='Company' or @ptype='Cash' or @ptype='Credit' then @pt_code else 1 end ");
            sQLStatement.Append("         ");
            sQLStatement.Append(" \t    ");
            sQLStatement.Append(" \t    AND ( case when @type='Company' or @ptype='Cash' or @ptype='Credit' then a.salestype else 'ALL' end = CASE ");
            // Credit or Company keeps rows whose salestype is 'XD', and Cash with Product keeps
            // rows whose salestype is 'YD'.
            sQLStatement.Append("         WHEN (@ptype = 'Credit' or @type='Company' ) AND a.salestype IN ('XD', 'ZD', 'XC') THEN 'XD' ");
            sQLStatement.Append("         WHEN (@ptype = 'Cash') and @type='Product' AND a.salestype = 'YD' THEN 'YD' ");
            sQLStatement.Append("         WHEN @type='Company' or @ptype='Cash' or @ptype='Credit' THEN NULL ELSE 'ALL' ");
            sQLStatement.Append("     END) ");
            sQLStatement.Append("  ");
            sQLStatement.Append(" AND  CASE WHEN @type = 'Product' THEN b.compcode else 1 END = case when @type='Product' and @compcode=0 then b.compcode  ");
            sQLStatement.Append(" \t\t when  @type='Product' and @compcode<>0 then @compcode else 1 end ");
            sQLStatement.Append(" \t\t AND CASE WHEN @type = 'Product' THEN b.div_id else 1 END = case when @type='Product' and @divid=0 then b.div_id ");
            sQLStatement.Append(" \t\t   when  @type='Product' and @divid<>0 then @divid else 1 end ");
            sQLStatement.Append("     GROUP BY ");
            sQLStatement.Append("         CASE WHEN @type = 'Product' THEN a.md_code END, ");
            sQLStatement.Append("         CASE WHEN @type = 'Product' THEN b.prodname END, ");
            sQLStatement.Append("         b.compcode, ");
            sQLStatement.Append("         d.compname ");
            sQLStatement.Append("  ");
            // Company output has one row per company. It carries amounts only, and its quantity
            // columns are fixed at 0. net = samount + fvalue - ramount, so 500 + 50 - 80 = 470.
            // The column list matches the Product output so that the caller reads the same shape
            // either way. If @type is neither value, the table is still filled but no result set
            // is returned.
            sQLStatement.Append("      IF @type = 'Company' ");
            sQLStatement.Append("     BEGIN ");
            sQLStatement.Append("  ");
            sQLStatement.Append("         SELECT ");
            sQLStatement.Append("             compcode, ");
            sQLStatement.Append("             compname, ");
            sQLStatement.Append(" \t\t\tnull as md_code, ");
            sQLStatement.Append("             null as prodname, ");
            sQLStatement.Append(" \t\t\t0 as ssqty, ");
            sQLStatement.Append("             SUM(samount) AS ssamount, ");
            sQLStatement.Append(" \t\t\t0 as ssfree, ");
            sQLStatement.Append("             SUM(fvalue) AS ffvalue, ");
            sQLStatement.Append(" \t\t\t0 AS rrqty, ");
            sQLStatement.Append(" \t\t\t0 AS nQty, ");
            sQLStatement.Append("             SUM(ramount) AS rramount, ");
            sQLStatement.Append("             SUM(samount + fvalue - ramount) AS net, ");
            sQLStatement.Append(" \t\t\t0 AS Retu_Per, ");
            sQLStatement.Append("             userid ");
            sQLStatement.Append("         FROM ");
            sQLStatement.Append("             partyvscomp ");
            sQLStatement.Append("         WHERE ");
            sQLStatement.Append("             userid = @userid ");
            sQLStatement.Append("         GROUP BY ");
            sQLStatement.Append("             compcode, ");
            sQLStatement.Append("             compname, ");
            sQLStatement.Append("             userid; ");
            sQLStatement.Append("     END; ");
            sQLStatement.Append("  ");
            // Product output is split by HAVING into products with some sold or free quantity and
            // products with none. The second half gets Retu_Per 0.00, so the percentage never
            // divides by a zero or negative total.
            sQLStatement.Append("     IF @type = 'Product' ");
            sQLStatement.Append("     BEGIN ");
            sQLStatement.Append("         SELECT ");
            sQLStatement.Append("             compcode, ");
            sQLStatement.Append("             compname, ");
            sQLStatement.Append("             md_code, ");
            sQLStatement.Append("             prodname, ");
            sQLStatement.Append("             SUM(sqty) * 1.00 AS ssqty, ");
            sQLStatement.Append("             SUM(samount) * 1.00 AS ssamount, ");
            sQLStatement.Append("             SUM(sfree) * 1.00 AS ssfree, ");
            sQLStatement.Append("             SUM(fvalue) * 1.00 AS ffvalue, ");
            sQLStatement.Append("             SUM(rqty) * 1.00 AS rrqty, ");
            sQLStatement.Append("             SUM(sqty + sfree - rqty) * 1.00 AS nQty, ");
            sQLStatement.Append("             SUM(ramount) * 1.00 AS rramount, ");
            sQLStatement.Append("             SUM(samount + fvalue - ramount) * 1.00 AS net, ");
            // The * 1.00 makes the division decimal. Example: rqty 5 with sqty 40 and sfree 10
            // gives 5/50*100 = 10.00. Plain integer division would give 0.
            sQLStatement.Append("             ((SUM(rqty) * 1.00 / SUM(sqty + sfree)) * 100) * 1.00 AS Retu_Per,userid ");
            sQLStatement.Append("         FROM ");
            sQLStatement.Append("             partyvscomp ");
            sQLStatement.Append("         WHERE ");
            sQLStatement.Append("             userid = @userid ");
            sQLStatement.Append("    GROUP BY ");
            sQLStatement.Append("             md_code, ");
            sQLStatement.Append("             prodname, ");
            sQLStatement.Append("             compcode, ");
            sQLStatement.Append("             compname, ");
            sQLStatement.Append(" \t\t\tuserid ");
            sQLStatement.Append("         HAVING ");
            sQLStatement.Append("             SUM(sqty + sfree) > 0 ");
            sQLStatement.Append("  ");
            sQLStatement.Append("         UNION ALL ");
            sQLStatement.Append("  ");
            sQLStatement.Append("         SELECT ");
            sQLStatement.Append("             compcode, ");
            sQLStatement.Append("             compname, ");
            sQLStatement.Append("             md_code, ");
            sQLStatement.Append("             prodname, ");
            sQLStatement.Append("             SUM(sqty) * 1.00 AS ssqty, ");
            sQLStatement.Append("             SUM(samount) * 1.00 AS ssamount, ");
            sQLStatement.Append("             SUM(sfree) * 1.00 AS ssfree, ");
            sQLStatement.Append("             SUM(fvalue) * 1.00 AS ffvalue, ");
            sQLStatement.Append("             SUM(rqty) * 1.00 AS rrqty, ");
            // nQty is the net quantity: sold plus free minus returned, so 40 + 10 - 5 = 45.
            sQLStatement.Append("             SUM(sqty + sfree - rqty) * 1.00 AS nQty, ");
            sQLStatement.Append("             SUM(ramount) * 1.00 AS rramount, ");
            sQLStatement.Append("             SUM(samount + fvalue - ramount) * 1.00 AS net, ");
            sQLStatement.Append("             0.00 AS Retu_Per,userid ");
            sQLStatement.Append("         FROM ");
            sQLStatement.Append("             partyvscomp ");
            sQLStatement.Append("         WHERE ");
            sQLStatement.Append("             userid = @userid ");
            sQLStatement.Append("         GROUP BY ");
            sQLStatement.Append("             md_code, ");
            sQLStatement.Append("             prodname, ");
            sQLStatement.Append("             compcode, ");
            sQLStatement.Append("             compname, ");
            sQLStatement.Append(" \t\t\tuserid ");
            sQLStatement.Append("         HAVING ");
            sQLStatement.Append("             SUM(sqty + sfree) <= 0 ");
            // This ORDER BY sorts the whole UNION result, so both halves come out together,
            // ordered by compname and then prodname.
            sQLStatement.Append("         ORDER BY ");
            sQLStatement.Append("             compname, ");
            sQLStatement.Append("             prodname; ");
            sQLStatement.Append("     END; ");
            sQLStatement.Append(" END; ");
            sQLStatement.Append("  ");

            try
            {
                // CREATE PROCEDURE fails if the procedure already exists. The error is then logged
                // with flag 0 and the SQL Server message.
                var rows = DapperHelper.ExecuteSqlStatement(sQLStatement.ToString());
                SharedModify.PostModifyLog("sp_StockMISParty", 1, "Success", "api/StockMISPartyGet", 965);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_StockMISParty", 0, ex.Message, "api/StockMISPartyGet", 965);
            }
        }



        public void StockMISPartySum()
        {
            System.Text.StringBuilder sQLStatement = new System.Text.StringBuilder();
            sQLStatement.Append("  ");
            sQLStatement.Append("  CREATE proc sp_StockMISPartySum @userid int ");
            sQLStatement.Append("  as ");
            sQLStatement.Append("  begin ");
            sQLStatement.Append("    select sum(sqty) as ssqty, sum(samount) as ssamount, sum(sfree) as ssfree,  ");
            // The totals are taken from the stored rows, not from the report output. After a
            // Company run they still include real quantities, even though that report showed its
            // quantity columns as 0.
            sQLStatement.Append("  sum(fvalue) as ffvalue, sum(rqty) as rrqty, sum(sqty+sfree-rqty) as nQty, sum(ramount) as rramount,  ");
            // When the user has no rows, the aggregate still returns a single row, with every
            // total NULL.
            sQLStatement.Append("  sum(samount+fvalue-ramount) as net  from partyvscomp where userid=@userid ");
            sQLStatement.Append("  ");
            sQLStatement.Append(" end ");

            try
            {
                var rows = DapperHelper.ExecuteSqlStatement(sQLStatement.ToString());
                // Success and failure are logged under this procedure's own name and route, with
                // the same trailing 965 as the other create methods.
                SharedModify.PostModifyLog("sp_StockMISPartySum", 1, "Success", "api/StockMISPartyGetSum", 965);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_StockMISPartySum", 0, ex.Message, "api/StockMISPartyGetSum", 965);
            }
        }
    }
}
