/*
 * Installs the database objects for excess stock adjustments on SQL Server by running DDL text
 * through DapperHelper.ExecuteSqlStatement. The objects are a staging table, tAdjrec, and
 * procedures that stage, list and remove rows there and then post them to stock. DropProc must run
 * before the procedure-creating methods, because CREATE PROCEDURE fails when a procedure of that
 * name already exists. Each create step reports success (1) or failure (0) through
 * SharedModify.PostModifyLog, and no method lets an exception escape.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Web.Http;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment.StockAdjustmentSection
{
    /// <summary>
    /// Its methods share no state: each builds its own SQL text, executes it once and catches its
    /// own errors, so they can be called singly and in any order after DropProc.
    /// </summary>
    public class StockAdjustmentXcessModify
    {
        /// <summary>
        /// Removes the six procedures this class creates so that they can be recreated. Each drop
        /// runs in its own try block, so if one drop fails the rest still run, and the failure is
        /// only written to the console.
        /// </summary>
        public void DropProc()
        {
            StringBuilder _Sql = new StringBuilder();
            _Sql.Append(" if exists (select name from sys.procedures ");
            // The existence test uses LIKE with wildcards on both sides, so it matches any
            // procedure whose name contains this text, not only an exact match.
            _Sql.Append(" where (name like '%sp_StbalSelectByMdCode%' ) ");
            _Sql.Append(" ) ");
            _Sql.Append(" begin ");
            _Sql.Append(" drop proc sp_StbalSelectByMdCode   ");
            _Sql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(_Sql.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            // The builder is reused for each statement, so it must be cleared before the next
            // statement is appended.
            _Sql.Clear();
            _Sql.Append(" if exists (select name from sys.procedures ");
            _Sql.Append(" where (name like '%sp_tAdjrecinsert%' ) ");
            _Sql.Append(" ) ");
            _Sql.Append(" begin ");
            _Sql.Append(" drop proc sp_tAdjrecinsert   ");
            _Sql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(_Sql.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            _Sql.Clear();
            _Sql.Append(" if exists (select name from sys.procedures ");
            _Sql.Append(" where (name like '%sp_tAdjrecGet%' ) ");
            _Sql.Append(" ) ");
            _Sql.Append(" begin ");
            _Sql.Append(" drop proc sp_tAdjrecGet   ");
            _Sql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(_Sql.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            _Sql.Clear();
            _Sql.Append(" if exists (select name from sys.procedures ");
            _Sql.Append(" where (name like '%sp_tAdjrecDeleteBySn%' ) ");
            _Sql.Append(" ) ");
            _Sql.Append(" begin ");
            _Sql.Append(" drop proc sp_tAdjrecDeleteBySn   ");
            _Sql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(_Sql.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            _Sql.Clear();
            _Sql.Append(" if exists (select name from sys.procedures ");
            _Sql.Append(" where (name like '%sp_DeleteAllFromtAdjrec%' ) ");
            _Sql.Append(" ) ");
            _Sql.Append(" begin ");
            _Sql.Append(" drop proc sp_DeleteAllFromtAdjrec   ");
            _Sql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(_Sql.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            _Sql.Clear();
            _Sql.Append(" if exists (select name from sys.procedures ");
            _Sql.Append(" where (name like '%sp_StockAdjustmentXcessInsert%' ) ");
            _Sql.Append(" ) ");
            _Sql.Append(" begin ");
            _Sql.Append(" drop proc sp_StockAdjustmentXcessInsert   ");
            _Sql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(_Sql.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }


        }

        /// <summary>
        /// Creates the staging table that the procedures below read and write. DropProc does not
        /// drop this table, so when it already exists the CREATE fails, the error goes only to the
        /// console, and the existing table and its rows remain.
        /// </summary>
        public void CreatetAdjrec()
        {
            StringBuilder _Sql = new StringBuilder();
            _Sql.Append(" Create Table tAdjrec ");
            // sn is the primary key, and sp_tAdjrecInsert assigns it itself rather than relying on
            // an identity column.
            _Sql.Append(" (sn int primary key , ");
            _Sql.Append(" md_code int, ");
            _Sql.Append("  particular varchar(50),  ");
            _Sql.Append("  pack varchar(10),  ");
            _Sql.Append(" comp_code int, ");
            _Sql.Append(" ID int, ");
            _Sql.Append(" nID int, ");
            _Sql.Append(" BATCH varchar(10), ");
            _Sql.Append(" EXP_DATE DATETIME, ");
            _Sql.Append(" QTY numeric(16,4), ");
            _Sql.Append(" FREE numeric(16,4), ");
            _Sql.Append(" TRUERATE float, ");
            _Sql.Append(" I_PRICE float, ");
            _Sql.Append(" C_PRICE float, ");
            _Sql.Append(" S_PRICE float, ");
            _Sql.Append(" RATE float, ");
            _Sql.Append(" MRP float, ");
            _Sql.Append(" AMOUNT float, ");
            _Sql.Append(" EXCISE float, ");
            _Sql.Append(" VAT float, ");
            _Sql.Append(" DISCO float , ");
            _Sql.Append(" TYPE varchar(10), ");
            _Sql.Append(" cc float, ");
            _Sql.Append(" firm int, ");
            _Sql.Append(" PURDATE DATETIME, ");
            _Sql.Append(" MRNNO varchar(11), ");
            _Sql.Append(" REMARKS varchar(50),  ");
            _Sql.Append(" store int, t_price numeric(12,2),  ");
            _Sql.Append(" AC_CODE int , ");
            _Sql.Append(" login_id int , ");
            _Sql.Append(" session_id int , ");
            _Sql.Append(" userid int ); ");


            try
            {
                DapperHelper.ExecuteSqlStatement(_Sql.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }


        }

        /// <summary>
        /// Creates a procedure that returns one row holding the quantity of an md_code still
        /// available in STBAL.
        /// </summary>
        public void StbalSelectByMdcode()
        {
            StringBuilder _Sql = new StringBuilder();
            _Sql.Append(" create procedure sp_StbalSelectByMdCode @md_code int ");
            _Sql.Append(" as ");
            _Sql.Append(" declare @stop_exp_value int ");
            // If config has no STOPEXPAIRY row, the variable stays NULL, the expiry test below is
            // never true, and the procedure returns a single NULL sum.
            _Sql.Append(" select @stop_exp_value = value from config where item='STOPEXPAIRY' ");
            // Counts only unlocked rows with a positive uncommitted quantity. When no row
            // qualifies, SUM returns NULL rather than 0.
            _Sql.Append(" SELECT sum(qty-ncommitted) as quantity FROM STBAL with (nolock) WHERE locked=0 and (qty-ncommitted)>0 and md_code=@md_code ");
            // Converting a datetime to int gives a whole day number, so this compares the days
            // left until expiry with the configured margin. For example, stock expiring in 30 days
            // passes a margin of 15 but fails a margin of 45.
            _Sql.Append(" and CONVERT(INT,exp_date)-convert(int,GETDATE())>= @stop_exp_value ");
            // Excludes stock whose purchase date is in the future.
            _Sql.Append(" and purdate<=GETDATE() ");

            try
            {
                DapperHelper.ExecuteSqlStatement(_Sql.ToString(), null, null);
                // The log call records the procedure name, a status of 1 for success or 0 for
                // failure, a message and an API route string.
                SharedModify.PostModifyLog("sp_StbalSelectByMdCode", 1, "Success", "api/challanGetStbalByMdCode", 787);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_StbalSelectByMdCode", 0, ex.Message, "api/challanGetStbalByMdCode", 787);
            }


        }

        /// <summary>
        /// Creates the procedure that adds one line to the staging table, tagged with the caller's
        /// userid, login_id and session_id. Those three values later select the line for listing,
        /// clearing and posting.
        /// </summary>
        public void tAdjrecinsert()
        {
            StringBuilder _Sql = new StringBuilder();
            // The parameter names do not all match the column names: @unit is stored in pack,
            // @vatamt in vat and @custom in cc, as the column lists below show.
            _Sql.Append(" create procedure sp_tAdjrecInsert ( @id int,@md_code int ,  @unit int , @compcode int , @nid int, @batch varchar(10), @exp_date datetime, @qty numeric(16,4), @free numeric(16,4), @truerate float, @i_price float,      ");
            _Sql.Append(" @c_price float, @s_price float, @rate float, @mrp float, @amount float, ");
            _Sql.Append(" @excise float, @vatamt float ,@disco float, @type varchar(10),@custom float, @firm int, @purdate datetime , @mrnno varchar(11),  @remarks varchar(50), @store int,      ");
            _Sql.Append(" @t_price numeric(12,2),@ac_code int, @userid int,@login_id int,@session_id int )      ");
            _Sql.Append(" as      ");
            _Sql.Append(" begin      ");
            _Sql.Append(" begin try         ");
            _Sql.Append("               begin transaction        ");
            _Sql.Append("      ");
            _Sql.Append(" declare @max_sn int     ");
            // The next sn is one above the current maximum. For example, if the highest sn is 7
            // the new row gets 8.
            _Sql.Append(" select @max_sn=max(sn)+1 from tadjrec     ");
            // On an empty table MAX returns NULL, and NULL + 1 is still NULL, so this sets the
            // first sn to 1.
            _Sql.Append(" set @max_sn=isnull(@max_sn,1)     ");
            _Sql.Append("      ");
            _Sql.Append(" insert into tadjrec ( sn, md_code, pack, comp_code, id, nid, batch, exp_date, qty, free, truerate, i_price, c_price, s_price, rate, mrp,      ");
            _Sql.Append(" amount, excise, vat, disco, type, cc, firm, purdate, mrnno, remarks, store, t_price, ac_code ,userid,login_id  ,session_id)      ");
            _Sql.Append(" select @max_sn, @md_code,  @unit, @compcode, @id, @nid, @batch, @exp_date, @qty, @free, @truerate, @i_price, @c_price, @s_price, @rate, @mrp, @amount,     ");
            _Sql.Append(" @excise, @vatamt, @disco, @type,@custom, @firm, @purdate, @mrnno, @remarks, @store, @t_price, @ac_code, @userid,@login_id,@session_id     ");
            _Sql.Append("  ");
            _Sql.Append("       ");
            _Sql.Append("   commit transaction         ");
            _Sql.Append("               end try         ");
            _Sql.Append("               begin catch         ");
            _Sql.Append("               declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)         ");
            _Sql.Append("               select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()         ");
            // The error is raised again at severity 16 so the caller sees the original message,
            // and the transaction opened above is then rolled back.
            _Sql.Append("               raiserror(@err_msg,16,1)         ");
            _Sql.Append("               rollback transaction         ");
            _Sql.Append("               end catch       ");
            _Sql.Append(" end; ");
            try
            {
                DapperHelper.ExecuteSqlStatement(_Sql.ToString(), null, null);
                SharedModify.PostModifyLog("sp_tAdjrecinsert", 1, "Success", "api/tAdjrecInsert", 787);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_tAdjrecinsert", 0, ex.Message, "api/tAdjrecInsert", 787);
            }
        }

        /// <summary>
        /// Creates the procedure that lists the staged lines of one user session together with the
        /// product name.
        /// </summary>
        public void tAdjrecGet()
        {
            StringBuilder _Sql = new StringBuilder();
            _Sql.Append("  CREATE procedure  sp_tAdjrecGet    ");
            _Sql.Append("            @userid int  ,@login_id int,@session_id int      ");
            _Sql.Append("            as        ");
            _Sql.Append("            begin      ");
            // The LEFT JOIN keeps staged lines whose md_code has no match in drug; for those lines
            // prodname comes back NULL.
            _Sql.Append("            select b.prodname ,a.* from   tadjrec  a left join drug b on a.md_Code=b.MD_CODE      ");
            // All three session values must match, so a row staged under another login or session
            // is not returned.
            _Sql.Append("            where a.userid=@userid  and a.login_id=@login_id and a.session_id=@session_id      ");
            _Sql.Append("            end    ");
            try
            {
                DapperHelper.ExecuteSqlStatement(_Sql.ToString(), null, null);
                SharedModify.PostModifyLog("sp_tAdjrecGet", 1, "Success", "api/tAdjrecGet", 787);
            }
            catch (Exception ex)
            {
                 Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_tAdjrecGet", 0, ex.Message, "api/tAdjrecGet", 787);
            }
        }

        /// <summary>
        /// Creates the procedure that removes a single staged line by its sn. It applies no session
        /// filter, and an sn that does not exist deletes nothing and raises no error.
        /// </summary>
        public void tAdjrecDeleteBySn()
        {
            StringBuilder _Sql = new StringBuilder();
            _Sql.Append("    ");
            _Sql.Append(" CREATE procedure   sp_tAdjrecDeleteBySn     ");
            _Sql.Append(" @sn int     ");
            _Sql.Append("      ");
            _Sql.Append(" as    ");
            _Sql.Append(" begin   ");
            _Sql.Append(" begin try       ");
            _Sql.Append("               begin transaction      ");
            _Sql.Append(" delete from tadjrec    ");
            _Sql.Append(" where sn=@sn     ");
            _Sql.Append("  commit transaction       ");
            _Sql.Append("               end try       ");
            _Sql.Append("               begin catch       ");
            _Sql.Append("               declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            _Sql.Append("               select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()       ");
            _Sql.Append("               raiserror(@err_msg,16,1)       ");
            _Sql.Append("               rollback transaction       ");
            _Sql.Append("               end catch   ");
            _Sql.Append(" end     ");
            try
            {
                DapperHelper.ExecuteSqlStatement(_Sql.ToString(), null, null);
                SharedModify.PostModifyLog("sp_tAdjrecDeleteBySn", 1, "Success", "api/tAdjrecDeleteBySN", 787);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_tAdjrecDeleteBySn", 0, ex.Message, "api/tAdjrecDeleteBySN", 787);
            }
        }

        /// <summary>
        /// Creates the procedure that clears every staged line of one session.
        /// sp_StockAdjustmentXcessInsert also calls it after posting.
        /// </summary>
        public void DeleteAllFromtAdjrec()
        {
            StringBuilder _Sql = new StringBuilder();
            _Sql.Append("    ");
            _Sql.Append(" create proc  sp_DeleteAllFromtAdjrec @userid int,@login_id int,@session_id int    ");
            _Sql.Append(" as   ");
            _Sql.Append(" begin   ");
            _Sql.Append(" begin try       ");
            _Sql.Append("               begin transaction      ");
            _Sql.Append(" delete from tadjrec where userid=@userid and login_id=@login_id and session_id=@session_id   ");
            _Sql.Append("  commit transaction       ");
            _Sql.Append("               end try       ");
            _Sql.Append("               begin catch       ");
            _Sql.Append("               declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            _Sql.Append("               select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()       ");
            _Sql.Append("               raiserror(@err_msg,16,1)       ");
            _Sql.Append("               rollback transaction       ");
            _Sql.Append("               end catch     ");
            _Sql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(_Sql.ToString(), null, null);
                SharedModify.PostModifyLog("sp_DeleteAllFromtAdjrec", 1, "Success", "api/DeleteAllFromtAdjrec", 787);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DeleteAllFromtAdjrec", 0, ex.Message, "api/DeleteAllFromtAdjrec", 787);
            }
        }

        /// <summary>
        /// Creates the procedure that posts all of a session's staged lines in one transaction. It
        /// writes one Adjbook header, and then for each staged line one row each in
        /// master_stock_number, Adjrec and stbal, before clearing the staging rows.
        /// </summary>
        public void StockAdjustmentXcessInsert()
        {
            StringBuilder _Sql = new StringBuilder();
            _Sql.Append("    ");
            _Sql.Append(" CREATE proc  sp_StockAdjustmentXcessInsert @ddate datetime ,@amount float,@userid int,@firm int,@fy varchar(4),@inv_no varchar(11),   ");
            _Sql.Append(" @naration varchar(30),@remarks varchar(50),@billtime varchar(15),@pt_code int,@edited int,@stocktransfer bit,@ncommitted int,     ");
            _Sql.Append(" @locked bit,      ");
            _Sql.Append(" @reserved bit,      ");
            _Sql.Append(" @salrec_sn int, @login_id int,@session_id int   ");
            _Sql.Append(" as   ");
            _Sql.Append(" begin   ");
            _Sql.Append("    ");
            _Sql.Append(" begin try       ");
            _Sql.Append("               begin transaction       ");
            _Sql.Append("  declare @Tran_id int     ");
            // TABLOCKX with HOLDLOCK takes an exclusive table lock on Adjrec and keeps it until
            // commit. No other transaction can therefore add rows in between, and the numbers
            // handed out below stay above the maximum read here.
            _Sql.Append("         select @Tran_id = isnull(max(sn), 0) from Adjrec with (tablockx, holdlock)     ");
            _Sql.Append("    ");
            _Sql.Append("    ");
            _Sql.Append("    ");
            _Sql.Append("         declare @max_sn int     ");
            // stbal is locked the same way and has its own sequence. Its new sn values continue
            // from stbal's maximum, while its tran_id values follow the Adjrec numbering.
            _Sql.Append("         select @max_sn = isnull(max(sn), 0) from stbal with (tablockx, holdlock)    ");
            _Sql.Append("    ");
            _Sql.Append("      ");
            // The header row is inserted even when the session has no staged lines; in that case
            // the later inserts add nothing.
            _Sql.Append(" Insert Into Adjbook (ddate, amount, [user], firm, fy, inv_no, naration, remarks, billtime, pt_code )   ");
            _Sql.Append(" Values (@ddate,@amount,@userid,@firm,@fy,@inv_no,@naration,@remarks,@billtime,@pt_code)   ");
            _Sql.Append("    ");
            _Sql.Append(" insert into master_stock_number (inv_no,md_code,tran_id)     ");
            // ROW_NUMBER ordered by the unique sn, over the same filtered rows, gives each staged
            // line the same position in all three inserts. Its tran_id is therefore equal in
            // master_stock_number, Adjrec and stbal. For example, with an Adjrec maximum of 100
            // and staged sn values 4, 7 and 9, the lines get 101, 102 and 103.
            _Sql.Append("  select @inv_no,md_code,row_number() over (order by sn)+@tran_id  from tAdjrec     ");
            _Sql.Append("  where   userid=@userid and login_id=@login_id and session_id=@session_id     ");
            _Sql.Append("    ");
            _Sql.Append("     ");
            _Sql.Append(" Insert Into  Adjrec ( ddate, sn, md_code, qty, [type], inv_no, exp_date,i_price, c_price,    ");
            _Sql.Append(" s_price, rate, mrp, cc, batch, disco, excise, firm,fy, purdate, mrnno, ac_code, Remarks, store, bonus, onminq, edited, barcode, t_price, tran_id, stocktransfer )    ");
            // In Adjrec the new row number is used both as sn and as tran_id. mrnno is set to the
            // invoice number, and bonus, onminq and barcode are written as 0.
            _Sql.Append(" select @ddate,row_number() over (order by sn) + @tran_id,md_code,qty,[type],@inv_no,exp_date,i_price, c_price,    ");
            _Sql.Append(" s_price, rate, mrp, cc, batch,disco,excise, firm,@fy, purdate,@inv_no,   ");
            _Sql.Append(" ac_code, Remarks, store, 0, 0, @edited, 0, t_price, row_number() over (order by sn)+@tran_id, @stocktransfer from tAdjrec    ");
            _Sql.Append(" where userid=@userid and login_id=@login_id and session_id=@session_id       ");
            _Sql.Append("    ");
            _Sql.Append("       ");
            _Sql.Append(" insert into stbal (     ");
            _Sql.Append("  sn, purdate, mrnno, ac_code, md_code, batch, exp_date, qty,  ncommitted,  i_price,  c_price,  s_price,  onminq,  bonus,  mrp,  excise,  locked,  firm,  store,      ");
            _Sql.Append("  barcode,  t_price,  tran_id,  reserved,  salrec_sn )     ");
            // For stbal, purdate takes the adjustment date, mrnno the invoice number and ac_code
            // the @pt_code. With a stbal maximum of 50, the three example lines get sn values 51,
            // 52 and 53.
            _Sql.Append("  select row_number() over (order by sn) + @max_sn,  @ddate,  @inv_no,  @pt_code,  md_code,  batch,   exp_date,   qty,   @ncommitted,   i_price,  c_price,  s_price,    ");
            // ncommitted, locked, reserved and salrec_sn come from the parameters, so every line
            // posted in one call gets the same values.
            _Sql.Append("  0,  0,  mrp,excise,   @locked,   @firm,   store,   0,   t_price,   row_number() over (order by sn) + @tran_id,   @reserved,   @salrec_sn     ");
            _Sql.Append("  from  tAdjrec  where userid=@userid   and login_id=@login_id and session_id=@session_id     ");
            _Sql.Append("    ");
            // The staging rows are cleared inside the open transaction, so their removal becomes
            // permanent only when the outer commit below succeeds, together with the posted rows.
            _Sql.Append(" exec sp_DeleteAllFromtAdjrec @userid ,@login_id ,@session_id       ");
            _Sql.Append("   commit transaction       ");
            _Sql.Append("               end try       ");
            _Sql.Append("               begin catch       ");
            _Sql.Append("               declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            _Sql.Append("               select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()       ");
            // Re-raising before the rollback passes the first error's message back to the caller,
            // and the rollback then undoes the header, the detail rows and the clearing together.
            _Sql.Append("               raiserror(@err_msg,16,1)       ");
            _Sql.Append("               rollback transaction       ");
            _Sql.Append("               end catch   ");
            _Sql.Append(" end   ");
            // As with the other create methods, a failure here, such as the procedure already
            // existing when DropProc was not run first, is only written to the console and logged
            // with status 0.
            try
            {
                DapperHelper.ExecuteSqlStatement(_Sql.ToString(), null, null);
                SharedModify.PostModifyLog("sp_StockAdjustmentXcessInsert", 1, "Success", "api/StockAdjustmentXcessInsert", 787);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_StockAdjustmentXcessInsert", 0, ex.Message, "api/StockAdjustmentXcessInsert", 787);
            }
        }
    }
}
