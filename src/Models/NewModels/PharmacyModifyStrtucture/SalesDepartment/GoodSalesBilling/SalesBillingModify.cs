/*
 * Installs the database side of sales billing: a TEMPSALREC table of pending sale lines, and
 * stored procedures that list batches, reserve stock into those lines, edit or delete them, total
 * them, post them as an invoice, and read a posted invoice back. Each method builds one T-SQL
 * batch in a StringBuilder and runs it through DapperHelper.ExecuteSqlStatement, catching any
 * error and writing it to the console; every method except DropProc and CreatetempSalrec also logs
 * the outcome through SharedModify.PostModifyLog. DropProc must run before the create methods
 * whenever the procedures already exist, because CREATE PROCEDURE fails on an existing name. At
 * run time the procedures share state through stbal.nCommitted, which counts units held by pending
 * lines: inserts raise it, edits and deletes lower it, and posting subtracts the lines from both
 * qty and nCommitted. Every pending line is scoped by the triple userid, login_id and session_id.
 */
using System;
using belmedor.api.Belmedor.Helpers;
using System.Text;
using System.Security.Policy;
using System.Reflection.Emit;
using System.Web;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment.GoodSalesBilling
{
    /// <summary>
    /// Has no fields, so its methods share nothing in memory and may be called separately; their
    /// only link is the database objects they create, where the edit procedures call
    /// sp_tempSalrecInsert or sp_tempsalrecFetchInsert and posting calls
    /// sp_tempsalrecDeleteByUserid, so those callees must exist before the callers are executed.
    /// </summary>
    public class SalesBillingModify
    {

        /// <summary>
        /// Drops twelve procedures one at a time, each guarded by an existence test so a missing
        /// procedure is skipped instead of raising an error. It does not drop the TEMPSALREC table,
        /// so CreatetempSalrec still fails on a database where the table is already present.
        /// </summary>
        public void DropProc()
        {
           

            // One builder serves every block; each block after the first starts with Clear so the
            // earlier drop text is not sent again with the next batch.
            StringBuilder sb = new StringBuilder();


            // sp_Batchselect
            sb.Append(" if exists (select name from sys.procedures ");
            // LIKE with % on both sides is true for any procedure whose name contains the text,
            // while the DROP that follows names the exact procedure.
            sb.Append(" where (name like '%sp_Batchselect%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_Batchselect   ");
            sb.Append(" end ");

            // Each drop has its own try, so a failure on one procedure is only printed and the
            // remaining drops still run.
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception ex)
            {
                // Failures here go only to the console; unlike the create methods, DropProc writes
                // nothing through SharedModify.PostModifyLog.
                Console.Write("Error info:" + ex.Message);
            }

            // sp_tempSalrecInsert
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_tempSalrecInsert%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_tempSalrecInsert   ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            // sp_tempsalrecFetchInsert
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_tempsalrecFetchInsert%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_tempsalrecFetchInsert   ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            // sp_tempSalrecSelect
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_tempSalrecSelect%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_tempSalrecSelect   ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            // sp_TempSalrecTotal
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_TempSalrecTotal%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_TempSalrecTotal   ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            // sp_tempSalrecEditbySn
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_tempSalrecEditbySn%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_tempSalrecEditbySn   ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            // sp_tempSalrecFetchEdit
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_tempSalrecFetchEdit%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_tempSalrecFetchEdit   ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }


            // sp_tempsalrecDeletebysn
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_tempsalrecDeletebysn%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_tempsalrecDeletebysn   ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            // sp_tempsalrecDeletebyMdcode
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_tempsalrecDeletebyMdcode%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_tempsalrecDeletebyMdcode   ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            // sp_tempsalrecDeleteByUserid
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_tempsalrecDeleteByUserid%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_tempsalrecDeleteByUserid   ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            // sp_SalesInsertFromtempSalrec
            sb.Clear();
            // The posting procedure is dropped like the rest; it calls sp_tempsalrecDeleteByUserid
            // at run time, so after a drop both must be created again before a sale can be posted.
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_SalesInsertFromtempSalrec%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_SalesInsertFromtempSalrec   ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            // sp_GoodSalesReport
            sb.Clear();
            // This is the last drop and it is followed by no further work, so the method ends with
            // whatever errors were printed above.
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_GoodSalesReport%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_GoodSalesReport   ");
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
        /// Creates the TEMPSALREC table that every procedure in this class reads or writes; it runs
        /// a plain CREATE TABLE with no existence check.
        /// </summary>
        public void CreatetempSalrec()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  ");
            sb.Append(" CREATE TABLE [dbo].[TEMPSALREC]( ");
            // sn has no IDENTITY or default, so each insert procedure computes it as the
            // table-wide maximum plus one.
            sb.Append(" 	[sn] [int] NOT NULL, ");
            sb.Append(" 	[ID] [int] NULL, ");
            sb.Append(" 	[NID] [int] NULL, ");
            sb.Append(" 	[COMP_CODE] [int] NULL, ");
            sb.Append(" 	[MD_CODE] [int] NULL, ");
            sb.Append(" 	[PARTICULAR] [varchar](200) NULL, ");
            sb.Append(" 	[PACK] [varchar](15) NULL, ");
            sb.Append(" 	[BATCH] [varchar](15) NULL, ");
            sb.Append(" 	[EXP_DATE] [datetime] NULL, ");
            // QTY and FREE carry four decimal places, so a line can hold a fractional quantity
            // such as 2.5000.
            sb.Append(" 	[QTY] [numeric](16, 4) NULL, ");
            sb.Append(" 	[FREE] [numeric](16, 4) NULL, ");
            sb.Append(" 	[TYPE] [varchar](10) NULL, ");
            sb.Append(" 	[I_PRICE] [numeric](12, 4) NULL, ");
            sb.Append(" 	[C_PRICE] [numeric](16, 4) NULL, ");
            sb.Append(" 	[S_PRICE] [numeric](12, 4) NULL, ");
            sb.Append(" 	[IC_RATE] [numeric](12, 4) NULL, ");
            sb.Append(" 	[RATE] [numeric](12, 4) NULL, ");
            sb.Append(" 	[CC] [numeric](12, 4) NULL, ");
            sb.Append(" 	[MRP] [numeric](12, 4) NULL, ");
            // The insert procedures fill VAT from the drug's VATAMT when the drug's VAT flag is
            // 'Y' and with 0 otherwise, and they write 0.00 into the VATAMT column below.
            sb.Append(" 	[VAT]  [numeric](16, 2) NULL, ");
            sb.Append(" 	[EXCISE] [numeric](12, 4) NULL, ");
            sb.Append(" 	[DISCO] [numeric](12, 4) NULL, ");
            sb.Append(" 	[AMOUNT] [numeric](12, 4) NULL, ");
            sb.Append(" 	[VATAMT] [numeric](12, 4) NULL, ");
            sb.Append(" 	[MRNNO] [varchar](11) NULL, ");
            sb.Append(" 	[REMARKS] [varchar](20) NULL, ");
            sb.Append(" 	[PURDATE] [datetime] NULL, ");
            sb.Append(" 	[AC_CODE] [int] NULL, ");
            sb.Append(" 	[scheme] [numeric](12, 4) NULL, ");
            sb.Append(" 	[store] [int] NULL, ");
            sb.Append(" 	[bonus] [int] NULL, ");
            sb.Append(" 	[onminq] [int] NULL, ");
            sb.Append(" 	[t_price] [numeric](12, 4) NULL, ");
            sb.Append(" 	[barcode] [varchar](12) NULL, ");
            sb.Append(" 	[FIRM] [int] NULL, ");
            sb.Append(" 	[REFNO] [varchar](20) NULL, ");
            sb.Append(" 	[vat_free] [varchar](1) NULL, ");
            // TRAN_ID is copied from the stock row when a line is inserted and carried into salrec
            // on posting.
            sb.Append(" 	[TRAN_ID] [int] NULL, ");
            // partycode is stored on each line and becomes salrec.PT_CODE when the lines are
            // posted.
            sb.Append(" 	[partycode] [int] NULL, ");
            sb.Append(" 	[hospid] [int] NULL, ");
            sb.Append(" 	[ipdno] [int] NULL, ");
            sb.Append(" 	[true_rate] [numeric](16, 4) NULL, ");
            sb.Append(" 	[pr_flag] [bit] NULL, ");
            sb.Append(" 	[pr_no] [varchar](11) NULL, ");
            // login_id, session_id and userid together select a session's lines in every read,
            // edit, delete and post procedure.
            sb.Append(" 	[login_id] [int] NULL, ");
            sb.Append(" 	[session_id] [int] NULL, ");
            sb.Append(" 	[userid] [int] NULL, ");
            // The clustered primary key on sn is what rejects two lines with the same sn number.
            sb.Append(" PRIMARY KEY CLUSTERED  ");
            sb.Append(" ( ");
            sb.Append(" 	[sn] ASC ");
            sb.Append(" )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY] ");
            sb.Append(" ) ON [PRIMARY] ");
            sb.Append("  ");


            // On a database where the table already exists the CREATE fails and the message is
            // only printed; no log entry is written for this method.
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
        /// Creates sp_Batchselect, which lists a drug's stock rows that still have uncommitted
        /// units, earliest expiry first, so a caller can choose a batch and pass its stbal sn to
        /// sp_tempSalrecInsert.
        /// </summary>
        public void GetOldBatch()
        {
 
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE procedure sp_Batchselect @md_code int, @bulk_system varchar(3), @firm int     ");
            sb.Append(" as     ");
            // Quantities are cast to float, so the caller receives floating-point values rather
            // than the stored numeric types.
            sb.Append("              select sn, md_code, batch, exp_date, cast(  qty as float) as qty, cast( ncommitted as float) as ncommitted , i_price, c_price, s_price,      ");
            sb.Append("              mrp, excise, locked, remarks, cast(onminq as float) as onminq, cast( bonus as float) as bonus,       ");
            // Quantity is the free stock of the row: with qty 10 and nCommitted 4 it returns 6,
            // the most a new line may reserve from that batch.
            sb.Append("              purdate, firm, mrnno, ac_code, cast( (qty-nCommitted) as float) as Quantity, store , barcode, t_price, tran_id       ");
            // Rows are kept only when not reserved (NULL counts as 0), not locked, and with qty
            // above nCommitted; the NOLOCK hint reads without shared locks, so counts changed by
            // open reservation transactions can appear.
            sb.Append("              from stbal   with (nolock)  where isnull(reserved,0)=0 and locked=0 and (qty-nCommitted)>0 and md_code=@md_code      ");
            // With 'YES' only rows of @firm are returned; any other value compares firm with
            // itself, which keeps every row whose firm is not NULL.
            sb.Append("      and firm= case when @bulk_system='YES' then @firm else firm end     ");
            // Ordering by expiry and then batch puts the batch that expires soonest first,
            // matching the order sp_tempsalrecFetchInsert uses when it allocates automatically.
            sb.Append("     order by exp_date, batch  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                // The success entry is written only after the CREATE returned without error; if
                // logging itself throws, the catch below logs a failure as well.
                SharedModify.PostModifyLog("sp_Batchselect", 1, "Success", "api/getBatchbyMdcode", 701);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_Batchselect", 0, ex.Message, "api/getBatchbyMdcode", 701);
            }

        }

        /// <summary>
        /// Creates sp_tempSalrecInsert, which adds one pending line for a stock row chosen by the
        /// caller and reserves its quantity in that row, both inside one transaction.
        /// </summary>
        public void TempSalrecInsert()
        {
         

            StringBuilder sb = new StringBuilder();
            sb.Append("  ");
            // Here @id is the stbal sn of the chosen batch, not a drug code; the stock row's
            // details are looked up by it.
            sb.Append(" create proc   sp_tempSalrecInsert  (@sn int,@id int, @nid int,  @qty numeric(16,4), @free numeric(16,4), @type varchar(10),  @rate numeric(12,2),  ");
            sb.Append(" @disco numeric(12,2), @amount numeric(12,2),@scheme float,@bonus int,    ");
            sb.Append(" @partycode int, @hospid int, @ipdno int,   ");
            sb.Append(" @userid int,@login_id int,@session_id int)   ");
            sb.Append(" as   ");
            sb.Append(" begin   ");
            sb.Append(" begin try       ");
            sb.Append("               begin transaction      ");
            sb.Append(" declare @max_sn int   ");
            sb.Append(" select @max_sn=max(sn)+1 from TEMPSALREC   ");
            // On an empty table MAX returns NULL, so the line gets sn 1.
            sb.Append(" set @max_sn=isnull(@max_sn,1)   ");
            sb.Append("    ");
            sb.Append("  Insert Into  TEMPSALREC ( sn, id, nid, comp_code, MD_code, qty, Free, Ac_code, Firm, Particular, Pack , Batch, Type, MRNNO, Exp_Date, Purdate ,   ");
            sb.Append(" I_price, C_Price, S_PRice, IC_Rate, Rate, CC, MRP, VAt, Excise, Disco, Amount, VatAmt, Remarks, scheme, store, bonus, onminq, barcode, t_price,    ");
            sb.Append(" tran_id, partycode, hospid, ipdno, true_rate, refno, vat_Free, pr_flag,userid,login_id  ,session_id  )  ");
            sb.Append("  ");
            sb.Append(" select  ");
            // Batch details such as firm, batch, expiry and prices come from the stbal row, while
            // name, pack and company come from the drug row; quantity, free, type, rate, discount
            // and amount come from the caller.
            sb.Append("  @max_sn, @id, @nid, b.COMPCODE as  comp_code, a.MD_code, @qty, @free, Ac_code, a.Firm, b.prodname as Particular, b.unit as Pack , a.Batch, @type,  ");
            sb.Append("  a.MRNNO, a.Exp_Date, a.Purdate ,   ");
            // VAT takes the drug's VATAMT only when its VAT flag is 'Y'; the stock row's selling
            // price is also kept as true_rate further on.
            sb.Append("  a.I_price, a.C_Price, a.S_PRice, a.IC_Rate, @rate, b.[custom] as CC, b.MRP, CASE WHEN B.VAT='Y' THEN B.VATAMT ELSE 0 END , a.Excise,@disco, @amount,0.00, a.Remarks, @scheme, a.store, @bonus, a.onminq,  ");
            sb.Append("  a.barcode, a.t_price,    ");
            sb.Append("  a.tran_id,@partycode, @hospid, @ipdno, a.S_PRICE as  true_rate, b.refcode as refno, '' as vat_Free, a.pr_flag,@userid,@login_id,@session_id ");
            // The LEFT JOIN keeps the line when the drug row is missing, leaving its drug fields
            // NULL; if no stbal row has sn @id, nothing is inserted.
            sb.Append("  from stbal a left join drug b on a.md_code=b.md_code where a.sn=@id ");
            sb.Append("   ");
            // Raises the batch's reservation by the line quantity: nCommitted 4 and @qty 2 give 6,
            // so sp_Batchselect then shows 2 fewer free units.
            sb.Append(" Update Stbal Set nCommitted=nCommitted+(@qty) where sn=@id    ");
            sb.Append("  ");

            sb.Append(" commit transaction       ");
            sb.Append("    end try       ");
            // Any failure in the insert or the update lands here; RAISERROR at severity 16 sends
            // the original message to the caller and the rollback removes the half-done work.
            sb.Append("    begin catch       ");
            sb.Append("    declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            sb.Append("    select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()       ");
            sb.Append("    raiserror(@err_msg,16,1)       ");
            sb.Append("    rollback transaction       ");
            sb.Append("    end catch     ");
            sb.Append(" end ");


            // CREATE PROCEDURE only compiles the body, so a wrong table or column inside it may
            // still surface later when the procedure is executed.
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_tempSalrecInsert", 1,"Success", "api/tempSalrecInsert", 701);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_tempSalrecInsert", 0,ex.Message, "api/tempSalrecInsert", 701);
            }




        }

        public void TempSalrecFetchInsert()
        {


            StringBuilder sb = new StringBuilder();
            sb.Append("  ");
            sb.Append("    ");
            sb.Append(" CREATE PROCEDURE  sp_tempsalrecFetchInsert  (@sn int,@id int, @nid int,  @qty numeric(16,4), @free numeric(16,4), @type varchar(10),  @rate numeric(12,2),    ");
            sb.Append(" @disco numeric(12,2), @amount numeric(12,2),@scheme float,@bonus int,      ");
            sb.Append(" @partycode int, @hospid int, @ipdno int,     ");
            sb.Append(" @userid int,@login_id int,@session_id int)     ");
            sb.Append("    ");
            sb.Append(" AS   ");
            sb.Append(" BEGIN   ");
            sb.Append("    begin try         ");
            sb.Append("               begin transaction     ");
            // @remaining_qty tracks how much of the request still needs a batch; it starts at the
            // full requested quantity.
            sb.Append("     DECLARE @remaining_qty INT = @qty   ");
            sb.Append("     DECLARE @stbal_qty INT   ");
            sb.Append("  DECLARE @stbal_sn INT   ");
            sb.Append("  declare @max_sn int   ");
            sb.Append("    ");
            sb.Append("  ");
            // The cursor lists only batches with free units, so fully reserved batches are never
            // drawn from.
            sb.Append("     DECLARE product_cursor CURSOR FOR   ");
            sb.Append("     SELECT md_code, qty-nCOMMITTED as qty,sn   ");
            sb.Append("     FROM stbal   ");
            // In this procedure @id is the drug code, whereas sp_tempSalrecInsert takes a stbal sn
            // in the same position.
            sb.Append("     WHERE md_code = @id and qty-nCOMMITTED>0   ");
            sb.Append("     ORDER BY exp_date   ");
            sb.Append("    ");
            sb.Append("    ");
            sb.Append("     OPEN product_cursor   ");
            // The fetch writes the row's md_code back into @id; since the cursor filters on
            // md_code = @id the value stays the same.
            sb.Append("     FETCH NEXT FROM product_cursor INTO @id,@stbal_qty,@stbal_sn   ");
            sb.Append("    ");
            // The loop ends when the batches are exhausted or the request is met, whichever comes
            // first.
            sb.Append("     WHILE @@FETCH_STATUS = 0 AND @remaining_qty > 0   ");
            sb.Append("     BEGIN   ");
            // A fresh sn is computed inside the loop because each batch used adds its own line;
            // ISNULL gives 1 on an empty table.
            sb.Append("   SELECT @max_sn = ISNULL(MAX(sn), 0) + 1 FROM tempsalrec   ");
            // When the batch's free units do not exceed what is still needed, the whole batch is
            // taken.
            sb.Append("         IF @stbal_qty <= @remaining_qty   ");
            sb.Append("         BEGIN   ");
            sb.Append("  ");
            sb.Append("             INSERT INTO tempsalrec (sn,md_code,id, qty, comp_code, Ac_code, Firm, Particular, Pack , Batch,Type, MRNNO, Exp_Date, Purdate ,     ");
            sb.Append("    I_price, C_Price, S_PRice, IC_Rate,rate, CC, MRP, VAt, Excise, Disco, Amount,  VatAmt, Remarks,scheme,  store,  bonus,onminq, barcode, t_price,      ");
            sb.Append("    tran_id, partycode, hospid,ipdno, true_rate, refno, vat_Free, pr_flag,userid,login_id  ,session_id)    ");
            sb.Append("       ");
            // md_code receives @id, id receives the stbal sn of the batch, and qty is the batch's
            // full free quantity.
            sb.Append("             SELECT @max_sn,@id,@stbal_sn, @stbal_qty,   b.COMPCODE as  comp_code, Ac_code, a.Firm, b.prodname as Particular, b.unit as Pack , a.Batch, @type,   ");
            sb.Append("    a.MRNNO, a.Exp_Date, a.Purdate ,     ");
            // Rate is the batch's selling price and Amount is that price times the quantity taken,
            // e.g. 12.50 × 10 = 125; discount, VATAMT, scheme and bonus are set to 0.
            sb.Append("    a.I_price, a.C_Price, a.S_PRice, a.IC_Rate, a.s_price, b.[custom] as CC, b.MRP, CASE WHEN B.VAT='Y' THEN B.VATAMT ELSE 0 END , a.Excise,0, a.S_PRice*@stbal_qty,0.00,a.Remarks,  0,   ");
            sb.Append("    a.store ,0, a.onminq,    ");
            sb.Append("    a.barcode, a.t_price,      ");
            sb.Append("    a.tran_id,@partycode, @hospid, @ipdno, a.S_PRICE as  true_rate, b.refcode as refno, '' as vat_Free, a.pr_flag,@userid,@login_id,@session_id   ");
            sb.Append("    from stbal a left join drug b on a.md_code=b.md_code where a.sn=@stbal_sn   ");
            sb.Append("    ");
            sb.Append("       ");
            // Reserves the whole batch, so its free quantity becomes 0 and later calls skip it.
            sb.Append("    Update Stbal  Set nCommitted=nCommitted+(@stbal_qty) where sn=@stbal_sn   ");
            sb.Append("       ");
            sb.Append("    ");
            sb.Append("       ");
            // Lowers the outstanding amount by what this batch supplied, e.g. 15 − 10 leaves 5 for
            // the next batch.
            sb.Append("             SET @remaining_qty = @remaining_qty - @stbal_qty   ");
            sb.Append("    ");
            sb.Append("         END   ");
            // The batch has more free units than needed, so only the remainder is taken from it.
            sb.Append("         ELSE   ");
            sb.Append("         BEGIN   ");
            sb.Append("   ");
            sb.Append("            INSERT INTO tempsalrec (sn,md_code,id, qty, comp_code, Ac_code, Firm, Particular, Pack , Batch,Type, MRNNO, Exp_Date, Purdate ,     ");
            sb.Append("    I_price, C_Price, S_PRice, IC_Rate,rate, CC, MRP, VAt, Excise, Disco, Amount,  VatAmt, Remarks,scheme,  store,  bonus,onminq, barcode, t_price,      ");
            sb.Append("    tran_id, partycode, hospid,ipdno, true_rate, refno, vat_Free, pr_flag,userid,login_id  ,session_id)    ");
            sb.Append("       ");
            sb.Append("       ");
            // The line quantity here is the remainder, not the batch's free quantity.
            sb.Append("             SELECT @max_sn,@id,@stbal_sn, @remaining_qty, b.COMPCODE as  comp_code, Ac_code, a.Firm, b.prodname as Particular, b.unit as Pack , a.Batch, @type,   ");
            sb.Append("    a.MRNNO, a.Exp_Date, a.Purdate ,     ");
            sb.Append("    a.I_price, a.C_Price, a.S_PRice, a.IC_Rate, a.s_price, b.[custom] as CC, b.MRP, CASE WHEN B.VAT='Y' THEN B.VATAMT ELSE 0 END , a.Excise,0, a.S_PRice*@remaining_qty,0.00, a.Remarks,  0,   ");
            sb.Append("    a.store ,0, a.onminq,    ");
            sb.Append("    a.barcode, a.t_price,      ");
            sb.Append("    a.tran_id,@partycode, @hospid, @ipdno, a.S_PRICE as  true_rate, b.refcode as refno, '' as vat_Free, a.pr_flag,@userid,@login_id,@session_id   ");
            sb.Append("    from stbal a left join drug b on a.md_code=b.md_code where a.sn=@stbal_sn   ");
            sb.Append("    ");
            sb.Append("    ");
            // Only the remainder is reserved, leaving the rest of the batch free for other sales.
            sb.Append("    Update Stbal Set nCommitted=nCommitted+(@remaining_qty)  where sn=@stbal_sn   ");
            sb.Append("                ");
            // Setting the remainder to 0 makes the WHILE test fail after the next fetch, ending
            // the allocation.
            sb.Append("    SET @remaining_qty = 0     ");
            sb.Append("          ");
            sb.Append("         END   ");
            sb.Append("    ");
            // The next fetch also runs after the last needed batch; its row is simply not used
            // because the loop condition then fails.
            sb.Append("         FETCH NEXT FROM product_cursor INTO @id,@stbal_qty,@stbal_sn   ");
            sb.Append("     END   ");
            sb.Append("    ");
            // The cursor is closed and deallocated before the commit so the name product_cursor is
            // free for the next call.
            sb.Append("     CLOSE product_cursor   ");
            sb.Append("     DEALLOCATE product_cursor   ");
            sb.Append("  commit transaction         ");
            sb.Append("    end try         ");
            sb.Append("    begin catch         ");
            sb.Append("    declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)         ");
            sb.Append("    select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()         ");
            sb.Append("    raiserror(@err_msg,16,1)         ");
            sb.Append("    rollback transaction         ");
            sb.Append("    end catch       ");
            sb.Append("    ");
            sb.Append(" END   ");
            sb.Append("    ");



            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_tempsalrecFetchInsert", 1, "Success", "api/tempsalrecFetchInsert", 701);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_tempsalrecFetchInsert", 0, ex.Message, "api/tempsalrecFetchInsert", 701);
            }




        }

        /// <summary>
        /// Creates sp_tempSalrecSelect, which returns every pending line of one session together
        /// with the drug's wsunit.
        /// </summary>
        public void TempSalrecSelect()
        {
           
            StringBuilder sb = new StringBuilder();
            sb.Append("  ");
            sb.Append(" create proc sp_tempSalrecSelect @userid int,@login_id int ,@session_id int ");
            sb.Append(" as ");
            sb.Append(" begin ");
            // The LEFT JOIN keeps a line even when its drug row is missing, with wsunit NULL; the
            // session filter is the only restriction, so lines come back in no guaranteed order.
            sb.Append(" select a.*,b.wsunit from  tempsalrec a left join drug b on  a.md_code=b.md_code   where userid=@userid and login_id=@login_id and session_id=@session_id ");
            sb.Append(" end ");



            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_tempSalrecSelect", 1, "Success", "api/tempSalrecSelect", 701);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_tempSalrecSelect", 0, ex.Message, "api/tempSalrecSelect", 701);
            }


        }


        /// <summary>
        /// Creates sp_TempSalrecTotal, which computes per-line taxable values and VAT for one
        /// session into #temp and returns a single row of bill totals from it. Local temporary
        /// tables created inside a procedure are dropped when the procedure ends, so #temp does not
        /// persist between calls.
        /// </summary>
        public void TempSalrecSum()
        {

            StringBuilder sb = new StringBuilder();
            // @disc is a bill-level discount amount spread over lines by share, @cnt switches the
            // line-discount term on when above 1, and @cc is a percentage held as text that is
            // applied only when @cc_charge is 0.
            sb.Append("   CREATE procedure sp_TempSalrecTotal @disc numeric(12,2), @cc_charge float,  @cnt int, @cc varchar(10),@userid int,@login_id int,@session_id int          ");
            sb.Append("  as           ");
            // free_qty counts both paid and free units of Bonus lines, e.g. qty 2 and free 1 give
            // 3; other line types give 0.
            sb.Append("  select qty, rate, disco, free, amount, vatamt as vatpc, case when [TYPE]='Bonus' then qty+free else 0 end as free_qty, true_rate,           ");
            // Taxable2 is only computed for lines whose vatamt is above 0; other lines get 0.
            sb.Append("  case when a.vatamt>0 then (amount)-          ");
            // The line-discount term divides the amount by (100 + @cc)/100 and takes DISCO percent
            // of it: amount 200, @cc '0' and DISCO 10 give 200/1 × 10/100 = 20.
            sb.Append("  case when @cnt>1 then ((amount)/((100+case when @cc_charge=0 then cast(@cc as float) else 0 end )/100)*DISCo/100) else 0 end -          ");
            sb.Append("  (cast( @disc *          ");
            sb.Append("    ((amount)/(select SUM(qty*rate) from tempsalrec where userid=@userid and login_id=@login_id   and session_id=@session_id ) ) as numeric(16,6)) )          ");
            sb.Append("   else 0 end as Taxable2 ,           ");
            // t exposes the line-discount term alone, so the caller can see the first deduction
            // that Taxable2 applied.
            sb.Append("  case when @cnt>1 then ((amount)/((100+case when @cc_charge=0 then  cast(@cc as float)  else 0 end )/100)*DISCo/100) else 0 end as t ,          ");
            // Taxable starts from amount minus scheme, so a scheme deduction on the line lowers
            // the taxable base.
            sb.Append("   (case when vatamt>0 then  cast( ( cast( (amount-scheme) AS numeric(16,6)) -          ");
            // In Taxable only lines of type 'Sales' or '' with positive quantity contribute to the
            // discount terms; returns and other types get 0 there.
            sb.Append("   case when @cnt>1 then (((case when (TYPE='Sales' AND QTY>0)  or (TYPE='' and QTY>0 )    then cast(amount as numeric(16,6)) else 0 end))/((100+case when @cc_charge=0 then  cast(@cc as float)  else 0 end )/100)*DISCo/100) else 0 end -          ");
            sb.Append("   cast( @disc AS numeric(16,6))*          ");
            sb.Append("   (case when (TYPE='Sales' AND QTY>0)  or (TYPE='' and QTY>0 )    then cast(amount as numeric(16,6)) else 0 end)/cast( (select SUM(amount)          ");
            // The bill discount's denominator is the session's sum of amount over those same sales
            // lines; if no such line exists the SUM is NULL and Taxable becomes NULL.
            sb.Append("   from tempsalrec  where ((TYPE='Sales' AND QTY>0)  or (TYPE='' and QTY>0 )) and userid=@userid and login_id=@login_id   and session_id=@session_id  ) as numeric(16,6))  ) AS numeric(16,6))          ");
            sb.Append("    else 0 end)   as Taxable,          ");
            // taxable1 repeats Taxable, but its line-discount term uses the full amount for every
            // line type.
            sb.Append("   case when vatamt>0 then  cast( ( cast( (amount-scheme) AS numeric(16,6)) -          ");
            sb.Append("   case when @cnt>1 then ((amount)/((100+case when @cc_charge=0 then  cast(@cc as float)  else 0 end )/100)*DISCo/100) else 0 end -          ");
            sb.Append("   cast( @disc AS numeric(16,6))*          ");
            sb.Append("   (case when (TYPE='Sales' AND QTY>0)  or (TYPE='' and QTY>0 )   then          ");
            sb.Append("   cast(amount as numeric(16,6)) else 0 end)/cast( (select SUM(amount-scheme) from          ");
            // taxable1 divides by the sum of amount minus scheme, so with schemes present each
            // line's share of @disc differs from the share used by Taxable.
            sb.Append("   tempsalrec  where ((TYPE='Sales' AND QTY>0)  or (TYPE='' and QTY>0 )) and userid=@userid and login_id=@login_id   and session_id=@session_id  ) as numeric(16,6))  ) AS numeric(16,6))   else 0 end   as taxable1,          ");
            // The vatamt column recomputes Taxable and multiplies it by the line's rate from
            // vatamt: Taxable 170 at 13 gives 22.1.
            sb.Append("   ((case when vatamt>0 then  cast( ( cast( (amount-scheme) AS numeric(16,6)) -          ");
            sb.Append("   case when @cnt>1 then (((case when (TYPE='Sales' AND QTY>0)  or (TYPE='' and QTY>0 )    then cast(amount as numeric(16,6)) else 0 end))/((100+case when @cc_charge=0 then  cast(@cc as float)  else 0 end )/100)*DISCo/100) else 0 end -           ");
            sb.Append("   cast( @disc AS numeric(16,6))*          ");
            sb.Append("   (case when (TYPE='Sales' AND QTY>0)  or (TYPE='' and QTY>0 )    then cast(amount as numeric(16,6)) else 0 end)/cast( (select SUM(amount)          ");
            sb.Append("   from tempsalrec  where ((TYPE='Sales' AND QTY>0)  or (TYPE='' and QTY>0 ))  and userid=@userid and login_id=@login_id   and session_id=@session_id ) as numeric(16,6))  ) AS numeric(16,6))          ");
            sb.Append("   else 0 end))*vatamt/100 as vatamt, VAT_FREE           ");
            // The procedure has no BEGIN/END, so the body runs from AS to the end of the batch
            // text, ending with the totals query.
            sb.Append("   into          ");
            sb.Append("   #temp          ");
            sb.Append("   from tempsalrec  a where  userid=@userid and login_id=@login_id   and session_id=@session_id          ");
            // VAT is summed from each line's taxable rounded to two places: 170.456 becomes
            // 170.46, and at 13 percent gives 22.1598, so the total is rounded again to 22.16.
            sb.Append("   select  sum(qty) as qty ,sum(amount) as amount,cast( sum(taxable) as numeric(16,2)) as taxable, cast( sum( cast(taxable as numeric(12,2))*vatpc/100) as numeric(16,2))  as vatamt,          ");
            // free_Vat only counts lines with VAT_FREE 'Y', valuing the free quantity at
            // true_rate: 3 units at 10.00 and 13 percent give 3.9.
            sb.Append("   sum(free_qty) as free_qty, sum( CASE WHEN VAT_FREE='Y' THEN (free_qty*true_rate) *vatPC/100  ELSE 0 END ) as free_Vat from #temp        ");
            sb.Append("      ");

       


            // A failure only prints and logs; no exception reaches the caller of this method.
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_TempSalrecTotal", 1, "Success", "api/TempSalrecTotal", 701);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_TempSalrecTotal", 0, ex.Message, "api/TempSalrecTotal", 701);
            }


            
        }

        /// <summary>
        /// Creates sp_tempSalrecEditbySn, which replaces one pending line by releasing its
        /// reservation, deleting it and inserting it again through sp_tempSalrecInsert, all in one
        /// transaction.
        /// </summary>
        public void TempSalrecEditbySn()
        {


            StringBuilder sb = new StringBuilder();
            sb.Append("    ");
            // The parameter list follows sp_tempSalrecInsert's order exactly, because the values
            // are passed on by position further down.
            sb.Append(" CREATE proc sp_tempSalrecEditbySn  (@sn int,@id int, @nid int,  @qty numeric(16,4), @Free numeric(16,4), @Type varchar(10),  @Rate numeric(12,2)   ");
            sb.Append(" , @Disco numeric(12,2), @Amount numeric(12,2),@scheme float,@bonus int,      ");
            sb.Append("  @partycode int, @hospid int, @ipdno int,     ");
            sb.Append("  @userid int,@login_id int,@session_id int)     ");
            sb.Append(" as   ");
            sb.Append(" begin   ");
            sb.Append(" begin try       ");
            sb.Append("               begin transaction      ");
            // This releases the reservation of line @sn before the line is deleted and inserted
            // again. The release must come before the
            // delete because the update reads tempsalrec.qty from the rows being removed.
            sb.Append(" update stbal set  stbal.nCOMMITTED=stbal.nCOMMITTED - tempsalrec.qty from tempsalrec where tempsalrec.id=stbal.sn and tempsalrec.userid=@userid  and tempsalrec.login_id=@login_id and    ");
            sb.Append(" tempsalrec.session_id=@session_id and tempsalrec.sn=@sn   ");
            // The delete uses the same session filter as the release above, so only a line of this
            // session is touched.
            sb.Append(" delete from tempsalrec   ");
            sb.Append(" where sn=@sn and userid=@userid  and login_id=@login_id and session_id=@session_id   ");
            sb.Append("     ");
            // The re-inserted line gets a new sn, the table's maximum plus one, rather than @sn;
            // @id must again be the stbal sn of the batch.
            sb.Append(" exec sp_tempSalrecInsert   ");
            sb.Append(" @sn,   ");
            sb.Append(" @id,   ");
            sb.Append(" @nid,   ");
            sb.Append(" @qty,   ");
            sb.Append(" @Free,   ");
            sb.Append(" @Type,   ");
            sb.Append(" @Rate,   ");
            sb.Append(" @Disco,   ");
            sb.Append(" @Amount,   ");
            sb.Append(" @scheme,   ");
            sb.Append(" @bonus,   ");
            sb.Append(" @partycode,   ");
            sb.Append(" @hospid,   ");
            sb.Append(" @ipdno,   ");
            sb.Append(" @userid,   ");
            sb.Append(" @login_id,   ");
            sb.Append(" @session_id   ");
            // The called procedure's BEGIN TRANSACTION nests under this one, so its COMMIT only
            // lowers the transaction count and this COMMIT makes the whole edit durable.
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
                SharedModify.PostModifyLog("sp_tempSalrecEditbySn", 1, "Success", "api/tempSalrecEditbySn", 701);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_tempSalrecEditbySn", 0, ex.Message, "api/tempSalrecEditbySn", 701);
            }




        }


        /// <summary>
        /// Creates sp_tempSalrecFetchEdit, which changes the quantity of a drug in a session by
        /// releasing all of that drug's reservations, deleting its lines, and allocating the new
        /// quantity again through sp_tempsalrecFetchInsert.
        /// </summary>
        public void TempSalrecFetchEditbySn()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("    ");
            sb.Append(" CREATE proc sp_tempSalrecFetchEdit  (@sn int,@id int, @nid int,  @qty numeric(16,4), @Free numeric(16,4), @Type varchar(10),  @Rate numeric(12,2),    ");
            sb.Append(" @Disco numeric(12,2), @Amount numeric(12,2),@scheme float,@bonus int,      ");
            sb.Append(" @partycode int, @hospid int, @ipdno int,     ");
            sb.Append(" @userid int,@login_id int,@session_id int)     ");
            sb.Append(" as   ");
            sb.Append(" begin   ");
            sb.Append(" begin try       ");
            sb.Append("               begin transaction     ");
            sb.Append("         ");
            sb.Append("         ");
            // This releases the reservations of the session lines for drug @id first. Then every line for drug
            // @id is removed and rebuilt by sp_tempsalrecFetchInsert, which spreads the new
            // quantity across batches in expiry order again.
            sb.Append(" update stbal set  stbal.nCOMMITTED=stbal.nCOMMITTED - t.qty from (select id, sum(qty) as qty from tempsalrec where userid=@userid  and login_id=@login_id and    ");
            // An UPDATE with FROM changes each stbal row only once even when several source rows
            // match, so quantities are summed per stbal row first: lines of 4 and 6 on row 11
            // subtract 10.
            sb.Append(" session_id=@session_id and md_code=@id group by id) t where t.id=stbal.sn   ");
            sb.Append("     ");
            sb.Append("    ");
            sb.Append(" delete from tempsalrec   ");
            // Every line of this drug in the session is removed, not just the one identified by
            // @sn.
            sb.Append(" where md_code=@id and userid=@userid  and login_id=@login_id and session_id=@session_id   ");
            sb.Append("    ");
            sb.Append("    ");
            sb.Append("    ");
            // Because the units were released above, allocation starts again from the earliest
            // batch and may reuse the same batches; @id here is the drug code.
            sb.Append(" exec sp_tempsalrecFetchInsert   ");
            sb.Append(" @sn,   ");
            sb.Append(" @id,   ");
            sb.Append(" @nid,   ");
            sb.Append(" @qty,   ");
            sb.Append(" @Free,   ");
            sb.Append(" @Type,   ");
            sb.Append(" @Rate,   ");
            sb.Append(" @Disco,   ");
            sb.Append(" @Amount,   ");
            sb.Append(" @scheme,   ");
            sb.Append(" @bonus,   ");
            sb.Append(" @partycode,   ");
            sb.Append(" @hospid,   ");
            sb.Append(" @ipdno,   ");
            sb.Append(" @userid,   ");
            sb.Append(" @login_id,   ");
            sb.Append(" @session_id   ");
            // The whole release, delete and reallocation commit together, so a failure leaves the
            // earlier lines and reservations as they were.
            sb.Append(" commit transaction       ");
            sb.Append("  end try       ");
            sb.Append("  begin catch       ");
            sb.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            sb.Append("  select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()       ");
            sb.Append("  raiserror(@err_msg,16,1)       ");
            sb.Append("  rollback transaction       ");
            sb.Append("  end catch     ");
            sb.Append(" end   ");
            sb.Append("    ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_tempSalrecFetchEdit", 1, "Success", "api/tempSalrecFetchEditbySn", 701);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_tempSalrecFetchEdit", 0, ex.Message, "api/tempSalrecFetchEditbySn", 701);
            }




        }

        /// <summary>
        /// Creates sp_tempsalrecDeletebysn, which removes one pending line and gives its reserved
        /// units back to the batch.
        /// </summary>
        public void TempsalrecDeletebysn()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("    ");
            sb.Append(" CREATE procedure sp_tempsalrecDeletebysn     ");
            sb.Append(" @sn int   ,@userid int,@login_id int,@session_id int   ");
            sb.Append(" as     ");
            sb.Append(" begin try       ");
            sb.Append("  begin transaction      ");
            sb.Append("    ");
            sb.Append("    update stbal set stbal.nCOMMITTED=stbal.nCOMMITTED - tempsalrec.qty from tempsalrec ");
            // sn is the table's primary key, so at most one line joins and its quantity is
            // subtracted once: nCommitted 6 minus a line of 2 gives 4.
            sb.Append("   where tempsalrec.id=stbal.sn and tempsalrec.sn=@sn and tempsalrec.userid=@userid and tempsalrec.login_id=@login_id and tempsalrec.session_id=@session_id ");
            // The delete must follow the release, since the release reads the quantity from the
            // line being removed.
            sb.Append(" delete from tempsalrec    ");
            sb.Append(" where sn=@sn   and userid=@userid and login_id=@login_id and session_id=@session_id   ");
            sb.Append("    ");
            sb.Append("  commit transaction       ");
            sb.Append(" end try       ");
            sb.Append(" begin catch       ");
            sb.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            sb.Append(" select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()       ");
            sb.Append(" raiserror(@err_msg,16,1)       ");
            sb.Append(" rollback transaction       ");
            // The body has no BEGIN/END, so the TRY/CATCH pair is the whole procedure.
            sb.Append(" end catch   ");
            sb.Append("    ");
            sb.Append("    ");
            sb.Append("   ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_tempsalrecDeletebysn", 1, "Success", "api/tempSalrecDeleteBySn", 701);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_tempsalrecDeletebysn", 0, ex.Message, "api/tempSalrecDeleteBySn", 701);
            }





        }

  
        /// <summary>
        /// Creates sp_tempsalrecDeletebyMdcode, which removes every pending line of one drug in a
        /// session and releases their reservations.
        /// </summary>
        public void TempsalrecDeletebyMdcode()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure  sp_tempsalrecDeletebyMdcode  ");
            sb.Append(" @md_code int  ,@userid int,@login_id int,@session_id int  ");
            sb.Append(" as   ");
            sb.Append(" begin try     ");
            sb.Append("  begin transaction    ");
            // Quantities are summed per stbal row before the update so that several lines on one
            // batch release all their units, e.g. 3 and 5 release 8.
            sb.Append(" update stbal set  stbal.nCOMMITTED=stbal.nCOMMITTED - t.qty from (select id, sum(qty) as qty from tempsalrec where userid=@userid  and login_id=@login_id and  ");
            sb.Append(" session_id=@session_id and md_code=@md_code group by id) t where t.id=stbal.sn ");
            sb.Append("  ");
            sb.Append(" delete from tempsalrec  ");
            // After the release the drug's lines are deleted with the same session filter, so
            // other sessions' lines for the drug stay.
            sb.Append(" where md_code =@md_code  and userid=@userid and login_id=@login_id and session_id=@session_id ");
            sb.Append("  ");
            sb.Append("  ");
            sb.Append("  commit transaction     ");
            sb.Append(" end try     ");
            sb.Append(" begin catch     ");
            sb.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)     ");
            sb.Append(" select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()     ");
            sb.Append(" raiserror(@err_msg,16,1)     ");
            sb.Append(" rollback transaction     ");
            sb.Append(" end catch ");



            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_tempsalrecDeletebyMdcode", 1, "Success", "api/tempsalrecDeletebyMdcode", 701);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_tempsalrecDeletebyMdcode", 0, ex.Message, "api/tempsalrecDeletebyMdcode", 701);
            }




        }
        /// <summary>
        /// Creates sp_tempsalrecDeleteByUserid, which clears all pending lines of a session and
        /// optionally releases their reservations first.
        /// </summary>
        public void TempDeleteByUserid()
        {

            StringBuilder sb = new StringBuilder();
            sb.Append("    ");
            // @empty 1 means the lines are abandoned and their units go back to stock; 0 means the
            // reservation was already settled, as in posting, where it is passed as 0.
            sb.Append(" create proc sp_tempsalrecDeleteByUserid @empty bit,@userid int,@login_id int,@session_id int    ");
            sb.Append(" as   ");
            sb.Append(" begin   ");
            sb.Append(" begin try       ");
            sb.Append("               begin transaction      ");
            // Without this branch a cancelled session would leave its units counted in nCommitted
            // even though no line holds them.
            sb.Append("        if @empty=1   ");
            sb.Append("     begin      ");
            sb.Append("     update stbal set stbal.nCOMMITTED=stbal.nCOMMITTED - t.qty from (select id, sum(qty) as qty from tempsalrec     ");
            sb.Append("     where userid=@userid and login_id=@login_id and session_id=@session_id group by id) t where t.id=stbal.sn     ");
            sb.Append("      end     ");
            // The delete runs in both cases, so the session always ends with no pending lines.
            sb.Append(" delete from tempsalrec where userid=@userid and login_id=@login_id and session_id=@session_id   ");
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
                SharedModify.PostModifyLog("sp_tempsalrecDeleteByUserid", 1, "Success", "api/tempsalrecDeleteByUserid", 701);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_tempsalrecDeleteByUserid", 0, ex.Message, "api/tempsalrecDeleteByUserid", 701);
            }




        }


        /// <summary>
        /// Creates sp_SalesInsertFromtempSalrec, which posts a session's pending lines as one
        /// invoice: one Sales header row, one salrec row per line, the stock deduction, and removal
        /// of the lines, all in one transaction.
        /// </summary>
        public void SalesInsertAll()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("    ");
            sb.Append(" CREATE proc  sp_SalesInsertFromtempSalrec     ");
            sb.Append("      ");
            sb.Append(" @firm int,     ");
            // The header values, including amount, discount, VAT and freight, come from parameters
            // and are stored as given; nothing here recomputes them from the lines.
            sb.Append(" @ddate datetime,@fy varchar(1),@inv_no varchar(11),@salestype varchar(2),@rep_code int,@billon  varchar(5),@department bit,     ");
            sb.Append(" @sl_type varchar(5),@bulk bit,@truerate numeric(18,2),@reserved_qty int, @reserved_free int,     ");
            sb.Append(" @hospid int,@pt_code int,@amount numeric(16,2),     ");
            sb.Append(" @cases int,  @refid int,@compcode int,  @TRANSPORT varchar(30),  @NOTE varchar(100),       ");
            sb.Append(" @FRIGHT_TYPE varchar(2),  @BILLTIME varchar(50),  @SERIES varchar(2),  @BOOKED_BY varchar(25),  @DOC_THRU varchar(6),  @SHIP_VIA varchar(40),  @ORD_NO varchar(15),       ");
            sb.Append(" @CN_NO varchar(10),  @DUEDATE datetime,  @ORD_DATE datetime,  @CN_DATE datetime,  @DISCOUNT numeric(16,2) ,  @FREIGHT numeric(16,2), @vat numeric(16,2),     ");
            sb.Append(" @TENDER numeric(16,2),      ");
            sb.Append(" @CHANGE numeric(16,2),  @MEMBER bit,  @POSTED bit ,  @ipd bit,@scheme numeric(16,2),@ipdno int,  @sm_code int,  @vat_type int ,  @opd bit,  @bulk_issue bit,  @bulk_code int,  @bulk_post bit,       ");
            sb.Append(" @tran_date datetime,  @CLAIM numeric(16,2),  @rd numeric(16,2),  @extra numeric(16,2),  @paid numeric(16,2),  @dm_code int,  @dp_id int,  @cc_charge numeric(16,2),       ");
            sb.Append(" @cc_free numeric(16,2),  @paymode varchar(15),  @ref_code varchar(10),  @ref_no varchar(10),  @cash numeric(12,2),  @card numeric(12,2), @billingon int,       ");
            sb.Append(" @disc_pc numeric(12,2),  @reqby varchar(30),  @appby varchar(30) ,  @tel_no varchar(10),  @roundoff numeric(12,2),  @naration varchar(100),  @prescription_no char(11),       ");
            sb.Append(" @taxable_amount numeric(12,2) ,  @bedno varchar(20),  @discount_print bit,  @insurance bit,  @safemohter bit,  @challan_no varchar(11),  @challan_date datetime,       ");
            sb.Append(" @div_id int,  @CounterName varchar(50), @vat_free numeric(16,2),@tokennumber int,  @bank_code int,  @claim_code varchar(30),  @card_code int,  @discount_id int,  @freight_code int,     ");
            sb.Append(" @reward_point int,  @prev_reward int,  @pay_reward int,  @redeem_amount numeric(12,2),  @trace_id varchar(10),  @ssf bit,  @insurance_amount numeric(12,2),       ");
            sb.Append(" @ssf_pc numeric(12,2),  @scheme_id int,  @product_scheme_id int ,  @branchcode int,@userid int,@login_id int,@session_id int       ");
            sb.Append(" as     ");
            sb.Append(" begin     ");
            sb.Append(" begin try           ");
            sb.Append("               begin transaction       ");
            sb.Append("      ");
            sb.Append("     ");
            sb.Append(" 			          declare @max_sn int   ");
            // The starting point for new salrec numbers is the current highest sn, or 0 when
            // salrec is empty.
            sb.Append("         select @max_sn = isnull(max(sn), 0) from salrec ");
            sb.Append(" 		select  row_number() over (order by sn) + @max_sn from tempsalrec ");
            // A single header row is written from parameters only; [USER] receives @userid and
            // [CASE] receives @cases.
            sb.Append(" Insert Into Sales        ");
            sb.Append("  ( FIRM, HOSPID, PT_CODE, [CASE], REFID, [USER], COMP_CODE, REP_CODE,        ");
            sb.Append("   FY, INV_NO, TRANSPORT, NOTE, FRIGHT_TYPE, SALESTYPE,        ");
            sb.Append("   BILLTIME, SERIES, BOOKED_BY, DOC_THRU, SHIP_VIA, ORD_NO, CN_NO,        ");
            sb.Append("   DDATE, DUEDATE, ORD_DATE, CN_DATE,       ");
            sb.Append("   AMOUNT,DISCOUNT ,FREIGHT, VAT,        ");
            sb.Append("   TENDER,CHANGE,        ");
            sb.Append("   MEMBER,POSTED, ipd, ipdno, department, scheme, sm_code, vat_type, opd,        ");
            sb.Append("   bulk_issue, bulk_code, bulk_post, tran_date, CLAIM, rd, extra, paid, dm_code, dp_id, cc_charge, cc_free, paymode,        ");
            sb.Append("  ref_code, ref_no, cash, card, billingon, disc_pc, reqby, appby, tel_no, roundoff, naration, prescription_no,        ");
            sb.Append("  taxable_amount, bedno, discount_print, insurance, safemohter, challan_no, challan_date , div_id, CounterName, VAT_FREE,        ");
            sb.Append("  tokennumber, bank_code, claim_code, card_code, discount_id, freight_code, reward_point, prev_reward, pay_reward, redeem_amount, trace_id,        ");
            sb.Append("  ssf, insurance_amount, ssf_pc, scheme_id, product_scheme_id, branchcode  )       ");
            sb.Append(" select        ");
            sb.Append(" @FIRM, @HOSPID, @pt_code, @cases, @refid, @userid, @COMPCODE, @rep_code,   @FY,  @INV_NO,  @TRANSPORT,  @NOTE,  @FRIGHT_TYPE,  @SALESTYPE,  @BILLTIME,  @SERIES,       ");
            sb.Append(" @BOOKED_BY,  @DOC_THRU,  @SHIP_VIA,  @ORD_NO,  @CN_NO,  @DDATE,  @DUEDATE,  @ORD_DATE,  @CN_DATE, @amount,@DISCOUNT ,@FREIGHT, @VAT,        ");
            sb.Append(" @TENDER,@CHANGE,   @MEMBER,@POSTED, @ipd, @ipdno, @department, @scheme, @sm_code, @vat_type, @opd,   @bulk_issue,  @bulk_code,  @bulk_post,  @tran_date,       ");
            sb.Append(" @CLAIM,  @rd,  @extra,  @paid,  @dm_code,  @dp_id,  @cc_charge,  @cc_free,  @paymode,  @ref_code,  @ref_no,  @cash,  @card,  @billingon,  @disc_pc,  @reqby,       ");
            sb.Append(" @appby,  @tel_no,  @roundoff,  @naration,  @prescription_no,  @taxable_amount,  @bedno,  @discount_print,  @insurance,  @safemohter,  @challan_no,  @challan_date ,       ");
            sb.Append(" @div_id,  @CounterName, @VAT_FREE,   @tokennumber,  @bank_code,  @claim_code,  @card_code,  @discount_id,  @freight_code,  @reward_point,  @prev_reward,  @pay_reward,       ");
            sb.Append(" @redeem_amount,  @trace_id,  @ssf,  @insurance_amount,  @ssf_pc,  @scheme_id,  @product_scheme_id,  @branchcode       ");
            sb.Append("      ");
            sb.Append("      ");
            sb.Append("      ");
            sb.Append("     ");
            // Every pending line of the session becomes one salrec row under the same invoice
            // number.
            sb.Append(" insert into salrec     ");
            sb.Append(" (SN,FIRM,MD_CODE,PT_CODE,QTY,FREE,REP_CODE,AC_CODE,DDATE,EXP_DATE,PURDATE,FY,INV_NO,BATCH,SALESTYPE,MRNNO,RATE,I_PRICE,C_PRICE,S_PRICE,EXCISE,MRP,VAT,DISCO,CC,BillOn,     ");
            sb.Append(" department,scheme,store,bonus,onminq,barcode,t_price,tran_id,sl_type,[bulk],truerate,refno,reserved_qty,reserved_free,vat_free)     ");
            sb.Append(" select  row_number() over (order by sn) + @max_sn,FIRM,MD_CODE,partycode,QTY,FREE,@rep_code,AC_CODE,@ddate,EXP_DATE,PURDATE,@fy,@inv_no,BATCH,@salestype,MRNNO,RATE,I_PRICE,C_PRICE,S_PRICE,EXCISE,MRP,VAT,DISCO,CC,     ");
            sb.Append(" @billon,     ");
            // Bill-level values such as @billon, @sl_type, @bulk, @truerate and the reserved
            // quantities are repeated on every line, and vat_free is written as ''.
            sb.Append(" @department,scheme,store,bonus,onminq,barcode,t_price,tran_id,@sl_type,@bulk,@truerate,refno,@reserved_qty,@reserved_free,'' from tempSalrec      ");
            sb.Append(" where userid=@userid and login_id=@login_id and session_id=@session_id       ");
            sb.Append("      ");
            sb.Append("      ");
            sb.Append("   ");
            // Sold units leave both stock and the reservation: qty 100 and nCommitted 15 with 15
            // sold become 85 and 0, so the free quantity stays 85. Summing per stbal row makes
            // several lines on one batch count in full.
            sb.Append(" update stbal set stbal.qty=stbal.qty - t.qty, stbal.nCOMMITTED=stbal.nCOMMITTED - t.qty from (select id, sum(qty) as qty from tempsalrec where userid=@userid     ");
            sb.Append("   and login_id=@login_id and session_id=@session_id group by id) t where t.id=stbal.sn    ");
            sb.Append("      ");
            sb.Append("   ");
            // Passing 0 deletes the lines without subtracting them from nCommitted again, since
            // the update above already did.
            sb.Append(" exec sp_tempsalrecDeleteByUserid 0,@userid ,@login_id ,@session_id       ");
            sb.Append("      ");
            // Header, lines, stock change and cleanup commit together; if any step fails the catch
            // rolls all of them back.
            sb.Append("  commit transaction           ");
            sb.Append("               end try           ");
            sb.Append("               begin catch           ");
            sb.Append("               declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)           ");
            sb.Append("               select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()           ");
            sb.Append("               raiserror(@err_msg,16,1)           ");
            sb.Append("               rollback transaction           ");
            sb.Append("               end catch       ");
            sb.Append(" end   ");



            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                // The log entry for this procedure is written with the route text
                // "api/tempsalrecDeleteByUserid" passed here.
                SharedModify.PostModifyLog("sp_SalesInsertFromtempSalrec", 1, "Success", "api/tempsalrecDeleteByUserid", 701);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SalesInsertFromtempSalrec", 0, ex.Message, "api/tempsalrecDeleteByUserid", 701);
            }




        }

        /// <summary>
        /// Creates sp_GoodSalesReport, which returns a posted invoice's header values joined with
        /// its lines and lookup names, one row per group of identical line details.
        /// </summary>
        public void GoodSalesReport()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE proc sp_GoodSalesReport @inv_no varchar(11)   ");
            sb.Append(" as   ");
            sb.Append(" begin   ");
            sb.Append(" SELECT   ");
            // IPD takes precedence over member: a bill with both ipd and member set reads 'IPD';
            // neither gives 'General'.
            sb.Append(" case when a.ipd=1 then 'IPD' when a.member=1 then 'Member' else 'General' end as BillingMode,   ");
            // Only 'SC' and 'SR' are named; any other sales type gives a NULL PayMode.
            sb.Append("  case when a.salestype='SC' then 'Cash' when a.salestype='SR' then 'Credit' end as PayMode,  ");
            // print_count defaults to 0 when the invoice has no sales_info row; totalamount is
            // amount less the round-off.
            sb.Append("     ISNULL(l.print_count, 0) AS print_count, a.amount - ISNULL(a.roundoff, 0) AS totalamount,   ");
            // net is amount − discount + VAT + freight − round-off: 1000 − 50 + 0 + 20 − 0.30
            // gives 969.70; the same expression feeds dbo.Currency_ToWords.
            sb.Append("  a.discount,a.amount - a.discount + a.vat + a.freight - ISNULL(a.roundoff, 0) AS net,   ");
            sb.Append("  dbo.Currency_ToWords(a.amount - a.discount + a.vat + a.freight - ISNULL(a.roundoff, 0)) AS TotalAmountInWords,   ");
            sb.Append("  a.cash,a.card,a.ddate,a.inv_no,a.billtime,a.tran_date,   ");
            // Lines with the same drug, rate, cc, batch, VAT and expiry month and year merge: 3
            // and 2 units at 10.00 return QTY 5, amount 50, and SN1 the lower salrec sn.
            sb.Append(" MIN(h.SN) AS SN1,h.MD_CODE,SUM(h.qty) AS QTY,SUM(h.free) AS FREE,h.rate,   ");
            sb.Append(" sum(h.qty * h.rate) as amount,h.cc,i.Prodname,   ");
            // Year takes the last two digits: STR pads 2025 to ten characters, LTRIM leaves
            // '2025', and characters 3 and 4 give '25'; Month is the first three letters of the
            // nepalimonth row matched by the expiry month number.
            sb.Append(" SUBSTRING(j.engmonth, 1, 3) AS Month,SUBSTRING(LTRIM(STR(DATEPART(YEAR, h.exp_date))), 3, 4) AS Year,i.unit,h.batch,h.vat,a.note,d.referer,C.USERNAME,b.bs_date,   ");
            sb.Append(" e.groupname,g.particular AS ward,m.firmname,m.regno,n.particular   ");
            sb.Append(" FROM   ");
            sb.Append("     sales a   ");
            sb.Append(" LEFT JOIN userlist c ON a.[user] = c.userid   ");
            sb.Append(" LEFT JOIN calendar b ON a.ddate = b.ad_date   ");
            sb.Append(" LEFT JOIN referer d ON a.refid = d.refid   ");
            sb.Append(" LEFT JOIN division e ON a.dp_id = e.dp_id   ");
            sb.Append(" LEFT JOIN bedrack f ON a.bedno = f.bedno   ");
            sb.Append(" LEFT JOIN ward g ON f.wardno = g.wardno   ");
            // Every join is LEFT, so an invoice whose lookups are missing still returns, with NULL
            // in the missing fields.
            sb.Append(" LEFT JOIN salrec h ON a.inv_no = h.inv_no   ");
            sb.Append(" LEFT JOIN drug i ON h.md_code = i.md_code   ");
            sb.Append(" LEFT JOIN nepalimonth j ON MONTH(h.exp_date) = j.sn   ");
            sb.Append(" LEFT JOIN sales_info l ON a.inv_no = l.inv_no   ");
            sb.Append(" LEFT JOIN firms m ON a.firm = m.firm   ");
            sb.Append(" LEFT JOIN csparty n ON a.pt_code = n.code   ");
            // The invoice number alone selects the header, so invoices with the same number in
            // different firms or years would be returned together.
            sb.Append(" WHERE A.INV_NO = @inv_no   ");
            sb.Append(" GROUP BY   ");
            sb.Append(" a.ipd,a.member,a.salestype,l.print_count,a.amount,a.roundoff,a.discount,a.vat,a.freight,a.cash,a.card,a.ddate,a.inv_no, a.billtime,a.tran_date,h.MD_CODE,   ");
            sb.Append(" h.rate,h.cc,i.Prodname,SUBSTRING(j.engmonth, 1, 3),   ");
            sb.Append(" SUBSTRING(LTRIM(STR(DATEPART(YEAR, h.exp_date))), 3, 4),i.unit,h.batch,h.vat ,a.note,   ");
            sb.Append(" d.referer,c.username,b.bs_date,e.groupname,   ");
            sb.Append(" g.Particular,m.firmname,m.regno,n.PARTICULAR   ");
            sb.Append("    ");
            sb.Append(" end ");



            try
            {
                // The report procedure is only created here; its output depends on the Sales and
                // salrec rows written by sp_SalesInsertFromtempSalrec.
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_GoodSalesReport", 1, "Success", "api/GoodSalesReport", 701);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_GoodSalesReport", 0, ex.Message, "api/GoodSalesReport", 701);
            }







        }



    }
}
