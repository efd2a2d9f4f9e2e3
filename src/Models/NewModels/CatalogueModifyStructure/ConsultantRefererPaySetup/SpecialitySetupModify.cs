/*
 * Keeps the SPECIALITY table and its three stored procedures in step by sending T-SQL batches
 * through DapperHelper.ExecuteSqlStatement. DropProc is meant to run before the create methods,
 * since a create procedure batch fails when a procedure of that name already exists.
 * SpecialityAlter adds the default_dr column that the search, insert and update procedures read or
 * write. Every method catches its own exceptions and writes the message to the console, so a
 * failing step does not throw to the caller. The three create methods also pass the procedure
 * name, 1 or 0 with "Success" or the error message, and an api route to
 * SharedModify.PostModifyLog.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using Dapper;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;

namespace belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.ConsultantRefererPaySetup
{
    public class SpecialitySetupModify
    {
        /// <summary>
        /// Each block drops a procedure only when sys.procedures holds a matching name, so running
        /// this when the procedures are already gone does not raise an error.
        /// </summary>
        public void DropProc()
        {
            #region deleting already created proc sp_SpecialitySearch

            StringBuilder sb_9 = new StringBuilder();
            sb_9.Append(" if exists (select name from sys.procedures ");
            sb_9.Append(" where (name like '%sp_SpecialitySearch%' ) ");
            sb_9.Append(" ) ");
            sb_9.Append(" begin ");
            sb_9.Append(" drop proc sp_SpecialitySearch  ");
            sb_9.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb_9.ToString(), null, null);
                Console.WriteLine("executed drop proc");
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            #endregion

            #region deleting already created proc sp_SPECIALITYInsert

            // Clear lets the same builder be reused; without it the new batch would be appended
            // after the previous drop statement and the earlier drop would run again.
            sb_9.Clear();
            sb_9.Append(" if exists (select name from sys.procedures ");
            sb_9.Append(" where (name like '%sp_SPECIALITYInsert%' ) ");
            sb_9.Append(" ) ");
            sb_9.Append(" begin ");
            sb_9.Append(" drop proc sp_SPECIALITYInsert  ");
            sb_9.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb_9.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            #endregion

            #region deleting already created proc sp_SpecialityUpdate

            sb_9.Clear();
            sb_9.Append(" if exists (select name from sys.procedures ");
            sb_9.Append(" where (name like '%sp_SpecialityUpdate%' ) ");
            sb_9.Append(" ) ");
            sb_9.Append(" begin ");
            sb_9.Append(" drop proc sp_SpecialityUpdate  ");
            sb_9.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb_9.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            #endregion

        }

        /// <summary>
        /// ALTER TABLE ADD fails when default_dr already exists, so a second run only prints the
        /// error; the new column is a nullable int and existing rows get null.
        /// </summary>
        public void SpecialityAlter()
        {
            #region existing SPECIALITY table alter

            StringBuilder sb_9 = new StringBuilder();
            sb_9.Append(@" alter table SPECIALITY
                        add default_dr int  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb_9.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            #endregion
        }

        public void SpecialityGet()
        {
            #region created proc sp_SpecialitySearch

            StringBuilder sb_9 = new StringBuilder();
            // Matches @search as a substring of either sp_id or detail, sorted by detail; e.g. '1'
            // finds sp_id 101 as well as any detail containing 1, and an empty string matches
            // every row. The left join keeps specialities with no matching referer, whose referer
            // column comes back null.
            sb_9.Append(@"  create procedure sp_SpecialitySearch @search varchar(50) 
                             as 
                             begin 
                             select a.*,b.referer from Speciality a 
                             left join REFERER b on a.default_dr=b.refid
                             where a.sp_id like '%'+@search+'%' or a.detail like '%'+@search+'%' order by a.detail 
                             end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb_9.ToString(), null, null);
                SharedModify.PostModifyLog("sp_SpecialitySearch", 1, "Success", "api/RefererSetup/SpecialitySearch", 291);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SpecialitySearch", 0, ex.Message, "api/RefererSetup/SpecialitySearch", 291);
            }

            #endregion
        }

        public void SpecialityInsert()
        {
            #region created proc sp_SPECIALITYInsert

            StringBuilder sb_9 = new StringBuilder();
            // The new sp_id is max(sp_id) + 1, or 101 when the table is empty and max returns
            // null; e.g. with ids 101 to 105 present the new row gets 106. Inside the catch block,
            // raiserror sends the original message back at severity 16 before the transaction is
            // rolled back.
            sb_9.Append(@" CREATE procedure sp_SPECIALITYInsert( @SP_ID int ,   @DETAIL varchar(50) ,@default_dr varchar(50)  )  
                              as
                              begin
                               begin try
                              begin transaction
                              declare @max_spid int
                              Select @max_spid = max(sp_id) + 1 from speciality
                              set @max_spid = isnull(@max_spid, 101)
                              insert into speciality(sp_id, detail, default_dr) values(@max_spid, @Detail, @default_dr)
                              commit transaction
                              end try
                              begin catch
                              declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)
                              select @err_msg = ERROR_MESSAGE(), @errnunber = ERROR_NUMBER(), @errstate = ERROR_STATE()
                              raiserror(@err_msg, 16, 1)
                              rollback transaction
                              end catch
                              end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb_9.ToString(), null, null);
                // Logged only after the create batch returns without an exception; the catch
                // branch logs 0 and the exception message instead.
                SharedModify.PostModifyLog("sp_SPECIALITYInsert", 1, "Success", "api/RefererSetup/Speciality/Insert", 291);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SPECIALITYInsert", 0, ex.Message, "api/RefererSetup/Speciality/Insert", 291);
            }

            #endregion
        }

        public void SpecialityUpdate()
        {
            #region created proc sp_SpecialityUpdate

            StringBuilder sb_9 = new StringBuilder();
            // Updates detail and default_dr for the row whose sp_id matches; when no row matches,
            // nothing changes and no error is raised.
            sb_9.Append(@"  create procedure sp_SpecialityUpdate @sp_id int,@detail varchar(50) ,@default_dr varchar(50)
                          as 
                          begin 
                           begin try  
                          begin transaction  
                          update speciality set detail=@detail, default_dr=@default_dr where sp_id=@sp_id 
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
                DapperHelper.ExecuteSqlStatement(sb_9.ToString(), null, null);
                SharedModify.PostModifyLog("sp_SpecialityUpdate", 1, "Success", "api/RefererSetup/Speciality/Update", 291);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SpecialityUpdate", 0, ex.Message, "api/RefererSetup/Speciality/Update", 291);
            }

            #endregion
        }

    }
}
