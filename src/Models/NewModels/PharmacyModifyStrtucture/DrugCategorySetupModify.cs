/*
 * Installs the drug group and category stored procedures by sending T-SQL text. DropProc removes
 * seven procedures when present, and each other method sends one CREATE PROCEDURE batch through
 * DapperHelper.ExecuteSqlStatement. Since CREATE PROCEDURE fails for a name that already exists,
 * DropProc is run first for the create methods to succeed on a database that already holds them.
 * Each create method logs through SharedModify.PostModifyLog with status 1 and Success or 0 and
 * the exception message. The insert, update and delete procedures wrap their statement in a
 * transaction and turn any error into a severity 16 error for the caller.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture
{
    /// <summary>
    /// Holds no fields; every method builds its own StringBuilder, so calls share nothing beyond
    /// the database they change.
    /// </summary>
    public class DrugCategorySetupModify
    {

        /// <summary>
        /// Each block drops one procedure only if sys.procedures lists a matching name, and sits in
        /// its own try/catch, so one failure is printed and the remaining drops still run. Errors
        /// here go only to the console, not to SharedModify.
        /// </summary>
        public void DropProc()
        {
            var sqlquery = new System.Text.StringBuilder();

            sqlquery.Append(" if exists (select name from sys.procedures ");
            sqlquery.Append(" where (name like '%sp_DrugCategoryReport%' ) ");
            sqlquery.Append(" ) ");
            sqlquery.Append(" begin ");
            sqlquery.Append(" drop proc sp_DrugCategoryReport   ");
            sqlquery.Append(" end ");

            try
            {
                // Null is passed because the drop batch has no parameters.
                DapperHelper.ExecuteSqlStatement(sqlquery.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            sqlquery.Append(" if exists (select name from sys.procedures ");
            sqlquery.Append(" where (name like '%sp_druggroupSelect%' ) ");
            sqlquery.Append(" ) ");
            sqlquery.Append(" begin ");
            sqlquery.Append(" drop proc sp_druggroupSelect   ");
            sqlquery.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sqlquery.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            sqlquery.Append(" if exists (select name from sys.procedures ");
            sqlquery.Append(" where (name like '%sp_druggroupUpdate%' ) ");
            sqlquery.Append(" ) ");
            sqlquery.Append(" begin ");
            sqlquery.Append(" drop proc sp_druggroupUpdate   ");
            sqlquery.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sqlquery.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            sqlquery.Append(" if exists (select name from sys.procedures ");
            sqlquery.Append(" where (name like '%sp_DrugGroupInsert%' ) ");
            sqlquery.Append(" ) ");
            sqlquery.Append(" begin ");
            sqlquery.Append(" drop proc sp_DrugGroupInsert   ");
            sqlquery.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sqlquery.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            sqlquery.Append(" if exists (select name from sys.procedures ");
            sqlquery.Append(" where (name like '%sp_DrugCategorySetupReport%' ) ");
            sqlquery.Append(" ) ");
            sqlquery.Append(" begin ");
            sqlquery.Append(" drop proc sp_DrugCategorySetupReport   ");
            sqlquery.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sqlquery.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            sqlquery.Append(" if exists (select name from sys.procedures ");
            sqlquery.Append(" where (name like '%sp_DrugCategorySetupDelete%' ) ");
            sqlquery.Append(" ) ");
            sqlquery.Append(" begin ");
            sqlquery.Append(" drop proc sp_DrugCategorySetupDelete   ");
            sqlquery.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sqlquery.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


            sqlquery.Append(" if exists (select name from sys.procedures ");
            sqlquery.Append(" where (name like '%sp_drugsgroupDelete%' ) ");
            sqlquery.Append(" ) ");
            sqlquery.Append(" begin ");
            sqlquery.Append(" drop proc sp_drugsgroupDelete   ");
            sqlquery.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sqlquery.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }


        }



        /// <summary>
        /// Creates sp_DrugCategoryReport, which returns drug rows for one group, or for all groups,
        /// ordered by product name.
        /// </summary>
        public void DrugCategoryReport()
        {
            var sqlquery = new StringBuilder();
            sqlquery.Append(" CREATE proc sp_DrugCategoryReport @grpid varchar(5) ");
            sqlquery.Append(" as ");
            sqlquery.Append(" begin ");
            // The text All makes grpid compare with itself and returns every drug; any other value
            // returns that group only. Rows with a NULL grpid never match. Since @grpid is
            // varchar(5), a longer value is cut to five characters when passed.
            sqlquery.Append(" select * from drug where grpid=case when @grpid='All' then grpid else @grpid end  order by prodname  ");
            sqlquery.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sqlquery.ToString(), null);
                // Every method in this class that logs passes 1012, where the company methods pass
                // 1011.
                SharedModify.PostModifyLog("sp_DrugCategoryReport", 1, "Success", "api/DrugCategoryCrystalReport", 1012);
            }
            catch(Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DrugCategoryReport", 0, e.Message, "api/DrugCategoryCrystalReport", 1012);
            }

        }



        /// <summary>
        /// Creates sp_druggroupSelect, which returns DRUGGROUP rows together with the category_name
        /// of their catid.
        /// </summary>
        public void NewDruggroupSelect()
        {
            var sqlquery = new System.Text.StringBuilder();
            sqlquery.Append("  CREATE procedure sp_druggroupSelect           ");
            sqlquery.Append("  @GRPID int          ");
            sqlquery.Append("  as           ");
            sqlquery.Append("  begin            ");
            sqlquery.Append("             ");
            sqlquery.Append("           ");
            sqlquery.Append("  SELECT a.*, b.category_name           ");
            sqlquery.Append("  FROM     DRUGGROUP a LEFT JOIN           ");
            // A left join keeps groups whose catid has no drug_category row; category_name is NULL
            // for them.
            sqlquery.Append("           drug_category b ON a.catid = b.catid           ");
            // A @GRPID of 0 returns every group and any other value returns that group alone: 0
            // lists all, 105 lists group 105 only.
            sqlquery.Append("  where a.GRPID=case when @GRPID=0 then a.grpid else @grpid end            ");
            sqlquery.Append("          ");
            sqlquery.Append("  end  ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sqlquery.ToString(), null);
                SharedModify.PostModifyLog("sp_druggroupSelect", 1, "Success", "api/NewDruggroup", 1012);
            }
            catch(Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_druggroupSelect", 0, e.Message, "api/NewDruggroup", 1012);
            }

        }

        public void NewDruggroupInsert()
        {
            var sqlquery = new System.Text.StringBuilder();
            sqlquery.Append("    ");
            sqlquery.Append(" CREATE procedure [dbo].[sp_DrugGroupInsert](     ");
            sqlquery.Append(" @GRPID int,     ");
            sqlquery.Append(" @GROUPNAME varchar(100),     ");
            sqlquery.Append(" @catid int     ");
            sqlquery.Append(" )     ");
            sqlquery.Append("      ");
            sqlquery.Append("      ");
            sqlquery.Append("      ");
            sqlquery.Append(" as      ");
            sqlquery.Append(" begin      ");

            // The transaction opens inside the try so that a failure between reading the id and
            // inserting lands in the catch, which rolls it back.
            sqlquery.Append(" begin try         ");
            sqlquery.Append("               begin transaction    ");

            sqlquery.Append("      ");
            sqlquery.Append(" declare @x int      ");
            // Inside the transaction the update and range locks held here stop two inserts from
            // reading the same max. Codes start at 101 when the table is empty. For example, a maximum of 120
            // gives 121.
            sqlquery.Append(" select @x = isnull(max(GRPID), 100)+1 from DrugGroup with (updlock, holdlock)     ");
            sqlquery.Append("      ");
            sqlquery.Append(" insert into DrugGroup (GRPID, GROUPNAME, catid)     ");
            sqlquery.Append(" values (@x, @GROUPNAME,@catid)     ");

            sqlquery.Append(" commit transaction         ");
            sqlquery.Append("    end try         ");
            sqlquery.Append("    begin catch         ");
            sqlquery.Append("    declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)         ");
            sqlquery.Append("    select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()         ");
            // Only the message text is raised again, so the caller sees the original wording under
            // the generic number RAISERROR uses for ad hoc messages. Severity 16 does not end the
            // catch block, so the rollback below still runs after the error is sent.
            sqlquery.Append("    raiserror(@err_msg,16,1)         ");
            sqlquery.Append("    rollback transaction         ");
            sqlquery.Append("    end catch     ");
            sqlquery.Append(" end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sqlquery.ToString(), null);
                SharedModify.PostModifyLog("sp_DrugGroupInsert", 1, "Success", "api/NewDruggroup", 1012);
            }
            catch(Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DrugGroupInsert", 0, e.Message, "api/NewDruggroup", 1012);
            }
        }

        /// <summary>
        /// Creates sp_DrugGroupUpdate, which sets groupname and catid for the row with the given
        /// grpid; an id with no row changes nothing and raises no error.
        /// </summary>
        public void NewDruggroupUpdate()
        {
            var sqlquery = new System.Text.StringBuilder();
            sqlquery.Append(" CREATE procedure sp_DrugGroupUpdate(     ");
            sqlquery.Append(" @grpid int,     ");
            sqlquery.Append(" @groupname varchar(100),     ");
            sqlquery.Append(" @catid int     ");
            sqlquery.Append(" )     ");
            sqlquery.Append(" as     ");
            sqlquery.Append(" begin    ");
            sqlquery.Append(" begin try         ");
            sqlquery.Append("               begin transaction        ");
            // Both columns are always written, so a caller changing only catid must still pass the
            // current groupname, and the reverse.
            sqlquery.Append(" update druggroup set groupname=@groupname, catid=@catid where grpid=@grpid     ");
            sqlquery.Append(" commit transaction         ");
            sqlquery.Append("    end try         ");
            sqlquery.Append("    begin catch         ");
            sqlquery.Append("    declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)         ");
            sqlquery.Append("    select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()         ");
            sqlquery.Append("    raiserror(@err_msg,16,1)         ");
            sqlquery.Append("    rollback transaction         ");
            sqlquery.Append("    end catch    ");
            sqlquery.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sqlquery.ToString(), null);
                SharedModify.PostModifyLog("sp_druggroupUpdate", 1, "Success", "api/NewDruggroup/Update", 1012);
            }
            catch(Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_druggroupUpdate", 0, e.Message, "api/NewDruggroup/Update", 1012);
            }
        }

        /// <summary>
        /// Creates sp_DrugCategorySetupReport, which lists each drug group with its drugs, one row
        /// per pair, by filling a temporary table group by group and then returning it.
        /// </summary>
        public void DrugCategorySetupReport()
        {
            var sqlquery = new System.Text.StringBuilder();
            sqlquery.Append("  ");
            sqlquery.Append(" create PROCEDURE sp_DrugCategorySetupReport  ");
            sqlquery.Append(" AS ");
            sqlquery.Append(" BEGIN ");
            sqlquery.Append("  ");
            // The temp table exists only for this call. Its last column is named prdoname and is
            // filled from prodname, so prdoname is the name callers see in the result.
            sqlquery.Append("     CREATE TABLE #TempResults ");
            sqlquery.Append("     (    grpid int, ");
            sqlquery.Append(" \tgroupname varchar(500), ");
            sqlquery.Append(" \tmd_code int, ");
            sqlquery.Append(" \tprdoname varchar(500) ");
            sqlquery.Append("     ) ");
            sqlquery.Append("  ");
            sqlquery.Append("     DECLARE @TypeValue int ");
            sqlquery.Append("  ");
            sqlquery.Append("     DECLARE TypeCursor CURSOR FOR ");
            // The cursor walks group ids in groupname order, and each pass inserts the rows of one
            // group, so groups are added to the temp table one after another.
            sqlquery.Append("     select grpid from druggroup  ");
            sqlquery.Append(" order by groupname  ");
            sqlquery.Append("  ");
            sqlquery.Append("     OPEN TypeCursor ");
            sqlquery.Append("  ");
            // The first fetch comes before the loop. @@FETCH_STATUS stays 0 while a row was
            // fetched, and the fetch at the end of each pass moves on, ending the loop after the
            // last group. An empty druggroup table skips the loop and returns no rows.
            sqlquery.Append("     FETCH NEXT FROM TypeCursor INTO @TypeValue ");
            sqlquery.Append("  ");
            sqlquery.Append("     WHILE @@FETCH_STATUS = 0 ");
            sqlquery.Append("     BEGIN ");
            sqlquery.Append("  ");
            sqlquery.Append("         INSERT INTO #TempResults ");
            sqlquery.Append("         ");
            // The left join makes a group with no drugs still add one row, with md_code and
            // prodname NULL, while a group with three drugs adds three rows.
            sqlquery.Append(" select a.grpid,a.groupname,b.md_code,b.prodname from druggroup a left join drug b on a.grpid=b.grpid where a.grpid=@TypeValue order by a.groupname  ");
            sqlquery.Append("  ");
            sqlquery.Append("         FETCH NEXT FROM TypeCursor INTO @TypeValue ");
            sqlquery.Append("     END ");
            sqlquery.Append("  ");
            sqlquery.Append("     CLOSE TypeCursor ");
            // DEALLOCATE removes the cursor so that a later run on the same connection can declare
            // TypeCursor again.
            sqlquery.Append("     DEALLOCATE TypeCursor ");
            sqlquery.Append("  ");
            sqlquery.Append("  ");
            sqlquery.Append("     SELECT * FROM #TempResults ");
            sqlquery.Append("  ");
            sqlquery.Append("  ");
            sqlquery.Append("     DROP TABLE #TempResults ");
            sqlquery.Append(" END ");
            sqlquery.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sqlquery.ToString(), null);
                SharedModify.PostModifyLog("sp_DrugCategorySetupReport", 1, "Success", "api/DrugCategorySetupReport", 1012);
            }
            catch(Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DrugCategorySetupReport", 0, e.Message, "api/DrugCategorySetupReport", 1012);
            }

        }

        /// <summary>
        /// Creates sp_DrugCategorySetupDelete, which deletes the drug_category row with the given
        /// catid inside a transaction; a catid with no row deletes nothing and raises no error.
        /// </summary>
        public void DrugCategorySetupDelete()
        {
            var sqlquery = new System.Text.StringBuilder();
            sqlquery.Append(" create  proc sp_DrugCategorySetupDelete @catid int ");
            sqlquery.Append(" as ");
            sqlquery.Append(" begin ");
            sqlquery.Append("     begin try  ");
            sqlquery.Append("             begin transaction  ");
            sqlquery.Append("     delete from drug_category where catid = @catid ");
            sqlquery.Append(" commit transaction ");
            sqlquery.Append("      end try  ");
            sqlquery.Append("     begin catch  ");
            sqlquery.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sqlquery.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            // Any error from the delete is raised again to the caller at severity 16, and the
            // transaction is then rolled back.
            sqlquery.Append("     raiserror(@err_msg,16,1) ");
            sqlquery.Append("         rollback  ");
            sqlquery.Append("             end catch ");
            sqlquery.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sqlquery.ToString(), null);
                SharedModify.PostModifyLog("sp_DrugCategorySetupDelete", 1, "Success", "api/DrugCategorySetupDelete", 1012);
            }
            catch(Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DrugCategorySetupDelete", 0, e.Message, "api/DrugCategorySetupDelete", 1012);
            }
        }

        /// <summary>
        /// Creates sp_drugsgroupDelete, which deletes the DRUGGROUP row with the given GRPID inside
        /// a transaction and passes any error back at severity 16 before rolling back.
        /// </summary>
        public void NewDrugGroupDelete()
        {
            var sqlquery = new System.Text.StringBuilder();
            sqlquery.Append("  ");
            sqlquery.Append(" create procedure sp_drugsgroupDelete   ");
            sqlquery.Append(" (@GRPID int)   ");
            sqlquery.Append(" as   ");
            sqlquery.Append(" begin    ");
            sqlquery.Append("     begin try  ");
            sqlquery.Append("             begin transaction  ");
            sqlquery.Append("    ");
            // The procedure makes no check of its own for drug rows with this GRPID, unlike the
            // drug check in sp_CmpListDelete.
            sqlquery.Append(" delete from DRUGGROUP where GRPID=@GRPID   ");
            sqlquery.Append("   commit transaction ");
            sqlquery.Append("      end try  ");
            sqlquery.Append("     begin catch  ");
            sqlquery.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sqlquery.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            sqlquery.Append("     raiserror(@err_msg,16,1) ");
            sqlquery.Append("         rollback  ");
            sqlquery.Append("             end catch ");
            sqlquery.Append(" end   ");

            try
            {
                // Sent as a batch on its own because CREATE PROCEDURE must be alone in its batch;
                // an existing procedure of this name sends the error to the catch, which logs
                // status 0 with the server's message.
                DapperHelper.ExecuteSqlStatement(sqlquery.ToString(), null);
                SharedModify.PostModifyLog("sp_drugsgroupDelete", 1, "Success", "api/NewDrugGroup/Delete", 1012);
            }
            catch(Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_drugsgroupDelete", 0, e.Message, "api/NewDrugGroup/Delete", 1012);
            }

        }

    }
}
