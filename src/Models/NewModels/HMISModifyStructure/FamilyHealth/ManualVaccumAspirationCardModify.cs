/*
 * Sets up SQL Server storage for a manual vacuum aspiration record keyed by hospid: one table plus
 * insert, update and get procedures, each built as text and run through
 * DapperHelper.ExecuteSqlStatement. DropProc clears the three procedures so the creation methods
 * can run again, because CREATE PROCEDURE fails when the name already exists; TableCreate has no
 * matching drop. The table declares a foreign key to member(hospid), so it can only be created
 * once that table exists. Failures are caught inside each method and printed, and the procedure
 * methods also log them through SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.HMISModifyStructure.FamilyHealth
{
    public class ManualVaccumAspirationCardModify
    {
        /// <summary>
        /// Drops sp_MVAAbortionInsert, sp_MVAAbortionUpdate and sp_MVAAbortionGet in three separate
        /// batches, each running only when sys.procedures has a matching name, so running it on a
        /// database without them changes nothing.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_MVAAbortionInsert%' )  ");
            #region 
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_MVAAbortionInsert   ");
            sb.Append("  end  ");
            // A failed drop is caught and printed here so the next drop still runs; no modify log
            // entry is written for drops.
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            #endregion
            // Clear empties the builder so the next batch holds only its own drop statement.
            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_MVAAbortionUpdate%' )  ");
            #region 
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_MVAAbortionUpdate   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            #endregion
            sb.Clear();
            sb.Append("  if exists (select name from sys.procedures  ");
            sb.Append("  where (name like '%sp_MVAAbortionGet%' )  ");
            #region
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_MVAAbortionGet   ");
            sb.Append("  end  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            #endregion

        }
        /// <summary>
        /// Creates mva_abortion. Its only constraint is the foreign key on hospid, with no primary
        /// key, so calling the insert procedure twice for one hospid stores two rows, and the
        /// update procedure then changes both.
        /// </summary>
        public void TableCreate()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("  ");
            sb.Append(" create table mva_abortion( ");
            // The foreign key makes an insert fail when hospid has no matching row in member; a
            // null hospid still passes, because the column allows nulls and a null foreign key is
            // not checked.
            sb.Append(" hospid int foreign key references member(hospid), ");
            sb.Append(" ibuprofen bit, ");
            sb.Append(" diazepam bit, ");
            sb.Append(" antibiotic bit, ");
            sb.Append(" para_cervical_block bit,  ");
            // Cannula size, blood loss and the post_* readings are short varchar columns, not
            // numeric ones, so they keep whatever text the caller sends, up to 10 characters.
            sb.Append(" cannulas_size varchar(10), ");
            sb.Append(" blood_loss varchar(10), ");
            sb.Append(" villi_seen varchar(8), ");
            sb.Append(" sac_seen bit, ");
            sb.Append(" fetal_parts bit, ");
            sb.Append(" post_bp varchar(10), ");
            sb.Append(" post_pulse varchar(10), ");
            sb.Append(" post_temperature varchar(10), ");
            sb.Append(" post_resp_rate varchar(10), ");
            sb.Append(" abdomen_tender bit, ");
            sb.Append(" abdomen_guarding bit, ");
            sb.Append(" vaginal_bleeding varchar(10), ");
            sb.Append(" complication bit, ");
            sb.Append(" heavy_bleeding bit, ");
            sb.Append(" infection bit, ");
            sb.Append(" uterine bit, ");
            // complication_outcome and villi_seen are the shortest text columns, at 5 and 8
            // characters, and the insert and update parameters use the same lengths.
            sb.Append(" complication_outcome varchar(5), ");
            sb.Append(" referred_facility varchar(50), ");
            sb.Append(" ); ");
            sb.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

        }

        /// <summary>
        /// Creates sp_MVAAbortionInsert with one parameter per mva_abortion column and inserts them
        /// as one new row inside a transaction; a foreign key failure on hospid goes to the CATCH
        /// block, which re-raises the message at severity 16 and rolls back.
        /// </summary>
        public void MVAAbortionInsert()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("    ");
            sb.Append(" CREATE PROCEDURE  sp_MVAAbortionInsert    ");
            sb.Append("     @hospid INT,   ");
            sb.Append("     @ibuprofen BIT,   ");
            sb.Append("     @diazepam BIT,   ");
            sb.Append("     @antibiotic BIT,   ");
            sb.Append("     @para_cervical_block BIT,   ");
            sb.Append("     @cannulas_size VARCHAR(10),   ");
            sb.Append("     @blood_loss VARCHAR(10),   ");
            sb.Append("     @villi_seen VARCHAR(8),   ");
            sb.Append("     @sac_seen BIT,   ");
            sb.Append("     @fetal_parts BIT,   ");
            sb.Append("     @post_bp VARCHAR(10),   ");
            sb.Append("     @post_pulse VARCHAR(10),   ");
            sb.Append("     @post_temperature VARCHAR(10),   ");
            sb.Append("     @post_resp_rate VARCHAR(10),   ");
            sb.Append("     @abdomen_tender BIT,   ");
            sb.Append("     @abdomen_guarding BIT,   ");
            sb.Append("     @vaginal_bleeding VARCHAR(10),   ");
            sb.Append("     @complication BIT,   ");
            sb.Append("     @heavy_bleeding BIT,   ");
            sb.Append("     @infection BIT,   ");
            sb.Append("     @uterine BIT,   ");
            sb.Append("     @complication_outcome VARCHAR(5),   ");
            sb.Append("     @referred_facility VARCHAR(50)   ");
            sb.Append(" AS   ");
            sb.Append(" BEGIN   ");
            sb.Append(" begin try    ");
            sb.Append("    begin transaction    ");
            sb.Append("     INSERT INTO mva_abortion (   ");
            sb.Append("         hospid, ibuprofen, diazepam, antibiotic, para_cervical_block, cannulas_size, blood_loss,   ");
            sb.Append("         villi_seen, sac_seen, fetal_parts, post_bp, post_pulse, post_temperature, post_resp_rate,   ");
            sb.Append("         abdomen_tender, abdomen_guarding, vaginal_bleeding, complication, heavy_bleeding, infection,   ");
            sb.Append("         uterine, complication_outcome, referred_facility   ");
            sb.Append("     )   ");
            sb.Append("     VALUES (   ");
            sb.Append("         @hospid, @ibuprofen, @diazepam, @antibiotic, @para_cervical_block, @cannulas_size, @blood_loss,   ");
            sb.Append("         @villi_seen, @sac_seen, @fetal_parts, @post_bp, @post_pulse, @post_temperature, @post_resp_rate,   ");
            sb.Append("         @abdomen_tender, @abdomen_guarding, @vaginal_bleeding, @complication, @heavy_bleeding, @infection,   ");
            sb.Append("         @uterine, @complication_outcome, @referred_facility   ");
            sb.Append("     );   ");
            sb.Append("  commit transaction   ");
            sb.Append(" end try    ");
            sb.Append("  begin catch    ");
            // Only the message text reaches the client, because raiserror with a plain string
            // reports its own error number 50000 and state 1, so code that checks for the original
            // error number will not find it.
            sb.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            sb.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            sb.Append("     raiserror(@err_msg,16,1)   ");
            sb.Append("     ");
            sb.Append("  rollback transaction   ");
            sb.Append("     ");
            sb.Append(" end catch   ");
            sb.Append(" END   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_MVAAbortionInsert", 1, "Success", "api/HMIS/MVAAbortionInsert", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_MVAAbortionInsert", 0, ex.Message, "api/HMIS/MVAAbortionInsert", 560);
            }

        }

        public void MVAAbortionUpdate()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("    ");
            sb.Append(" CREATE PROCEDURE  sp_MVAAbortionUpdate   ");
            sb.Append("     @hospid INT,   ");
            sb.Append("     @ibuprofen BIT,   ");
            sb.Append("     @diazepam BIT,   ");
            sb.Append("     @antibiotic BIT,   ");
            sb.Append("     @para_cervical_block BIT,   ");
            sb.Append("     @cannulas_size VARCHAR(10),   ");
            sb.Append("     @blood_loss VARCHAR(10),   ");
            sb.Append("     @villi_seen VARCHAR(8),   ");
            sb.Append("     @sac_seen BIT,   ");
            sb.Append("     @fetal_parts BIT,   ");
            sb.Append("     @post_bp VARCHAR(10),   ");
            sb.Append("     @post_pulse VARCHAR(10),   ");
            sb.Append("     @post_temperature VARCHAR(10),   ");
            sb.Append("     @post_resp_rate VARCHAR(10),   ");
            sb.Append("     @abdomen_tender BIT,   ");
            sb.Append("     @abdomen_guarding BIT,   ");
            sb.Append("     @vaginal_bleeding VARCHAR(10),   ");
            sb.Append("     @complication BIT,   ");
            sb.Append("     @heavy_bleeding BIT,   ");
            sb.Append("     @infection BIT,   ");
            sb.Append("     @uterine BIT,   ");
            sb.Append("     @complication_outcome VARCHAR(5),   ");
            sb.Append("     @referred_facility VARCHAR(50)   ");
            sb.Append(" AS   ");
            sb.Append(" BEGIN   ");
            sb.Append(" begin try    ");
            sb.Append("    begin transaction    ");
            sb.Append("    update mva_abortion set    ");
            sb.Append("    ");
            sb.Append(" ibuprofen=@ibuprofen,    ");
            sb.Append(" diazepam=@diazepam,    ");
            sb.Append(" antibiotic=@antibiotic,    ");
            sb.Append(" para_cervical_block=@para_cervical_block,    ");
            sb.Append(" cannulas_size=@cannulas_size,    ");
            sb.Append(" blood_loss=@blood_loss,    ");
            sb.Append(" villi_seen=@villi_seen,    ");
            sb.Append(" sac_seen=@sac_seen,    ");
            sb.Append(" fetal_parts=@fetal_parts,    ");
            sb.Append(" post_bp=@post_bp,    ");
            sb.Append(" post_pulse=@post_pulse,    ");
            sb.Append(" post_temperature=@post_temperature,    ");
            sb.Append(" post_resp_rate=@post_resp_rate,    ");
            sb.Append(" abdomen_tender=@abdomen_tender,    ");
            sb.Append(" abdomen_guarding=@abdomen_guarding,    ");
            sb.Append(" vaginal_bleeding=@vaginal_bleeding,    ");
            sb.Append(" complication=@complication,    ");
            sb.Append(" heavy_bleeding=@heavy_bleeding,    ");
            sb.Append(" infection=@infection,    ");
            sb.Append(" uterine=@uterine,    ");
            sb.Append(" complication_outcome=@complication_outcome,    ");
            sb.Append(" referred_facility=@referred_facility   ");
            // If no row has this hospid, the update changes zero rows and still commits without
            // error, so the caller is not told whether anything changed; if three rows share the
            // hospid, all three get the same values.
            sb.Append("    where hospid=@hospid   ");
            sb.Append("  commit transaction   ");
            sb.Append(" end try    ");
            sb.Append("  begin catch    ");
            sb.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            sb.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            sb.Append("     raiserror(@err_msg,16,1)   ");
            sb.Append("     ");
            sb.Append("  rollback transaction   ");
            sb.Append("     ");
            sb.Append(" end catch   ");
            sb.Append(" END   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_MVAAbortionUpdate", 1, "Success", "api/HMIS/MVAAbortionUpdate", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_MVAAbortionUpdate", 0, ex.Message, "api/HMIS/MVAAbortionUpdate", 560);
            }
        }

        /// <summary>
        /// Creates sp_MVAAbortionGet, which returns every column of each mva_abortion row for the
        /// given hospid, or an empty result when there is none.
        /// </summary>
        public void MVAAbortionGet()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("    ");
            sb.Append(" create proc sp_MVAAbortionGet @hospid int   ");
            sb.Append(" as   ");
            sb.Append(" begin    ");
            sb.Append(" select * from  mva_abortion where hospid=@hospid   ");
            sb.Append(" end   ");

            try
            {
                // The success entry is posted only after the CREATE succeeds; if it throws, for
                // example because the procedure already exists when DropProc was not run first,
                // the catch logs status 0 with the server's message instead.
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_MVAAbortionGet", 1, "Success", "api/HMIS/MVAAbortionGet", 560);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_MVAAbortionGet", 0, ex.Message, "api/HMIS/MVAAbortionGet", 560);
            }

        }
    }
}
