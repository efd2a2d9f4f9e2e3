/*
 * Sets up sales delivery tracking in SQL Server by building T-SQL text in a StringBuilder and
 * running each batch through DapperHelper.ExecuteSqlStatement. AlterSales adds per-stage user and
 * date columns to sales. The create methods define procedures that move a sale through the stages
 * and read those stages back. CREATE PROCEDURE fails on an existing name, so DropProc has to run
 * before the create methods, and the procedures reference the columns AlterSales adds. Each batch
 * catches its own exception and writes it to the console, so one failure does not stop the next.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture
{
    public class SalesStatusModify
    {
        /// <summary>
        /// Each drop is guarded by a LIKE test on sys.procedures and sits in its own try, so a
        /// failed drop does not skip the remaining ones.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_UpdateSalesStatus%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_UpdateSalesStatus   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            // Clear reuses the builder; without it the next batch would be appended to the
            // previous drop text.
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_SalesDetailsByDateRange%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_SalesDetailsByDateRange   ");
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
            sb.Append(" where (name like '%sp_SalrecDetailsByInvno%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_SalrecDetailsByInvno   ");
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
        /// All sixteen columns are added in one ALTER TABLE, so it succeeds or fails as a whole: if
        /// any of them already exists, the error goes to the console and none are added.
        /// sp_UpdateSalesStatus fills the Packing through Delivered id and date pairs, and nothing
        /// here sets Pending_id or Pending_date.
        /// </summary>
        public void AlterSales()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(" alter table sales ");
            sb.Append(" add Pending_id int, ");
            sb.Append(" Pending_date datetime, ");
            sb.Append(" Packing_id int, ");
            sb.Append(" Packing_date datetime, ");
            sb.Append(" Packed_id int, ");
            sb.Append(" Packed_date datetime, ");
            sb.Append(" OutforDelivery_id int, ");
            sb.Append(" OutforDelivery_date datetime, ");
            sb.Append(" Delivered_id int, ");
            sb.Append(" Delivered_date datetime, ");
            sb.Append(" Payment_status int, ");
            sb.Append(" Paytype int, ");
            sb.Append(" Bank varchar(50), ");
            sb.Append(" ChequeNo varchar(50), ");
            sb.Append(" Chequedate datetime, ");
            // status holds the current stage name, and sp_SalesDetailsByDateRange reads a null
            // status as Pending.
            sb.Append(" status varchar(50) ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }
        public void UpdateSalesStatus()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("    ");

            sb.Append(" CREATE PROCEDURE sp_UpdateSalesStatus    ");
            sb.Append("     @inv_no varchar(11),    ");
            sb.Append("     @Status VARCHAR(20) ,@userid int   ");
            sb.Append(" AS   ");
            sb.Append(" BEGIN   ");
            sb.Append("    ");
            sb.Append("    ");
            // The ifs test the @Status parameter, which the updates never change, so at most one
            // branch runs per call even though they are not chained with else.
            sb.Append("  if @Status='Pending'    ");
            sb.Append("  begin   ");
            sb.Append("   update sales set Packing_id =@userid, packing_date=getdate(),status='Packing'  where inv_no=@inv_No   ");
            sb.Append("  end   ");
            sb.Append("    ");
            sb.Append("     ");
            sb.Append("  if @Status='Packing'    ");
            sb.Append("  begin   ");
            sb.Append("   update sales set Packed_id =@userid, Packed_date=getdate(),status='Packed'  where inv_no=@inv_No   ");
            sb.Append("  end   ");
            sb.Append("    ");
            sb.Append("     ");
            sb.Append("  if @Status='Packed'    ");
            sb.Append("  begin   ");
            sb.Append("   update sales set OutforDelivery_id =@userid, OutforDelivery_date=getdate(),status='OutforDelivery'  where inv_no=@inv_No   ");
            sb.Append("  end   ");
            sb.Append("    ");
            sb.Append("     ");
            sb.Append("  if @Status='OutforDelivery'    ");
            sb.Append("  begin   ");
            sb.Append("   update sales set Delivered_id =@userid, Delivered_date=getdate(),status='Delivered'  where inv_no=@inv_No   ");
            sb.Append("  end   ");
            sb.Append(" END; ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_UpdateSalesStatus", 1, "Success", "api/UpdateSalesStatus", 550);//550 is the procedure Id and 1 status if proc updated
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                // On failure the log gets status 0 and the database error message in place of
                // Success.
                SharedModify.PostModifyLog("sp_UpdateSalesStatus", 0, ex.Message, "api/UpdateSalesStatus", 550);
            }
        }

        public void SalesDetails()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE proc sp_SalesDetailsByDateRange @init datetime,@final datetime   ");
            sb.Append(" as   ");
            sb.Append(" begin   ");
            sb.Append(" select b.COMPNAME as compname,   ");
            // Both party tables are joined on pt_code, and this case picks csparty's name for
            // salestype 'SC' and ac_code's name otherwise.
            sb.Append(" case when a.salestype='SC' then e.PARTICULAR else  c.particular end as particular,   ");
            sb.Append(" d.inv_no,d.inv_count,a.*,   ");
            sb.Append(" f.username as packing_name,g.username as packed_name,h.username as ofd_name,i.username as delivered_name,   ");
            // nextstatus is the stage sp_UpdateSalesStatus would move the sale to: null becomes
            // Packing, Packing becomes Packed, Packed becomes OutforDelivery, and OutforDelivery
            // becomes Delivered; Delivered or any other value yields null.
            sb.Append(" COALESCE(a.status, 'Pending')  as SalesStatus,   ");
            sb.Append(" case when a.status is null then 'Packing'   ");
            sb.Append(" when a.status='Packing' then 'Packed'   ");
            sb.Append(" when a.status='Packed' then 'OutforDelivery'   ");
            sb.Append(" when a.status='OutforDelivery' then 'Delivered' end as nextstatus   ");
            sb.Append(" from sales a    ");
            sb.Append(" left join cmplist b on a.COMP_CODE=b.COMPCODE   ");
            sb.Append(" left join ac_code c on a.pt_code=c.ac_code   ");
            // Counting salrec lines per invoice inside the derived table keeps each sales row from
            // repeating once per line; a sale with no lines gets a null inv_count.
            sb.Append(" left join  ( SELECT inv_no,COUNT(*) AS inv_count FROM salrec GROUP BY inv_no) d on a.inv_no=d.inv_no   ");
            sb.Append(" left join csparty e on a.pt_code=e.code    ");
            sb.Append(" left join userlist f on a.packing_id=f.userid   ");
            sb.Append(" left join userlist g on a.packed_id=g.userid   ");
            sb.Append(" left join userlist h on a.OutForDelivery_id=h.userid   ");
            // Four userlist aliases are needed because each stage id can point to a different
            // user.
            sb.Append(" left join userlist i on a.Delivered_id=i.userid   ");
            sb.Append(" where  a.ddate>=@init and a.ddate<=@final   ");
            sb.Append(" end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_SalesDetailsByDateRange", 1, "Success", "api/SalesDetailsByDateRange", 550);//550 is the procedure Id and 1 status if proc updated
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SalesDetailsByDateRange", 0, ex.Message, "api/SalesDetailsByDateRange", 550);
            }
        }

        public void SalrecDetails()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  CREATE proc sp_SalrecDetailsByInvno @inv_no varchar(11) as begin    ");
            sb.Append("  select a.md_code,b.prodname,a.firm,a.inv_no,a.batch,a.exp_date,a.qty,a.free,a.s_price,a.mrp,c.COMPNAME,   ");
            sb.Append("  f.username as packing_name,g.username as packed_name,h.username as ofd_name,i.username as delivered_name,   ");
            sb.Append("  s.packing_date,s.packed_date,s.outfordelivery_date,s.Delivered_date   ");
            sb.Append("  from salrec a      ");
            sb.Append("  left join drug b on a.md_code=b.md_code      ");
            sb.Append("  left join sales  s on a.inv_no=s.inv_no   ");
            // The company is joined through each line's drug compcode, so it follows the product
            // rather than the sale.
            sb.Append("  left join cmplist c on b.compcode=c.compcode    ");
            sb.Append("  left join userlist f on s.packing_id=f.userid   ");
            sb.Append(" left join userlist g on s.packed_id=g.userid   ");
            sb.Append(" left join userlist h on s.OutForDelivery_id=h.userid   ");
            sb.Append(" left join userlist i on s.Delivered_id=i.userid   ");
            sb.Append(" where a.inv_no=@inv_no    end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_SalrecDetailsByInvno", 1, "Success", "api/SalrecDetailsByInvno", 550);//550 is the procedure Id and 1 status if proc updated

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SalrecDetailsByInvno", 0, ex.Message, "api/SalrecDetailsByInvno", 550);
            }
        }

    }
}
