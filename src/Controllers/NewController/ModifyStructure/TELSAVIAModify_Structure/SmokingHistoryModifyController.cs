/*
 * Builds the T-SQL text for six stored procedures and runs each one as a CREATE PROCEDURE
 * statement through DapperHelper. The procedures work on smoking_history_details and on
 * TempSmoking_History_details, a staging table keyed by userid. A GET on the controller's route
 * calls all six builders in a fixed sequence. The methods share no state: each builds its own
 * string and could run alone. Every generated procedure wraps its work in a transaction inside
 * TRY/CATCH, and on failure it re-raises the error message with severity 16 and rolls back.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.TELSAVIAModify_Structure
{
    /// <summary>
    /// Each method only creates a procedure and never calls one. Running a method a second time
    /// fails, because SQL Server rejects CREATE PROCEDURE for a name that already exists, and that
    /// failure only reaches the console.
    /// </summary>
    public class SmokingHistoryModify
    {
        /// <summary>
        /// Creates sp_smoking_history_detailsInsert, which adds one row to smoking_history_details
        /// from its six parameters. As in the other procedures here, mrdno is varchar(15) and title
        /// and result are varchar(200).
        /// </summary>
        public void SmokingHistoryDetailInsert()
        {
            StringBuilder stm = new StringBuilder();
            stm.Append(" create procedure sp_smoking_history_detailsInsert( ");
            stm.Append(" @mrdno varchar(15) , ");
            stm.Append(" @title varchar(200), ");
            stm.Append(" @result varchar(200), ");
            stm.Append(" @tick_mark bit, ");
            stm.Append(" @ddate datetime, ");
            stm.Append(" @hospid int ");
            stm.Append(" ) ");
            stm.Append(" as ");
            stm.Append(" begin ");
            stm.Append(" begin try ");
            stm.Append(" begin transaction ");
            stm.Append(" insert into smoking_history_details( ");
            stm.Append(" mrdno , ");
            stm.Append(" title , ");
            stm.Append(" result, ");
            stm.Append(" tick_mark, ");
            stm.Append(" ddate, ");
            stm.Append(" hospid ");
            stm.Append(" ) ");
            stm.Append(" values( ");
            stm.Append(" @mrdno , ");
            stm.Append(" @title , ");
            stm.Append(" @result, ");
            stm.Append(" @tick_mark, ");
            stm.Append(" @ddate, ");
            stm.Append(" @hospid ");
            stm.Append(" ) ");
            stm.Append(" commit transaction ");
            stm.Append(" end try ");
            stm.Append(" begin catch ");
            stm.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            stm.Append(" select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE() ");
            // RAISERROR with severity 16 returns the message to the caller as an error without
            // leaving the CATCH block. So the ROLLBACK on the next line still runs and undoes the
            // insert.
            stm.Append(" raiserror(@err_msg,16,1) ");
            stm.Append(" rollback transaction ");
            stm.Append(" end catch ");
            stm.Append(" end ");



            // Any exception from running the statement, such as a clash with an existing procedure
            // name, is written to the console and swallowed, so the caller goes on to its next
            // call.
            try
            {
                DapperHelper.ExecuteSqlStatement(stm.ToString(), null, null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }
        }

        /// <summary>
        /// Creates sp_smoking_history_detailsSelect. It returns detail rows joined to the MEMBER
        /// row with the same hospid, adding the member's name, address, contact, marital status,
        /// sex and a computed age.
        /// </summary>
        public void SmokingHistoryDetailSelect()
        {
            StringBuilder stm = new StringBuilder();
            stm.Append(" create procedure sp_smoking_history_detailsSelect(@mrdno varchar(15) ='0' ) ");
            stm.Append(" as ");
            stm.Append(" begin ");
            stm.Append(" begin try ");
            stm.Append(" begin transaction ");
            // @mrdno defaults to '0'. With that value, or when the parameter is left out, the
            // first branch returns every detail row; any other value makes the second branch keep
            // only rows for that mrdno.
            stm.Append(" if (@mrdno = '0') ");
            stm.Append(" select a.sn, a.mrdno, a.title, a.result, a.tick_mark, a.ddate,b.PNAME, b.ADDRESS,b.contact,b.MartialStatus, b.sex, ");
            stm.Append(" Case ");
            // Age is the calendar-year difference, minus one when this year's birthday is still
            // ahead. Example: someone born in June is checked in March 24 years later. DATEDIFF
            // gives 24, and adding 24 years to DOB lands in June, after today, so age is 23.
            stm.Append(" when DateAdd(year, DATEDIFF(YY,b.DOB,GetDate()), b.DOB) > GETDATE() ");
            stm.Append(" then DateDiff(YY,b.dob,GETDATE()) - 1 ");
            stm.Append(" else ");
            stm.Append(" DateDiff(YY,b.DOB,getdate()) ");
            stm.Append(" end ");
            stm.Append(" as age ");
            stm.Append(" from smoking_history_details a ");
            // Left joins keep detail rows that have no matching MEMBER; those rows get NULL member
            // columns and a NULL age.
            stm.Append(" left join MEMBER b on a.hospid= b.HOSPID ");
            stm.Append(" left join (select distinct mrdno from VisionandRefraction) c on a.mrdno=c.mrdno ");
            stm.Append(" else ");
            stm.Append(" select a.sn, a.mrdno, a.title, a.result, a.tick_mark, a.ddate,b.PNAME, b.ADDRESS,b.contact,b.MartialStatus, b.sex, ");
            stm.Append(" Case ");
            stm.Append(" when DateAdd(year, DATEDIFF(YY,b.DOB,GetDate()), b.DOB) > GETDATE() ");
            stm.Append(" then DateDiff(YY,b.dob,GETDATE()) - 1 ");
            stm.Append(" else ");
            stm.Append(" DateDiff(YY,b.DOB,getdate()) ");
            stm.Append(" end ");
            stm.Append(" as age ");
            stm.Append(" from smoking_history_details a ");
            stm.Append(" left join MEMBER b on a.hospid= b.HOSPID ");
            stm.Append(" left join (select distinct mrdno from VisionandRefraction) c on a.mrdno=c.mrdno ");
            stm.Append(" where a.mrdno=@mrdno ");
            stm.Append(" commit transaction ");
            stm.Append(" end try ");
            stm.Append(" begin catch ");
            stm.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            stm.Append(" select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE() ");
            stm.Append(" raiserror(@err_msg,16,1) ");
            stm.Append(" rollback transaction ");
            stm.Append(" end catch ");
            stm.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(stm.ToString(), null, null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }
        }

        /// <summary>
        /// Creates sp_smoking_history_detailsDelete, which removes every detail row for the given
        /// mrdno. An mrdno with no rows simply deletes nothing.
        /// </summary>
        public void SmokingHistoryDetailDelete()
        {
            StringBuilder stm = new StringBuilder();
            stm.Append(" create procedure sp_smoking_history_detailsDelete(@mrdno varchar(15)) ");
            stm.Append(" as ");
            stm.Append(" begin ");
            stm.Append(" begin try ");
            stm.Append(" begin transaction ");
            stm.Append(" delete from smoking_history_details ");
            stm.Append(" where mrdno=@mrdno ");
            stm.Append(" commit transaction ");
            stm.Append(" end try ");
            stm.Append(" begin catch ");
            stm.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            stm.Append(" select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE() ");
            stm.Append(" raiserror(@err_msg,16,1) ");
            stm.Append(" rollback transaction ");
            stm.Append(" end catch ");
            stm.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(stm.ToString(), null, null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }
        }

        /// <summary>
        /// Creates sp_TempSmoking_History_detailsInsert, which stages one title, result and tick
        /// mark row under a userid. The result is stored upper-cased whatever case it arrives in.
        /// </summary>
        public void TempSmokingHistoryDetailInsert()
        {
            StringBuilder stm = new StringBuilder();
            stm.Append(" create procedure sp_TempSmoking_History_detailsInsert ");
            stm.Append(" @title varchar(200), ");
            stm.Append(" @result varchar(200) , ");
            stm.Append(" @tick_mark bit , ");
            stm.Append(" @userid int ");
            stm.Append(" as ");
            stm.Append(" begin ");
            stm.Append(" begin try ");
            stm.Append(" begin transaction ");
            stm.Append(" insert into TempSmoking_History_details ");
            stm.Append(" (title, result, tick_mark, userid) values (@title, Upper(@result), @tick_mark, @userid) ");
            stm.Append(" commit transaction ");
            stm.Append(" end try ");
            stm.Append(" begin catch ");
            stm.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            stm.Append(" select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE() ");
            stm.Append(" raiserror(@err_msg,16,1) ");
            stm.Append(" rollback transaction ");
            stm.Append(" end catch ");
            stm.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(stm.ToString(), null, null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }
        }

        /// <summary>
        /// Creates sp_TempSmoking_History_detailsBulkInsert, which moves a user's staged rows into
        /// the main detail table. Every copied row gets the same ddate, hospid and mrdno passed to
        /// the procedure.
        /// </summary>
        public void TempSmokingHistoryDetailBulkInsert()
        {
            StringBuilder stm = new StringBuilder();
            stm.Append(" create procedure sp_TempSmoking_History_detailsBulkInsert ");
            stm.Append(" @ddate datetime, ");
            stm.Append(" @hospid int, ");
            stm.Append(" @mrdno varchar(15), ");
            stm.Append(" @userid int ");
            stm.Append(" as ");
            stm.Append(" begin ");
            stm.Append(" begin try ");
            stm.Append(" begin transaction ");
            stm.Append(" insert into Smoking_History_details ");
            stm.Append(" ( ");
            stm.Append(" title, result, tick_mark, ddate, hospid, mrdno ");
            stm.Append(" ) ");
            // ddate, hospid and mrdno come from the parameters rather than the staging table,
            // because staged rows carry only title, result, tick_mark and userid.
            stm.Append(" select title, result, tick_mark, @ddate, @hospid, @mrdno ");
            stm.Append(" from TempSmoking_History_details where userid=@userid ");
            // The staging rows are cleared in the same transaction as the copy, so a failed insert
            // rolls back both and leaves the staged rows in place. With no staged rows for the
            // userid, both statements affect nothing.
            stm.Append(" delete from TempSmoking_History_details where userid=@userid ");
            stm.Append(" commit transaction ");
            stm.Append(" end try ");
            stm.Append(" begin catch ");
            stm.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            stm.Append(" select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE() ");
            stm.Append(" raiserror(@err_msg,16,1) ");
            stm.Append(" rollback transaction ");
            stm.Append(" end catch ");
            stm.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(stm.ToString(), null, null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }
        }

        /// <summary>
        /// Creates sp_TempSmoking_History_detailsDelete, which discards all rows staged under one
        /// userid without copying them anywhere.
        /// </summary>
        public void TempSmokingHistoryDetailDelete()
        {
            StringBuilder stm = new StringBuilder();
            stm.Append(" create procedure sp_TempSmoking_History_detailsDelete @userid int ");
            stm.Append(" as ");
            stm.Append(" begin ");
            stm.Append(" begin try ");
            stm.Append(" begin transaction ");
            stm.Append(" delete from TempSmoking_History_details where userid=@userid ");
            stm.Append(" commit transaction ");
            stm.Append(" end try ");
            stm.Append(" begin catch ");
            stm.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            stm.Append(" select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE() ");
            stm.Append(" raiserror(@err_msg,16,1) ");
            stm.Append(" rollback transaction ");
            stm.Append(" end catch ");
            stm.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(stm.ToString(), null, null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }
        }
    }


    /// <summary>
    /// Exposes GET api/ModifyStructure/telsavia/SmokingHistory, which creates all six procedures in
    /// one request.
    /// </summary>
    public class SmokingHistoryModifyController : ApiController
    {

        [HttpGet]
        [Route("api/ModifyStructure/telsavia/SmokingHistory")]
        public IHttpActionResult Get()
        {
            // The six calls run in sequence, and each method catches its own exceptions. OK is
            // therefore returned even when some or all procedures could not be created, and the
            // console output is the only trace of which ones failed.
            SmokingHistoryModify procedureModify = new SmokingHistoryModify();

            procedureModify.SmokingHistoryDetailInsert(); ;
            procedureModify.SmokingHistoryDetailSelect();
            procedureModify.SmokingHistoryDetailDelete();
            // The staging procedures are created after the three detail procedures, but none of
            // them depends on another existing first, so each create succeeds or fails on its own.
            procedureModify.TempSmokingHistoryDetailInsert();
            procedureModify.TempSmokingHistoryDetailBulkInsert();
            procedureModify.TempSmokingHistoryDetailDelete();
            
            return Ok();

        }
    }
}
