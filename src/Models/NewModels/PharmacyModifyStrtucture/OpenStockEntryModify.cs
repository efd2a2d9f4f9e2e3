/*
 * Installs two stored procedures used for opening stock: sp_DrugGetdata, which looks up drugs, and
 * sp_OpenStockEntryInsert, which records an opening-stock line. DropProc removes both if present,
 * and GetProduct and OpenStockEntryInsert each send their CREATE text through
 * DapperHelper.ExecuteSqlStatement. DropProc has to run before either create when the procedures
 * already exist. Every step catches its own exception, writes it to the console and carries on.
 * Only the two create steps log their outcome through SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture
{
    public class OpenStockEntryModify
    {
        /// <summary>
        /// Drops each procedure in its own try block, so a failure on the first drop does not stop
        /// the second.
        /// </summary>
        public void DropProc()
        {
            StringBuilder builder = new StringBuilder();

            builder.Append(" if exists (select name from sys.procedures ");
            builder.Append(" where (name like '%sp_DrugGetdata%' ) ");
            builder.Append(" ) ");
            builder.Append(" begin ");
            builder.Append(" drop proc sp_DrugGetdata   ");
            builder.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }



            // The builder is cleared and reused, so the second statement holds only the second
            // drop.
            builder.Clear();
            builder.Append(" if exists (select name from sys.procedures ");
            builder.Append(" where (name like '%sp_OpenStockEntryInsert%' ) ");
            builder.Append(" ) ");
            builder.Append(" begin ");
            builder.Append(" drop proc sp_OpenStockEntryInsert   ");
            builder.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

        }

        /// <summary>
        /// Creates sp_DrugGetdata. It returns at most 100 drugs with their company, generic, group
        /// and category names, ordered by product name and then code.
        /// </summary>
        public void GetProduct()
        {
            StringBuilder builder = new StringBuilder();

            builder.Append(" create procedure sp_DrugGetdata   ");
            builder.Append("     	 @firm int,  @MD_CODE int  ,@search varchar(50) ");
            builder.Append("        ");
            builder.Append("     	as    ");
            builder.Append("     	begin    ");
            builder.Append("     	select top 100 a.*,    ");
            // The wholesale prices are the unit prices multiplied by wsunit. For example, s_price
            // 2.5 with wsunit 10 gives Ws_Sprice 25.
            builder.Append("     	a.s_price*a.wsunit as Ws_Sprice,   ");
            builder.Append("     	 a.MRP*a.wsunit as WS_MRP,    ");
            builder.Append("     	  b.compname,    ");
            builder.Append("     	  c.genericname,    ");
            builder.Append("     	  d.groupname,    ");
            builder.Append("     	  e.category_name   ");
            builder.Append("      from drug a left join cmplist b on a.compcode=b.compcode    ");
            builder.Append("      left join generic c on a.genid=c.genid    ");
            builder.Append("      left join druggroup d on a.grpid=d.grpid    ");
            builder.Append("      left join drug_category e on a.catid=e.catid    ");
            // A @firm or @MD_CODE of 0 turns that filter off, because the column is then compared
            // with itself.
            builder.Append("      where a.firm=case when @firm=0 then a.firm else @firm end  ");
            builder.Append("      and a.MD_CODE = case when @MD_CODE=0 then a.MD_CODE else @MD_CODE end   ");
            // The search text matches when it appears anywhere in the drug code or the product
            // name.
            builder.Append("    and (a.MD_CODE like '%'+@search+'%' or a.PRODNAME like  '%'+@search+'%' ) ");
            builder.Append("       order by a.prodname, a.md_code   ");
            builder.Append("     	   ");
            builder.Append("     	end   ");
            builder.Append("  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());
                SharedModify.PostModifyLog("sp_DrugGetdata", 1, "Success", "api/Drugix", 1018);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DrugGetdata", 0, e.Message, "api/Drugix", 1018);
            }

        }


        /// <summary>
        /// Creates sp_OpenStockEntryInsert. Within one transaction it writes a master_stock_number
        /// row, a stopen row and a stbal row, then updates the drug's prices. If any step fails,
        /// the catch rolls all of them back.
        /// </summary>
        public void OpenStockEntryInsert()
        {
            StringBuilder builder = new StringBuilder();

            builder.Append("  ");
            builder.Append(" CREATE procedure sp_OpenStockEntryInsert( ");
            builder.Append(" @inv_no varchar(11), ");
            builder.Append(" @md_code int, ");
            builder.Append(" @id int, ");
            builder.Append(" @BATCH varchar(10), ");
            builder.Append(" @EXP_DATE datetime, ");
            builder.Append(" @QTY int,  ");
            builder.Append(" @nCOMMITTED int, ");
            builder.Append(" @I_PRICE numeric(16,4), ");
            builder.Append(" @C_PRICE numeric(16,4),  ");
            builder.Append(" @S_PRICE numeric(16,4),  ");
            builder.Append(" @MRP numeric(16,4),  ");
            builder.Append(" @EXCISE numeric(16,4),  ");
            builder.Append(" @LOCKED bit, ");
            builder.Append(" @REMARKS varchar(20),  ");
            builder.Append(" @ONMINQ numeric(16,4) ,  ");
            builder.Append(" @BONUS numeric(16,4),  ");
            builder.Append(" @PURDATE datetime,  ");
            builder.Append(" @FIRM int,  ");
            builder.Append(" @AC_CODE int,  ");
            builder.Append(" @store int, ");
            builder.Append(" @t_price numeric(16,4), ");
            builder.Append(" @barcode varchar(12), ");
            builder.Append(" @reserved bit, ");
            builder.Append(" @salrec_sn int ");
            builder.Append(" ) ");
            builder.Append(" as ");
            builder.Append(" begin  ");
            builder.Append(" begin try  ");
            builder.Append(" 			begin transaction  ");
            builder.Append("  ");
            builder.Append(" declare @maxSn int ");
            // The next serial number is the current maximum plus one, or 1 when the table is
            // empty. The table lock is held until commit, so concurrent inserts wait in turn.
            builder.Append(" select  @maxSn = max(sn)+1  from stopen with (tablockx, holdlock) ");
            builder.Append(" SET @maxSn=ISNULL(@maxSn,1) ");

            builder.Append("  ");
            builder.Append("  ");
            builder.Append(" declare @maxStbal int ");
            // STBAL gets its own serial number, separate from stopen. For example, maxima of 41 in
            // stopen and 107 in STBAL give 42 and 108.
            builder.Append(" select  @maxStbal = max(sn)+1  from STBAL with (tablockx, holdlock) ");
            builder.Append(" SET @maxStbal=ISNULL(@maxStbal,1) ");
            builder.Append("   ");
            builder.Append("  ");
            builder.Append("  ");
            // master_stock_number links the invoice number and drug to the stopen serial number,
            // which is stored here as tran_id.
            builder.Append(" insert into master_stock_number(inv_no, tran_id,  md_code) values (@inv_no, @maxSn, @md_code)  ");
            builder.Append("  ");
            builder.Append("  ");
            // The invoice number is stored in stopen as MRNNO. barcode, reserved and salrec_sn are
            // not written to stopen; they go only to stbal.
            builder.Append(" insert into stopen (id, sn, MD_CODE, BATCH, EXP_DATE, QTY,NCOMMITTED , I_PRICE, C_PRICE, S_PRICE, MRP, EXCISE, LOCKED, REMARKS, ONMINQ, BONUS, PURDATE, FIRM, MRNNO, AC_CODE, store, t_price)  ");
            builder.Append(" values (@id ,@maxSn, @MD_CODE, @BATCH, @EXP_DATE, @QTY, @NCOMMITTED, @I_PRICE, @C_PRICE, @S_PRICE, @MRP, @EXCISE, @LOCKED, @REMARKS, @ONMINQ, @BONUS, @PURDATE, @FIRM, @inv_no, @AC_CODE, @store, @t_price)  ");
            builder.Append("  ");
            builder.Append("  ");
            builder.Append("  ");
            // The stbal row takes its own serial number as sn and the stopen serial number as
            // tran_id. In the example above, that is sn 108 with tran_id 42, which ties the
            // balance row to its opening-stock row.
            builder.Append(" insert into stbal (sn, purdate, mrnno, ac_code, md_code, batch, exp_date, qty,  ");
            builder.Append(" nCOMMITTED, i_price, c_price, s_price, onminq, bonus, mrp, excise, locked, firm, store, barcode, t_price, tran_id, inv_no, reserved, salrec_sn  )  ");
            builder.Append("  ");
            builder.Append(" values (@maxStbal, @purdate, @inv_no, @ac_code, @md_code, @batch, @exp_date, @qty,  ");
            builder.Append(" @nCOMMITTED, @i_price, @c_price, @s_price, @onminq, @bonus, @mrp, @excise, @locked, @firm, @store, @barcode, @t_price, @maxSn, @inv_no, @reserved, @salrec_sn  )  ");
            builder.Append("  ");
            builder.Append("  ");
            // The drug's master prices are replaced with this entry's prices, so the last entry
            // saved for a drug sets its current prices.
            builder.Append(" update drug set c_price=@c_price, s_price=@s_price, mrp=@mrp, i_price=@i_price where md_code=@md_code  ");
            builder.Append("  commit transaction ");
            builder.Append(" 	end try  ");
            builder.Append(" 	begin catch  ");
            builder.Append(" 	declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            builder.Append(" 	select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            builder.Append("     raiserror(@err_msg,16,1) ");
            builder.Append(" 	rollback transaction ");
            builder.Append(" end catch ");
            builder.Append(" end ");

            // On a successful create the result is logged with status 1. On failure it is logged
            // with status 0 and the exception message.
            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());
                SharedModify.PostModifyLog("sp_OpenStockEntryInsert", 1, "Success", "api/OpenStockEntry", 1018);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_OpenStockEntryInsert", 0, e.Message, "api/OpenStockEntry", 1018);
            }

        }



    }
}
