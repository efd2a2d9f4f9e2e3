/*
 * Sets up the patient source lookup: a patientsource table of sn and p_source, plus insert, update
 * and search procedures over it. DropProc removes the three procedures so the create methods,
 * which issue plain CREATE PROCEDURE statements, can run again without a name clash.
 * PatientSourceCreate creates the table and only prints a failure, while the procedure creators
 * also record their result through SharedModify.PostModifyLog. The procedures need the table to
 * exist when they are executed.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.PatientInformationEdit
{
    public class PatientSourceModify
    {
        /// <summary>
        /// Three guarded drops, each in its own try block, so a failing drop is printed and the
        /// next one still runs.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sbsql = new StringBuilder();

            sbsql.Append(" if exists (select name from sys.procedures ");
            sbsql.Append(" where (name like '%sp_PatientSourceInsert%' ) ");
            sbsql.Append(" ) ");
            sbsql.Append(" begin ");
            sbsql.Append(" drop proc sp_PatientSourceInsert  ");
            sbsql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbsql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sbsql.Clear();
            sbsql.Append(" if exists (select name from sys.procedures ");
            sbsql.Append(" where (name like '%sp_PatientSourceUpdate%' ) ");
            sbsql.Append(" ) ");
            sbsql.Append(" begin ");
            sbsql.Append(" drop proc sp_PatientSourceUpdate  ");
            sbsql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbsql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sbsql.Clear();
            sbsql.Append(" if exists (select name from sys.procedures ");
            sbsql.Append(" where (name like '%sp_PatientSourceSelect%' ) ");
            sbsql.Append(" ) ");
            sbsql.Append(" begin ");
            sbsql.Append(" drop proc sp_PatientSourceSelect  ");
            sbsql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbsql.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        public void PatientSourceCreate()
        {
            StringBuilder sbsql = new StringBuilder();

            // The table has no key or identity column; sn values are produced by
            // sp_PatientSourceInsert. Running this while patientsource already exists fails, and
            // the error is only written to the console, with no PostModifyLog entry.
            sbsql.Append(" CREATE TABLE patientsource(\r\n                    \t[sn] [int] NOT NULL,\r\n                    \t[p_source] [varchar](50) NULL\r\n                    )  ");

            

            try
            {
                DapperHelper.ExecuteSqlStatement(sbsql.ToString());
            }
            catch(Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }
        public void PatientSourceInsert()
        {
            StringBuilder sbsql = new StringBuilder();
            // The new row's sn is computed inside the transaction as max(sn)+1, with isnull making
            // the first row 1. Example: with stored sn values 1, 2 and 4, the new row gets 5. On
            // any error the catch re-raises the message and rolls back.
            sbsql.Append(" \r\n                        create proc  sp_PatientSourceInsert @sn int,@p_source varchar(50)\r\n                        as\r\n                        begin\r\n                        begin try \r\n                                 \t\t\tbegin transaction \r\n                        declare @max_sn int\r\n                        select @max_sn=isnull(max(sn),0)+1 from patientsource\r\n                        insert into patientsource (sn,p_source) values (@max_sn,@p_source)\r\n                        commit transaction\r\n                         end try \r\n                            \tbegin catch \r\n                            \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n                            \tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n                             raiserror(@err_msg,16,1)\r\n                            \trollback transaction\r\n                         end catch\r\n                        end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbsql.ToString());
                SharedModify.PostModifyLog("sp_PatientSourceInsert", 1, "Success", "api/PatientSourceInsert", 323);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PatientSourceInsert", 0, ex.Message, "api/PatientSourceInsert", 323);
            }
        }
        public void PatientSourceUpdate()
        {
            StringBuilder sbsql = new StringBuilder();
            // Only p_source changes, and the row is found by sn. An sn that matches no row
            // completes without error, and the CATCH re-raises any error message before rolling
            // back.
            sbsql.Append(" create proc  sp_PatientSourceUpdate @sn int,@p_source varchar(50)\r\n                            as\r\n                            begin\r\n                            begin try \r\n                                     \t\t\tbegin transaction \r\n                            update patientsource set p_source=@p_source where sn=@sn\r\n                        commit transaction\r\n\r\n                             end try \r\n                                \tbegin catch \r\n                                \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)\r\n                                \tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE() \r\n                                 raiserror(@err_msg,16,1)\r\n                                \trollback transaction\r\n                             end catch\r\n                            end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbsql.ToString());
                SharedModify.PostModifyLog("sp_PatientSourceUpdate", 1, "Success", "api/PatientSourceUpdate", 323);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PatientSourceUpdate", 0, ex.Message, "api/PatientSourceUpdate", 323);
            }
        }
        public void PatientSourceSelect()
        {
            StringBuilder sbsql = new StringBuilder();
            // An empty @search gives '%%' and returns every row with a non-null p_source; rows
            // whose p_source is null never match.
            sbsql.Append(" create proc  sp_PatientSourceSelect @search varchar(50)\r\n                            as\r\n                            begin\r\n                            select * from patientsource where p_source like '%'+@search+'%'\r\n                            end ");

            try
            {
                // Success and failure of the CREATE are both logged under the same procedure name
                // and route.
                DapperHelper.ExecuteSqlStatement(sbsql.ToString());
                SharedModify.PostModifyLog("sp_PatientSourceSelect", 1, "Success", "api/PatientSourceSelect", 323);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PatientSourceSelect", 0, ex.Message, "api/PatientSourceSelect", 323);
            }
        }
    }
}
