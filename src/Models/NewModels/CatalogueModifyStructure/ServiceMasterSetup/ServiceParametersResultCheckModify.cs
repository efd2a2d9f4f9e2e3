/*
 * Installs three SQL Server stored procedures for the lab_params_check table: a search on the
 * detail text, an insert that assigns the next sn itself, and an update by sn. Every method builds
 * T-SQL in a fresh StringBuilder and executes it through DapperHelper.ExecuteSqlStatement.
 * DropProc is expected to run first so the CREATE statements do not collide with existing
 * procedures. Each create method records its outcome through SharedModify.PostModifyLog: status 1
 * with "Success", or status 0 with the exception message. No exception leaves any method.
 */
using System;
using System.Linq;
using System.Web;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using Newtonsoft.Json.Linq;

namespace belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.ServiceMasterSetup
{
    public class ServiceParametersResultCheckModify
    {
        /// <summary>
        /// Drops the three parameter-check procedures one execution at a time. Each try/catch only
        /// writes to the console, so DropProc never throws, and its drops are not recorded through
        /// PostModifyLog.
        /// </summary>
        public void DropProc()
        {

            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            // The IF EXISTS guard lets the drop run harmlessly on a database that has never had
            // the procedure.
            strb.Append(" if exists (select name from sys.procedures ");
            strb.Append(" where (name like '%sp_ServiceParamGet%' ) ");
            strb.Append(" ) ");
            strb.Append(" begin ");
            strb.Append(" drop proc sp_ServiceParamGet  ");
            strb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strb.ToString(), null, null);
            }
            catch (Exception ex)
            { Console.Write("Error info:" + ex.Message); }


            strb.Append(" if exists (select name from sys.procedures ");
            strb.Append(" where (name like '%sp_ServiceParamAdd%' ) ");
            strb.Append(" ) ");
            strb.Append(" begin ");
            strb.Append(" drop proc sp_ServiceParamAdd  ");
            strb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strb.ToString(), null, null);

            }
            catch (Exception ex)
            { Console.Write("Error info:" + ex.Message); }


            strb.Append(" if exists (select name from sys.procedures ");
            strb.Append(" where (name like '%sp_ServiceParamUpdate%' ) ");
            strb.Append(" ) ");
            strb.Append(" begin ");
            strb.Append(" drop proc sp_ServiceParamUpdate  ");
            strb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strb.ToString(), null, null);
            }
            catch (Exception ex)
            { Console.Write("Error info:" + ex.Message); }


        }


        /// <summary>
        /// Creates the search procedure, which filters on the detail column alone.
        /// </summary>
        public void ServiceParamSelect()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();

            strb.Append("    ");
            strb.Append(" create procedure sp_ServiceParamGet @search varchar(50)   ");
            strb.Append(" as   ");
            strb.Append(" begin   ");
            // Matches any row whose detail contains @search, so 'gluc' finds 'glucose fasting'. A
            // row with a null detail never matches.
            strb.Append(" select * from lab_params_check where detail like'%'+@search+'%'   ");
            strb.Append(" end ");




            // A failed create, for example because the procedure still exists when DropProc was
            // not called, ends in the catch and is logged with status 0.
            try
            {
                DapperHelper.ExecuteSqlStatement(strb.ToString(), null, null);

                SharedModify.PostModifyLog("sp_ServiceParamGet", 1, "Success", "api/ServiceParamSelect", 289);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_ServiceParamGet", 0, ex.Message, "api/ServiceParamSelect", 289);
            }
          
        }


        public void ServiceParamInsert()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();

            strb.Append("    ");

            strb.Append("    ");
            strb.Append(" CREATE procedure sp_ServiceParamAdd @sn int,@detail varchar(50), @range int   ");
            strb.Append(" as   ");
            strb.Append(" begin   ");
            strb.Append(" begin try    ");
            strb.Append("    begin transaction    ");
            strb.Append(" declare @max_sn int   ");
            // The next sn is one past the current highest. With existing sn values 1, 2 and 5, the
            // new row gets 6.
            strb.Append(" select @max_sn= max(sn)+1 from lab_params_check   ");
            // On an empty table max(sn) is NULL and NULL+1 stays NULL, so isnull starts numbering
            // at 1.
            strb.Append(" set @max_sn=isnull(@max_sn,1)   ");
            // The read of the maximum and the insert happen inside one transaction, so the catch
            // can roll both back together.
            strb.Append("  insert into lab_params_check (sn, detail, range) values (@max_sn,  @detail, @range)    ");
            strb.Append("    commit transaction   ");
            strb.Append(" end try    ");
            strb.Append("  begin catch    ");
            strb.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            strb.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            // raiserror at severity 16 reports the original message to the caller and lets
            // execution continue to the rollback.
            strb.Append("     raiserror(@err_msg,16,1)   ");
            strb.Append("     ");
            strb.Append("  rollback transaction   ");
            strb.Append("     ");
            strb.Append(" end catch   ");
            strb.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(strb.ToString(), null, null);

                SharedModify.PostModifyLog("sp_ServiceParamAdd", 1, "Success", "api/ServiceParamInsert", 289);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_ServiceParamAdd", 0, ex.Message, "api/ServiceParamInsert", 289);
            }
            
        }


        /// <summary>
        /// Creates the update procedure, which rewrites detail and range for one row chosen by sn.
        /// </summary>
        public void ServiceParamUpdate()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();

            strb.Append("    ");
            strb.Append(" create procedure sp_ServiceParamUpdate @sn int, @detail varchar(50), @range int   ");
            strb.Append(" as   ");
            strb.Append(" begin   ");
            strb.Append(" begin try    ");
            strb.Append("    begin transaction    ");
            // sn itself is never changed here. An sn that matches no row leaves the table
            // unchanged and still commits.
            strb.Append(" update lab_params_check set detail=@detail, range=@range where sn=@sn    ");
            strb.Append("   commit transaction   ");
            strb.Append(" end try    ");
            strb.Append("  begin catch    ");
            strb.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            strb.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            strb.Append("     raiserror(@err_msg,16,1)   ");
            strb.Append("     ");
            strb.Append("  rollback transaction   ");
            strb.Append("     ");
            strb.Append(" end catch   ");
            strb.Append(" end   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(strb.ToString(), null, null);

                // Logged only when the create succeeded. Failures reach the catch below and are
                // logged with status 0 and the server message.
                SharedModify.PostModifyLog("sp_ServiceParamUpdate", 1, "Success", "api/ServiceParamUpdate", 289);
            }
            catch (Exception ex)
            { 
                Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_ServiceParamUpdate", 0, ex.Message, "api/ServiceParamUpdate", 289);
            }


           
        }
    }
}
