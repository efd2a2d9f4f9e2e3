/*
 * Installs the card-list stored procedures in the database by sending their T-SQL text through
 * DapperHelper.ExecuteSqlStatement. DropProc removes sp_cardlistinsert and sp_cardlistselect if
 * they exist. CardListInsert and CardlistSelect then send the CREATE PROCEDURE scripts, which fail
 * while a procedure of the same name is present, so the drop has to run first. Each create outcome
 * is recorded through SharedModify.PostModifyLog: 1 and "Success" when it works, 0 and the
 * exception message when it fails. Drop failures only reach the console.
 */
namespace belmedor.api.Belmedor.Models.NewModels.AccountModifyStructure.Catalogue.AccountSetup.CardList
{
    using belmedor.api.Belmedor.Helpers;
    using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
    using System;
    using System.Linq;
    using System.Text;


    public class CardListModify
    {
        /// <summary>
        /// Drops both procedures one at a time, each in its own try, so a failure on the first
        /// still lets the second run; errors are written to the console and not rethrown. The
        /// exists test uses a LIKE pattern on sys.procedures, so any procedure whose name merely
        /// contains the text makes the drop statement run.
        /// </summary>
        public void DropProc()
        {
              StringBuilder Querymain = new StringBuilder();

            Querymain.Append(" if exists (select name from sys.procedures ");
            Querymain.Append(" where (name like '%sp_cardlistinsert%' ) ");
            Querymain.Append(" ) ");
           Querymain.Append(" begin ");
            Querymain.Append(" drop proc sp_cardlistinsert   ");
            Querymain.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(Querymain.ToString(), null);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }



            // The builder is cleared and reused; without Clear the second batch would carry the
            // first script in front of it.
            Querymain.Clear();
            Querymain.Append(" if exists (select name from sys.procedures ");
            Querymain.Append(" where (name like '%sp_cardlistselect%' ) ");
            Querymain.Append(" ) ");
            Querymain.Append(" begin ");
            Querymain.Append(" drop proc sp_cardlistselect   ");
            Querymain.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(Querymain.ToString(), null);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }



        }

        public void CardListInsert()
        {
            StringBuilder Querymain = new StringBuilder();
            Querymain.Append("  create procedure sp_cardlistinsert @mode varchar(7), @sn int, @cardname varchar(30), @ac_code int, @status bit    ");
            Querymain.Append("  as    ");
            Querymain.Append("    begin try        ");
            Querymain.Append("     begin transaction        ");
            Querymain.Append("  if @mode='Insert'    ");
            Querymain.Append("  begin    ");
            Querymain.Append("  insert into cardlist (cardname, ac_code, status) values (@cardname, @ac_code, @status)    ");
            Querymain.Append("  end    ");
            Querymain.Append("  if @mode='Edit'    ");
            Querymain.Append("  begin    ");
            Querymain.Append("  update cardlist set  cardname=@cardname, ac_code=@ac_code, status=@status where sn=@sn    ");
            Querymain.Append("  end    ");
            Querymain.Append("  commit transaction       ");
            Querymain.Append("  end try        ");
            // Errors inside the try are raised again with severity 16, so the caller sees the
            // database message.
            Querymain.Append("   begin catch        ");
            Querymain.Append("   declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            Querymain.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()        ");
            Querymain.Append("      raiserror(@err_msg,16,1)       ");
            Querymain.Append("          ");
            Querymain.Append("   rollback transaction       ");
            Querymain.Append("          ");
            Querymain.Append("  end catch       ");
            try
            {
                DapperHelper.ExecuteSqlStatement(Querymain.ToString(), null);

                // The log call gets the same name, route text and number in both branches; only
                // the flag and message change.
                SharedModify.PostModifyLog("sp_cardlistinsert", 1, "Success", "api/Cardlist", 468);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_cardlistinsert", 0, ex.Message, "api/Cardlist", 468);

            }
        }



        /// <summary>
        /// The created procedure filters on status. Passing 0 returns rows of every status because
        /// the case then compares a.status with itself, though rows whose status is null fail that
        /// equality. Passing 1 returns only rows with status 1. The left join keeps cards whose
        /// ac_code has no match, with null particular and shortname.
        /// </summary>
        public void CardlistSelect()
        {
            StringBuilder Querymain = new StringBuilder();
            Querymain.Append("  create procedure sp_cardlistselect @search varchar(30), @status bit     ");
            Querymain.Append("  as    ");
            Querymain.Append("  select a.*, b.particular, b.shortname from cardlist a left join ac_code  b on a.ac_code=b.ac_code where a.status=case when @status = 0 then a.status else @status end    ");
       
            try
            {
                DapperHelper.ExecuteSqlStatement(Querymain.ToString(), null);

                SharedModify.PostModifyLog("sp_cardlistselect", 1, "Success", "api/CardlistSelect", 468);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_cardlistselect", 0, ex.Message, "api/CardlistSelect", 468);

            }
        }









    }
}
