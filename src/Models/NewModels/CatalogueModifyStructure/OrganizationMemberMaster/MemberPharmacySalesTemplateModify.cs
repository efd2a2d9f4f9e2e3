/*
 * Installs the SQL Server stored procedures for member sales templates. A header row lives in
 * MEMBER_SALES_TEMPLATE and its lines live in member_sales_template_detail, and the two are linked
 * by sn. DropProc removes all six procedures when they exist and must run before the create
 * methods, which each send a bare CREATE that fails if the procedure is already there. Each create
 * method sends its text as one batch through DapperHelper.ExecuteSqlStatement and reports to
 * SharedModify.PostModifyLog with status 1 and "Success", or status 0 and the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.OrganizationMemberMaster
{
    /// <summary>
    /// Stateless; each method builds its own StringBuilder, so one instance can run DropProc
    /// followed by all six creates.
    /// </summary>
    public class MemberPharmacySalesTemplateModify
    {

        /// <summary>
        /// Six independent IF EXISTS ... DROP batches, each matching the name with LIKE and % on
        /// both sides against sys.procedures before dropping the exact name.
        /// </summary>
        public void DropProc()
        {
            // Reused for every drop batch; Clear between batches keeps each one to a single
            // statement.
            StringBuilder sb = new StringBuilder();

            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_MEMBER_SALES_TEMPLATEInsert%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_MEMBER_SALES_TEMPLATEInsert  ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                // A failing drop is only written to the console, and the next drop still runs;
                // nothing is sent to the modify log for drops.
                System.Console.Write("Error info:" + ex.Message);

            }
            // Resets the builder so the update drop batch does not carry the insert drop text.
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_MEMBER_SALES_TEMPLATEUpdate%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_MEMBER_SALES_TEMPLATEUpdate  ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);

            }
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_MEMBER_SALES_TEMPLATESelect%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_MEMBER_SALES_TEMPLATESelect  ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);

            }
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_member_sales_template_detailSelect%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_member_sales_template_detailSelect  ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);

            }

            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_member_sales_template_detailInsert%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_member_sales_template_detailInsert  ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);

            }

            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_member_sales_template_detail_delete%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_member_sales_template_detail_delete  ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
            }
        }

        public void MemberSalesTemplateInsert()
        {
            StringBuilder sb = new StringBuilder();
            // Inserts one header row from @hospid, @template_name, @startdate, @reminder_day and
            // @userid. The body is TRY/CATCH with its own transaction: on error it re-raises the
            // message at severity 16 and rolls back. The text has no outer BEGIN/END, so the body
            // runs to the end of the batch.
            sb.Append(@"   create procedure sp_MEMBER_SALES_TEMPLATEInsert   
                        @hospid int,   
                        @template_name varchar(50),   
                        @prev_date datetime,   
                        @startdate datetime,   
                        @reminder_day int,   
                        @userid int   
                        as   
                        begin try   
                        begin transaction  
                        insert into MEMBER_SALES_TEMPLATE (hospid, template_name, startdate, reminder_day, userid )   
                        values (@hospid, @template_name, @startdate, @reminder_day, @userid )  
                        commit transaction  
                        end try   
                        begin catch   
                            declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)  
                            select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()   
                            raiserror(@err_msg,16,1)  
                                rollback transaction  
                        end catch  
            ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                // Reached only when the CREATE did not throw; the failure branch logs the same
                // procedure name with status 0.
                SharedModify.PostModifyLog("sp_MEMBER_SALES_TEMPLATEInsert", 1, "Success", "api/MemberSalesTemplateInsert", 318);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_MEMBER_SALES_TEMPLATEInsert", 0, ex.Message, "api/MemberSalesTemplateInsert", 318);
            }
        }
        public void MemberSalesTemplateUpdate()
        {
            StringBuilder sb = new StringBuilder();
            // The row is chosen by @sn, and an sn with no row changes nothing without an error.
            // Both prev_date and startdate are set to @startdate, so after an update the daycount
            // from sp_MEMBER_SALES_TEMPLATESelect counts from that start date.
            sb.Append(@" CREATE procedure sp_MEMBER_SALES_TEMPLATEUpdate  
                          @sn int,     
                          @template_name varchar(50),     
                          @startdate datetime,     
                          @reminder_day int,     
                          @userid int     
                          as  
                          begin  
                          begin try   
                        begin transaction  
                          update MEMBER_SALES_TEMPLATE set template_name=@template_name, prev_date=@startdate, startdate=@startdate, reminder_day=@reminder_day, userid=@userid where sn=@sn    
                          commit transaction  
                        end try   
                        begin catch   
                            declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)  
                            select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()   
                            raiserror(@err_msg,16,1)  
                                rollback transaction  
                        end catch  
              end   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_MEMBER_SALES_TEMPLATEUpdate", 1, "Success", "api/MemberSalesTemplateUpdate", 318);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                // The exception is swallowed after logging, so the caller continues with the next
                // create even when this one failed.
                SharedModify.PostModifyLog("sp_MEMBER_SALES_TEMPLATEUpdate", 0, ex.Message, "api/MemberSalesTemplateUpdate", 318);
            }
        }
        public void MemberSalesTemplateByHospid()
        {
            StringBuilder sb = new StringBuilder();
            // The CASE makes @hospid 0 a match-all filter: with 0, a.hospid is compared with
            // itself, while with 57 only rows for hospid 57 remain. daycount counts day boundaries
            // from prev_date to the current time, so a prev_date three days back gives 3. @search
            // is wrapped in % and matched against b.pname from the left-joined member table.
            sb.Append(@"   CREATE procedure sp_MEMBER_SALES_TEMPLATESelect @hospid int, @search varchar(100)   
                             as   
                             select b.pname, a.*, datediff( day,  prev_date,  getdate() ) as daycount   
                             from MEMBER_SALES_TEMPLATE a   
                             left join member b on a.hospid=b.hospid   
                             where a.hospid=case when @hospid=0 then a.hospid else @hospid
                                end   
                             and b.pname like '%'+@search+'%'      ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

                SharedModify.PostModifyLog("sp_MEMBER_SALES_TEMPLATESelect", 1, "Success", "api/MemberSalesTemplateByHospid", 318);
            }
            catch (Exception ex)
            {
                // Console output and a status-0 log entry are the only traces of a failed create;
                // nothing is rethrown.
                System.Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_MEMBER_SALES_TEMPLATESelect", 0, ex.Message, "api/MemberSalesTemplateByHospid", 318);
            }
        }

        public void MemberSalesTemplateDetailSelect()
        {
            StringBuilder sb = new StringBuilder();
            // Returns every detail line of template @sn with prodname from drug, ordered by
            // prodname. A line whose md_code has no drug row is kept with a NULL prodname, and SQL
            // Server sorts those NULLs first in ascending order.
            sb.Append(@"   create procedure sp_member_sales_template_detailSelect @sn int   
                           as   
                           select a.*, b.prodname from member_sales_template_detail a left join drug b on a.md_code=b.md_code   
                           where a.sn=@sn   
                           order by b.prodname    
            ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

                SharedModify.PostModifyLog("sp_member_sales_template_detailSelect", 1, "Success", "api/MemberSalesTemplateDetailSelect", 318);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_member_sales_template_detailSelect", 0, ex.Message, "api/MemberSalesTemplateDetailSelect", 318);
            }
        }

        public void MemberSalesTemplateDetailInsert()
        {
            StringBuilder sb = new StringBuilder();
            // Adds one detail line that ties template @sn to product @md_code with @qty, using the
            // same TRY/transaction/RAISERROR handling as the header insert.
            sb.Append(@"   create procedure sp_member_sales_template_detailInsert    
                            @sn int ,   
                            @md_code int,   
                            @qty int   
                            as   
                    begin try   
                    begin transaction  
                            insert into member_sales_template_detail (sn ,md_code, qty) values (@sn, @md_code, @qty) 
                    commit transaction  
                    end try   
                    begin catch   
                        declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)  
                        select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()   
                        raiserror(@err_msg,16,1)  
                            rollback transaction  
                    end catch  
            ");

            try
            {
                // Sends the CREATE; on a database where the procedure still exists, this throws
                // unless DropProc ran first.
                DapperHelper.ExecuteSqlStatement(sb.ToString());

                SharedModify.PostModifyLog("sp_member_sales_template_detailInsert", 1, "Success", "api/MemberSalesTemplateDetailInsert", 318);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_member_sales_template_detailInsert", 0, ex.Message, "api/MemberSalesTemplateDetailInsert", 318);
            }
        }

        public void MemberSalesTemplateDetailDetail()
        {
            StringBuilder sb = new StringBuilder();
            // Deletes a single detail line by its id column, not by sn, so a template's lines are
            // removed one at a time. An id with no row deletes nothing and commits without an
            // error.
            sb.Append(@"   
                    create  proc sp_member_sales_template_detail_delete @id int  
                    as  
                    begin  
                    begin try   
                    begin transaction  
                    delete from member_sales_template_detail where id=@id  
                     commit transaction  
                    end try   
                    begin catch   
                        declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)  
                        select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()   
                        raiserror(@err_msg,16,1)  
                            rollback transaction  
                    end catch  
                    end   
                ");
            try
            {
                // Same execute-then-log pattern; the log route is
                // api/MemberSalesTemplateDetailDetail, matching this method's name rather than the
                // procedure's.
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_member_sales_template_detail_delete", 1, "Success", "api/MemberSalesTemplateDetailDetail", 318);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_member_sales_template_detail_delete", 0, ex.Message, "api/MemberSalesTemplateDetailDetail", 318);
            }
        }
    }
}
