/*
 * Rebuilds the stored procedures that look up services and manage service_check, a table of
 * service id pairs (servid1, servid2). DropProc removes four procedures and the other methods each
 * create one. CREATE fails on an existing name, so DropProc must run first whenever the procedures
 * are replaced. Each create method logs success or failure through SharedModify.PostModifyLog with
 * the procedure name, an empty route string and the number 285. Exceptions are written to the
 * console instead of being thrown.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using Dapper;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.ServiceMasterSetup
{
    /// <summary>
    /// Has no fields. Each method uses its own StringBuilder and makes a single call to the
    /// database.
    /// </summary>
    public class ServiceInclusionCheckModify
    {
        //drop
        public void DropProc()
        {
            // The four guarded drops share one builder, which is cleared between scripts. Each
            // drop runs in its own try/catch, so a failure on one does not skip the rest.
            StringBuilder sb = new StringBuilder();
            // As with the other drop guards, LIKE passes when any procedure name merely contains
            // the text.
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_ServNameGet%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_ServNameGet  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_ServiceInclusionGet%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_ServiceInclusionGet  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_ServiceInclusionAdd%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_ServiceInclusionAdd  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_ServiceInclusionDelete%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_ServiceInclusionDelete  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }
        //Service Get
        public void ServiceGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_ServNameGet @search varchar(50) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            // The comma join with its condition in WHERE acts as an inner join, so services whose
            // GRPID has no SERVGROUP row are left out. Each returned service row also carries its
            // group's AC_CODE, disc_code and plid.
            sb.Append(" Select A.*,B.AC_CODE,b.disc_code,b.plid from Service A, SERVGROUP B where A.GRPID=B.GRPID AND  ");
            // A row matches when the search text occurs anywhere in servname or in servid. An
            // empty @search matches every row where either of those columns is not null.
            sb.Append(" (A.servname like '%'+@search+'%' or a.servid like '%'+@search+'%') ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                // Every log call in this class passes an empty route string and the number 285.
                SharedModify.PostModifyLog("sp_ServNameGet", 1, "Success", "", 285);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ServNameGet", 0, ex.Message, "", 285);
            }
        }
        //Inclusioon Get
        public void ServiceInclusionGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE procedure sp_ServiceInclusionGet @servid1 int ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(" select a.*, b.servname  ");
            // Lists every pair whose first id is @servid1, along with the name of the second
            // service. The left join leaves servname null when servid2 has no service row.
            sb.Append(" from service_check a  left join service b on a.servid2=b.servid ");
            sb.Append(" where a.servid1=@servid1 ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_ServiceInclusionGet", 1, "Success", "", 285);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ServiceInclusionGet", 0, ex.Message, "", 285);
            }
        }
        //ServiceInclusionAdd
        public void ServiceInclusionAdd()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_ServiceInclusionAdd @servid1 int, @servid2 int ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append("  begin try  ");
            sb.Append(" begin transaction  ");
            // Nothing here checks for an existing pair, so whether adding the same pair twice
            // fails depends on the constraints on service_check.
            sb.Append(" insert into service_check (servid1, servid2) values (@servid1, @servid2)  ");
            sb.Append(" commit transaction ");
            sb.Append(" end try  ");
            sb.Append(" begin catch  ");
            sb.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sb.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            // On error the message is raised again at severity 16 and the transaction is rolled
            // back, so the caller sees the failure and no row is kept.
            sb.Append(" raiserror(@err_msg,16,1) ");
            sb.Append(" rollback transaction ");
            sb.Append(" end catch ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_ServiceInclusionAdd", 1, "Success", "", 285);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ServiceInclusionAdd", 0, ex.Message, "", 285);
            }
        }
        //ServiceInclusionRemove
        public void ServiceInclusionRemove()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_ServiceInclusionDelete @servid1 int, @servid2 int ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append("  begin try  ");
            sb.Append(" begin transaction  ");
            sb.Append(" delete from service_check ");
            // Both ids must match, so only the pair in the servid1 to servid2 direction is
            // removed. If no such pair exists, nothing is deleted and no error is raised.
            sb.Append(" where servid1=@servid1 and servid2=@servid2 ");
            sb.Append(" commit transaction ");
            sb.Append(" end try  ");
            sb.Append(" begin catch  ");
            sb.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sb.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            sb.Append(" raiserror(@err_msg,16,1) ");
            sb.Append(" rollback transaction ");
            sb.Append(" end catch ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                // The status, message and number passed here follow the same pattern as the other
                // create methods in this class.
                SharedModify.PostModifyLog("sp_ServiceInclusionDelete", 1, "Success", "", 285);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_ServiceInclusionDelete", 0, ex.Message, "", 285);
            }
        }
    }
}
