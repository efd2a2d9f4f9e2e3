/*
 * Installs the SQL Server objects behind purchase entry: a staging table for invoice lines, extra
 * ledger columns, and stored procedures that stage, edit, post and report purchases. Each method
 * builds one T-SQL statement, runs it through DapperHelper.ExecuteSqlStatement and catches any
 * exception, printing its message, so one failed step never stops the caller. DropProc has to run
 * before the procedure methods, because they issue plain CREATE statements. At run time, lines are
 * staged in tpurchdet per user, login and session, invoice amounts are spread onto them, and
 * sp_PurchaseInsertAllFromtpurchdet copies them into the stock tables and posts a voucher through
 * sp_LEDGER_Insert.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment.PurchaseSection
{
    /// <summary>
    /// Holds no fields. The methods share nothing but the database, can be called in any number,
    /// and report failures only through the console and, for the procedures, through
    /// SharedModify.PostModifyLog.
    /// </summary>
    public class PurchaseEntryModify
    {
        /// <summary>
        /// Drops the thirteen procedures that the methods below create, each in its own try block
        /// so that a failure on one still lets the rest run. Running it first lets those methods
        /// reinstall their procedures, since a CREATE fails when a procedure of that name already
        /// exists.
        /// </summary>
        public void DropProc()
        {
            // One builder serves every statement in this method, so each later statement starts
            // with str.Clear().
            StringBuilder str = new StringBuilder();
            // The existence check uses LIKE with wildcards on both sides, so it also matches any
            // procedure whose name merely contains this text. If only such a longer name exists,
            // the exact-name DROP raises an error, which the catch below prints.
            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_GetOldBatch%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc sp_GetOldBatch   ");
            str.Append(" end ");
            try
            {
               

                // When no matching procedure exists, the IF body is skipped and the statement
                // completes without changing anything.
                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                // The error is printed and not rethrown, so the next drop still runs.
                Console.Write("Error info:" + ex.Message);

            }


            // Without this Clear, the next statement would be appended to the previous one and the
            // earlier drop would run again in the same batch.
            str.Clear();
            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_tPurchDetInsert%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc sp_tPurchDetInsert   ");
            str.Append(" end ");
            try
            {
               

                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }


            str.Clear();
            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_tPurchdetUpdate%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc sp_tPurchdetUpdate   ");
            str.Append(" end ");
            try
            {

                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }


            str.Clear();
            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_tPurchdetSelectByUserid%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc sp_tPurchdetSelectByUserid   ");
            str.Append(" end ");
            try
            {


                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }

            str.Clear();
            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_PurchaseInsertAllFromtpurchdet%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc sp_PurchaseInsertAllFromtpurchdet   ");
            str.Append(" end ");
            try
            {


                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }


            // sp_tPurchDetEdit calls sp_tPurchDetInsert by name; both are dropped here and each is
            // recreated by its own method.
            str.Clear();
            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_tPurchDetEdit%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc sp_tPurchDetEdit   ");
            str.Append(" end ");
            try
            {


                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }

            str.Clear();
            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_tPurchdetDeletebysn%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc sp_tPurchdetDeletebysn   ");
            str.Append(" end ");
            try
            {


                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }



            str.Clear();
            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_DeleteAllFromtPurchdet%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc sp_DeleteAllFromtPurchdet   ");
            str.Append(" end ");
            try
            {


                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }

            // sp_PurchaseInsertAllFromtpurchdet calls sp_LEDGER_Insert for every posting, so
            // posting fails at run time until LedgerPost has recreated it.
            str.Clear();
            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_LEDGER_Insert%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc sp_LEDGER_Insert   ");
            str.Append(" end ");
            try
            {
                

                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }

            str.Clear();
            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_GeneralLedgerReport%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc sp_GeneralLedgerReport   ");
            str.Append(" end ");
            try
            {
               

                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }


            str.Clear();
            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_SelectPartyByAc_Code%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc sp_SelectPartyByAc_Code   ");
            str.Append(" end ");
            try
            {


                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }

            str.Clear();
            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_ac_code_tds_code_Select%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc sp_ac_code_tds_code_Select   ");
            str.Append(" end ");
            try
            {
               

                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }

            str.Clear();
            str.Append(" if exists (select name from sys.procedures ");
            str.Append(" where (name like '%sp_PurchaseEntryReport%' ) ");
            str.Append(" ) ");
            str.Append(" begin ");
            str.Append(" drop proc sp_PurchaseEntryReport   ");
            str.Append(" end ");
            try
            {
                

                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }


        }
        /// <summary>
        /// Creates tpurchdet, the table where each user, login and session keeps purchase lines
        /// before posting. Plain columns hold line values. vatable_, pc_ and calculate_cprice are
        /// computed columns, evaluated from the row whenever it is read, so dbo.fn_config and
        /// dbo.safeDivide must exist when the table is created. If the table already exists, CREATE
        /// TABLE fails and the error is only printed.
        /// </summary>
        public void CreatetPurchdet()
        {
          
            StringBuilder str = new StringBuilder();
            // sn has no identity or key here; sp_tPurchDetInsert assigns it.
            str.Append(" CREATE TABLE tpurchdet (sn integer,  md_code integer, particular varchar(100), pack varchar(20), batch varchar(10), expiry datetime, qty float, free float,  ");
            str.Append("  i_price float, c_price float, s_price float, mrp float, excise float, ic_price float, cc float, vat float, disc float, discamt float,  ");
            str.Append("  cccharge float, ccfree float, onminq int, bonus int, onminl int, lotbonus int, qty_limit int, margin float, cc1 float, margin2 float, wsunit int, store int , Old_I_price FLOAT,  ");
            str.Append("  Old_C_price FLOAT, Old_S_price FLOAT, Old_MRP float, MRP_IC_NC varchar(1), barcode varchar(12), t_price numeric(12,2), tran_id int, scheme numeric(12,2), tax_rate numeric(16,4), true_c_price numeric(16,4),  ");
            str.Append("  prev_i_price float, prev_s_price float,  prev_mrp float, prev_free float, prev_disc float, prev_inv_no varchar(11), order_qty int, vat_Free bit  ");
            str.Append("  ,  ");
            // vatable_ copies the VATABLE configuration value into every row as up to three
            // characters.
            str.Append("  vatable_  AS CAST(  ( dbo.fn_config( 'VATABLE') ) AS VARCHAR(3)) ,   ");
            // pc_ is this line's share of the invoice value: qty*i_price divided by purch_amount_,
            // forced to 0 when qty or i_price is 0. Example: qty 10 at i_price 50 with
            // purch_amount_ 2000 gives 0.25.
            str.Append("  pc_ as CAST ( CASE WHEN QTY=0 OR I_PRICE=0 THEN 0 ELSE dbo.safeDivide( (qty*i_price), purch_amount_ ) END AS NUMERIC(16,4)) ,  ");
            // These trailing-underscore columns hold invoice-level amounts that sp_tPurchdetUpdate
            // copies onto every line. discount_ has no default, so it stays NULL on an inserted
            // row until that update sets it. freight_ is not among the columns the update sets, so
            // it keeps its default of 0.
            str.Append("  purch_amount_ numeric(12,2) default 0, extra_ numeric(12,2) default 0, rd_ numeric(12,2) default 0, discount_ numeric(12,2), freight_ numeric(12,2) default 0,  ");
            str.Append("  vat_adjust_ numeric(12,2) default 0, vat_free_ numeric(12,2) default 0, adjust_ numeric(12,2) default 0,  ");
            // cc_inc decides whether the cc1 charge on the paid quantity enters calculate_cprice.
            // The cc1 charge on free goods is added either way. xchange defaults to 1, but
            // sp_tPurchDetInsert always writes its @xchange argument.
            str.Append("  cc_inc int, xchange numeric(12,2) default 1 ,  ");
            // calculate_cprice is the landed cost per unit. It takes the line value, adds the cc1
            // charges, subtracts the line's pro-rata share of extra_, rd_ and discount_ and its
            // own disc, then adds the shares of freight_, vat_adjust_, vat_free_ and adjust_. VAT
            // is added when VATABLE is 'NO'. The result is multiplied by xchange and divided by
            // (qty+free)*wsunit. Example: qty 10, free 2, i_price 50, wsunit 1, xchange 1,
            // discount_ 200, purch_amount_ 2000, other amounts 0 and VATABLE not 'NO' gives (500 -
            // 200*0.25)/12 = 37.5.
            str.Append("  calculate_cprice as  ");
            str.Append("  case when ( qty=0 or i_price=0 ) then 0 else xchange * ((  ");
            str.Append("    (qty*i_price)  ");
            str.Append("  + case when cc_inc=0 then 0 else (qty*i_price* cc1/100) end  ");
            str.Append("  + (free*i_price* cc1/100)  ");
            str.Append("  - ( extra_*( dbo.safeDivide( (qty*i_price), purch_amount_ )) )   ");
            str.Append("  - ( rd_*( dbo.safeDivide( (qty*i_price), purch_amount_ )) )  ");
            // The line discount is taken on i_price with the cc percentage backed out,
            // i_price*100/(100+cc). Example: with cc 0 and disc 10, qty 10 at 50 takes off 50.
            str.Append("  - (  qty* ((I_PRICE/(100+cc))*100)*disc/100  )  ");
            str.Append("  -  ( discount_*( dbo.safeDivide( (qty*i_price), purch_amount_ )) ) + ( freight_*( dbo.safeDivide( (qty*i_price), purch_amount_ )) )  ");
            // VAT enters only when VATABLE is 'NO'. It is charged on the line value, plus the cc1
            // charges on both qty and free regardless of cc_inc, minus the line discount and the
            // discount_ share. The extra_, rd_ and freight_ shares are not part of its base.
            str.Append("  + ( case when dbo.fn_config( 'VATABLE')='NO' THEN  ");
            str.Append("  ( ( (qty*i_price) + ( qty*i_price*cc1/100 )+ ( free*i_price*cc1/100 ) -  (  qty* ((I_PRICE/(100+cc))*100)*disc/100  ) - (discount_*( dbo.safeDivide( (qty*i_price), purch_amount_ ))) ) * VAT/100 ) ELSE 0 END  ");
            str.Append("  + ( vat_adjust_*( dbo.safeDivide( (qty*i_price), purch_amount_ )) )  ");
            str.Append("  + ( vat_free_*( dbo.safeDivide( (qty*i_price), purch_amount_ )) )  ");
            str.Append("  )  ");
            str.Append("  + (adjust_*( dbo.safeDivide( (qty*i_price), purch_amount_ )) )  ");
            str.Append("  )  ");
            // login_id, session_id and userid together say whose staging rows these are. The
            // select, edit, bulk-delete and posting procedures below filter on all three, while
            // sp_tPurchdetDeletebysn matches sn alone.
            str.Append("  /( (qty+free)*wsunit) ) end  ,login_id int ,session_id int,userid int ");
            str.Append("   ) ");
            str.Append("  ");


            try
            {


                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                // Table and column changes write no modify-log entry; a failure here is only
                // printed.
                Console.Write("Error info:" + ex.Message);

            }
        }
        /// <summary>
        /// Adds fc_debit and fc_credit to ledger. sp_GeneralLedgerReport reads them through isnull,
        /// so older rows without values count as 0. Adding a column that already exists fails; the
        /// error is printed and the table is left as it is, so repeated calls change nothing.
        /// </summary>
        public void AlterLedger()
        {
            StringBuilder str = new StringBuilder();
            str.Append(" alter table ledger  ");
            str.Append(" add fc_debit numeric(12,2), ");
            str.Append(" fc_credit numeric(12,2) ");

            try
            {


                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }
        }
        /// <summary>
        /// Adds fc_balance to op_bal. sp_GeneralLedgerReport splits its sign into FC_Debit and
        /// FC_Credit for the opening row.
        /// </summary>
        public void AlterOpbal()
        {
            StringBuilder str = new StringBuilder();
            str.Append(" alter table op_bal  ");
            str.Append(" add fc_balance numeric(16,4)");
            try
            {


                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }
        }
        /// <summary>
        /// Adds subledger to the report's first work table. The C# \t escape puts a tab between the
        /// column name and its type, and T-SQL reads the tab as whitespace.
        /// </summary>
        public void Altertemp_GeneralLedger()
        {
            StringBuilder str = new StringBuilder();
            str.Append(" alter table temp_GeneralLedger  ");
            str.Append(" add subledger\tvarchar(250) ");
            try
            {


                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }
        }
        /// <summary>
        /// Adds the same subledger column to the second work table, which sp_GeneralLedgerReport
        /// fills from the first.
        /// </summary>
        public void Altertemp_GeneralReportLedger()
        {
            StringBuilder str = new StringBuilder();
            str.Append(" alter table temp_GeneralReportLedger  ");
            str.Append(" add subledger\tvarchar(250) ");
            try
            {
               

                DapperHelper.ExecuteSqlStatement(str.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }
        }
        /// <summary>
        /// Creates sp_GetOldBatch, which lists every purchase row from purcdet and every purchase
        /// return row from pretdet for one md_code. Each row is tagged 'Purch' or 'Purch Ret.' and
        /// the list runs newest ddate first. Left joins keep rows that have no calendar or ac_code
        /// match, leaving bs_date or particular NULL.
        /// </summary>
        public void GetOldBatch()
        {
            StringBuilder str= new StringBuilder();
            str.Append(" CREATE proc sp_GetOldBatch @md_code int    ");
            str.Append("  as   ");
            str.Append("  begin   ");
            // Both halves cast qty and free to float, so the combined columns come out as float
            // whatever the source types are.
            str.Append("  select b.bs_date, c.particular, a.ddate, a.inv_no, cast( a.qty as float) as qty, cast( a.free as float) as free, a.batch, a.exp_date, a.i_price, a.c_price, a.s_price, a.mrp,    ");
            str.Append("   a.disc, 'Purch' as type   from purcdet a left join calendar b on a.ddate=b.ad_date left join ac_code c on a.pt_code=c.ac_code    ");
            str.Append("  where    ");
            str.Append("  a.md_code=@md_code   ");
            str.Append("  union all    ");
            str.Append("  select b.bs_date, c.particular, a.ddate, a.inv_no, cast( a.qty as float) as qty, cast( a.free as float) as free, a.batch, a.exp_date, a.i_price, a.c_price, a.s_price, a.mrp ,    ");
            str.Append("  a.disc, 'Purch Ret.' as type  from pretdet a left join calendar b on a.ddate=b.ad_date  left join ac_code c on a.pt_code=c.ac_code     ");
            str.Append("  where    ");
            str.Append("  a.md_code=@md_code   ");
            // This ORDER BY sorts the combined rows of both halves, not only the return rows.
            str.Append("  ORDER BY A.DDATE DESC    ");
            str.Append("  end ");

            try
            {
                

                DapperHelper.ExecuteSqlStatement(str.ToString());
                // The success entry is written only when the CREATE succeeded; otherwise the catch
                // logs status 0 with the SQL error text.
                SharedModify.PostModifyLog("sp_GetOldBatch", 1, "Success", "api/GetOldBatch", 781);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_GetOldBatch", 0, ex.Message, "api/GetOldBatch", 781);

            }
        }
        /// <summary>
        /// Creates sp_tPurchDetInsert. In one transaction it adds a staging line and overwrites the
        /// drug row for the same md_code with the line's prices and the other listed fields. The
        /// drug master therefore shows the latest entered values even before the invoice is posted.
        /// </summary>
        public void tPurchDetInsert()
        {
          
            StringBuilder str = new StringBuilder();
            str.Append(" CREATE procedure sp_tPurchDetInsert(   ");
            str.Append(" @sn int,   ");
            str.Append(" @userid int,   ");
            str.Append(" @md_code int,   ");
            str.Append(" @particular varchar(100),    ");
            str.Append(" @pack varchar(20),    ");
            str.Append(" @batch varchar(10),    ");
            str.Append(" @expiry datetime,    ");
            str.Append(" @qty float,   ");
            str.Append(" @free float,    ");
            str.Append(" @i_price float,   ");
            str.Append(" @c_price float,    ");
            str.Append(" @s_price float,    ");
            str.Append(" @mrp float,    ");
            str.Append(" @excise float,   ");
            str.Append(" @ic_price float ,   ");
            str.Append(" @cc float,   ");
            str.Append(" @vat float,   ");
            str.Append(" @disc float,   ");
            str.Append(" @disc_amt float,   ");
            str.Append(" @cccharge float,    ");
            str.Append(" @ccFree float,   ");
            str.Append(" @onminq int,    ");
            str.Append(" @bonus int,    ");
            str.Append(" @onminl int,    ");
            str.Append(" @lotbonus int,   ");
            str.Append(" @qty_limit int,    ");
            str.Append(" @margin float,   ");
            str.Append(" @cc1 float,    ");
            str.Append(" @margin2 float,    ");
            str.Append(" @wsunit int,    ");
            str.Append(" @store int,    ");
            str.Append(" @Old_I_price int,   ");
            str.Append(" @Old_C_price float,    ");
            str.Append(" @Old_S_price float,   ");
            str.Append(" @Old_MRP float,    ");
            str.Append(" @Mrp_IC_NC varchar(1),    ");
            str.Append(" @barcode varchar(12),    ");
            str.Append(" @t_price numeric(12,2),    ");
            str.Append(" @scheme numeric(12,2),   ");
            str.Append(" @true_c_price numeric(16,4) ,   ");
            str.Append(" @prev_i_price float,   ");
            str.Append(" @prev_s_price float,   ");
            str.Append(" @prev_mrp float,    ");
            str.Append(" @prev_free float,    ");
            str.Append(" @prev_disc float,    ");
            str.Append(" @prev_inv_no varchar(11),   ");
            str.Append(" @order_qty int,    ");
            str.Append(" @xchange numeric(12,2) ,   ");
            str.Append(" @vat_Free bit,   ");
            // @custom and @t_price_ic are not stored in tpurchdet; they only feed the drug update
            // below.
            str.Append(" @custom float,   ");
            str.Append(" @t_price_ic numeric(12,2),   ");
            str.Append(" @login_id int ,@session_id INT    ");
            str.Append(" )   ");
            str.Append(" as   ");
            str.Append(" begin    ");
            str.Append(" begin try       ");
            str.Append("               begin transaction      ");
            // sn becomes one more than the highest sn in the whole table, across all users and
            // sessions, and isnull turns the empty-table NULL into 1. Example: existing rows 1 to
            // 7 give 8.
            str.Append(" declare @max_sn int   ");
            str.Append(" select @max_sn=max(sn)+1 from tpurchdet   ");
            str.Append(" set @max_sn=isnull(@max_sn,1)   ");
            str.Append("    ");
            str.Append("    ");
            str.Append("    ");
            str.Append(" insert into tpurchdet( sn,userid, md_code, particular, pack, batch, expiry, qty, free, i_price, c_price, s_price, mrp,    ");
            str.Append(" excise, ic_price, cc, vat, disc, discamt, cccharge, ccFree, onminq, bonus, onminl, lotbonus, qty_limit, margin, cc1, margin2, wsunit, store, Old_I_price,    ");
            str.Append(" Old_C_price, Old_S_price, Old_MRP, Mrp_IC_NC , barcode, t_price, scheme, true_c_price,    ");
            str.Append(" prev_i_price, prev_s_price, prev_mrp, prev_free, prev_disc, prev_inv_no, order_qty, xchange, vat_Free,login_id  ,session_id   )   ");
            str.Append(" values   ");
            str.Append(" (  @max_sn,@userid, @md_code, @particular, @pack, @batch, @expiry, @qty, @free, @i_price, @c_price, @s_price, @mrp,    ");
            str.Append("         @excise, @ic_price, @cc, @vat, @disc, @disc_amt, @cccharge, @ccFree, @onminq, @bonus, @onminl, @lotbonus, @qty_limit, @margin, @cc1, @margin2, @wsunit,    ");
            str.Append("         @store, @Old_I_price, @Old_C_price, @Old_S_price, @Old_MRP, @Mrp_IC_NC, @barcode, @t_price, @scheme, @true_c_price, @prev_i_price,    ");
            str.Append("   @prev_s_price, @prev_mrp, @prev_free, @prev_disc, @prev_inv_no, @order_qty, @xchange, @vat_Free, @login_id ,@session_id  )   ");
            str.Append("    ");
            // The drug update matches md_code only. If no drug row has that code, the update
            // touches nothing and the staging insert still commits.
            str.Append("  Update drug set    ");
            str.Append(" wsunit= @wsunit,   ");
            str.Append(" i_price= @i_price,   ");
            str.Append(" c_price= @c_price,   ");
            str.Append(" s_price= @s_price,   ");
            str.Append(" t_price= @t_price,   ");
            str.Append(" mrp= @mrp,   ");
            str.Append(" excise= @excise,   ");
            str.Append(" disc= @disc,   ");
            str.Append(" ic_price= @ic_price,   ");
            str.Append(" onminq= @onminq,   ");
            str.Append(" bonus= @bonus,   ");
            str.Append(" onminl= @onminl,   ");
            str.Append(" lotbonus= @lotbonus,   ");
            str.Append(" qty_limit= @qty_limit,   ");
            str.Append(" margin= @margin,   ");
            str.Append(" margin2= @margin2,   ");
            str.Append(" custom= @custom,   ");
            str.Append(" mrp_ic_nc= @mrp_ic_nc,   ");
            str.Append(" t_price_ic= @t_price_ic   ");
            str.Append("  where md_code=@md_code   ");
            str.Append("     ");
            // The commit is reached only when both the insert and the drug update succeed; an
            // error in either jumps to the catch.
            str.Append("   commit transaction       ");
            str.Append("               end try       ");
            str.Append("               begin catch       ");
            str.Append("               declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            str.Append("               select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()       ");
            // The catch re-raises the original message at severity 16, so the caller sees an
            // error, and then rolls back, so neither the staging row nor the drug change remains.
            str.Append("               raiserror(@err_msg,16,1)       ");
            str.Append("               rollback transaction       ");
            str.Append("               end catch     ");
            str.Append(" end   ");
            try
            {
              

                DapperHelper.ExecuteSqlStatement(str.ToString());
                SharedModify.PostModifyLog("sp_tPurchDetInsert", 1, "Success", "api/tPurchDetInsert", 781);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_tPurchDetInsert", 0, ex.Message, "api/tPurchDetInsert", 781);

            }
        }
        /// <summary>
        /// Creates sp_tPurchdetUpdate, which writes the invoice-level extra, rd, discount, VAT
        /// adjustment, VAT-free, adjustment and cc_inc values onto every staging line of one user,
        /// login and session. It also sets purch_amount_, the divisor of every pro-rata share, to
        /// the subquery's sum of qty*i_price. pc_ and calculate_cprice read these columns, so the
        /// update has to run after the lines are entered for those values to reflect the invoice.
        /// </summary>
        public void tPurchDetUpdate()
        {
            

            StringBuilder str = new StringBuilder();

            str.Append("    ");
            // A NULL argument overwrites its column with NULL rather than a default, and every
            // computed value that uses that column then becomes NULL.
            str.Append(" CREATE proc  sp_tPurchdetUpdate @userid int,@login_id int,@session_id int ,@extra numeric(12,2) ,@rd numeric(12,2) ,@discount numeric(12,2) ,   ");
            str.Append(" @vat_adjust numeric(12,2) ,@vat_free numeric(12,2) ,@adjust numeric(12,2) ,@cc_inc int    ");
            str.Append(" as   ");
            str.Append(" begin   ");
            str.Append(" begin try       ");
            str.Append("               begin transaction     ");
            str.Append(" update tpurchdet set purch_amount_=(select sum(qty*i_price)from tpurchdet),extra_ = @extra,rd_ = @rd,discount_ = @discount,vat_adjust_ = @vat_adjust,vat_free_ = @vat_free,   ");
            str.Append(" adjust_ = @adjust, cc_inc = @cc_inc  where userid=@userid and login_id=@login_id and session_id=@session_id   ");
            str.Append("    ");
            str.Append("   commit transaction       ");
            str.Append("               end try       ");
            str.Append("               begin catch       ");
            str.Append("               declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            str.Append("               select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()       ");
            str.Append("               raiserror(@err_msg,16,1)       ");
            str.Append("               rollback transaction       ");
            str.Append("               end catch     ");
            str.Append(" end ");





            try
            {
               

                DapperHelper.ExecuteSqlStatement(str.ToString());
                SharedModify.PostModifyLog("sp_tPurchdetUpdate", 1, "Success", "api/tPurchdet/Update", 781);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_tPurchdetUpdate", 0, ex.Message, "api/tPurchdet/Update", 781);

            }
        }
        /// <summary>
        /// Creates sp_tPurchdetSelectByUserid, which returns every column of one user's, login's
        /// and session's staging lines, including the computed ones. The query has no ORDER BY, so
        /// the rows come back in no guaranteed order.
        /// </summary>
        public void GetPurchdet()
        {
            
            StringBuilder str = new StringBuilder();
            str.Append(" create procedure sp_tPurchdetSelectByUserid       ");
            str.Append(" @userid int  ,@login_id int,@session_id int   ");
            str.Append(" as     ");
            str.Append(" begin   ");
            str.Append(" select * from tpurchdet     ");
            str.Append(" where userid=@userid  and login_id=@login_id and session_id=@session_id   ");
            str.Append(" end ");
            try
            {

               

                DapperHelper.ExecuteSqlStatement(str.ToString());
                SharedModify.PostModifyLog("sp_tPurchdetSelectByUserid", 1, "Success", "api/TempPurcdetSelectByUserid", 781);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_tPurchdetSelectByUserid", 0, ex.Message, "api/TempPurcdetSelectByUserid", 781);

            }
        }
        /// <summary>
        /// Creates sp_tPurchDetEdit, which replaces a staging line by deleting it and calling
        /// sp_tPurchDetInsert with the new values inside one transaction. Because the insert
        /// numbers rows max(sn)+1, the line usually comes back under a new sn. Example: deleting 3
        /// out of 1 to 7 reinserts it as 8, while deleting 7 reinserts it as 7.
        /// </summary>
        public void EdittPurchdetBySn()
        {
           
            StringBuilder str = new StringBuilder();
            str.Append("    ");
            str.Append(" CREATE procedure sp_tPurchDetEdit(     ");
            str.Append(" @sn int,     ");
            str.Append(" @userid int,     ");
            str.Append(" @md_code int,     ");
            str.Append(" @particular varchar(100),      ");
            str.Append(" @pack varchar(20),      ");
            str.Append(" @batch varchar(20),      ");
            str.Append(" @expiry datetime,      ");
            str.Append(" @qty float,     ");
            str.Append(" @free float,      ");
            str.Append(" @i_price float,     ");
            str.Append(" @c_price float,      ");
            str.Append(" @s_price float,      ");
            str.Append(" @mrp float,      ");
            str.Append(" @excise float,     ");
            str.Append(" @ic_price float ,     ");
            str.Append(" @cc float,     ");
            str.Append(" @vat float,     ");
            str.Append(" @disc float,     ");
            str.Append(" @disc_amt float,     ");
            str.Append(" @cccharge float,      ");
            str.Append(" @ccFree float,     ");
            str.Append(" @onminq int,      ");
            str.Append(" @bonus int,      ");
            str.Append(" @onminl int,      ");
            str.Append(" @lotbonus int,     ");
            str.Append(" @qty_limit int,      ");
            str.Append(" @margin float,     ");
            str.Append(" @cc1 float,      ");
            str.Append(" @margin2 float,      ");
            str.Append(" @wsunit int,      ");
            str.Append(" @store int,      ");
            str.Append(" @Old_I_price int,     ");
            str.Append(" @Old_C_price float,      ");
            str.Append(" @Old_S_price float,     ");
            str.Append(" @Old_MRP float,      ");
            str.Append(" @Mrp_IC_NC varchar(1),      ");
            str.Append(" @barcode varchar(12),      ");
            str.Append(" @t_price numeric(12,2),      ");
            str.Append(" @scheme numeric(12,2),     ");
            str.Append(" @true_c_price numeric(16,4) ,     ");
            str.Append(" @prev_i_price float,     ");
            str.Append(" @prev_s_price float,     ");
            str.Append(" @prev_mrp float,      ");
            str.Append(" @prev_free float,      ");
            str.Append(" @prev_disc float,      ");
            str.Append(" @prev_inv_no varchar(11),     ");
            str.Append(" @order_qty int,      ");
            str.Append(" @xchange numeric(12,2) ,     ");
            str.Append(" @vat_Free bit ,   ");
            str.Append(" @custom float,   ");
            str.Append(" @t_price_ic numeric(12,2),   ");
            str.Append(" @login_id int ,@session_id INT   ");
            str.Append(" )     ");
            str.Append("      ");
            str.Append(" as     ");
            str.Append(" begin      ");
            str.Append("    begin try         ");
            str.Append("                  begin transaction         ");
            str.Append("      ");
            // The delete matches sn together with the user, login and session. If no row matches,
            // nothing is deleted, and the insert below still adds a line.
            str.Append(" delete from tpurchdet   ");
            str.Append(" where sn=@sn and userid=@userid  and login_id=@login_id and session_id=@session_id   ");
            str.Append("      ");
            // Arguments are passed by position, so they must follow sp_tPurchDetInsert's parameter
            // list exactly. Adding a parameter there means adding the matching argument here at
            // the same position.
            str.Append(" exec sp_tPurchDetInsert     ");
            str.Append(" @sn,   ");
            str.Append(" @userid,   ");
            str.Append(" @md_code,   ");
            str.Append(" @particular,   ");
            str.Append(" @pack,   ");
            str.Append(" @batch,   ");
            str.Append(" @expiry,   ");
            str.Append(" @qty,   ");
            str.Append(" @free,   ");
            str.Append(" @i_price,   ");
            str.Append(" @c_price,   ");
            str.Append(" @s_price,   ");
            str.Append(" @mrp,   ");
            str.Append(" @excise,   ");
            str.Append(" @ic_price,   ");
            str.Append(" @cc,   ");
            str.Append(" @vat,   ");
            str.Append(" @disc,   ");
            str.Append(" @disc_amt,   ");
            str.Append(" @cccharge,   ");
            str.Append(" @ccFree,   ");
            str.Append(" @onminq,   ");
            str.Append(" @bonus,   ");
            str.Append(" @onminl,   ");
            str.Append(" @lotbonus,   ");
            str.Append(" @qty_limit,   ");
            str.Append(" @margin,   ");
            str.Append(" @cc1,   ");
            str.Append(" @margin2,   ");
            str.Append(" @wsunit,   ");
            str.Append(" @store,   ");
            str.Append(" @Old_I_price,   ");
            str.Append(" @Old_C_price,   ");
            str.Append(" @Old_S_price,   ");
            str.Append(" @Old_MRP,   ");
            str.Append(" @Mrp_IC_NC,   ");
            str.Append(" @barcode,   ");
            str.Append(" @t_price,   ");
            str.Append(" @scheme,   ");
            str.Append(" @true_c_price,   ");
            str.Append(" @prev_i_price,   ");
            str.Append(" @prev_s_price,   ");
            str.Append(" @prev_mrp,   ");
            str.Append(" @prev_free,   ");
            str.Append(" @prev_disc,   ");
            str.Append(" @prev_inv_no,   ");
            str.Append(" @order_qty,   ");
            str.Append(" @xchange,   ");
            str.Append(" @vat_Free,   ");
            str.Append(" @custom,   ");
            str.Append(" @t_price_ic,   ");
            str.Append(" @login_id,   ");
            str.Append(" @session_id   ");
            str.Append("      ");
            str.Append("      commit transaction         ");
            str.Append("                  end try         ");
            str.Append("                  begin catch         ");
            str.Append("                  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)         ");
            str.Append("                  select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()         ");
            // When the inner procedure fails, its own catch rolls back the whole transaction,
            // including this delete, before the error reaches this catch.
            str.Append("                  raiserror(@err_msg,16,1)         ");
            str.Append("                  rollback transaction         ");
            str.Append("                  end catch       ");
            str.Append(" end  ");
            try
            {
              

                // SQL Server resolves the call to sp_tPurchDetInsert only when sp_tPurchDetEdit
                // runs, so the two can be created in either order, but the inner procedure must
                // exist by then.
                DapperHelper.ExecuteSqlStatement(str.ToString());
                SharedModify.PostModifyLog("sp_tPurchDetEdit", 1, "Success", "api/TPurchDet/EditBySn", 781);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_tPurchDetEdit", 0, ex.Message, "api/TPurchDet/EditBySn", 781);

            }
        }
        /// <summary>
        /// Creates sp_tPurchdetDeletebysn, which deletes staging rows by sn alone, whichever user
        /// or session owns them; a sn that matches no row is not an error. The procedure body is
        /// the TRY...CATCH block itself, with no outer BEGIN and END.
        /// </summary>
        public void DeletetPurchdetBySn()
        {
            
            StringBuilder str = new StringBuilder();
            str.Append(" create procedure sp_tPurchdetDeletebysn     ");
            str.Append(" @sn int     ");
            str.Append("      ");
            str.Append(" as     ");
            str.Append("    begin try         ");
            str.Append("                  begin transaction         ");
            str.Append(" delete from tpurchdet    ");
            str.Append(" where sn=@sn  ");
            str.Append("      commit transaction         ");
            str.Append("                  end try         ");
            str.Append("                  begin catch         ");
            str.Append("                  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)         ");
            str.Append("                  select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()         ");
            str.Append("                  raiserror(@err_msg,16,1)         ");
            str.Append("                  rollback transaction         ");
            str.Append("                  end catch       ");
            try
            {
               

                DapperHelper.ExecuteSqlStatement(str.ToString());
                SharedModify.PostModifyLog("sp_tPurchdetDeletebysn", 1, "Success", "api/tPurchDet/DeleteBySn", 781);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_tPurchdetDeletebysn", 0, ex.Message, "api/tPurchDet/DeleteBySn", 781);

            }
        }
        /// <summary>
        /// Creates sp_DeleteAllFromtPurchdet, which empties the staging lines of one user, login
        /// and session and leaves other sessions' lines in place.
        /// </summary>
        public void DeleteAllFromtPurchdet()
        {

           
            StringBuilder str = new StringBuilder();
            str.Append("  ");
            str.Append(" create proc sp_DeleteAllFromtPurchdet @userid int,@login_id int,@session_id int    ");
            str.Append(" as   ");
            str.Append(" begin   ");
            str.Append("    begin try         ");
            str.Append("                  begin transaction         ");
            str.Append(" delete from tpurchdet where userid=@userid and login_id=@login_id and session_id=@session_id   ");
            str.Append("      commit transaction         ");
            str.Append("                  end try         ");
            str.Append("                  begin catch         ");
            str.Append("                  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)         ");
            str.Append("                  select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()         ");
            str.Append("                  raiserror(@err_msg,16,1)         ");
            str.Append("                  rollback transaction         ");
            str.Append("                  end catch       ");
            str.Append(" end   ");
            str.Append("  ");
            str.Append("  ");




            try
            {
               

                DapperHelper.ExecuteSqlStatement(str.ToString());
                SharedModify.PostModifyLog("sp_DeleteAllFromtPurchdet", 1, "Success", "api/DeleteAllFromtPurchdet", 781);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DeleteAllFromtPurchdet", 0, ex.Message, "api/DeleteAllFromtPurchdet", 781);

            }
        }
        public void LedgerPost()
        {
            
            StringBuilder str = new StringBuilder();
            str.Append(" create procedure sp_LEDGER_Insert(     ");
            str.Append("  @SN int ,     ");
            str.Append("  @FIRM smallint ,     ");
            str.Append("  @AC_CODE int  ,     ");
            str.Append("  @DDATE1 datetime ,     ");
            str.Append("  @DDATE datetime ,     ");
            str.Append("  @VR_TYPE varchar(2) ,     ");
            str.Append("  @NARATION varchar(200) ,     ");
            str.Append("  @DEBIT numeric(16, 4) ,     ");
            str.Append("  @CREDIT numeric(16, 4)  ,     ");
            str.Append("  @VR_NO varchar(11) ,     ");
            str.Append("  @INV_NO varchar(11) ,     ");
            str.Append("  @PLID int ,     ");
            str.Append("  @DP_ID int ,     ");
            str.Append("  @DIV_CODE int ,       ");
            str.Append("  @new_ varchar(11) ,     ");
            str.Append("  @sbled_code int      ");
            str.Append("    ");
            str.Append(" )     ");
            str.Append(" as     ");
            str.Append(" begin      ");
            str.Append(" insert into LEDGER(     ");
            str.Append("  SN  ,     ");
            str.Append("  FIRM  ,     ");
            str.Append("  AC_CODE ,     ");
            str.Append("  DDATE1  ,     ");
            str.Append("  DDATE  ,     ");
            str.Append("  VR_TYPE ,     ");
            str.Append("  NARATION ,     ");
            str.Append("  DEBIT  ,     ");
            str.Append("  CREDIT   ,     ");
            str.Append("  VR_NO  ,     ");
            str.Append("  INV_NO  ,     ");
            str.Append("  PLID  ,     ");
            str.Append("  DP_ID ,     ");
            str.Append("  DIV_CODE  ,     ");
            str.Append("  new  ,     ");
            str.Append("  sbled_code       ");
            str.Append("    ");
            str.Append(" )     ");
            str.Append("      ");
            str.Append(" values(     ");
            str.Append("  @SN  ,     ");
            str.Append("  @FIRM  ,     ");
            str.Append("  @AC_CODE ,     ");
            str.Append("  @DDATE1  ,     ");
            str.Append("  @DDATE  ,     ");
            str.Append("  @VR_TYPE ,     ");
            str.Append("  @NARATION ,     ");
            str.Append("  @DEBIT  ,     ");
            str.Append("  @CREDIT   ,     ");
            str.Append("  @VR_NO  ,     ");
            str.Append("  @INV_NO  ,     ");
            str.Append("  @PLID  ,     ");
            str.Append("  @DP_ID ,     ");
            str.Append("  @DIV_CODE  ,     ");
            str.Append("  @new_ ,     ");
            str.Append("  @sbled_code       ");
            str.Append("  ");
            str.Append(" )     ");
            str.Append(" end  ");
            try
            {
               

                DapperHelper.ExecuteSqlStatement(str.ToString());
                SharedModify.PostModifyLog("sp_LEDGER_Insert", 1, "Success", "api/", 781);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_LEDGER_Insert", 0, ex.Message, "api/", 781);

            }
        }
        /// <summary>
        /// Creates sp_PurchaseInsertAllFromtpurchdet, which posts one user's, login's and session's
        /// staging lines as a purchase in a single transaction. It writes the purch header,
        /// master_stock_number, the purcdet lines and the stbal stock rows, then a daily voucher in
        /// jmaster and the ledger entries through sp_LEDGER_Insert. Any error re-raises the message
        /// and rolls everything back. The staging rows are read but not deleted here.
        /// </summary>
        public void PurchaseAll()
        {
            StringBuilder str = new StringBuilder();
            str.Append("  create proc  sp_PurchaseInsertAllFromtpurchdet @ddate datetime,@inv_no varchar(11),@firm int,@fy varchar(4),@firmtype varchar(1),@vr_type varchar(2),     ");
            str.Append("                  @pt_code int,@bulk bit,@vatable varchar(3),       ");
            str.Append("                  @freight  numeric(12,4),       ");
            str.Append("                  @order_qty int,@vatfree bit,       ");
            str.Append("                  @mrn varchar(50),       ");
            str.Append("                  @bill_no varchar(30),       ");
            str.Append("                  @compcode int ,       ");
            str.Append("                  @vat_inc int,       ");
            str.Append("                  @remarks varchar(50),       ");
            str.Append("                  @billtime varchar(15),       ");
            str.Append("                  @posted bit,       ");
            str.Append("                  @cash varchar(1),       ");
            str.Append("                  @tran_type varchar(1),       ");
            str.Append("                  @div_id int ,       ");
            str.Append("                  @salestype char(9),       ");
            str.Append("                  @ncommitted int,       ");
            str.Append("                  @locked bit,         ");
            str.Append("                  @reserved bit,         ");
            str.Append("                  @salrec_sn int,       ");
            str.Append("                  @amount numeric(16,2),@discount numeric(16,2),@naration varchar(50),@plid int,     ");
            str.Append("                  @cc_charge numeric(16,2),     ");
            str.Append("                  @dp_id int,@vat numeric(16,2),@free_vat  numeric(12,2),@cc_free numeric(16,2),@div_code int,@excise numeric(16,2),@adjust numeric(16,2),@rd numeric(12,2),@scheme numeric(12,2),     ");
            str.Append("                  @new_ varchar(11),@sbled_code int,@extra numeric(12,2),     ");
            str.Append("                  @userid int,@login_id int,@session_id int     ");
            str.Append("                  as       ");
            str.Append("                  begin       ");
            str.Append("                  begin try         ");
            str.Append("                                begin transaction         ");
            str.Append("                         ");
            // @Tran_id is the highest sn in purcdet, or 1 when purcdet is empty. Each staging line
            // then gets @Tran_id plus its position in sn order. Example: a maximum of 120 and
            // three lines give 121, 122 and 123; an empty purcdet gives 2, 3 and 4.
            str.Append("                  declare @Tran_id int       ");
            str.Append("                  select @Tran_id=  max(sn) from purcdet       ");
            str.Append("                  set @Tran_id=isnull(@Tran_id,1)       ");
            str.Append("                         ");
            str.Append("                         ");
            // The same pattern applies to stbal: its new sn values follow the current maximum, or
            // start at 2 on an empty table. The maximum is read under a lock held until commit, so
            // two postings at the same moment take turns.
            str.Append("                  declare @max_sn int       ");
            str.Append("                  select @max_sn=max(sn) from stbal with (updlock, holdlock)       ");
            str.Append("                  set @max_sn=isnull(@max_sn,1)       ");
            str.Append("                         ");
            // Rows are grouped by the listed columns, so lines that agree on all of them give one
            // purch row, and lines that differ in any of them give one row each.
            str.Append("                  insert into purch(ddate,inv_no,fy,mrn,bill_no,bill_date,pt_code,compcode,amount,discount,vat,excise,freight,cc_charge,cc_free,       ");
            str.Append("                  cc_inc,vat_inc,[user],firm,xchange ,adjust,rd,scheme,extra,VatAdjust,salestype,remarks)       ");
            str.Append("                  select         ");
            str.Append("                  @ddate,         ");
            str.Append("                  @inv_no,       ");
            str.Append("                  @fy,         ");
            str.Append("                  @mrn,       ");
            str.Append("                  @bill_no,       ");
            // bill_date is filled with @ddate, the same posting date as ddate.
            str.Append("                  @ddate,       ");
            str.Append("                  @pt_code,       ");
            str.Append("                  @compcode,       ");
            str.Append("                  purch_amount_,       ");
            str.Append("                  discount_,       ");
            str.Append("                  vat,       ");
            str.Append("                  excise,       ");
            str.Append("                  freight_,       ");
            str.Append("                  cccharge,       ");
            str.Append("                  ccFree,       ");
            str.Append("                  cc_inc,       ");
            str.Append("                  @vat_inc,       ");
            str.Append("                  userid,       ");
            // The header takes freight_ from the staging rows, while the purcdet lines below take
            // the @freight argument.
            str.Append("                  @firm,xchange,adjust_,rd_,scheme,       ");
            str.Append("                  extra_,Vat_Adjust_,@salestype ,@remarks       ");
            str.Append("                  from tpurchdet  where userid=@userid and login_id=@login_id and session_id=@session_id       ");
            str.Append("                  group by purch_amount_ ,       ");
            str.Append("                  discount_,       ");
            str.Append("                  vat,       ");
            str.Append("                  excise,       ");
            str.Append("                  freight_,       ");
            str.Append("                  cccharge,       ");
            str.Append("                  ccFree,       ");
            str.Append("                  cc_inc,       ");
            str.Append("                  userid,xchange,adjust_,rd_,scheme,       ");
            str.Append("                  extra_,Vat_Adjust_       ");
            str.Append("                         ");
            str.Append("                         ");
            str.Append("                         ");
            str.Append("                  insert into master_stock_number (inv_no,md_code,tran_id)       ");
            // master_stock_number, purcdet and stbal all number the same filtered rows with
            // row_number() over sn order plus @tran_id, so the k-th line carries the same number
            // in all three tables.
            str.Append("                  select @inv_no,md_code,row_number() over (order by sn)+@tran_id as sn from tpurchdet       ");
            str.Append("                  where   userid=@userid and login_id=@login_id and session_id=@session_id       ");
            str.Append("                         ");
            str.Append("                         ");
            str.Append("                  insert into purcdet (sn, ddate, inv_no, pt_code, md_code, batch, exp_date, qty, free, i_price, c_price, s_price, mrp, vat, cc, disc, discamt,         ");
            str.Append("                  onminq, bonus,   firm, xchange, wsunit, store, ic_price, excise, cc1, mrp_ic_nc, barcode, t_price , scheme, [bulk], true_c_price, prev_i_price,         ");
            str.Append("                  prev_s_price, prev_mrp, prev_free, prev_disc, prev_inv_no, vatable_, pc_, purch_amount_ , extra_ , rd_ , discount_ , freight_ , vat_adjust_ ,         ");
            str.Append("                  vat_free_ , adjust_ , calculate_cprice, cc_inc, order_qty, vat_free       ");
            str.Append("                  )       ");
            // The computed staging columns vatable_, pc_ and calculate_cprice are copied as plain
            // values, which fixes the cost they show at the moment of posting.
            str.Append("                  select  row_number() over (order by sn)+@tran_id as sn , @ddate, @inv_no, @pt_code, md_code, batch, expiry, qty, free, i_price, c_price, s_price, mrp, vat, cc, disc, discamt,         ");
            str.Append("                  onminq, bonus,   @firm, xchange, wsunit, store, ic_price, excise, cc1, mrp_ic_nc, barcode, t_price , scheme, @bulk, true_c_price,         ");
            str.Append("                  prev_i_price,         ");
            str.Append("                  prev_s_price,         ");
            str.Append("                  prev_mrp,         ");
            str.Append("                  prev_free,         ");
            str.Append("                  prev_disc,         ");
            str.Append("                  prev_inv_no,         ");
            str.Append("                  vatable_,         ");
            str.Append("                  pc_,         ");
            str.Append("                  purch_amount_ , extra_ , rd_ , discount_ , @freight,         ");
            str.Append("                  vat_adjust_ , vat_free, adjust_ ,         ");
            str.Append("                  calculate_cprice,         ");
            str.Append("                  cc_inc, @order_qty, @vatfree       ");
            str.Append("                         ");
            str.Append("                  from tpurchdet where userid=@userid and login_id=@login_id and session_id=@session_id       ");
            str.Append("                         ");
            str.Append("                         ");
            str.Append("                         ");
            str.Append("                  insert into stbal (       ");
            str.Append("                  sn, purdate, mrnno, ac_code, md_code, batch, exp_date, qty,  ncommitted,  i_price,  c_price,  s_price,  onminq,  bonus,  mrp,  excise,  locked,  firm,  store,         ");
            str.Append("                  barcode,  t_price,  tran_id,  inv_no,  reserved,  salrec_sn,remarks  )       ");
            str.Append("                  select row_number() over (order by sn) + @max_sn,       ");
            str.Append("                  @ddate,       ");
            str.Append("                  @inv_no,       ");
            str.Append("                  @pt_code,       ");
            str.Append("                  md_code,       ");
            str.Append("                  batch,         ");
            str.Append("                  expiry ,         ");
            str.Append("                  qty,         ");
            // ncommitted, locked, reserved, salrec_sn and remarks come from the arguments, so
            // every stock row of the invoice gets the same values.
            str.Append("                  @ncommitted,         ");
            str.Append("                  i_price,       ");
            str.Append("                  c_price,       ");
            str.Append("                  s_price,       ");
            str.Append("                  onminq,       ");
            str.Append("                  bonus,       ");
            str.Append("                  mrp,         ");
            str.Append("                  excise,         ");
            str.Append("                  @locked,       ");
            str.Append("                  @firm,         ");
            str.Append("                  store,         ");
            str.Append("                  barcode,         ");
            str.Append("                  t_price,         ");
            // tran_id repeats the purcdet sn of the same line, which ties each stock row to its
            // purchase line.
            str.Append("                  row_number() over (order by sn) + @tran_id,         ");
            str.Append("                  @inv_no,         ");
            str.Append("                  @reserved,         ");
            str.Append("                  @salrec_sn  ,@remarks     ");
            str.Append("                  from  tpurchdet       ");
            str.Append("                  where userid=@userid         ");
            str.Append("                  and login_id=@login_id and session_id=@session_id       ");
            str.Append("                       ");
            str.Append("                       ");
            str.Append("                       ");
            str.Append("                       ");
            str.Append("                       ");
            str.Append("                       ");
            str.Append("                       ");
            str.Append("                  declare @vr_no varchar(11)     ");
            // The @vr_type argument is overwritten with 'AP', so the voucher and every ledger row
            // below use that type whatever the caller passed.
            str.Append("                  set @vr_type='AP'     ");
            str.Append("                       ");
            str.Append("                       ");
            str.Append("                       ");
            str.Append("                       ");
            // There is one voucher per type and date: the first posting of a day creates it, and
            // later postings that day reuse its vr_no.
            str.Append("                  If Not Exists(select * from jmaster where vr_type=@vr_type and ddate=@ddate)     ");
            str.Append("                  Begin     ");
            str.Append("                  declare @br varchar(11),@mr varchar(7)     ");
            str.Append("                       ");
            // The next number takes the last seven characters of the highest vr_no for the type,
            // adds 1 and pads the result to seven digits. MAX compares vr_no as text. Example: a
            // maximum ending in 0000041 gives 0000042. When no voucher exists, ISNULL yields 1,
            // giving 0000002.
            str.Append("                  SELECT @br = ISNUll((SELECT MAX(vr_no) FROM jmaster WHERE vr_type =@vr_type),1)       ");
            str.Append("                       ");
            str.Append("                  SELECT @mr = RIGHT('0000000' + CAST(CAST(RIGHT(@br, 7) AS INT) + 1 AS VARCHAR(7)), 7);     ");
            str.Append("                  select @vr_no =  @fy+ @firmType+@vr_type+@mr       ");
            str.Append("                       ");
            str.Append("                  declare @id varchar(max),@bs_date varchar(max)     ");
            // The voucher id joins fy, firm type, voucher type and the calendar's bs_date for
            // @ddate. With the default CONCAT_NULL_YIELDS_NULL setting, a date missing from the
            // calendar leaves both @bs_date and the id NULL.
            str.Append("                  select @bs_date=  bs_date from calendar where ad_date=@ddate     ");
            str.Append("                  select @id=@fy+@firmType+@vr_type+@bs_date     ");
            str.Append("                  insert into jmaster(vr_type,firm,ddate,id,naration,posted,vr_no,fy,userid)     ");
            str.Append("                  values(@vr_type,@firm,@ddate,@id,@naration,@posted,@vr_no,@fy,@userid)     ");
            str.Append("                       ");
            str.Append("                  End     ");
            str.Append("                       ");
            str.Append("                       ");
            str.Append("                       ");
            // Reads vr_no again so that a voucher created earlier in the day is used when the
            // block above was skipped.
            str.Append("                  select @vr_no=vr_no from jmaster where ddate=@ddate and vr_type=@vr_type     ");
            str.Append("                  declare @total_amount numeric(16,2), @debit numeric(16,4), @credit numeric(16,4)     ");
            // @total_amount is the gross purchase debit before discount. @total_discounted_amount
            // takes @discount off it for the layout where the discount has no line of its own.
            // Example: amount 1000, cc_charge 20, cc_free 0, excise 0 and discount 50 give 1020
            // and 970.
            str.Append("                  set @total_amount=@amount+@cc_charge+@cc_free+@excise     ");
            str.Append("                       ");
            str.Append("                  declare @total_discounted_amount numeric(16,2)     ");
            str.Append("                  set @total_discounted_amount=@amount+@cc_charge+@cc_free+@excise-@discount     ");
            str.Append("                       ");
            str.Append("                  declare @naration_purchase varchar(max),@naration_discount varchar(max),@naration_adjust varchar(max)     ");
            str.Append("                       ");
            // A bill_no of '0' leaves the bill number out of the narrations; any other value is
            // appended after a space.
            str.Append("                  if @bill_no='0'     ");
            str.Append("                  begin     ");
            str.Append("                  set @naration_purchase='GOODS PURCHASE'     ");
            str.Append("                  set @naration_discount='GOODS PURCHASE DISCOUNT'     ");
            str.Append("                  set @naration_adjust='GOODS PURCHASE ADJUST'     ");
            str.Append("                  end     ");
            str.Append("                  else     ");
            str.Append("                  begin     ");
            str.Append("                  set @naration_purchase='GOODS PURCHASE ' +@bill_no     ");
            str.Append("                  set @naration_discount='GOODS PURCHASE DISCOUNT '+@bill_no     ");
            str.Append("                  set @naration_adjust='GOODS PURCHASE ADJUST '+@bill_no     ");
            str.Append("                  end     ");
            str.Append("                       ");
            str.Append("                       ");
            str.Append("                       ");
            str.Append("                   declare @purchdiscshow varchar(max)       ");
            // PURCHDISC picks the layout. When it is 'SHOW', the purchase account is debited the
            // gross amount and the discount is credited on a separate line. Otherwise the purchase
            // is debited net of discount and no discount line is written.
            str.Append("                  select @purchdiscshow =dbo.fn_config ('PURCHDISC')     ");
            str.Append("                       ");
            str.Append("                       ");
            str.Append("                  if @purchdiscshow='SHOW'     ");
            str.Append("                       ");
            str.Append("                   begin       ");
            str.Append("                         ");
            str.Append("                     declare @purchase varchar(max) , @bill_naration varchar(50)     ");
            // Each posting's account code comes from dbo.fn_config under its own key: PURCHASE
            // here, then discrec, vata/c, PAdjust_Code, FreightPurch, RDPURCH, SCHEMEPURCH and
            // EXTRAPURCH. Each code is passed to the ledger as AC_CODE.
            str.Append("                        select @purchase=dbo.fn_config ('PURCHASE')     ");
            str.Append("                       ");
            str.Append("                       ");
            str.Append("                    set @bill_naration = @naration_purchase     ");
            str.Append("                       ");
            str.Append("                       ");
            // The first argument fills ledger SN. '1' marks the purchase line; the others are '2'
            // discount, '3' VAT, '4' adjustment, '6' freight, '7' rd, '8' scheme, '9' extra and
            // '5' the party.
            str.Append("                    exec sp_LEDGER_Insert '1', @firm, @purchase ,       ");
            str.Append("                    @ddate,@ddate,  @vr_type ,  @bill_naration, @total_amount , 0, @vr_no, @inv_no     ");
            str.Append("                    , @PLID, @DP_ID,     ");
            str.Append("                    @DIV_CODE, @new_, @sbled_code     ");
            str.Append("                   end     ");
            str.Append("                       ");
            str.Append("                  else     ");
            str.Append("                       ");
            // Without BEGIN and END only this EXEC belongs to the ELSE, so the SET after it runs
            // under both layouts.
            str.Append("                   exec sp_LEDGER_Insert '1', @firm,  @purchase,     ");
            str.Append("                    @ddate,@ddate, @vr_type, @bill_naration,  @total_discounted_amount  , 0, @vr_no, @inv_no     ");
            str.Append("                    , @PLID, @DP_ID,     ");
            str.Append("                    @DIV_CODE, @new_, @sbled_code     ");
            str.Append("                       ");
            str.Append("                    set @bill_naration = @naration_discount     ");
            str.Append("                       ");
            str.Append("                       ");
            str.Append("                   if @purchdiscshow='show'     ");
            str.Append("                   begin       ");
            str.Append("                           ");
            str.Append("                     declare @discrec varchar(max)     ");
            str.Append("                           select @discrec=dbo.fn_config ('discrec')     ");
            str.Append("                       ");
            // The discount line is written only under the show layout and only for a discount
            // above 0, on the credit side.
            str.Append("                      if @discount>0     ");
            str.Append("                      begin     ");
            str.Append("                       ");
            str.Append("                    exec sp_LEDGER_Insert  '2', @firm, @discrec,     ");
            str.Append("                    @ddate,@ddate, @vr_type, @bill_naration, 0 , @discount, @vr_no, @inv_no     ");
            str.Append("                    , @PLID, @DP_ID,     ");
            str.Append("                    @DIV_CODE, @new_, @sbled_code     ");
            str.Append("                       ");
            str.Append("                    end     ");
            str.Append("                   end     ");
            str.Append("                         ");
            str.Append("                   declare @vatac varchar(max)       ");
            str.Append("                         select @vatac=dbo.fn_config ('vata/c')     ");
            str.Append("                         ");
            str.Append("                   set @bill_naration = @naration_purchase     ");
            str.Append("                       ");
            // VAT and free VAT each post their own debit to the same VAT account, and only when
            // the amount is above 0; zero or a negative amount writes no line.
            str.Append("                   if @vat>0       ");
            str.Append("                   begin       ");
            str.Append("                    exec sp_LEDGER_Insert  '3', @firm, @vatac,     ");
            str.Append("                    @ddate,@ddate, @vr_type, @bill_naration, @vat ,0, @vr_no, @inv_no     ");
            str.Append("                    , @PLID, @DP_ID,     ");
            str.Append("                    @DIV_CODE, @new_, @sbled_code     ");
            str.Append("                   end     ");
            str.Append("                       ");
            str.Append("                    set @bill_naration = @naration_purchase     ");
            str.Append("                       ");
            str.Append("                   if @free_vat>0       ");
            str.Append("                   begin       ");
            str.Append("                    exec sp_LEDGER_Insert '3', @firm, @vatac,     ");
            str.Append("                    @ddate,@ddate, @vr_type, @bill_naration, @free_vat ,0, @vr_no, @inv_no     ");
            str.Append("                    , @PLID, @DP_ID,     ");
            str.Append("                    @DIV_CODE, @new_, @sbled_code     ");
            str.Append("                   end     ");
            str.Append("                       ");
            str.Append("                      declare @PAdjust_Code varchar(max)       ");
            str.Append("                      select @PAdjust_Code=dbo.fn_config ('PAdjust_Code')     ");
            str.Append("                       ");
            str.Append("                   set @bill_naration = @naration_adjust     ");
            str.Append("                       ");
            // A negative adjustment is posted in the credit column and a positive one in the debit
            // column; zero posts nothing.
            str.Append("                   if @adjust<0       ");
            str.Append("                   begin       ");
            str.Append("                           ");
            str.Append("                    exec sp_LEDGER_Insert '4', @firm, @PAdjust_Code,     ");
            str.Append("                    @ddate,@ddate, @vr_type, @bill_naration, 0 ,@adjust, @vr_no, @inv_no     ");
            str.Append("                    , @PLID, @DP_ID,     ");
            str.Append("                    @DIV_CODE, @new_, @sbled_code     ");
            str.Append("                   end     ");
            str.Append("                       ");
            str.Append("                    set @bill_naration = @naration_adjust     ");
            str.Append("                       ");
            str.Append("                    if @adjust>0       ");
            str.Append("                   begin       ");
            str.Append("                    exec sp_LEDGER_Insert  '4', @firm, @PAdjust_Code,     ");
            str.Append("                    @ddate,@ddate, @vr_type, @bill_naration, @adjust,0, @vr_no, @inv_no     ");
            str.Append("                    , @PLID, @DP_ID,     ");
            str.Append("                    @DIV_CODE, @new_, @sbled_code     ");
            str.Append("                   end     ");
            str.Append("                       ");
            str.Append("                       ");
            str.Append("                       ");
            str.Append("                       ");
            str.Append("                       ");
            str.Append("                   declare @FreightPurch varchar(max)       ");
            str.Append("                   select @FreightPurch=dbo.fn_config ('FreightPurch')     ");
            str.Append("                       ");
            str.Append("                   set @bill_naration = @naration_purchase     ");
            str.Append("                       ");
            str.Append("                       ");
            // Freight is a debit; rd, scheme and extra below are credits. Each is written only
            // when its amount is greater than 0.
            str.Append("                     if @freight>0     ");
            str.Append("                   begin       ");
            str.Append("                    exec sp_LEDGER_Insert  '6', @firm,@FreightPurch,     ");
            str.Append("                    @ddate,@ddate, @vr_type, @bill_naration, @freight ,0, @vr_no, @inv_no     ");
            str.Append("                    , @PLID, @DP_ID,     ");
            str.Append("                    @DIV_CODE, @new_, @sbled_code     ");
            str.Append("                   end     ");
            str.Append("                       ");
            str.Append("                       ");
            str.Append("                   declare @rdpurch varchar(max)       ");
            str.Append("                   select @rdpurch=dbo.fn_config ('RDPURCH')     ");
            str.Append("                       ");
            str.Append("                   set @bill_naration = @naration_purchase     ");
            str.Append("                       ");
            str.Append("                   if @rd>0     ");
            str.Append("                   begin       ");
            str.Append("                    exec sp_LEDGER_Insert '7', @firm, @rdpurch,     ");
            str.Append("                    @ddate,@ddate, @vr_type, @bill_naration, 0 ,@rd, @vr_no, @inv_no     ");
            str.Append("                    , @PLID, @DP_ID,     ");
            str.Append("                    @DIV_CODE, @new_, @sbled_code     ");
            str.Append("                   end     ");
            str.Append("                       ");
            str.Append("                   declare @schemepurch varchar(max)       ");
            str.Append("                   select @schemepurch=dbo.fn_config ('SCHEMEPURCH')       ");
            str.Append("                       ");
            str.Append("                   set @bill_naration = @naration_purchase     ");
            str.Append("                       ");
            str.Append("                   if @scheme>0     ");
            str.Append("                   begin       ");
            str.Append("                    exec sp_LEDGER_Insert  '8', @firm, @schemepurch ,     ");
            str.Append("                    @ddate,@ddate, @vr_type, @bill_naration, 0 ,@scheme,   @vr_no, @inv_no     ");
            str.Append("                    , @PLID, @DP_ID,     ");
            str.Append("                    @DIV_CODE, @new_, @sbled_code     ");
            str.Append("                   end     ");
            str.Append("                       ");
            str.Append("                   declare @extrapurch varchar(max)       ");
            str.Append("                   select @extrapurch=dbo.fn_config ('EXTRAPURCH')       ");
            str.Append("                       ");
            str.Append("                   set @bill_naration = @naration_purchase     ");
            str.Append("                       ");
            str.Append("                    if @extra>0     ");
            str.Append("                   begin       ");
            str.Append("                    exec sp_LEDGER_Insert '9', @firm, @extrapurch,     ");
            str.Append("                    @ddate,@ddate, @vr_type, @bill_naration, 0 ,@extra,   @vr_no, @inv_no     ");
            str.Append("                    , @PLID, @DP_ID,     ");
            str.Append("                    @DIV_CODE, @new_, @sbled_code     ");
            str.Append("                   end     ");
            str.Append("                       ");
            str.Append("                       ");
            str.Append("                       ");
            str.Append("                   declare @total_credit numeric(16,2)     ");
            // The party credit nets every component. Example: amount 1000, cc_charge 20, vat 130,
            // discount 50, freight 10 and the rest 0 give 1110. Under the show layout the debits
            // are 1020 purchase, 130 VAT and 10 freight, and the credits are 50 discount and 1110
            // party, 1160 on each side. Under the other layout the debits are 970 + 130 + 10 =
            // 1110, matching the party credit.
            str.Append("                   set @total_credit= @amount+ @excise  +@cc_charge+@cc_free+ @vat -@discount+@adjust+@freight-@rd-@scheme-@extra+@free_vat     ");
            str.Append("                       ");
            str.Append("                    set @bill_naration = @naration_purchase     ");
            str.Append("                       ");
            // The party line is written unconditionally, even when the total is 0, with pt_code as
            // its account.
            str.Append("                    exec sp_LEDGER_Insert '5', @firm, @pt_code,     ");
            str.Append("                    @ddate,@ddate, @vr_type, @bill_naration, 0 ,@total_credit, @vr_no, @inv_no     ");
            str.Append("                    , @PLID, @DP_ID,     ");
            str.Append("                    @DIV_CODE, @new_, @sbled_code     ");
            str.Append("                       ");
            str.Append("                    commit transaction         ");
            str.Append("                                end try         ");
            str.Append("                                begin catch         ");
            str.Append("                                declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)         ");
            str.Append("                                select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()         ");
            // Re-raises the failing statement's message at severity 16 and rolls back. This undoes
            // the header, the stock rows, any new voucher and every ledger line already written.
            str.Append("                                raiserror(@err_msg,16,1)         ");
            str.Append("                                rollback transaction         ");
            str.Append("                                end catch       ");
            str.Append("                  end     ");
            str.Append("  ");
            str.Append("  ");
            try
            {
               

                // sp_LEDGER_Insert is resolved only when this procedure runs, so LedgerPost may
                // create it before or after this method, as long as it exists before posting.
                DapperHelper.ExecuteSqlStatement(str.ToString());
                SharedModify.PostModifyLog("sp_PurchaseInsertAllFromtpurchdet", 1, "Success", "api/PurchaseInsertFromTpurchdet", 781);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PurchaseInsertAllFromtpurchdet", 0, ex.Message, "api/PurchaseInsertFromTpurchdet", 781);

            }

        }
        public void GeneralLedgerReport()
        {
           
            StringBuilder str = new StringBuilder();
            str.Append(" create Procedure sp_GeneralLedgerReport @ac_code int, @init datetime, @final datetime, @userid int, @firm int      ");
            str.Append("  as      ");
            // Clearing the user's rows in both tables first keeps an earlier run out of the sums;
            // other users' rows stay.
            str.Append("  delete from temp_GeneralLedger where userid=@userid      ");
            str.Append("  delete from temp_GeneralReportLedger where userid=@userid      ");
            str.Append("  insert into temp_GeneralLedger (ac_code, ddate, bs_date, vr_no, inv_no, naration, debit, credit, fc_debit, fc_Credit, userid, sbled_code, subledger)      ");
            // The op_bal row is dated 2000/01/01 so it falls into the brought-forward part
            // whenever @init is later. Its signed balance is split by sign: -500 becomes Debit 0
            // and Credit 500.
            str.Append("  select a.Ac_Code, '2000/01/01' as ddate, '' as bs_date,  '' as Vr_No, '' as Inv_No, 'Opening Balance' as Naration,      ");
            str.Append("  case when a.balance>0 then a.balance else 0 end as Debit, case when a.balance<0 then abs(a.balance) else 0 end as Credit,      ");
            str.Append("  case when a.fc_balance>0 then a.fc_balance else 0 end as FC_Debit, case when a.fc_balance<0 then abs(a.fc_balance) else 0 end as FC_Credit,      ");
            str.Append("  @userid, a.sbled_code, b.particular as subledger      ");
            str.Append("  from op_bal a left join subledgerAcCode b on a.sbled_code=b.sbled_code       ");
            // @firm 0 selects every firm; any other value selects only that firm.
            str.Append("  where a.ac_code=@ac_code and a.FIRM=case when @firm=0 then a.FIRM else @firm end      ");
            str.Append("  union all      ");
            str.Append("  select a.Ac_Code, a.Ddate, b.bs_date, a.Vr_No, a.Inv_No, a.Naration, a.Debit, a.Credit , isnull(a.fc_debit,0) as fc_debit, isnull(a.fc_credit,0) as fc_credit, @userid, a.sbled_code, c.particular as subledger      ");
            str.Append("  from ledger a left join calendar b on a.ddate=b.AD_DATE left join subledgerAcCode c on a.sbled_code=c.sbled_code      ");
            // Only the upper bound @final applies here. Rows before @init are kept so they can be
            // summed into the opening line. sn is not listed in this insert, so its values come
            // from the table's own definition, and the running balances below depend on them.
            str.Append("  where a.ac_code=@ac_code and a.FIRM=case when @firm=0 then a.FIRM else @firm end and  a.ddate<=@final order by ddate      ");
            str.Append("  insert into temp_GeneralReportLedger      ");
            str.Append("  (sn, ac_code, ddate, bs_date, vr_no, inv_no, naration, debit, credit, fc_debit, fc_Credit, mark, balance, fc_balance, userid, sbled_code, subledger )      ");
            // The brought-forward row gets sn 0 and sums debit minus credit over rows dated before
            // @init, grouped by ac_code and mark, so each distinct mark gets its own opening line.
            str.Append("  select 0 as Sn, a.Ac_code, null as Ddate, null as Bs_date, null as Vr_no, null as Inv_No, 'Opening Balance' as Naration,      ");
            str.Append("  case when SUM(a.debit-a.credit)>0 then SUM(a.debit-a.credit) else 0 end as Debit ,      ");
            str.Append("  case when SUM(a.debit-a.credit)<0 then abs(SUM(a.debit-a.credit)) else 0 end as Credit ,      ");
            str.Append("  case when SUM(isnull(a.fc_debit,0)-isnull(a.fc_credit,0))>0 then SUM(isnull(a.fc_debit,0)-isnull(a.fc_credit,0)) else 0 end as Fc_Debit ,      ");
            str.Append("  case when SUM(isnull(a.fc_debit,0)-isnull(a.fc_credit,0))<0 then abs(SUM(isnull(a.fc_debit,0)-isnull(a.fc_credit,0))) else 0 end as Fc_Credit ,      ");
            str.Append("  a.Mark,      ");
            str.Append("  SUM(a.debit-a.credit) as Balance,      ");
            str.Append("  SUM(isnull(a.fc_debit,0)-isnull(a.fc_credit,0)) as Fc_Balance, @userid , 0 as sbled_code, '' as  subledger      ");
            str.Append("    ");
            str.Append("  from temp_GeneralLedger a      ");
            str.Append("  where ddate<@init and userid=@userid      ");
            str.Append("  group by a.ac_code, a.mark      ");
            str.Append("  union all        ");
            str.Append("  select a.Sn, a.Ac_code, a.Ddate, a.Bs_date, a.Vr_no, a.Inv_No, a.Naration, a.Debit, a.Credit, a.fc_debit, a.fc_Credit, a.Mark,      ");
            // Each dated row's balance is a running total of debit minus credit over rows with sn
            // up to its own. That range includes the rows before @init, so the first dated line
            // already carries the brought-forward amount. Example: an opening of 500 debit, then
            // rows of +100 and -40, give balances of 600 and 560.
            str.Append("  (select SUM(DEBIT-credit) as Balance From temp_GeneralLedger where a.SN>=sn ) as Balance,      ");
            str.Append("  (select SUM(isnull(fc_DEBIT,0)-isnull(fc_credit,0)) as Balance From temp_GeneralLedger where a.SN>=sn ) as Balance, @userid , sbled_code, subledger      ");
            str.Append("  from temp_GeneralLedger a      ");
            str.Append("  where ddate>=@init and userid=@userid      ");
            str.Append("  order by sn      ");
            str.Append("   ");
            try
            {
               

                DapperHelper.ExecuteSqlStatement(str.ToString());
                SharedModify.PostModifyLog("sp_GeneralLedgerReport", 1, "Success", "api/GeneralLedger", 781);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_GeneralLedgerReport", 0, ex.Message, "api/GeneralLedger", 781);

            }
        }
        /// <summary>
        /// Creates sp_SelectPartyByAc_Code, which takes no parameters and returns up to 100 rows
        /// from ac_code_view ordered by particular. A row qualifies if it is a debtor, has sb_code
        /// 102 or has billmode 'Y', and it must also be in firm 0 or 1. reg_no is replaced by pan,
        /// cast to text, whenever pan is non-zero.
        /// </summary>
        public void SelectPartyByAcCode()
        {
         
            StringBuilder str = new StringBuilder();
            str.Append("  CREATE procedure sp_SelectPartyByAc_Code     ");
            str.Append("      ");
            str.Append("      ");
            str.Append(" as     ");

            str.Append("  select top(100) case when ( isnull( a.pan,0))=0 then a.reg_no else CAST( a.pan as varchar) end as reg_no, * from ac_code_view A  where (  debtor=1 or sb_code=102     ");
            str.Append("  or a.billmode='Y'      ");
            str.Append("  ) and (firm=0 or firm=1 ) AND      ");
            // These LIKE patterns have no text between their wildcards, so each matches any
            // non-null value and narrows nothing for a row where one of the three columns has a
            // value.
            str.Append("   (PARTICULAR LIKE '%'     ");
            str.Append("  or reg_no like '%%' or ac_code like '%%' )     ");
            str.Append("  order by      ");
            str.Append("  particular  ");

            try
            {


                DapperHelper.ExecuteSqlStatement(str.ToString());
                SharedModify.PostModifyLog("sp_SelectPartyByAc_Code", 1, "Success", "api/SelectPartyByAccode", 781);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SelectPartyByAc_Code", 0, ex.Message, "api/SelectPartyByAccode", 781);

            }
        }
        /// <summary>
        /// Creates sp_ac_code_tds_code_Select, which returns every ac_code row under one sb_code,
        /// with that group's particular as subdept. The left join keeps an account whose group row
        /// is missing, with subdept NULL.
        /// </summary>
        public void AccodeSelectbytds()
        {
          
            StringBuilder str = new StringBuilder();
            str.Append("  create procedure sp_ac_code_tds_code_Select     ");
            str.Append("  (@sb_code int)     ");
            str.Append("  as      ");
            str.Append("  SELECT a.*,b.particular as subdept FROM ac_CODE a left join sb_code b on a.sb_code=b.sb_code where a.sb_code=@sb_code  ");
            try
            {
               

                DapperHelper.ExecuteSqlStatement(str.ToString());
                SharedModify.PostModifyLog("sp_ac_code_tds_code_Select", 1, "Success", "api/AccodeSelectbytds", 781);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ac_code_tds_code_Select", 0, ex.Message, "api/AccodeSelectbytds", 781);

            }
        }
        /// <summary>
        /// Creates sp_PurchaseEntryReport, which returns one printable row per purcdet line of an
        /// invoice. Each row repeats the purch header totals, the party, the converted dates and
        /// the entering user's name.
        /// </summary>
        public void PurchaseEntryReport()
        {
          
            StringBuilder str = new StringBuilder();
            str.Append(" create proc sp_PurchaseEntryReport @inv_no varchar(11)   ");
            str.Append(" as   ");
            str.Append(" begin   ");
            str.Append(" select  case when a.cash='Y' then 'Cash' when a.cash='N' then 'Credit' end as Paymode,   ");
            str.Append(" a.ddate,a.fy,a.inv_no,   ");
            str.Append(" i.md_code,j.prodname,j.unit, i.batch,i.exp_date,i.wsunit,i.qty,i.free,i.s_price,i.mrp,i.i_price,i.qty*i.i_price as amount,   ");
            // Margin is the percentage by which s_price exceeds landed cost. Landed cost is
            // i_price, plus i_price*cc/100 when cc_inc is set, plus VAT on that sum when vat_inc
            // is set and VATABLE is not 'YES'. Example: i_price 100, cc 10 and vat 13 with both
            // flags set, VATABLE 'NO' and s_price 150 give a landed cost of 124.3 and a margin of
            // 100*25.7/124.3 ≈ 20.68.
            str.Append("  100* dbo.safedivide ( ( (    ");
            str.Append("  i.s_price-(( i.i_price + case when k.cc_inc = 0 then 0 else  (i.i_price*i.cc/100)  end +    ");
            str.Append("  ( ( (i.i_price) + case when k.cc_inc = 0 then 0 else  (i.i_price*i.cc/100)  end ) *    ");
            str.Append("  case when l.value='YES' then 0 else case when k.vat_inc=0 then 0 else  i.vat end end /100 ) ) ) ) ) ,    ");
            str.Append("  ( (i.i_price+ case when k.cc_inc = 0 then 0 else  (i.i_price*i.cc/100)  end +(( (i.i_price)+    ");
            str.Append("  case when k.cc_inc = 0 then 0 else  (i.i_price*i.cc/100)  end ) *    ");
            str.Append("  case when l.value='YES' then 0 else case when k.vat_inc=0 then 0 else  i.vat end end /100)) ) ) as Margin,    ");
            // Each flag shows 'H' when the current value rose above the previous one and 'L' when
            // it fell. Equal values, or a NULL on either side, give ''.
            str.Append("  case when i.prev_s_price<i.s_price then 'H' else case when i.prev_s_price>i.s_price then 'L' else '' end end as s_price_flag,    ");
            str.Append("  case when i.prev_i_price<i.i_price then 'H' else case when i.prev_i_price>i.i_price then 'L' else '' end end as i_price_flag,    ");
            str.Append("  case when i.prev_mrp<i.mrp then 'H' else case when i.prev_mrp>i.mrp then 'L' else '' end end as mrp_flag,    ");
            str.Append("  case when i.prev_disc<i.disc then 'H' else case when i.prev_disc>i.disc then 'L' else '' end end as disc_flag,    ");
            // free_flag compares prev_free with this invoice's total free divided by total qty for
            // the same md_code. Example: qty 20 with 2 free gives 0.1, so a prev_free of 0.05
            // shows 'H'.
            str.Append("  case when i.prev_free<dbo.safeDivide(isnull(m.free,0),isnull(m.qty,0)) then 'H' else case when i.prev_free>dbo.safeDivide(isnull(m.free,0),isnull(m.qty,0)) then 'L' else '' end end as free_flag ,   ");
            // disc here is the header discount as a percentage of amount plus excise: a discount
            // of 50 on 1000 gives 5.
            str.Append(" a.billtime,a.remarks,a.amount+a.excise as Total,a.cc_charge,a.cc_free,(a.discount/(a.amount+a.excise)*100)as disc,a.discount,   ");
            str.Append(" a.vat+a.FREE_VAT as vat, a.VatAdjust,a.adjust,   ");
            // Net is amount + cc_charge + cc_free + excise - discount + vat + adjust + VatAdjust -
            // scheme - rd - extra + FREE_VAT, with NULL in any isnull-wrapped term read as 0.
            // TotalAmountInWords passes the same figure to dbo.Currency_ToWords.
            str.Append(" a.amount+a.cc_charge+a.cc_free+a.excise-a.DISCOUNT+a.VAT+a.adjust+isnull(a.vatadjust,0)-   ");
            str.Append(" isnull(a.scheme,0)-isnull(a.rd,0)-isnull(a.extra,0)+isnull(a.FREE_VAT,0) as Net,   ");
            str.Append(" dbo.Currency_ToWords(a.amount+a.cc_charge+a.cc_free+a.excise-a.DISCOUNT+a.VAT+a.adjust+isnull(a.vatadjust,0)-   ");
            str.Append(" isnull(a.scheme,0)-isnull(a.rd,0)-isnull(a.extra,0)+isnull(a.FREE_VAT,0) ) AS TotalAmountInWords,   ");
            str.Append(" b.particular, e.particular as SubDept,c.bs_date,d.bs_date as bs_billdate,a.bill_no,f.username,   ");
            // tds_amount applies the tds percentage to amount, excise and both charges, less
            // discount and tds_vat, cast to numeric(12,2). Example: a base of 1000 at tds 1.5
            // gives 15.00.
            str.Append(" CAST( ( (A.Amount+A.Excise+A.CC_CHARGE+A.CC_FREE-A.Discount-A.tds_vat)*A.tds/100 ) AS NUMERIC(12,2)) as tds_amount   ");
            str.Append(" from  purch a left join ac_code b on a.pt_code=b.ac_code   ");
            str.Append(" left join calendar c on a.ddate=c.ad_date   ");
            str.Append(" left join calendar d on a.bill_date=d.ad_date   ");
            str.Append(" left join sb_code e on b.sb_code=e.sb_code   ");
            str.Append(" left join userlist f on a.[user]=f.userid   ");
            str.Append(" left join(select inv_no, ord_no, b.username From sales a   ");
            str.Append(" left join userlist b on a.[user]=b.userid where a.bulk_issue=1) g on G.inv_no=A.bill_no   ");
            str.Append(" left join ( select a.userid,b.username, a.inv_no  from requisition_form a    ");
            str.Append(" left join userlist b on a.userid=b.userid group by a.userid, b.username,a.inv_no ) h on g.ord_no=h.inv_no   ");
            // Left-joining purch to purcdet gives one row per line; an invoice without lines still
            // returns one header row with the line columns NULL. purch is joined again as k so the
            // margin can read each line's cc_inc and vat_inc.
            str.Append(" left join PURCDET i on a.inv_no =i.inv_no   ");
            str.Append("  left join drug j on i.md_code=j.md_code left join purch k on i.inv_no=k.inv_no    ");
            str.Append("  left join  (select md_code, SUM(qty) as qty, SUM(free) as free from purcdet where inv_no=@inv_no group by md_code )  m on i.md_code=m.md_code    ");
            // The comma makes l a cross join. Every row repeats once per config row whose item
            // matches 'VATABLE', and with no such config row the procedure returns nothing.
            str.Append("  ,  (select value from config where item like 'VATABLE') l     ");
            str.Append(" where a.inv_no=@inv_no   ");
            str.Append(" end   ");

            try
            {

                DapperHelper.ExecuteSqlStatement(str.ToString());
                SharedModify.PostModifyLog("sp_PurchaseEntryReport", 1, "Success", "api/PurchaseEntryReport", 781);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PurchaseEntryReport", 0, ex.Message, "api/PurchaseEntryReport", 781);

            }
        }
    }
}
