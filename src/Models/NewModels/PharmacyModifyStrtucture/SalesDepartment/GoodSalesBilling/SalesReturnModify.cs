/*
 * Installs the database side of sales-return entry: a staging table of return lines and stored
 * procedures that add, replace, list and clear those lines per user session, post them as a credit
 * note with stock rows, and print a credit note. Each method builds T-SQL in a StringBuilder and
 * runs it with DapperHelper.ExecuteSqlStatement, writing failures to the console. The procedure
 * builders also report success or failure to SharedModify.PostModifyLog. DropProc has to run
 * before the create methods, since CREATE fails on an existing name, while CreateTable has no drop
 * step. At run time, lines are staged in tsalretuDet through sp_TsalretuDetInsert or
 * sp_TsalretuDetUpdate, then sp_SalesReturnInsert copies them into crnote, master_stock_number,
 * salretu and stbal, and sp_SalesReturnReport reads them back by credit-note number.
 */
namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment.GoodSalesBilling
{
    using belmedor.api.Belmedor.Helpers;
    using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
    using System;
    using System.Text;
    

   public class SalesReturnModify
    {
        /// <summary>
        /// Drops the seven procedures this class creates, reusing one StringBuilder that is cleared
        /// between statements. Each drop has its own try block, so a failing drop does not stop the
        /// ones after it.
        /// </summary>
        public void DropProc()
        {

            StringBuilder sb = new StringBuilder();

            // Existence is tested with a contains-style LIKE, but the drop names the procedure
            // exactly.
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_TsalretuDetInsert%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_TsalretuDetInsert   ");
            sb.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_TsalretuDetUpdate%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_TsalretuDetUpdate   ");
            sb.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_TsalretuDetGet%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_TsalretuDetGet   ");
            sb.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_DeleteAllFromtsalretuDet%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DeleteAllFromtsalretuDet   ");
            sb.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_TsalretuDetDeleteBySn%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_TsalretuDetDeleteBySn   ");
            sb.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_SalesReturnInsert%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_SalesReturnInsert   ");
            sb.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_SalesReturnReport%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_SalesReturnReport   ");
            sb.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }
        }

        /// <summary>
        /// Creates the staging table tsalretuDet. There is no matching drop, so a second run fails
        /// at CREATE TABLE and only writes the error to the console. The table mixes stored columns
        /// with computed ones that SQL Server evaluates on every read.
        /// </summary>
        public void CreateTable()
        {
            StringBuilder sb = new StringBuilder();
            // Rows are scoped by userid, login_id and session_id, declared at the end of the
            // table, and every procedure below filters or keys on them.
            sb.Append(" CREATE TABLE tsalretuDet (sn integer,  md_code integer, particular varchar(100), pack varchar(20), batch varchar(10), expiry datetime, qty float, free float,  ");
            sb.Append("  i_price float, c_price float, s_price float,rate float, mrp float, excise float, ic_price float, cc float, vat float, disc float, discamt float,  ");
            sb.Append("  cccharge float, ccfree float, onminq int, bonus int, onminl int, lotbonus int, qty_limit int, margin float, cc1 float, margin2 float, wsunit int, store int , Old_I_price FLOAT,  ");
            sb.Append("  Old_C_price FLOAT, Old_S_price FLOAT, Old_MRP float, MRP_IC_NC varchar(1), barcode varchar(12), t_price numeric(12,2), tran_id int, scheme numeric(12,2), tax_rate numeric(16,4), true_c_price numeric(16,4),  ");
            sb.Append("  prev_i_price float, prev_s_price float,  prev_mrp float, prev_free float, prev_disc float, prev_inv_no varchar(11), order_qty int, vat_Free bit  ");
            sb.Append("  ,  ");
            // Computed column that is re-evaluated on each read from dbo.fn_config, so it follows
            // the current configuration rather than the value at insert time.
            sb.Append("  vatable_  AS CAST(  ( dbo.fn_config( 'VATABLE') ) AS VARCHAR(3)) ,   ");
            // Line value qty*i_price as a proportion of purch_amount_; it is forced to 0 when qty
            // or i_price is 0.
            sb.Append("  pc_ as CAST ( CASE WHEN QTY=0 OR I_PRICE=0 THEN 0 ELSE dbo.safeDivide( (qty*i_price), purch_amount_ ) END AS NUMERIC(16,4)) ,  ");
            // These bill-level amounts default to 0, and calculate_cprice spreads each one over
            // lines by the same qty*i_price / purch_amount_ ratio.
            sb.Append("  purch_amount_ numeric(12,2) default 0, extra_ numeric(12,2) default 0, rd_ numeric(12,2) default 0, discount_ numeric(12,2) default 0, freight_ numeric(12,2) default 0,  ");
            sb.Append("  vat_adjust_ numeric(12,2) default 0, vat_free_ numeric(12,2) default 0, adjust_ numeric(12,2) default 0,  ");
            sb.Append("  cc_inc int, xchange numeric(12,2) default 1 ,  ");
            // Landed cost per unit: line value, plus cc1 charges on paid units (only when cc_inc
            // is nonzero) and always on free units, minus weighted extra_, rd_ and discount_,
            // minus disc applied to i_price with cc backed out, plus weighted freight_, plus VAT
            // when fn_config('VATABLE') is 'NO', plus weighted vat_adjust_, vat_free_ and adjust_.
            // The total is then divided by (qty+free)*wsunit and multiplied by xchange. Example:
            // qty 10, free 2, i_price 50, wsunit 1, xchange 1, with every other term 0, gives
            // 500/12 = 41.6667.
            sb.Append("  calculate_cprice as  ");
            sb.Append("  case when ( qty=0 or i_price=0 ) then 0 else xchange * ((  ");
            sb.Append("    (qty*i_price)  ");
            sb.Append("  + case when cc_inc=0 then 0 else (qty*i_price* cc1/100) end  ");
            sb.Append("  + (free*i_price* cc1/100)  ");
            sb.Append("  - ( extra_*( dbo.safeDivide( (qty*i_price), purch_amount_ )) )   ");
            sb.Append("  - ( rd_*( dbo.safeDivide( (qty*i_price), purch_amount_ )) )  ");
            sb.Append("  - (  qty* ((I_PRICE/(100+cc))*100)*disc/100  )  ");
            sb.Append("  -  ( discount_*( dbo.safeDivide( (qty*i_price), purch_amount_ )) ) + ( freight_*( dbo.safeDivide( (qty*i_price), purch_amount_ )) )  ");
            // The VAT base repeats the line value, cc1 charges and discounts but always includes
            // the paid-unit cc1 charge, whatever cc_inc is.
            sb.Append("  + ( case when dbo.fn_config( 'VATABLE')='NO' THEN  ");
            sb.Append("  ( ( (qty*i_price) + ( qty*i_price*cc1/100 )+ ( free*i_price*cc1/100 ) -  (  qty* ((I_PRICE/(100+cc))*100)*disc/100  ) - (discount_*( dbo.safeDivide( (qty*i_price), purch_amount_ ))) ) * VAT/100 ) ELSE 0 END  ");
            sb.Append("  + ( vat_adjust_*( dbo.safeDivide( (qty*i_price), purch_amount_ )) )  ");
            sb.Append("  + ( vat_free_*( dbo.safeDivide( (qty*i_price), purch_amount_ )) )  ");
            sb.Append("  )  ");
            sb.Append("  + (adjust_*( dbo.safeDivide( (qty*i_price), purch_amount_ )) )  ");
            sb.Append("  )  ");
            // Returns 0 instead of dividing when qty or i_price is 0. It still divides by
            // (qty+free)*wsunit, so it relies on that product being nonzero.
            sb.Append("  /( (qty+free)*wsunit) ) end  ,login_id int ,session_id int,userid int ");
            sb.Append("   ) ");
            sb.Append("  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }
        }
        /// <summary>
        /// Creates sp_TsalretuDetInsert, which adds one staging line. Caller-supplied batch,
        /// expiry, quantities and prices are combined with product data looked up in drug.
        /// </summary>
        public void TsalretuDetInsert()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("    ");
            sb.Append(" CREATE procedure  sp_TsalretuDetInsert(   ");
            sb.Append(" @sn int,@userid int,@md_code int, @batch varchar(100), @exp_date datetime,@qty float,@free float, @i_price float,   ");
            sb.Append(" @c_price float, @s_price float,@rate float, @mrp float, @excise float,@ic_price float ,@disc_amt float,@cccharge float, @ccFree float,   ");
            sb.Append(" @onminq int, @bonus int, @cc1 float, @store int,@t_price  numeric(12,2),@scheme numeric(12,2),   ");
            sb.Append(" @true_c_price numeric(16,4) , @prev_free float, @prev_disc float, @prev_inv_no varchar(11),   ");
            sb.Append(" @order_qty int, @xchange numeric(12,2) ,@login_id int ,@session_id INT    ");
            sb.Append(" )   ");
            sb.Append(" as   ");
            sb.Append(" begin    ");
            sb.Append(" begin try       ");
            sb.Append("               begin transaction      ");
            // Line number is the current maximum sn plus one. An empty table gives NULL, which
            // ISNULL turns into 1; with existing sn values 1, 2 and 5 the new line gets 6.
            sb.Append(" declare @max_sn int   ");
            sb.Append(" select @max_sn=max(sn)+1 from tsalretuDet   ");
            sb.Append(" set @max_sn=isnull(@max_sn,1)   ");
            sb.Append("    ");
            sb.Append("    ");
            sb.Append("    ");
            sb.Append("    ");
            sb.Append(" insert into tsalretuDet( sn,userid, md_code, particular, pack, batch, expiry, qty, free, i_price, c_price, s_price,rate, mrp,    ");
            sb.Append(" excise, ic_price, cc, vat, disc, discamt, cccharge, ccFree, onminq, bonus, onminl, lotbonus, qty_limit, margin, cc1, margin2, wsunit, store, Old_I_price,    ");
            sb.Append(" Old_C_price, Old_S_price, Old_MRP, Mrp_IC_NC , barcode, t_price, scheme, true_c_price,    ");
            sb.Append(" prev_i_price, prev_s_price, prev_mrp, prev_free, prev_disc, prev_inv_no, order_qty, xchange, vat_Free,login_id  ,session_id   )   ");
            sb.Append("    ");
            // Name, pack, cc, vat, disc, margins, wsunit and barcode come from the drug row. The
            // drug's current prices fill both the Old_ and prev_ columns as a snapshot next to the
            // caller's new prices.
            sb.Append(" select  @max_sn,@userid, a.MD_code, a.prodname as Particular, a.unit as Pack ,    ");
            sb.Append(" @batch, @exp_date,  @qty, @free, @i_price, @c_price, @s_price,@rate, @mrp, @excise, @ic_price,  a.[custom] as CC, a.VatAmt,     ");
            sb.Append(" a.disc, @disc_amt, @cccharge, @ccFree, @onminq,     ");
            sb.Append(" @bonus, a.onminl, a.lotbonus, a.qty_limit, a.margin,    ");
            sb.Append(" @cc1, a.margin2, a.wsunit, @store, a.i_price, a.c_price, a.s_price, a.mrp, a.Mrp_IC_NC, a.barcode, @t_price, @scheme, @true_c_price,    ");
            sb.Append("   a.i_price,  a.s_price, a.mrp, @prev_free, @prev_disc, @prev_inv_no,    ");
            sb.Append("   @order_qty, @xchange, a.vat_Free, @login_id ,@session_id     ");
            // If no drug row has @md_code, the SELECT yields nothing and no line is inserted,
            // without raising an error.
            sb.Append("    from  drug a where a.md_code=@md_code   ");
            sb.Append("     ");
            sb.Append("   commit transaction       ");
            sb.Append("               end try       ");
            sb.Append("               begin catch       ");
            sb.Append("               declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            sb.Append("               select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()       ");
            // RAISERROR at severity 16 does not end the batch, so the rollback after it still runs
            // and the caller receives the original message as an error.
            sb.Append("               raiserror(@err_msg,16,1)       ");
            sb.Append("               rollback transaction       ");
            sb.Append("               end catch     ");
            sb.Append(" end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_TsalretuDetInsert", 1, "Success", "api/TsalretuDetInsert", SharedModify.WebMenuForm.SalesReturn);

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_TsalretuDetInsert", 0, e.Message, "api/TsalretuDetInsert", SharedModify.WebMenuForm.SalesReturn);

            }

        }

        /// <summary>
        /// Creates sp_TsalretuDetUpdate, which replaces a staging line by deleting it and inserting
        /// the new values through sp_TsalretuDetInsert, so both procedures must exist when it runs.
        /// </summary>
        public void TsalretuDetUpdate()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("    ");
            sb.Append(" CREATE procedure   sp_TsalretuDetUpdate(     ");
            sb.Append(" @sn int,@userid int,@md_code int, @batch varchar(100), @exp_date datetime,@qty float,@free float, @i_price float,   ");
            sb.Append(" @c_price float, @s_price float,@rate float, @mrp float, @excise float,@ic_price float ,@disc_amt float,@cccharge float, @ccFree float,   ");
            sb.Append(" @onminq int,@bonus int,  @cc1 float, @store int,@t_price  numeric(12,2),@scheme numeric(12,2),   ");
            sb.Append(" @true_c_price numeric(16,4) , @prev_free float, @prev_disc float, @prev_inv_no varchar(11),   ");
            sb.Append(" @order_qty int, @xchange numeric(12,2) ,@login_id int ,@session_id INT    ");
            sb.Append(" )     ");
            sb.Append("      ");
            sb.Append(" as     ");
            sb.Append(" begin     ");
            sb.Append(" begin try       ");
            sb.Append("               begin transaction      ");
            sb.Append("      ");
            // The delete matches sn within the same user, login and session, so another session's
            // line with the same sn is left alone.
            sb.Append(" delete from tsalretuDet   ");
            sb.Append(" where sn=@sn and userid=@userid  and login_id=@login_id and session_id=@session_id   ");
            sb.Append("      ");
            sb.Append(" exec sp_TsalretuDetInsert     ");
            sb.Append(" @sn, @userid, @md_code, @batch, @exp_date, @qty, @free, @i_price, @c_price, @s_price, @rate ,@mrp, @excise, @ic_price, @disc_amt, @cccharge,    ");
            sb.Append(" @ccFree, @onminq,@bonus , @cc1, @store,@t_price , @scheme, @true_c_price, @prev_free, @prev_disc, @prev_inv_no, @order_qty, @xchange, @login_id, @session_id   ");
            sb.Append("    commit transaction       ");
            sb.Append("               end try       ");
            sb.Append("               begin catch       ");
            sb.Append("               declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            sb.Append("               select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()       ");
            sb.Append("               raiserror(@err_msg,16,1)       ");
            sb.Append("               rollback transaction       ");
            sb.Append("               end catch     ");
            sb.Append(" end     ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_TsalretuDetUpdate", 1, "Success", "api/TsalretuDetUpdate", SharedModify.WebMenuForm.SalesReturn);

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_TsalretuDetUpdate", 0, e.Message, "api/TsalretuDetUpdate", SharedModify.WebMenuForm.SalesReturn);

            }

        }

       /// <summary>
       /// Creates sp_TsalretuDetGet, returning every staged column, computed ones included, for one
       /// user, login and session.
       /// </summary>
       public void TsalretuDetGet()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("    ");
            sb.Append(" create procedure sp_TsalretuDetGet       ");
            sb.Append(" @userid int  ,@login_id int,@session_id int   ");
            sb.Append(" as     ");
            sb.Append(" begin   ");
            // No ORDER BY is given, so row order is left to SQL Server.
            sb.Append(" select * from tsalretuDet     ");
            sb.Append(" where userid=@userid  and login_id=@login_id and session_id=@session_id   ");
            sb.Append(" end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_TsalretuDetGet", 1, "Success", "api/TsalretuDetSelectByUserid", SharedModify.WebMenuForm.SalesReturn);

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_TsalretuDetGet", 0, e.Message, "api/TsalretuDetSelectByUserid", SharedModify.WebMenuForm.SalesReturn);

            }

        }

        /// <summary>
        /// Creates sp_DeleteAllFromtsalretuDet, which clears all staged lines of one user, login
        /// and session. sp_SalesReturnInsert does not remove staged lines itself.
        /// </summary>
        public void DeleteAllFromtsalretuDet()
        {
            StringBuilder sb = new StringBuilder();


            sb.Append(" create proc sp_DeleteAllFromtsalretuDet @userid int,@login_id int,@session_id int    ");
            sb.Append(" as   ");
            sb.Append(" begin   ");
            sb.Append(" begin try       ");
            sb.Append("               begin transaction      ");
            // All three keys must match, so lines from other sessions of the same user remain.
            sb.Append(" delete from tsalretuDet where userid=@userid and login_id=@login_id and session_id=@session_id   ");
            sb.Append("  commit transaction       ");
            sb.Append("               end try       ");
            sb.Append("               begin catch       ");
            sb.Append("               declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            sb.Append("               select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()       ");
            sb.Append("               raiserror(@err_msg,16,1)       ");
            sb.Append("               rollback transaction       ");
            sb.Append("               end catch     ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_DeleteAllFromtsalretuDet", 1, "Success", "api/DeleteAllFromtsalretuDet", SharedModify.WebMenuForm.SalesReturn);

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DeleteAllFromtsalretuDet", 0, e.Message, "api/DeleteAllFromtsalretuDet", SharedModify.WebMenuForm.SalesReturn);

            }
        }


        /// <summary>
        /// Creates sp_TsalretuDetDeleteBySn, which removes staging lines by number alone.
        /// </summary>
        public void TsalretuDetDeleteBySn()
        {
            StringBuilder sb = new StringBuilder();


            sb.Append(" create procedure sp_TsalretuDetDeleteBySn     ");
            sb.Append(" @sn int     ");
            sb.Append("      ");
            sb.Append(" as     ");
            sb.Append(" begin try       ");
            sb.Append("               begin transaction      ");
            sb.Append(" delete from tsalretuDet    ");
            // Matches on sn only, not on userid, login_id or session_id, so every row with that sn
            // is deleted.
            sb.Append(" where sn=@sn     ");
            sb.Append("  commit transaction       ");
            sb.Append("               end try       ");
            sb.Append("               begin catch       ");
            sb.Append("               declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            sb.Append("               select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()       ");
            sb.Append("               raiserror(@err_msg,16,1)       ");
            sb.Append("               rollback transaction       ");
            sb.Append("               end catch   ");
            sb.Append("         ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_TsalretuDetDeleteBySn", 1, "Success", "api/TsalretuDet/DeleteBySn", SharedModify.WebMenuForm.SalesReturn);

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_TsalretuDetDeleteBySn", 0, e.Message, "api/TsalretuDet/DeleteBySn", SharedModify.WebMenuForm.SalesReturn);

            }

        }

        /// <summary>
        /// Creates sp_SalesReturnInsert, which posts the session's staged lines in one transaction:
        /// one crnote header, then one master_stock_number, salretu and stbal row per staged line.
        /// </summary>
        public void SalesReturnInsertAll()
        {
            StringBuilder sb = new StringBuilder();


            sb.Append("    ");
            sb.Append(" CREATE proc  sp_SalesReturnInsert @ddate datetime, @fy varchar(4), @inv_no varchar(11),@firm int , @hospid int, @pt_code int, @amount float,   ");
            sb.Append(" @vat float, @discount float, @cc_charge float,   ");
            sb.Append(" @cc_free float, @ac_code int, @naration varchar(200), @rep_code int, @userid int, @note varchar(11),  @billtime varchar(15),    ");
            sb.Append(" @salestype varchar(2), @comp_code int, @series varchar(2), @member bit, @posted bit, @ipd bit, @ipdno int, @scheme float, @vat_type int,    ");
            sb.Append(" @sm_code int, @opd bit, @paid numeric(12,2), @rd numeric(16,4), @claim numeric(16,4), @extra numeric(16,4), @dp_id int, @dm_code int,    ");
            sb.Append(" @department bit, @taxable_amount numeric(16,4), @roundoff numeric(16,4), @bedno varchar(20), @prev_no varchar(11), @new_ bit, @div_id int,    ");
            sb.Append(" @prev_amount numeric(12,2), @freight numeric(12,2), @vat_free numeric(12,2), @insurance bit, @branchcode datetime,@ref_no varchar(11),   ");
            sb.Append(" @sales_rate numeric(16,2),   ");
            sb.Append(" @bulk int,   ");
            sb.Append(" @ncommitted int,     ");
            sb.Append(" @locked bit,      ");
            sb.Append(" @reserved bit,      ");
            sb.Append(" @salrec_sn int,    ");
            sb.Append(" @login_id int,@session_id int   ");
            sb.Append(" as   ");
            sb.Append(" begin   ");
            sb.Append(" begin try       ");
            sb.Append("               begin transaction       ");
            sb.Append("  declare @Tran_id int     ");
            // UPDLOCK with HOLDLOCK keeps the range locked until commit, so concurrent postings
            // wait and cannot read the same maximum sn. An empty table starts numbering from 0.
            sb.Append("         select @Tran_id = isnull(max(sn), 0) from salretu with (updlock, holdlock)     ");
            sb.Append("    ");
            sb.Append("    ");
            sb.Append("         declare @max_sn int     ");
            // Same locking for stbal, whose new sn values are numbered separately from the
            // transaction ids.
            sb.Append("         select @max_sn = isnull(max(sn), 0) from stbal with (updlock, holdlock)    ");
            sb.Append("    ");
            sb.Append("    ");
            // One header row with the caller's totals. @inv_no is stored as CR_NO and @userid as
            // [USER].
            sb.Append(" insert into  crnote (DDATE, FY, CR_NO, HOSPID, PT_CODE, AMOUNT, VAT, DISCOUNT, CC_CHARGE, CC_FREE,  AC_CODE, NARATION,    ");
            sb.Append("  REP_CODE, [USER], NOTE, FIRM,  BILLTIME, SALESTYPE, COMP_CODE, SERIES,  MEMBER, POSTED, ipd, ipdno, scheme, vat_type, sm_code, opd, paid,    ");
            sb.Append("  rd, claim, extra, dp_id, dm_code, department, taxable_amount, roundoff, bedno , PREV_NO, new, div_id, PREV_AMOUNT, FREIGHT, vat_free, insurance,branchcode) values   ");
            sb.Append(" (@ddate, @fy, @inv_no, @hospid, @pt_code,  @amount, @vat, @discount, @cc_charge, @cc_free, @ac_code, @naration, @rep_code, @userid, @note, @firm, @billtime,    ");
            sb.Append("  @salestype, @comp_code, @series, @member, @posted, @ipd, @ipdno, @scheme, @vat_type, @sm_code, @opd, @paid, @rd, @claim, @extra, @dp_id, @dm_code,    ");
            sb.Append("  @department, @taxable_amount, @roundoff, @bedno , @prev_no, @new_, @div_id, @prev_amount, @freight, @vat_free, @insurance,@branchcode)   ");
            sb.Append("     ");
            sb.Append("    ");
            sb.Append(" insert into master_stock_number (inv_no,md_code,tran_id)     ");
            // Lines are numbered by sn order and offset by the salretu maximum. If that maximum is
            // 100 and staged sn values are 4, 5 and 9, tran_id becomes 101, 102 and 103.
            sb.Append("  select @inv_no,md_code,row_number() over (order by sn)+@tran_id as sn from tsalretuDet     ");
            sb.Append("  where   userid=@userid and login_id=@login_id and session_id=@session_id     ");
            sb.Append("    ");
            sb.Append("    ");
            sb.Append(" insert into salretu (sn, ddate, inv_no, pt_code, md_code, batch, exp_date, qty, free, i_price, c_price, s_price,    ");
            sb.Append("  rate, mrp, vat, cc, disc, rep_code, salestype, firm, scheme, store, bonus, onminq, ref_no, sales_rate, barcode, t_price, [bulk], true_rate )   ");
            // salretu.sn uses the same row_number offset as master_stock_number, so the two tables
            // line up per staged line. The staged rate also fills true_rate.
            sb.Append("  select row_number() over (order by sn)+@tran_id as sn,@ddate, @inv_no, @pt_code,md_code,batch, expiry, qty, free, i_price, c_price, s_price,rate,   ");
            sb.Append("  mrp, vat, cc, disc,@rep_code,@salestype,@firm  ,scheme,store, bonus, onminq, @ref_no, @sales_rate, barcode, t_price,@bulk,rate   ");
            sb.Append("  from tsalretuDet    ");
            sb.Append("  where userid=@userid and login_id=@login_id and session_id=@session_id     ");
            sb.Append("    ");
            sb.Append("      ");
            sb.Append(" insert into stbal (     ");
            sb.Append("  sn, purdate, mrnno, ac_code, md_code, batch, exp_date, qty,  ncommitted,  i_price,  c_price,  s_price,  onminq,  bonus,  mrp,  excise,  locked,  firm,  store,      ");
            sb.Append("  barcode,  t_price,  tran_id,  reserved,  salrec_sn )     ");
            // The stbal sn is offset by the stbal maximum, while tran_id repeats the salretu
            // numbering. Header values fill purdate, mrnno and ac_code (from @pt_code), and
            // @ncommitted, @locked, @reserved and @salrec_sn are the same on every row.
            sb.Append("  select row_number() over (order by sn) + @max_sn,  @ddate,  @inv_no,  @pt_code,  md_code,  batch,   expiry ,   qty,   @ncommitted,   i_price,  c_price,  s_price,  onminq,  bonus,  mrp,excise,      ");
            sb.Append("  @locked,   @firm,   store,   barcode,   t_price,   row_number() over (order by sn) + @tran_id,   @reserved,   @salrec_sn     ");
            sb.Append("  from  tsalretuDet  where userid=@userid   and login_id=@login_id and session_id=@session_id     ");
            sb.Append("    ");
            sb.Append(" commit transaction       ");
            sb.Append("               end try       ");
            sb.Append("               begin catch       ");
            sb.Append("               declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            sb.Append("               select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()       ");
            sb.Append("               raiserror(@err_msg,16,1)      ");
            sb.Append("               rollback transaction       ");
            sb.Append("               end catch   ");
            sb.Append(" end   ");
            sb.Append("    ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_SalesReturnInsert", 1, "Success", "api/SalesReturnInsert", SharedModify.WebMenuForm.SalesReturn);

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_SalesReturnInsert", 0, e.Message, "api/SalesReturnInsert", SharedModify.WebMenuForm.SalesReturn);

            }

        }

        /// <summary>
        /// Creates sp_SalesReturnReport, which returns one row per returned line of a credit note,
        /// with header, user, firm, division and party fields repeated on each row.
        /// </summary>
        public void SalesReturnReport()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("    ");
            sb.Append("  create proc sp_SalesReturnReport @cr_no varchar(11)   ");
            sb.Append("  as   ");
            sb.Append("  begin   ");
            sb.Append("     ");
            // IPD is tested before Member, so a note flagged as both shows IPD. PayMode is NULL
            // for any salestype other than VR or UR.
            sb.Append("  select case when a.ipd=1 then 'IPD' when a.member=1 then 'Member' else 'General' end as BillingMode,   ");
            sb.Append("  case when a.salestype='VR' then 'Cash' when a.salestype='UR' then 'Credit' end as PayMode,   ");
            sb.Append("  a.amount,a.discount,   ");
            // Net = amount - discount - (rd+claim+extra) - scheme + vat + cc_charge + cc_free -
            // roundoff (NULL counts as 0). Example: 1000 - 50 - 15 - 0 + 13 + 0 + 0 - 0.3 = 947.7.
            // The same expression is passed to dbo.Currency_ToWords.
            sb.Append("   (a.amount-a.discount-(a.rd+a.claim+a.extra)-a.scheme+a.vat+a.cc_charge+a.cc_free-isnull(a.roundoff,0) ) as Net,    ");
            sb.Append("  dbo.Currency_ToWords(a.amount-a.discount-(a.rd+a.claim+a.extra)-a.scheme+a.vat+a.cc_charge+a.cc_free-isnull(a.roundoff,0)) AS TotalAmountInWords, C.USERNAME,a.ddate,a.cr_no,a.billtime,   ");
            // Month takes the first three characters of engmonth for the expiry month. Year trims
            // the padded STR of the expiry year and keeps it from the third character on, which
            // gives the last two digits of a four-digit year.
            sb.Append("   g.MD_CODE, g.qty, g.free, g.rate, g.cc,h.Prodname, h.unit, g.batch , substring(i.engmonth,1,3) as Month, substring(ltrim(str(datepart(year, g.exp_date))),3,4) as Year,    ");
            sb.Append("  a.note,b.bs_date, d.firmname, d.regno,    ");
            sb.Append("  e.groupname, dbo.CrnoteRefNo(a.cr_no) as ref_no ,f.particular   ");
            sb.Append("  from crnote a    ");
            sb.Append("  left join userlist c on  a.[user]=c.userid    ");
            sb.Append("  left join calendar b on a.ddate=b.ad_date    ");
            sb.Append("  left join firms d on a.firm=d.firm    ");
            sb.Append("  left join division e on a.dp_id=e.dp_id    ");
            sb.Append("  left join csparty f ON a.pt_code = f.code   ");
            // Left joins keep a credit note without lines as one row whose line columns are NULL.
            sb.Append("   left join salretu g on a.CR_NO=g.inv_no   ");
            sb.Append("   LEFT JOIN drug h ON g.md_code = h.md_code   ");
            sb.Append("    left join nepalimonth i on month(g.exp_date)=i.sn    ");
            sb.Append("  WHERE A.CR_NO=@cr_no   ");
            sb.Append("  end ");
            try
            {
                // Status 1 with "Success" on creation, status 0 with the exception text otherwise,
                // both under the sales-return menu entry.
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_SalesReturnReport", 1, "Success", "api/SalesReturnReport", SharedModify.WebMenuForm.SalesReturn);

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_SalesReturnReport", 0, e.Message, "api/SalesReturnReport", SharedModify.WebMenuForm.SalesReturn);

            }

        }

    }


}
