/*
 * Sets up the database side of a per-user web menu: a table of menu entries grouped by module,
 * submodule and form_group, a table pairing user ids with form_ids, stored procedures that read
 * and change those pairs, seed rows, and a grant of active entries to user id 1. Each method
 * builds T-SQL in its own StringBuilder and passes it to DapperHelper.ExecuteSqlStatement, and
 * none returns a value. The methods depend on each other only through the database: an object must
 * be absent before its CREATE runs, the tables must exist before seeding, and the grant reads
 * seeded rows. Every exception is caught and printed, so a failed step never halts the caller.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.WebMenuModifyStructure
{
    /// <summary>
    /// Declares no fields, so an instance carries no state between calls. Each method can be called
    /// on any instance in any order, and the database is the only thing the methods share. That
    /// order still matters at the database level: for example, CreateTable raises an error, caught
    /// inside the method, when webmenusys already exists.
    /// </summary>
    public class WebMenuModify
    {

        /// <summary>
        /// Removes the webmenusys table and eleven stored procedures, one object per try block, so
        /// a failure on one object is printed and the next one is still attempted. The builder is
        /// never cleared, so every call sends all the statements appended so far. Each statement is
        /// guarded by its own existence check, so sending it again after its object is gone does
        /// nothing.
        /// </summary>
        public void DropProc()
        {

            // Shared by all twelve executions in this method. Because nothing resets it between
            // calls, the nth call sends n existence checks: the first sends only the table check
            // and the last sends the table check plus eleven procedure checks, 78 checks in total
            // over the whole method.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // INFORMATION_SCHEMA.TABLES lists the tables and views the current connection can see,
            // so the test is true whenever an object with this name is visible. The IF has no
            // BEGIN...END, so it governs only the single statement that follows it, the DROP
            // TABLE.
            sb.Append("  IF EXISTS(SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES ");
            // The name is compared as a literal string, so the test checks this one name only.
            sb.Append("  WHERE TABLE_NAME = 'webmenusys')");
            // Only webmenusys is dropped here. webusermenu and every user-to-form pair in it stay
            // in place, so grants survive a rebuild of the menu table, and CreateTable's second
            // CREATE then meets an existing webusermenu.
            sb.Append(" drop table webmenusys ");

            // Each execution sits in its own try block. A failure is printed and control continues
            // with the next Append, which still builds on the same builder.
            try
            {

                // First call: the text holds only the table check. null goes as the second
                // argument, because all values are written into the SQL text itself.
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null);

            }

            catch (Exception ex)
            {

                // Console.Write adds no line break and prints only the message, not the stack
                // trace. Unlike the later handlers, this text has no leading space, so it can run
                // straight into whatever was printed before it.
                System.Console.Write("Error info:" + ex.Message);
            }

            // Appended after the table check, so the next call sends both. Once the first call has
            // dropped the table, the repeated table check is false and does nothing.
            sb.Append("  if exists (select name from sys.procedures  ");
            // sys.procedures holds the procedures of the current database. LIKE with % on both
            // sides is true when any procedure name contains this text anywhere, while the DROP
            // below names the exact procedure.
            sb.Append("  where (name like '%sp_MenuControlByUserId%' )  ");
            sb.Append("  )  ");
            // BEGIN...END wraps the drop so the IF governs it as a block. The same shape repeats
            // for every procedure below.
            sb.Append("  begin  ");
            // Dropping this procedure lets MenuControlByUserid create it again: CREATE PROC raises
            // an error if a procedure with the same name exists.
            sb.Append("  drop proc sp_MenuControlByUserId   ");
            sb.Append("  end  ");

            try
            {

                // Second call: the table check plus the sp_MenuControlByUserId check.
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null);

            }

            catch (Exception ex)
            {

                // From here on each message starts with a space, which separates it from earlier
                // output on the same console line because Write adds no newline.
                System.Console.Write(" Error info:" + ex.Message);
            }

            sb.Append("  if exists (select name from sys.procedures  ");
            // The same containment test, now for the procedure that GetByModule creates.
            sb.Append("  where (name like '%sp_MenuControlByModuleSelect%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            // Must be gone before GetByModule runs, or that method's CREATE PROCEDURE fails and is
            // only printed.
            sb.Append("  drop proc sp_MenuControlByModuleSelect   ");
            sb.Append("  end  ");

            try
            {

                // Third call: three existence checks, the table plus two procedures. A procedure
                // already dropped by an earlier call simply fails its check this time.
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null);

            }

            catch (Exception ex)
            {

                System.Console.Write(" Error info:" + ex.Message);
            }



            sb.Append("  if exists (select name from sys.procedures  ");
            // This name is checked and dropped before sp_MenuControlInsertByForm further down.
            // Both names contain the text 'sp_MenuControlInsertByForm', so the order decides which
            // procedure is already gone when that later LIKE test runs.
            sb.Append("  where (name like '%sp_MenuControlInsertByFormGroup%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            // Cleared so InsertByFormGroup can recreate it.
            sb.Append("  drop proc sp_MenuControlInsertByFormGroup   ");
            sb.Append("  end  ");

            try
            {

                // Fourth call: the table check and three procedure checks.
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null);

            }

            catch (Exception ex)
            {

                System.Console.Write(" Error info:" + ex.Message);
            }



            sb.Append("  if exists (select name from sys.procedures  ");
            // Targets the procedure that InsertByModule creates.
            sb.Append("  where (name like '%sp_MenuControlInsertByModule%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_MenuControlInsertByModule   ");
            sb.Append("  end  ");

            try
            {

                // Fifth call: five checks in one text.
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null);

            }

            catch (Exception ex)
            {

                System.Console.Write(" Error info:" + ex.Message);
            }

            sb.Append("  if exists (select name from sys.procedures  ");
            // Targets the procedure that InsertBySubModule creates.
            sb.Append("  where (name like '%sp_MenuControlInsertBySubModule%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_MenuControlInsertBySubModule   ");
            sb.Append("  end  ");

            try
            {

                // Sixth call: six checks.
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null);

            }

            catch (Exception ex)
            {

                System.Console.Write(" Error info:" + ex.Message);
            }

            sb.Append("  if exists (select name from sys.procedures  ");
            // The text 'sp_MenuControlInsertByForm' is also contained in
            // sp_MenuControlInsertByFormGroup. That procedure was already dropped by an earlier
            // call here, so by now only other procedure names containing this text can make the
            // check true.
            sb.Append("  where (name like '%sp_MenuControlInsertByForm%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            // Cleared so InsertByForm can recreate it.
            sb.Append("  drop proc sp_MenuControlInsertByForm   ");
            sb.Append("  end  ");

            try
            {

                // Seventh call: seven checks.
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null);

            }

            catch (Exception ex)
            {

                System.Console.Write(" Error info:" + ex.Message);
            }

            sb.Append("  if exists (select name from sys.procedures  ");
            // Targets the procedure that DeleteByForm creates. The DROP names this exact
            // procedure, whatever name made the LIKE test true.
            sb.Append("  where (name like '%sp_MenuControlDeleteByForm%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_MenuControlDeleteByForm   ");
            sb.Append("  end  ");

            try
            {

                // Eighth call: eight checks.
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null);

            }

            catch (Exception ex)
            {

                System.Console.Write(" Error info:" + ex.Message);
            }

            sb.Append("  if exists (select name from sys.procedures  ");
            // Targets the procedure that DeleteBySubModule creates.
            sb.Append("  where (name like '%sp_MenuControlDeleteBySubModule%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_MenuControlDeleteBySubModule   ");
            sb.Append("  end  ");

            try
            {

                // Ninth call: nine checks.
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null);

            }

            catch (Exception ex)
            {

                System.Console.Write(" Error info:" + ex.Message);
            }

            sb.Append("  if exists (select name from sys.procedures  ");
            // Targets the procedure that DeleteByModule creates.
            sb.Append("  where (name like '%sp_MenuControlDeleteByModule%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_MenuControlDeleteByModule   ");
            sb.Append("  end  ");

            try
            {

                // Tenth call: ten checks.
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null);

            }

            catch (Exception ex)
            {

                System.Console.Write(" Error info:" + ex.Message);
            }

            sb.Append("  if exists (select name from sys.procedures  ");
            // Targets the procedure that DeleteByFormGroup creates.
            sb.Append("  where (name like '%sp_MenuControlDeleteByFormGroup%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            sb.Append("  drop proc sp_MenuControlDeleteByFormGroup   ");
            sb.Append("  end  ");

            try
            {

                // Eleventh call: eleven checks.
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null);

            }

            catch (Exception ex)
            {

                System.Console.Write(" Error info:" + ex.Message);
            }

            sb.Append("  if exists (select name from sys.procedures  ");
            // This name is written with a lower-case 'm', exactly as CountByUserID creates it.
            sb.Append("  where (name like '%sp_menuControlCountSelectByUserId%' )  ");
            sb.Append("  )  ");
            sb.Append("  begin  ");
            // Cleared so CountByUserID can recreate it.
            sb.Append("  drop proc sp_menuControlCountSelectByUserId   ");
            sb.Append("  end  ");

            try
            {

                // Twelfth and last call: the table check followed by all eleven procedure checks.
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null);

            }

            catch (Exception ex)
            {

                // The last handler. Any failure is still only printed, so a caller cannot tell
                // from this method whether the drops succeeded.
                System.Console.Write(" Error info:" + ex.Message);
            }



        }

        /// <summary>
        /// Creates both menu tables in one text. The first CREATE needs webmenusys to be absent,
        /// which DropProc arranges. The second needs webusermenu to be absent too, and DropProc
        /// does not drop that table.
        /// </summary>
        public void CreateTable()
        {

            // A fresh builder, so nothing from DropProc is carried over.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // Has no schema prefix, so the table lands in the connection's default schema.
            sb.Append(" create table webmenusys ( ");
            // The primary key rejects a second row with the same form_id. Every procedure and both
            // link tables refer to menu entries by this number.
            sb.Append(" form_id int primary key, ");
            // Stored as nvarchar, so the non-Latin text in the N'...' seed names keeps its
            // characters.
            sb.Append(" name nvarchar(255), ");
            // Top level of the grouping. InsertByModule, DeleteByModule and GetByModule match on
            // this column, and CountByUserID groups by it.
            sb.Append(" module varchar(50), ");
            // Second level. The same value can appear under different modules; in the seed data
            // 'CATALOGUE' appears under both BILLING and PHARMACY.
            sb.Append(" submodule varchar(50), ");
            // Third level, 50 characters at most. The longest seeded value, 'CASH DISTRIBUTION
            // SUPERVISOR SECTION', is 36 characters long.
            sb.Append(" form_group varchar(50), ");
            // varchar(max) has no length cap. The seed data stores route paths here, an empty
            // string for most group-opening rows, and bare names for the EMR rows.
            sb.Append(" url varchar(max), ");
            // Only AdministratorMenuGrant reads this flag, granting rows where it is 1. The Insert
            // procedures copy inactive rows as well.
            sb.Append(" active bit,  ");
            // Position within a form_group. In the seed data each group restarts at 1, and
            // GetByModule sorts by it after form_id.
            sb.Append(" serial int  ");
            sb.Append(" ); ");
            sb.Append("  ");
            sb.Append("  ");
            // The pairing table has no key or constraint, so the same user and form can be stored
            // twice. The Insert procedures delete a user's matching rows before inserting to avoid
            // that.
            sb.Append(" create table webusermenu( ");
            // Holds a user id. Nothing here ties it to a users table.
            sb.Append(" userid int, ");
            // Holds the form_id of a webmenusys row. No foreign key is declared, so pairs can
            // outlive the menu row they point at when DropProc rebuilds webmenusys.
            sb.Append(" form_id int  ");
            sb.Append(" ); ");

            try
            {

                // One text for both CREATEs, so an error on either is caught and printed by the
                // one handler below.
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null);

            }

            catch (Exception ex)
            {

                // A caught failure here leaves either table possibly missing, and the procedure
                // and seed methods that follow depend on both.
                System.Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates only the pairing table, with the same columns as the second CREATE in
        /// CreateTable. It raises an error, caught below, if webusermenu already exists.
        /// </summary>
        public void CreateWebusermenu()
        {

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // Whitespace before CREATE does not matter to SQL Server.
            sb.Append("  ");
            // The same three-column layout as CreateTable, so the procedures work with the table
            // whichever method created it.
            sb.Append(" create table webusermenu( ");
            sb.Append(" userid int, ");
            sb.Append(" form_id int  ");
            sb.Append(" ); ");

            try
            {

                // A failure is printed only. The table may already exist from CreateTable.
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null);

            }

            catch (Exception ex)
            {

                // Nothing is returned, so callers cannot check whether the table was created.
                System.Console.Write(" Error info:" + ex.Message);
            }
        }


        public void MenuControlByUserid()
        {

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.Append("   ");
            // CREATE PROC must open its batch, so each procedure is built in its own text and sent
            // in its own call rather than sharing one with other statements.
            sb.Append(" create proc sp_MenuControlByUserId @userid int,@old_userid int  ");
            sb.Append(" as  ");
            sb.Append(" begin  ");
            // The delete runs first. If @userid equals @old_userid, the insert below then finds no
            // rows to copy, and that user ends with no grants.
            sb.Append(" delete from webusermenu  ");
            // Only the target user's rows are removed; every other user's rows are left alone.
            sb.Append(" where userid=@userid  ");
            sb.Append("   ");
            // No column list, so the SELECT must supply userid then form_id in the table's column
            // order.
            sb.Append(" insert into webusermenu  ");
            // Copies every pair of the source user, duplicates included. If @old_userid has no
            // rows, the target user is left with none.
            sb.Append(" select @userid ,form_id from webusermenu where userid=@old_userid  ");
            sb.Append(" end  ");
            sb.Append("   ");

            try
            {

                // Sends the CREATE PROC text. A procedure that still exists makes it fail, and the
                // failure is only printed.
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null);

            }

            catch (Exception ex)
            {

                // The same catch-and-print handling as every other method.
                System.Console.Write(" Error info:" + ex.Message);
            }
        }

        public void GetByModule()
        {

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // CREATE PROCEDURE opens the text, as the batch rule requires.
            sb.Append(" CREATE PROCEDURE sp_MenuControlByModuleSelect ");
            // The same width as the module column.
            sb.Append("     @module VARCHAR(50), ");
            // Selects whose pairs the join reads.
            sb.Append("     @userid INT ");
            sb.Append(" AS ");
            sb.Append(" BEGIN ");
            // a.* already includes the table's own active column, so the result carries that
            // column and this computed one under the same name. The computed value is 1 on every
            // returned row, because the WHERE clause keeps only matched rows.
            sb.Append("     SELECT a.*, CAST(CASE WHEN b.form_id IS NULL THEN 0 ELSE 1 END AS BIT) AS active ");
            // Aliased a; the derived table below is b.
            sb.Append("     FROM webmenusys a ");
            // Written as a LEFT JOIN, but the WHERE clause keeps only matched rows.
            sb.Append("     LEFT JOIN ( ");
            // DISTINCT collapses repeated pairs, so a form stored twice for the user still yields
            // one output row.
            sb.Append("         SELECT DISTINCT form_id FROM webusermenu WHERE userid = @userid ");
            // Joins on form_id, the primary key of webmenusys.
            sb.Append("     ) b ON a.form_id = b.form_id ");
            // module is unqualified, and only webmenusys has that column. b.form_id IS NOT NULL
            // drops every menu row the user does not hold.
            sb.Append("     WHERE module = @module AND b.form_id IS NOT NULL ");
            // The \t escape puts a tab character into the SQL, which is read as whitespace. Rows
            // come back by form_id, then serial.
            sb.Append(" \torder by a.form_id,a.serial; ");
            sb.Append(" END ");


            try
            {

                // Sends the procedure text. Nothing is returned here; the procedure's rows only
                // appear when it is executed elsewhere.
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null);

            }

            catch (Exception ex)
            {

                System.Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates sp_MenuControlInsertByFormGroup, which grants one user every form in a
        /// form_group. Example: 'OPDDUE' holds 116 to 119, so the user ends with exactly four pairs
        /// for that group, whatever pairs for those forms existed before.
        /// </summary>
        public void InsertByFormGroup()
        {


            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // Both parameters are inlined when the procedure runs; nothing in this method binds
            // them.
            sb.Append(" CREATE proc sp_MenuControlInsertByFormGroup @form_group varchar(50),@userid int  ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append("  ");
            // Removes the user's existing pairs for the group first, so running the procedure
            // twice still leaves one pair per form.
            sb.Append(" delete from webusermenu where form_id in (select form_id from webmenusys where form_group=@form_group ) and userid=@userid ");
            sb.Append("  ");
            // The column list is in the reverse of the table's order, and the SELECT below matches
            // it: form_id first, then user id.
            sb.Append(" insert into webusermenu (form_id, userid)  ");
            // @userid is repeated on every row the SELECT returns.
            sb.Append(" select form_id, @userid ");
            sb.Append(" from webmenusys  ");
            // Matches form_group alone, not module or submodule. 'ORGANIZATIONMEMBERSECTION'
            // exists under both BILLING (284 to 292) and PHARMACY (740 to 748), so granting it
            // inserts 18 pairs. Inactive rows are included.
            sb.Append(" where  form_group=@form_group ");
            sb.Append(" end ");

            try
            {

                // A procedure left over from an earlier run makes this CREATE fail; that failure
                // is printed.
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null);

            }

            catch (Exception ex)
            {

                // The caught failure is printed only.
                System.Console.Write(" Error info:" + ex.Message);
            }
        }
        /// <summary>
        /// Creates sp_MenuControlInsertByModule, which grants one user every form of a module.
        /// Example: after seeding, 'ACCOUNT' holds 54 rows, form_ids 400 to 476, so the user ends
        /// with 54 pairs for that module.
        /// </summary>
        public void InsertByModule()
        {

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // Same shape as the form_group version, keyed on module.
            sb.Append(" CREATE proc sp_MenuControlInsertByModule @module varchar(50),@userid int  ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append("  ");
            // Deletes the user's pairs for the whole module before re-inserting, so pairs that
            // were granted one group at a time are replaced and not doubled.
            sb.Append(" delete from webusermenu where form_id in (select form_id from webmenusys where module=@module ) and userid=@userid ");
            sb.Append("  ");
            sb.Append(" insert into webusermenu (form_id, userid)  ");
            sb.Append(" select form_id, @userid ");
            sb.Append(" from webmenusys  ");
            // Includes rows whose active flag is 0, such as 402 and 403 in ACCOUNT.
            sb.Append(" where  module=@module ");
            sb.Append(" end ");

            try
            {

                // Sends the CREATE text.
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null);

            }

            catch (Exception ex)
            {

                System.Console.Write(" Error info:" + ex.Message);
            }
        }
        /// <summary>
        /// Creates sp_MenuControlInsertBySubModule, which grants one user every form of a
        /// submodule. Example: 'VOUCHER' covers 400 to 406, 410 to 413 and 420 to 425, 17 rows.
        /// </summary>
        public void InsertBySubModule()
        {

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // The parameter is varchar(50), like the column it matches.
            sb.Append(" create proc sp_MenuControlInsertBySubModule @submodule varchar(50),@userid int  ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append("  ");
            // Deletes before inserting, so repeated calls leave one pair per form in the
            // submodule.
            sb.Append(" delete from webusermenu where form_id in (select form_id from webmenusys where submodule=@submodule ) and userid=@userid ");
            sb.Append("  ");
            sb.Append(" insert into webusermenu (form_id, userid)  ");
            sb.Append(" select form_id, @userid ");
            sb.Append(" from webmenusys  ");
            // Matches on submodule alone, so 'CATALOGUE' grants both the BILLING catalogue rows
            // (293 to 336) and the PHARMACY catalogue rows (1010 to 1042).
            sb.Append(" where  submodule=@submodule ");
            sb.Append(" end ");

            try
            {

                // Sends the CREATE text.
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null);

            }

            catch (Exception ex)
            {

                System.Console.Write(" Error info:" + ex.Message);
            }

        }
        public void InsertByForm()
        {


            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.Append("  ");
            // Takes an int form_id, unlike the other Insert procedures, which take varchar group
            // names.
            sb.Append(" CREATE proc sp_MenuControlInsertByForm @form_id int,@userid int  ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append("  ");
            // The subquery returns @form_id only if that form exists in webmenusys, so a pair for
            // an unknown form_id is neither deleted nor replaced.
            sb.Append(" delete from webusermenu where form_id in (select form_id from webmenusys where form_id=@form_id ) and userid=@userid ");
            sb.Append("  ");
            sb.Append(" insert into webusermenu (form_id, userid)  ");
            // Selecting from webmenusys, rather than inserting the parameter directly, means an
            // unknown form_id inserts nothing.
            sb.Append(" select form_id, @userid ");
            sb.Append(" from webmenusys  ");
            // form_id is the primary key, so at most one row matches and at most one pair is
            // inserted.
            sb.Append(" where  form_id=@form_id ");
            sb.Append(" end ");
            sb.Append("  ");

            try
            {

                // Sends the CREATE text.
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null);

            }

            catch (Exception ex)
            {

                System.Console.Write(" Error info:" + ex.Message);
            }

        }

        /// <summary>
        /// Creates sp_MenuControlDeleteByForm, which revokes one form from one user. Other users'
        /// pairs for the same form stay.
        /// </summary>
        public void DeleteByForm()
        {


            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // The extra space after 'proc' is only whitespace.
            sb.Append(" create proc  sp_MenuControlDeleteByForm @form_id int, @userid int ");
            sb.Append(" as ");
            sb.Append(" begin ");
            // The form must still exist in webmenusys. A pair whose form_id is missing there is
            // left untouched by this procedure.
            sb.Append(" delete from webusermenu where form_id in (select form_id from webmenusys where form_id=@form_id ) and userid=@userid ");
            sb.Append(" end ");
            sb.Append("  ");
            sb.Append("  ");

            try
            {

                // Sends the CREATE text.
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null);

            }

            catch (Exception ex)
            {

                System.Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates sp_MenuControlDeleteBySubModule, which revokes every form of a submodule from
        /// one user.
        /// </summary>
        public void DeleteBySubModule()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // Built in one Append with \r\n escapes, so the SQL contains real line breaks. SQL
            // Server treats them as whitespace, so the result matches the multi-Append style of
            // the other methods. Like the Insert versions, it matches submodule across all
            // modules.
            sb.Append(" create proc  sp_MenuControlDeleteBySubModule @submodule varchar(50), @userid int \r\n             as \r\n             begin \r\n            delete from webusermenu where form_id in (select form_id from webmenusys where submodule=@submodule ) and userid=@userid \r\n            end ");

            try
            {

                // Sends the CREATE text.
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null);

            }

            catch (Exception ex)
            {

                System.Console.Write(" Error info:" + ex.Message);
            }

        }
        /// <summary>
        /// Creates sp_MenuControlDeleteByModule, which revokes every form of a module from one
        /// user. Example: 'ACCOUNT' removes up to 54 pairs, form_ids 400 to 476.
        /// </summary>
        public void DeleteByModule()
        {


            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // The trailing blank Appends below only add whitespace.
            sb.Append(" create proc  sp_MenuControlDeleteByModule @module varchar(50), @userid int ");
            sb.Append(" as ");
            sb.Append(" begin ");
            // Only pairs whose form still appears in webmenusys with this module are removed.
            sb.Append(" delete from webusermenu where form_id in (select form_id from webmenusys where module=@module ) and userid=@userid ");
            sb.Append(" end ");
            sb.Append("  ");
            sb.Append("  ");
            sb.Append("  ");

            try
            {

                // Sends the CREATE text.
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null);

            }

            catch (Exception ex)
            {

                System.Console.Write(" Error info:" + ex.Message);
            }

        }

        /// <summary>
        /// Creates sp_MenuControlDeleteByFormGroup, which revokes one form_group's forms from one
        /// user.
        /// </summary>
        public void DeleteByFormGroup()
        {


            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // Parameters mirror InsertByFormGroup, so a grant and its revoke use the same
            // arguments.
            sb.Append(" create proc  sp_MenuControlDeleteByFormGroup @form_group varchar(50), @userid int ");
            sb.Append(" as ");
            sb.Append(" begin ");
            // Matches form_group alone, so a name shared by two modules, such as 'OTHERS' under
            // PHARMACY ACCOUNT and PHARMACY CATALOGUE, is revoked in both.
            sb.Append(" delete from webusermenu where form_id in (select form_id from webmenusys where form_group=@form_group ) and userid=@userid ");
            sb.Append(" end ");
            sb.Append("  ");

            try
            {

                // Sends the CREATE text.
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null);

            }

            catch (Exception ex)
            {

                System.Console.Write(" Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates sp_menuControlCountSelectByUserId, which returns every menu row with the user's
        /// flag and, for the row's module, submodule and form_group, the total number of forms and
        /// how many of them the user holds. Example: a module with 3 forms, 2 of them granted,
        /// gives module_cnt 3 and module_user 2 on each of its rows.
        /// </summary>
        public void CountByUserID()
        {


            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.Append("  ");
            // Procedure header and AS BEGIN on one line; CREATE still opens the text.
            sb.Append(" create proc sp_menuControlCountSelectByUserId @userid int AS BEGIN ");
            // Pairs each total with its user count: c/f for the module, d/g for the submodule, e/h
            // for the form_group.
            sb.Append(" SELECT a.*, c.cnt as module_cnt, f.cnt  as module_user,  d.cnt as submodule_cnt, g.cnt as submodule_user,  e.cnt as form_group_cnt, h.cnt as form_group_user,  ");
            // Repeats h.cnt under the bare name cnt, so the result holds the form_group user count
            // twice, once as form_group_user and once as cnt.
            sb.Append("  h.cnt, ");
            // An int 0 or 1 with no cast to bit, unlike the active column that ModuleSelect
            // computes.
            sb.Append("  case when  b.form_id is null then 0 else 1 end as active ");
            sb.Append("  ");
            // No WHERE clause follows, so every menu row is returned, granted or not. There is no
            // ORDER BY, so row order is not defined.
            sb.Append(" FROM webmenusys a ");
            // The userid test sits in ON, not WHERE, so menu rows the user lacks stay in the
            // result with a NULL b.form_id and active 0. If a pair is stored twice, the menu row
            // appears twice.
            sb.Append(" left join webusermenu b on a.form_id=b.form_id and b.userid=@userid ");
            sb.Append(" left join ");
            sb.Append(" ( ");
            // Counts all rows per module, whatever their active flag and whoever holds them.
            // Example: 'ACCOUNT' gives 54.
            sb.Append(" select module, count(*) as cnt from webmenusys group by module ");
            // An equality join, so a row with a NULL module would get a NULL count. The seed data
            // uses '' (row 1033), which does match.
            sb.Append(" ) c on a.module=c.module ");
            sb.Append("  ");
            sb.Append(" left join ");
            sb.Append(" ( ");
            // Grouped by module and submodule together, so CATALOGUE under BILLING and CATALOGUE
            // under PHARMACY get separate counts.
            sb.Append(" select module, submodule, count(*) as cnt from webmenusys group by module, submodule ");
            // Joins on both columns for the same reason.
            sb.Append(" ) d on a.module=d.module and a.submodule=d.submodule ");
            sb.Append("  ");
            sb.Append("  ");
            sb.Append(" left join ");
            sb.Append(" ( ");
            // Counts rows per module, submodule and form_group. ORGANIZATIONMEMBERSECTION
            // therefore counts 9 under BILLING BILLINGREPORT and 9 under PHARMACY SALES, not 18.
            sb.Append(" select module, submodule, form_group, count(*) as cnt from webmenusys group by module, submodule, form_group ");
            // All three columns must match; a NULL in any of them leaves e.cnt NULL.
            sb.Append(" ) e on a.module=e.module and a.submodule=e.submodule and a.form_group=e.form_group ");
            sb.Append("  ");
            sb.Append(" left join ");
            sb.Append(" ( ");
            // Sums the user's 0/1 flags per module, giving how many of the module's forms the user
            // holds.
            sb.Append(" select module,  sum(cnt) as cnt from  ");
            sb.Append(" ( ");
            // This inner a is scoped to the derived table and does not clash with the outer a.
            sb.Append(" SELECT a.*, (  case when  b.form_id is null then 0 else 1 end ) as cnt ");
            sb.Append(" FROM webmenusys a ");
            // The same ON-clause test as the outer join. Each matching pair adds 1, so a pair
            // stored twice counts twice.
            sb.Append(" left join webusermenu b on a.form_id=b.form_id and b.userid=@userid ");
            sb.Append(" ) a  ");
            // Grouping only by module is valid because the outer select uses nothing but module
            // and the summed cnt.
            sb.Append(" group by module  ");
            // Joined by module alone; f.cnt is the same on every row of a module.
            sb.Append(" ) f on a.module=f.module ");
            sb.Append("  ");
            sb.Append(" left join ");
            sb.Append(" ( ");
            // The same flag sum, per module and submodule.
            sb.Append(" select module, submodule, sum(cnt) as cnt from  ");
            sb.Append(" ( ");
            sb.Append(" SELECT a.*, (  case when  b.form_id is null then 0 else 1 end ) as cnt ");
            sb.Append(" FROM webmenusys a ");
            sb.Append(" left join webusermenu b on a.form_id=b.form_id and b.userid=@userid ");
            sb.Append(" ) a  ");
            // The grouping matches the join keys below.
            sb.Append(" group by module, submodule  ");
            // With the join on both columns, a submodule name shared by two modules keeps separate
            // user counts.
            sb.Append(" ) g  on a.module=g.module and a.submodule=g.submodule ");
            sb.Append("  ");
            sb.Append(" left join ");
            sb.Append(" ( ");
            // The same flag sum, per form_group within its submodule and module. Example: user
            // holds 117 and 118 of OPDDUE's 116 to 119, so h.cnt is 2 and e.cnt is 4 on those four
            // rows.
            sb.Append(" select module, submodule, form_group, sum(cnt) as cnt from  ");
            sb.Append(" ( ");
            sb.Append(" SELECT a.*, (  case when  b.form_id is null then 0 else 1 end ) as cnt ");
            sb.Append(" FROM webmenusys a ");
            sb.Append(" left join webusermenu b on a.form_id=b.form_id and b.userid=@userid ");
            sb.Append(" ) a  ");
            // Grouping on all three levels.
            sb.Append(" group by module, submodule, form_group ");
            // Joined on all three levels, with the form_group comparison written in the reverse
            // order, h first.
            sb.Append(" ) h on a.module=h.module and a.submodule=h.submodule and h.form_group=a.form_group ");
            sb.Append("   ");
            // END closes the procedure body opened by AS BEGIN.
            sb.Append("  END ");

            try
            {

                // Sends the CREATE text.
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null);

            }

            catch (Exception ex)
            {

                System.Console.Write(" Error info:" + ex.Message);
            }
        }


        /// <summary>
        /// Fills webmenusys with the fixed menu in one text of INSERT statements. Rows come in
        /// blocks by module: BILLING 100 to 336, ACCOUNT 400 to 476, single-row entries 480 to 560,
        /// EMR 601 to 622, PHARMACY 700 to 1042. Running it a second time meets the primary key on
        /// every form_id already present.
        /// </summary>
        public void InsertModuleData()
        {


            // Grows to several hundred statements before the single execution at the end.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();



            // In most form_groups the row with serial 1 and an empty url opens the group; the rows
            // after it carry route paths and rising serials.
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (100 ,'Registration Section','BILLING','OPD','OPDREGISTRATION','',1,1) ");
            // The N prefix marks a Unicode literal. Without it SQL Server converts the text to the
            // database code page, and the non-Latin part of the name can lose its characters in
            // the nvarchar column.
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (101 ,N'OPD Registration (ओ.पी.डी पंजीकरण)','BILLING','OPD','OPDREGISTRATION','/Billing/OpdSection/BillingSection/OpdRegistration',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (102 ,N'Emergency Registration (आपातकालीन सेवा पंजीकरण)','BILLING','OPD','OPDREGISTRATION','/Billing/OpdSection/BillingSection/OpdRegistration/ER',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (103 ,N'HIB Registration (स्वास्थ्य बीमा बोर्ड पंजीकरण)','BILLING','OPD','OPDREGISTRATION','/Billing/OpdSection/BillingSection/InsuranceRegistration',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (104 ,N'SSF Registration (सामाजिक सुरक्षा कोष पंजीकरण)','BILLING','OPD','OPDREGISTRATION','/Billing/OpdSection/BillingSection/InsuranceRegistration/SSF',1,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (105 ,'BIPANNA Registration (OPD)','BILLING','OPD','OPDREGISTRATION','/Billing/OpdSection/BillingSection/OpdRegistration/BIPANNA',1,6) ");
            sb.Append("  ");
            // A new form_group starts its serial at 1 again; serial is counted within a group, not
            // across the module.
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (106 ,'Billing Section','BILLING','OPD','OPDBILLING','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (107 ,N'General Billing (ओ.पी.डी बिलिङ)','BILLING','OPD','OPDBILLING','/Billing/OpdSection/BillingSection/GeneralBilling/OPD',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (108 ,N'HIB Billing (स्वास्थ्य बीमा बोर्ड बिलिङ)','BILLING','OPD','OPDBILLING','/Billing/OpdSection/BillingSection/GeneralBilling/HIB',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (109 ,N'SSF Billing (सामाजिक सुरक्षा कोष बिलिङ)','BILLING','OPD','OPDBILLING','/Billing/OpdSection/BillingSection/GeneralBilling/SSF',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (110 ,N'BIPANNA Billing (बिपन्न परिवार बिलिङ)','BILLING','OPD','OPDBILLING','/Billing/OpdSection/BillingSection/GeneralBilling/BIPANNA',1,5) ");
            // active 0 here, so AdministratorMenuGrant skips this row, while the Insert procedures
            // still grant it along with its group.
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (111 ,'Invoice List','BILLING','OPD','OPDBILLING','/Billing/OpdSection/BillingSection/InvoiceList',0,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (112 ,'Print Bill Copy','BILLING','OPD','OPDBILLING','/Billing/OpdSection/BillingSection/PrintBillCopy',0,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (113 ,'OPD Consultant Payment','BILLING','OPD','OPDBILLING','/Billing/OpdSection/BillingSection/OpdConsultantPayment',0,8) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (114 ,'Print Invoice','BILLING','OPD','OPDBILLING','/Billing/OpdSection/BillingSection/PrintReceipt',0,9) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (115 ,'Claim Code Generate Report','BILLING','OPD','OPDBILLING','/Billing/OpdSection/BillingSection/ClaimCodeGenerateReport',0,10) ");
            // form_ids run in steps of one within OPD, and the group changes simply by the
            // form_group value.
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (116 ,'Due Section','BILLING','OPD','OPDDUE','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (117 ,'Due Clear','BILLING','OPD','OPDDUE','/Billing/OpdSection/DueSection/DueClear',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (118 ,'Current Due Report','BILLING','OPD','OPDDUE','/Billing/OpdSection/DueSection/CurrentDueReport',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (119 ,'Periodic Due Log','BILLING','OPD','OPDDUE','/Billing/OpdSection/DueSection/PeriodicDueLog',1,4) ");
            // ADVANCE rows 120 to 128. Row 124 is the only one here with active 0.
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (120 ,'Advanced/Change Section','BILLING','OPD','OPDADVANCE','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (121 ,'Change Clear','BILLING','OPD','OPDADVANCE','/Billing/OpdSection/AdvanceChangeSection/ChangeClear',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (122 ,'Advance Receipt','BILLING','OPD','OPDADVANCE','/Billing/OpdSection/AdvanceChangeSection/AdvanceReceipt',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (123 ,'Advance Clear','BILLING','OPD','OPDADVANCE','/Billing/OpdSection/AdvanceChangeSection/AdvanceClear',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (124 ,'Advance Receipt Print','BILLING','OPD','OPDADVANCE','/Billing/OpdSection/AdvanceChangeSection/AdvanceReceiptPrint',0,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (125 ,'Current Change Report','BILLING','OPD','OPDADVANCE','/Billing/OpdSection/AdvanceChangeSection/CurrentChangeReport',1,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (126 ,'Periodic Change Register','BILLING','OPD','OPDADVANCE','/Billing/OpdSection/AdvanceChangeSection/PeriodicChangeRegister',1,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (127 ,'Advance Clear Report','BILLING','OPD','OPDADVANCE','/Billing/OpdSection/AdvanceChangeSection/AdvanceClearReport',1,8) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (128 ,'Advance Register Report','BILLING','OPD','OPDADVANCE','/Billing/OpdSection/AdvanceChangeSection/AdvanceRegister',1,9) ");
            sb.Append("  ");
            sb.Append("  ");
            // Every OPDBILLINGSUPERVISION row, 129 to 136, has active 0, so AdministratorMenuGrant
            // grants none of this group.
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (129 ,'Billing Supervision Section','BILLING','OPD','OPDBILLINGSUPERVISION','',0,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (130 ,'Invoice Reverse Entry','BILLING','OPD','OPDBILLINGSUPERVISION','/Billing/OpdSection/BillingSupervisionSection/InvoiceReverseEntrySupervisor',0,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (131 ,'Invoices Referer/ Age edit','BILLING','OPD','OPDBILLINGSUPERVISION','/Billing/OpdSection/BillingSupervisionSection/InvoiceRefererAgeEdit',0,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (132 ,'Invoices Referer/ Age edit 1','BILLING','OPD','OPDBILLINGSUPERVISION','/Billing/OpdSection/BillingSupervisionSection/InvoiceRefererAgeEdit1',0,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (133 ,'OPD/Discharge/Cash-Distribution Ledger Post/Unpost','BILLING','OPD','OPDBILLINGSUPERVISION','/Billing/OpdSection/BillingSupervisionSection/OPDDischarge',0,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (134 ,'OPD Receipt/ Post-Ledger','BILLING','OPD','OPDBILLINGSUPERVISION','/Billing/OpdSection/BillingSupervisionSection/OpdReceipt',0,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (135 ,'Advance Receipt/ Clear Post-Ledger','BILLING','OPD','OPDBILLINGSUPERVISION','/Billing/OpdSection/BillingSupervisionSection/AdvanceReceipt',0,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (136 ,'Revert OPD/ Bill Post','BILLING','OPD','OPDBILLINGSUPERVISION','/Billing/OpdSection/BillingSupervisionSection/RevertOPDBillPost',0,8) ");
            sb.Append("  ");
            // OPDEMR rows 137 to 142 are part of BILLING's OPD submodule, not of the EMR module
            // further down.
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (137 ,'OPD EMR','BILLING','OPD','OPDEMR','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (138 ,'Nursing Entry [Vitals Entry]','BILLING','OPD','OPDEMR','/Billing/OpdSection/VitalEntry/Nursing',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (139 ,'Doctors Entry [Vitals Entry]','BILLING','OPD','OPDEMR','/Billing/OpdSection/VitalEntry/Doctors',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (140 ,'Prescription generate','BILLING','OPD','OPDEMR','/Billing/OpdSection/PrescriptionGenerate',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (141 ,'Prescription generate List','BILLING','OPD','OPDEMR','/Billing/OpdSection/PrescriptionGenerateList',1,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (142 ,'Prescription Template Setup','BILLING','OPD','OPDEMR','/Billing/OpdSection/PrescriptionTemplateSetup',0,6) ");
            sb.Append("  ");
            sb.Append("  ");
            // OPDOTHERS ends at 152; the next form_id used is 160, so ids leave gaps between
            // blocks.
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (143 ,'Others','BILLING','OPD','OPDOTHERS','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (144 ,'Referer Change','BILLING','OPD','OPDOTHERS','/Billing/OpdSection/RefererChange',0,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (145 ,'Invoice Reverse Entry','BILLING','OPD','OPDOTHERS','/Billing/OpdSection/InvoiceReverseEntry',0,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (146 ,'General Health Screen Entry','BILLING','OPD','OPDOTHERS','/Billing/OpdSection/GeneralHealthScreenEntry',0,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (147 ,'Doctors Appointment','BILLING','OPD','OPDOTHERS','/Billing/OpdSection/DoctorAppointment',0,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (148 ,'General Health Screen','BILLING','OPD','OPDOTHERS','/Billing/OpdSection/GeneralHealthScreen',0,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (149 ,'General Health Screen Book','BILLING','OPD','OPDOTHERS','/Billing/OpdSection/GeneralHealthScreenBook',0,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (150 ,'Service Reporting','BILLING','OPD','OPDOTHERS','/Billing/OpdSection/ServiceReporting',0,8) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (151 ,'Followup Entry','BILLING','OPD','OPDOTHERS','/Billing/OpdSection/FollowupEntry',0,9) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (152 ,'Book Appointment','BILLING','OPD','OPDOTHERS','/Billing/OpdSection/BookAppointment',1,10) ");
            sb.Append("  ");
            sb.Append("  ");
            // The IPD submodule starts at 160 and runs to 216 across eight form_groups.
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (160 ,'IPD Registration Section','BILLING','IPD','IPDREGISTRATION','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (161 ,'IPD Registration','BILLING','IPD','IPDREGISTRATION','/Billing/IpdSection/IpdBillingSection/IpdRegistration',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (162 ,'BIPANNA  Registration (IPD)','BILLING','IPD','IPDREGISTRATION','/Billing/IpdSection/IpdBillingSection/IpdRegistration/BIPANNA',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (163 ,'IPD Registration [HIB]','BILLING','IPD','IPDREGISTRATION','/Billing/IpdSection/IpdBillingSection/IpdInsurance/HIB',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (164 ,'IPD Registration [SSF]','BILLING','IPD','IPDREGISTRATION','/Billing/IpdSection/IpdBillingSection/IpdInsurance/SSF',1,5) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (165 ,'IPD Billing Section','BILLING','IPD','IPDBILLING','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (166 ,'IPD Claim Code','BILLING','IPD','IPDBILLING','/Billing/IpdSection/IpdBillingSection/IpdClaimCode',0,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (167 ,'Deposit','BILLING','IPD','IPDBILLING','/Billing/IpdSection/IpdBillingSection/Deposit',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (168 ,'Deposit Refund','BILLING','IPD','IPDBILLING','/Billing/IpdSection/IpdBillingSection/DepositRefund',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (169 ,'Bed Booking','BILLING','IPD','IPDBILLING','/Billing/IpdSection/IpdBillingSection/BedBooking',1,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (170 ,'Bed Booked Clear','BILLING','IPD','IPDBILLING','/Billing/IpdSection/IpdBillingSection/BedBookedClear',1,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (171 ,'Bed Transfer','BILLING','IPD','IPDBILLING','/Billing/IpdSection/IpdBillingSection/BedTransfer',1,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (172 ,'Bed rack List','BILLING','IPD','IPDBILLING','/Billing/IpdSection/IpdBillingSection/BedRackList',1,8) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (173 ,'IPD Billing','BILLING','IPD','IPDBILLING','/Billing/OpdSection/BillingSection/GeneralBilling/IPD',1,9) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (174 ,'IPD Registration Slip','BILLING','IPD','IPDBILLING','/Billing/IpdSection/IpdBillingSection/IpdregistrationSlip',0,10) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (175 ,'Deposit Slip','BILLING','IPD','IPDBILLING','/Billing/IpdSection/IpdBillingSection/DepositSlip',0,11) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (176 ,'Refund Slip','BILLING','IPD','IPDBILLING','/Billing/IpdSection/IpdBillingSection/RefundSlip',0,12) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (177 ,'Discharge Section','BILLING','IPD','IPDDISCHARGE','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (178 ,'Discharge','BILLING','IPD','IPDDISCHARGE','/Billing/IpdSection/DischargeSection/Discharge',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (179 ,'Discharge Sheet','BILLING','IPD','IPDDISCHARGE','/Billing/IpdSection/DischargeSection/DischargeSheet',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (180 ,'Death Certificate','BILLING','IPD','IPDDISCHARGE','/Billing/IpdSection/DischargeSection/DeathCertificate',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (181 ,'Discharge Slip','BILLING','IPD','IPDDISCHARGE','/Billing/IpdSection/DischargeSection/DischargeSlip',0,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (182 ,'Discharge Sheet Print','BILLING','IPD','IPDDISCHARGE','/Billing/IpdSection/DischargeSection/DischargeSheetPrint',1,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (183 ,'Death Certificate Slip','BILLING','IPD','IPDDISCHARGE','/Billing/IpdSection/DischargeSection/DeathCertificateSlip',0,7) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (184 ,'Discharge Report entry','BILLING','IPD','IPDDISCHARGEREPORTENTRY','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (185 ,'In-patient Admission Form','BILLING','IPD','IPDDISCHARGEREPORTENTRY','/Billing/IpdSection/DischargeReportEntry/InpatientAdmissionForm',0,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (186 ,'In-Patient Discharge Sheet','BILLING','IPD','IPDDISCHARGEREPORTENTRY','/Billing/IpdSection/DischargeReportEntry/InaptientDischargeSheet',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (187 ,'Death Certificate','BILLING','IPD','IPDDISCHARGEREPORTENTRY','/Billing/IpdSection/DischargeReportEntry/DeathCertificate',0,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (188 ,'Death Certificate Slip','BILLING','IPD','IPDDISCHARGEREPORTENTRY','/Billing/IpdSection/DischargeReportEntry/DeathCertificateSlip',0,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (189 ,'Discharge Sheet Report','BILLING','IPD','IPDDISCHARGEREPORTENTRY','/Billing/IpdSection/DischargeReportEntry/DischargeSheetReport',1,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (190 ,'Death Certificate Report','BILLING','IPD','IPDDISCHARGEREPORTENTRY','/Billing/IpdSection/DischargeReportEntry/DeathCertificateReport',1,7) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (191 ,'IPD Report Section','BILLING','IPD','IPDREPORT','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (192 ,'IPD Registration Register','BILLING','IPD','IPDREPORT','/Billing/IpdSection/IpdReportSection/IpdRegistrationRegister',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (193 ,'Deposit Report','BILLING','IPD','IPDREPORT','/Billing/IpdSection/IpdReportSection/DepositReport',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (194 ,'Deposit Refund Report','BILLING','IPD','IPDREPORT','/Billing/IpdSection/IpdReportSection/DepositRefundReport',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (195 ,'Discharge Report','BILLING','IPD','IPDREPORT','/Billing/IpdSection/IpdReportSection/DischargeReport',1,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (196 ,'IPD Ledger','BILLING','IPD','IPDREPORT','/Billing/IpdSection/IpdReportSection/IpdLedger',0,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (197 ,'IPD Trial','BILLING','IPD','IPDREPORT','/Billing/IpdSection/IpdReportSection/IpdTrial',1,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (198 ,'Bed Transaction Report','BILLING','IPD','IPDREPORT','/Billing/IpdSection/IpdReportSection/BedTransactionReport',1,8) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (199 ,'Bed Transfer Report','BILLING','IPD','IPDREPORT','/Billing/IpdSection/IpdReportSection/BedTransferReport',1,9) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (200 ,'Discharge Sheet Report','BILLING','IPD','IPDREPORT','/Billing/IpdSection/IpdReportSection/DischargeSheetReport',1,10) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (201 ,'Death Certificate Report','BILLING','IPD','IPDREPORT','/Billing/IpdSection/IpdReportSection/DeathCertificateReport',0,11) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (202 ,'Daily Census Report','BILLING','IPD','IPDREPORT','/Billing/IpdSection/IpdReportSection/DailyCensusReport',0,12) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (203 ,'IPD Supervisor Section','BILLING','IPD','IPDSUPERVISION','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (204 ,'IPD Save Bill Cancel','BILLING','IPD','IPDSUPERVISION','/Billing/IpdSection/IpdSupervisorSection/IpdSaveBillCancel',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (205 ,'IPD Registration Cancel','BILLING','IPD','IPDSUPERVISION','/Billing/IpdSection/IpdSupervisorSection/DischargeSheetCancel',0,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (206 ,'Discharge Sheet Cancel','BILLING','IPD','IPDSUPERVISION','/Billing/IpdSection/IpdSupervisorSection/DischargeSheetCancel',0,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (207 ,'Death Certificate Cancel','BILLING','IPD','IPDSUPERVISION','/Billing/IpdSection/IpdBillingSection/Deposit',0,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (208 ,'IPD Opening Balance','BILLING','IPD','IPDSUPERVISION','/Billing/IpdSection/IpdSupervisorSection/IpdOpeningBalance',1,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (209 ,'Discharge Post Ledger','BILLING','IPD','IPDSUPERVISION','/Billing/IpdSection/IpdSupervisorSection/DischargePostLedger',0,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (210 ,'Deposit/Refund Post-Ledger','BILLING','IPD','IPDSUPERVISION','/Billing/IpdSection/IpdSupervisorSection/DepositRefundPostLedger',0,8) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (211 ,'Discharge Type Change','BILLING','IPD','IPDSUPERVISION','/Billing/IpdSection/IpdSupervisorSection/DischargeTypeChange',1,9) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (212 ,'Revert Discharge Post','BILLING','IPD','IPDSUPERVISION','/Billing/IpdSection/IpdSupervisorSection/RevertDischargePost',1,10) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (213 ,'Revert Deposit/Refund Post','BILLING','IPD','IPDSUPERVISION','/Billing/IpdSection/IpdSupervisorSection/RevertDepositRefundPost',1,11) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (214 ,'Others','BILLING','IPD','IPDOTHERS','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (215 ,'IPD Requistion','BILLING','IPD','IPDOTHERS','/Billing/IpdSection/IpdRequistion',0,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (216 ,'Daily Census','BILLING','IPD','IPDOTHERS','/Billing/IpdSection/DailyCensus',1,3) ");
            sb.Append("  ");
            sb.Append("  ");
            sb.Append("  ");
            sb.Append("  ");
            // form_group values may contain spaces, as in 'CASH DISTRIBUTION SECTION'. Every
            // SERVICEMANAGEMENT row, 225 to 252, has active 0.
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (225 ,'Cash Distribution Section','BILLING','SERVICEMANAGEMENT','CASH DISTRIBUTION SECTION','',0,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (226 ,'Servicewise Cash Distribution Entry','BILLING','SERVICEMANAGEMENT','CASH DISTRIBUTION SECTION','/Billing/ServiceManagement/CashDistributionSection/ServicewiseCashDistributionEntry',0,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (227 ,'Cash Distribution Consultant Add','BILLING','SERVICEMANAGEMENT','CASH DISTRIBUTION SECTION','/Billing/ServiceManagement/CashDistributionSection/CashDistributionConsultantAdd',0,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (228 ,'Consultant Payment(ALL)','BILLING','SERVICEMANAGEMENT','CASH DISTRIBUTION SECTION','/Billing/ServiceManagement/CashDistributionSection/ConsultantPaymentAll',0,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (229 ,'Invoice Expanses','BILLING','SERVICEMANAGEMENT','CASH DISTRIBUTION SECTION','/Billing/ServiceManagement/CashDistributionSection/InvoiceExpanses',0,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (230 ,'Invoice Expanses Book','BILLING','SERVICEMANAGEMENT','CASH DISTRIBUTION SECTION','/Billing/ServiceManagement/CashDistributionSection/InvoiceExpansesBook',0,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (231 ,'Referer Distribution Post','BILLING','SERVICEMANAGEMENT','CASH DISTRIBUTION SECTION','/Billing/ServiceManagement/CashDistributionSection/RefererDistributionPost',0,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (232 ,'Referer Distribution Post& Type2','BILLING','SERVICEMANAGEMENT','CASH DISTRIBUTION SECTION','/Billing/ServiceManagement/CashDistributionSection/RefererDistributionPostType2',0,8) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (233 ,'Referer Distribution Payment','BILLING','SERVICEMANAGEMENT','CASH DISTRIBUTION SECTION','/Billing/ServiceManagement/CashDistributionSection/RefererDistributionPayment',0,9) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (234 ,'Referer Voucher Report','BILLING','SERVICEMANAGEMENT','CASH DISTRIBUTION SECTION','/Billing/ServiceManagement/CashDistributionSection/RefererVoucherReport',0,10) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (235 ,'Referer Payment Report','BILLING','SERVICEMANAGEMENT','CASH DISTRIBUTION SECTION','/Billing/ServiceManagement/CashDistributionSection/RefererPaymentReport',0,11) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (236 ,'Referer Due Report','BILLING','SERVICEMANAGEMENT','CASH DISTRIBUTION SECTION','/Billing/ServiceManagement/CashDistributionSection/RefererDueReport',0,12) ");
            sb.Append("  ");
            sb.Append("  ");
            // Another spaced group name, 36 characters long, within the varchar(50) limit.
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (237 ,'Cash Distribution Supervisor Section','BILLING','SERVICEMANAGEMENT','CASH DISTRIBUTION SUPERVISOR SECTION','',0,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (238 ,'Cash Distribution Revert','BILLING','SERVICEMANAGEMENT','CASH DISTRIBUTION SUPERVISOR SECTION','/Billing/ServiceManagement/CashDistributionSupervisorSection/CashDistributionRevert',0,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (239 ,'Cash Distribution Post Ledger','BILLING','SERVICEMANAGEMENT','CASH DISTRIBUTION SUPERVISOR SECTION','/Billing/ServiceManagement/CashDistributionSupervisorSection/CashDistributionPostLedger',0,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (240 ,'Revert LedgerPost Cash Distribution','BILLING','SERVICEMANAGEMENT','CASH DISTRIBUTION SUPERVISOR SECTION','/Billing/ServiceManagement/CashDistributionSupervisorSection/RevertLedgerPostCashDistribution',0,4) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (241 ,'Cash Distribution Report','BILLING','SERVICEMANAGEMENT','CASH DISTRIBUTION REPORT','',0,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (242 ,'Cash Distribution Report','BILLING','SERVICEMANAGEMENT','CASH DISTRIBUTION REPORT','/Billing/ServiceManagement/CashDistributionReport/CashDistributionReport',0,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (243 ,'Consultant Report','BILLING','SERVICEMANAGEMENT','CASH DISTRIBUTION REPORT','/Billing/ServiceManagement/CashDistributionReport/ConsultantReport',0,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (244 ,'Service groupwise Report','BILLING','SERVICEMANAGEMENT','CASH DISTRIBUTION REPORT','/Billing/ServiceManagement/CashDistributionReport/ServiceGroupwiseReport',0,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (245 ,'Patientwise Cash Distribution Report','BILLING','SERVICEMANAGEMENT','CASH DISTRIBUTION REPORT','/Billing/ServiceManagement/CashDistributionReport/PatientwiseCashDistributionReport',0,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (246 ,'Consultant Payment Report','BILLING','SERVICEMANAGEMENT','CASH DISTRIBUTION REPORT','/Billing/ServiceManagement/CashDistributionReport/ConsultantPaymentReport',0,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (247 ,'Invoicewise Expenses Analaysis','BILLING','SERVICEMANAGEMENT','CASH DISTRIBUTION REPORT','/Billing/ServiceManagement/CashDistributionReport/InvoicewiseExpensesAnalaysis',0,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (248 ,'Referer Distribution Report','BILLING','SERVICEMANAGEMENT','CASH DISTRIBUTION REPORT','/Billing/ServiceManagement/CashDistributionReport/RefererDistributionReport',0,8) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (249 ,'Others','BILLING','SERVICEMANAGEMENT','SERVICEMANAGEMENTOTHERS','',0,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (250 ,'Referer Vs Cash Distribute','BILLING','SERVICEMANAGEMENT','SERVICEMANAGEMENTOTHERS','/Billing/ServiceManagement/RefererVSCashDistribute',0,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (251 ,'Departmentwise Cash Distribution','BILLING','SERVICEMANAGEMENT','SERVICEMANAGEMENTOTHERS','/Billing/ServiceManagement/DepartmentwiseCashDistribution',0,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (252 ,'Cash Distribution Service Groupwise','BILLING','SERVICEMANAGEMENT','SERVICEMANAGEMENTOTHERS','/Billing/ServiceManagement/CashDistributionServiceGroupwise',0,4) ");
            sb.Append("  ");
            // BILLINGREPORT rows 260 to 292. Its REPORTOTHERS group runs serial 1 to 24.
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (260 ,'Report Section','BILLING','BILLINGREPORT','REPORTOTHERS','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (261 ,'Sales Register','BILLING','BILLINGREPORT','REPORTOTHERS','/Billing/ReportSection/SalesRegister',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (262 ,'HIB/ SFF Live Claim Post','BILLING','BILLINGREPORT','REPORTOTHERS','/Billing/ReportSection/InsuranceLiveClaimPost',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (263 ,'Registration Report','BILLING','BILLINGREPORT','REPORTOTHERS','/Billing/ReportSection/RegistrationReport',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (264 ,'Sales Summary','BILLING','BILLINGREPORT','REPORTOTHERS','/Billing/ReportSection/SalesSummary',1,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (265 ,'OPD/IPD Sales Summary','BILLING','BILLINGREPORT','REPORTOTHERS','/Billing/ReportSection/OpdIpdSalesSummary',1,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (266 ,'Sales Materlized View','BILLING','BILLINGREPORT','REPORTOTHERS','/Billing/ReportSection/SalesMaterlizedView',1,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (267 ,'Servicewise Sales Summary','BILLING','BILLINGREPORT','REPORTOTHERS','/Billing/ReportSection/ServicewiseSalesSummary',1,8) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (268 ,'Service Groupwise Sales Summary','BILLING','BILLINGREPORT','REPORTOTHERS','/Billing/ReportSection/ServiceGroupwiseSalesSummary',1,9) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (269 ,'Service Divisionwise Sales Summary','BILLING','BILLINGREPORT','REPORTOTHERS','/Billing/ReportSection/ServiceDivisionwiseSalesSummary',1,10) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (270 ,'Service Divisionwise Sales Summary For Lab','BILLING','BILLINGREPORT','REPORTOTHERS','/Billing/ReportSection/ServiceDivisionwiseSalesSummaryForlab',1,11) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (271 ,'Service Groupwise Analysis','BILLING','BILLINGREPORT','REPORTOTHERS','/Billing/ReportSection/ServiceGroupwiseAnalysis',1,12) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (272 ,'Member Sales Register','BILLING','BILLINGREPORT','REPORTOTHERS','/Billing/ReportSection/MemberSalesRegister',1,13) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (273 ,'General Health Screen Report','BILLING','BILLINGREPORT','REPORTOTHERS','/Billing/ReportSection/GeneralHealthScreenReport',1,14) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (274 ,'OPD Service Cash Detail','BILLING','BILLINGREPORT','REPORTOTHERS','/Billing/ReportSection/OpdServiceCashDetail',1,15) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (275 ,'Discount Report','BILLING','BILLINGREPORT','REPORTOTHERS','/Billing/ReportSection/DiscountReport',1,16) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (276 ,'Patient History','BILLING','BILLINGREPORT','REPORTOTHERS','/Billing/ReportSection/PatientHistory',1,17) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (277 ,'Patient Record','BILLING','BILLINGREPORT','REPORTOTHERS','/Billing/ReportSection/PatientRecord',1,18) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (278 ,'Cash Register Summary','BILLING','BILLINGREPORT','REPORTOTHERS','/Billing/ReportSection/CashRegisterSummary',1,19) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (279 ,'Referrer Analysis','BILLING','BILLINGREPORT','REPORTOTHERS','/Billing/ReportSection/ReferrerAnalysis',1,20) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (280 ,'Referrer Summary','BILLING','BILLINGREPORT','REPORTOTHERS','/Billing/ReportSection/ReferrerSummary',1,21) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (281 ,'Referrer Pay Slip(Type2)','BILLING','BILLINGREPORT','REPORTOTHERS','/Billing/ReportSection/RefererPaySlip',0,22) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (282 ,'Credit Invoice Due Clear Report','BILLING','BILLINGREPORT','REPORTOTHERS','/Billing/ReportSection/creditInvoiceDueClearReport',1,23) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (283 ,'Monthly Sales Analysis','BILLING','BILLINGREPORT','REPORTOTHERS','/Billing/ReportSection/MonthlySalesAnalysis',0,24) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (284 ,'Organization Member Section','BILLING','BILLINGREPORT','ORGANIZATIONMEMBERSECTION','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (285 ,'Organization Statement','BILLING','BILLINGREPORT','ORGANIZATIONMEMBERSECTION','/Billing/ReportSection/OrganizationMemberSection/OrganizationStatement',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (286 ,'Organization Statement Summary','BILLING','BILLINGREPORT','ORGANIZATIONMEMBERSECTION','/Billing/ReportSection/OrganizationMemberSection/OrganizationStatementSummary',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (287 ,'Organization Department Summary','BILLING','BILLINGREPORT','ORGANIZATIONMEMBERSECTION','/Billing/ReportSection/OrganizationMemberSection/OrganizationDepartmentSummary',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (288 ,'Organization Member Statement','BILLING','BILLINGREPORT','ORGANIZATIONMEMBERSECTION','/Billing/ReportSection/OrganizationMemberSection/OrganizationMemberStatement',1,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (289 ,'Departmentwise Statement','BILLING','BILLINGREPORT','ORGANIZATIONMEMBERSECTION','/Billing/ReportSection/OrganizationMemberSection/DepartmentwiseStatement',1,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (290 ,'Member Statement','BILLING','BILLINGREPORT','ORGANIZATIONMEMBERSECTION','/Billing/ReportSection/OrganizationMemberSection/MemberStatement',1,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (291 ,'Servicewise Report','BILLING','BILLINGREPORT','ORGANIZATIONMEMBERSECTION','/Billing/ReportSection/OrganizationMemberSection/ServicewiseReport',1,8) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (292 ,'Service Center Report','BILLING','BILLINGREPORT','ORGANIZATIONMEMBERSECTION','/Billing/ReportSection/OrganizationMemberSection/ServiceCenterReport',1,9) ");
            sb.Append("  ");
            sb.Append("  ");
            // CATALOGUE under BILLING, rows 293 to 336. Its submodule name is reused by PHARMACY
            // at 1010.
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (293 ,'Service Master Setup','BILLING','CATALOGUE','BILLINGSERVICEMASTER','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (294 ,'Division','BILLING','CATALOGUE','BILLINGSERVICEMASTER','/Billing/Catalogue/ServiceMasterSetup/Division',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (295 ,'Service Group Setup','BILLING','CATALOGUE','BILLINGSERVICEMASTER','/Billing/Catalogue/ServiceMasterSetup/ServiceGroupSetup',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (296 ,'Service/Panel(package)Setup','BILLING','CATALOGUE','BILLINGSERVICEMASTER','/Billing/Catalogue/ServiceMasterSetup/ServicePanelSetup',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (297 ,'Organizationwise Service Rate','BILLING','CATALOGUE','BILLINGSERVICEMASTER','/Billing/Catalogue/ServiceMasterSetup/OrganizationwiseServiceRate',1,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (298 ,'Scheme Discount Catalogue','BILLING','CATALOGUE','BILLINGSERVICEMASTER','/Billing/Catalogue/ServiceMasterSetup/SchemeDiscountCatalogue',1,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (299 ,'Service Inclusion Check','BILLING','CATALOGUE','BILLINGSERVICEMASTER','/Billing/Catalogue/ServiceMasterSetup/ServiceInclusionCheck',1,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (300 ,'Add Services in Panel/Package','BILLING','CATALOGUE','BILLINGSERVICEMASTER','/Billing/Catalogue/ServiceMasterSetup/AddServiceInPanel',1,8) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (301 ,'Service Standard Time','BILLING','CATALOGUE','BILLINGSERVICEMASTER','/Billing/Catalogue/ServiceMasterSetup/ServiceStandardTime',0,9) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (302 ,'Service Parameter Result Check','BILLING','CATALOGUE','BILLINGSERVICEMASTER','/Billing/Catalogue/ServiceMasterSetup/ServiceParameterResultCheck',0,10) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (303 ,'Service Type','BILLING','CATALOGUE','BILLINGSERVICEMASTER','/Billing/Catalogue/ServiceMasterSetup/ServiceType',0,11) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (304 ,'Consulatant/Referer Master','BILLING','CATALOGUE','BILLLINGCONSREF','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (305 ,'Speciality Setup','BILLING','CATALOGUE','BILLLINGCONSREF','/Billing/Catalogue/ConsultantRefererMaster/SpecialitySetup',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (306 ,'Referrer/Consultant Setup','BILLING','CATALOGUE','BILLLINGCONSREF','/Billing/Catalogue/ConsultantRefererMaster/RefererConsultantSetup',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (307 ,'Consultants OPD Department Setup','BILLING','CATALOGUE','BILLLINGCONSREF','/Billing/Catalogue/ConsultantRefererMaster/ConsultantOpdDepartmentSetup',0,4) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (308 ,'Consultant/Referer Pay Setup','BILLING','CATALOGUE','BILLINCONSREFPAY','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (309 ,'Speciality Setup','BILLING','CATALOGUE','BILLINCONSREFPAY','/Billing/Catalogue/ConsultantRefererPaySetup/SpecialitySetup',0,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (310 ,'Referrer/Consultant Setup','BILLING','CATALOGUE','BILLINCONSREFPAY','/Billing/Catalogue/ConsultantRefererPaySetup/RefererConsultantSetup',0,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (311 ,'Consultants OPD Department Setup','BILLING','CATALOGUE','BILLINCONSREFPAY','/Billing/Catalogue/ConsultantRefererPaySetup/ConsultantOpdDepartmentSetup',0,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (312 ,'Referer Group Name Setup','BILLING','CATALOGUE','BILLINCONSREFPAY','/Billing/Catalogue/ConsultantRefererPaySetup/ReferrerGroupNameSetup',0,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (313 ,'Service Groupwise Referer Groups Pay Setup','BILLING','CATALOGUE','BILLINCONSREFPAY','/Billing/Catalogue/ConsultantRefererPaySetup/ServiceGroupwiseReferrerGroupPaySetup',0,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (314 ,'Consultant Class Setup','BILLING','CATALOGUE','BILLINCONSREFPAY','/Billing/Catalogue/ConsultantRefererPaySetup/ConsultantClassSetup',1,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (315 ,'Service Groupwise Consultant Class Setup','BILLING','CATALOGUE','BILLINCONSREFPAY','/Billing/Catalogue/ConsultantRefererPaySetup/ServiceGroupwiseConsultantClassSetup',0,8) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (316 ,'Consultant Classwise Service Pay Setup','BILLING','CATALOGUE','BILLINCONSREFPAY','/Billing/Catalogue/ConsultantRefererPaySetup/ConsultantClasswiseServicePaySetup',0,9) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (317 ,'Organization Member Master','BILLING','CATALOGUE','BILLINGORGMEMBER','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (318 ,'Member Organization','BILLING','CATALOGUE','BILLINGORGMEMBER','/Billing/Catalogue/OrganizationMemberSetup/MemberOrganization',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (319 ,'Organization Department Setup','BILLING','CATALOGUE','BILLINGORGMEMBER','/Billing/Catalogue/OrganizationMemberSetup/OrganizationDepartmentSetup',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (320 ,'Member Setup','BILLING','CATALOGUE','BILLINGORGMEMBER','/Billing/Catalogue/OrganizationMemberSetup/MemberSetup',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (321 ,'Sub Member Setup','BILLING','CATALOGUE','BILLINGORGMEMBER','/Billing/Catalogue/OrganizationMemberSetup/SubMemberSetup',1,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (322 ,'Insurance Member Setup','BILLING','CATALOGUE','BILLINGORGMEMBER','/Billing/Catalogue/OrganizationMemberSetup/MemberSetup',0,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (323 ,'Member Discount Master','BILLING','CATALOGUE','BILLINGORGMEMBER','/Billing/Catalogue/OrganizationMemberSetup/MemberDiscountMaster',0,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (324 ,'Member Pharmacy Sales Template','BILLING','CATALOGUE','BILLINGORGMEMBER','/Billing/Catalogue/OrganizationMemberSetup/MemberPharmacySalesTemplate',0,8) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (325 ,'Patient Information Edit','BILLING','CATALOGUE','BILLINGPATINFO','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (326 ,'Patient Info Edit(Out Patient)','BILLING','CATALOGUE','BILLINGPATINFO','/Billing/Catalogue/PatientInfoEdit/OutPatient',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (327 ,'Patient Info Edit(In Patient)','BILLING','CATALOGUE','BILLINGPATINFO','/Billing/Catalogue/PatientInfoEdit/InPatient',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (328 ,'Ethinic','BILLING','CATALOGUE','BILLINGPATINFO','/Billing/Catalogue/PatientInfoEdit/Ethinic',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (329 ,'Nagar/ VDC Setup','BILLING','CATALOGUE','BILLINGPATINFO','/Billing/Catalogue/PatientInfoEdit/NagarSetup',1,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (330 ,'Patient Source Setup','BILLING','CATALOGUE','BILLINGPATINFO','/Billing/Catalogue/PatientInfoEdit/PatientSourceSetup',1,6) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (331 ,'Ward/Bed No Setup','BILLING','CATALOGUE','BILLINGWARD','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (332 ,'Ward Setup','BILLING','CATALOGUE','BILLINGWARD','/Billing/Catalogue/WardBedSetup/HospitalWardSetup',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (333 ,'Bed Rack Define','BILLING','CATALOGUE','BILLINGWARD','/Billing/Catalogue/WardBedSetup/BedRackDefine',1,3) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (334 ,'Others','BILLING','CATALOGUE','BILLINGCATALOGUEOTHERS','',0,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (335 ,'Doctor Schedule','BILLING','CATALOGUE','BILLINGCATALOGUEOTHERS','/Billing/Catalogue/DoctorSchedule',0,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (336 ,'Service Reporting Setup','BILLING','CATALOGUE','BILLINGCATALOGUEOTHERS','/Billing/Catalogue/ServiceReportSetup',0,3) ");
            // The ACCOUNT module starts here with 400. The gap after 336 leaves 337 to 399 unused.
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (400 ,'Voucher Entry','ACCOUNT','VOUCHER','VOUCHERENTRY','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (401 ,'Journal Voucher','ACCOUNT','VOUCHER','VOUCHERENTRY','/AccountDepartment/VoucherEntry/JournalVoucherEntry',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (402 ,'Expense Purchase','ACCOUNT','VOUCHER','VOUCHERENTRY','/AccountDepartment/VoucherEntry/ExpensePurchaseVoucherEntry',0,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (403 ,'Cheque Print','ACCOUNT','VOUCHER','VOUCHERENTRY','/AccountDepartment/VoucherEntry/ChequePrint',0,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (404 ,'Tds Voucher Entry','ACCOUNT','VOUCHER','VOUCHERENTRY','/AccountDepartment/VoucherEntry/TdsVoucherEntry',0,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (405 ,'Payment Voucher','ACCOUNT','VOUCHER','VOUCHERENTRY','/AccountDepartment/VoucherEntry/PaymentVoucher',0,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (406 ,'Receipt Voucher','ACCOUNT','VOUCHER','VOUCHERENTRY','/AccountDepartment/VoucherEntry/ReceiptVoucher',0,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (410 ,'Voucher Edit','ACCOUNT','VOUCHER','VOUCHEREDIT','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (411 ,'Unpost To Edit','ACCOUNT','VOUCHER','VOUCHEREDIT','/AccountDepartment/VoucherEdit/UnpostToEdit',0,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (412 ,'Voucher Edit','ACCOUNT','VOUCHER','VOUCHEREDIT','/AccountDepartment/VoucherEdit/VoucherEdit',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (413 ,'Post To Ledger','ACCOUNT','VOUCHER','VOUCHEREDIT','/AccountDepartment/VoucherEdit/PostToLedger',0,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (420 ,'Voucher Report','ACCOUNT','VOUCHER','VOUCHERREPORT','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (421 ,'Voucher Book','ACCOUNT','VOUCHER','VOUCHERREPORT','/AccountDepartment/VoucherReport/VoucherBook',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (422 ,'Auto Vouchers','ACCOUNT','VOUCHER','VOUCHERREPORT','/AccountDepartment/VoucherReport/AutoVoucher',0,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (423 ,'Voucher Print','ACCOUNT','VOUCHER','VOUCHERREPORT','/AccountDepartment/VoucherReport/VoucherPrint',0,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (424 ,'Tds Voucher Book','ACCOUNT','VOUCHER','VOUCHERREPORT','/AccountDepartment/VoucherReport/TdsVoucherBook',0,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (425 ,'Tds Consulation Book','ACCOUNT','VOUCHER','VOUCHERREPORT','/AccountDepartment/VoucherReport/TdsConsultationBook',0,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (430 ,'Statement','ACCOUNT','ACCOUNTREPORT','STATEMENT','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (431 ,'General Ledger','ACCOUNT','ACCOUNTREPORT','STATEMENT','/AccountDepartment/ReportsAccount/Statement/GeneralLedger',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (432 ,'Sub Group Statement','ACCOUNT','ACCOUNTREPORT','STATEMENT','/AccountDepartment/ReportsAccount/Statement/SubGroupStatement',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (433 ,'Group Statement','ACCOUNT','ACCOUNTREPORT','STATEMENT','/AccountDepartment/ReportsAccount/Statement/GroupStatement',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (434 ,'SubGroupwise Ledger','ACCOUNT','ACCOUNTREPORT','STATEMENT','/AccountDepartment/ReportsAccount/Statement/SubGroupWiseLedger',1,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (435 ,'Multiple General Ledger','ACCOUNT','ACCOUNTREPORT','STATEMENT','/AccountDepartment/ReportsAccount/Statement/MultipleGeneralLedger',0,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (436 ,'Monthwise Ledger Balance','ACCOUNT','ACCOUNTREPORT','STATEMENT','/AccountDepartment/ReportsAccount/Statement/MonthwiseLedgerBalance',0,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (438 ,'Supplier Section','ACCOUNT','ACCOUNTREPORT','SUPPLIERSECTION','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (439 ,'Supplier Ledger','ACCOUNT','ACCOUNTREPORT','SUPPLIERSECTION','/AccountDepartment/ReportsAccount/SupplierSection/SupplierLedger',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (440 ,'Supplier Ageing','ACCOUNT','ACCOUNTREPORT','SUPPLIERSECTION','/AccountDepartment/ReportsAccount/SupplierSection/SupplierAgeing',0,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (441 ,'Supplier Ageing List','ACCOUNT','ACCOUNTREPORT','SUPPLIERSECTION','/AccountDepartment/ReportsAccount/SupplierSection/SupplierAgeingList',0,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (445 ,'Trial Balance','ACCOUNT','ACCOUNTREPORT','TRIALBALANCE','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (446 ,'Trial Balance','ACCOUNT','ACCOUNTREPORT','TRIALBALANCE','/AccountDepartment/ReportsAccount/TrialBalance/TrialBalance',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (447 ,'Trial Balance Group','ACCOUNT','ACCOUNTREPORT','TRIALBALANCE','/AccountDepartment/ReportsAccount/TrialBalance/TrialBalanceGroup',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (448 ,'Trial Balance Sub Group','ACCOUNT','ACCOUNTREPORT','TRIALBALANCE','/AccountDepartment/ReportsAccount/TrialBalance/TrialBalanceSubGroup',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (449 ,'Trial Balance ( With Opening / Dr / Cr / Balance )','ACCOUNT','ACCOUNTREPORT','TRIALBALANCE','/AccountDepartment/ReportsAccount/TrialBalance/TrialBalanceWithDrCr',1,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (450 ,'Final Account','ACCOUNT','ACCOUNTREPORT','FINALACCOUNT','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (451 ,'Profit And Loss Account','ACCOUNT','ACCOUNTREPORT','FINALACCOUNT','/AccountDepartment/ReportsAccount/FinalAccount/ProfitAndLoss',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (452 ,'Balance Sheet Formatted','ACCOUNT','ACCOUNTREPORT','FINALACCOUNT','/AccountDepartment/ReportsAccount/FinalAccount/BalanceSheetFormatted',0,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (453 ,'P/L & Balance Sheet','ACCOUNT','ACCOUNTREPORT','FINALACCOUNT','/AccountDepartment/ReportsAccount/FinalAccount/PlAndBalanceSheet',0,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (454 ,'Financial Statement','ACCOUNT','ACCOUNTREPORT','FINALACCOUNT','/AccountDepartment/ReportsAccount/FinalAccount/FinancialStatement',0,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (455 ,'Report Others','ACCOUNT','ACCOUNTREPORT','ACCOUNTREPORTOTHERS','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (456 ,'Ageing','ACCOUNT','ACCOUNTREPORT','ACCOUNTREPORTOTHERS','/AccountDepartment/ReportsAccount/Ageing',0,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (457 ,'Ageing All','ACCOUNT','ACCOUNTREPORT','ACCOUNTREPORTOTHERS','/AccountDepartment/ReportsAccount/AgeingAll',0,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (458 ,'Ouick Balance','ACCOUNT','ACCOUNTREPORT','ACCOUNTREPORTOTHERS','/AccountDepartment/ReportsAccount/QuickBalance',0,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (460 ,'Account Setup','ACCOUNT','ACCOUNTCATALOG','ACCOUNTSETUP','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (461 ,'Division','ACCOUNT','ACCOUNTCATALOG','ACCOUNTSETUP','/AccountDepartment/Catalogue/DivisionSetup',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (462 ,'Group Code','ACCOUNT','ACCOUNTCATALOG','ACCOUNTSETUP','/AccountDepartment/Catalogue/GroupCodeSetup',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (463 ,'Subgroup Code','ACCOUNT','ACCOUNTCATALOG','ACCOUNTSETUP','/AccountDepartment/Catalogue/SubGroupCodeSetup',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (464 ,'Ac Code','ACCOUNT','ACCOUNTCATALOG','ACCOUNTSETUP','/AccountDepartment/Catalogue/AcCodeSetup',1,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (465 ,'Sector','ACCOUNT','ACCOUNTCATALOG','ACCOUNTSETUP','/AccountDepartment/Catalogue/SectorSetup',1,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (466 ,'Opening Balance Entry','ACCOUNT','ACCOUNTCATALOG','ACCOUNTSETUP','/AccountDepartment/Catalogue/OpeningBalanceEntry',1,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (467 ,'Purchase Term','ACCOUNT','ACCOUNTCATALOG','ACCOUNTSETUP','/AccountDepartment/Catalogue/PurchaseTermSetup',1,8) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (468 ,'Card List','ACCOUNT','ACCOUNTCATALOG','ACCOUNTSETUP','/AccountDepartment/Catalogue/CardListSetup',1,9) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (469 ,'Sales Man','ACCOUNT','ACCOUNTCATALOG','ACCOUNTSETUP','/AccountDepartment/Catalogue/SalesManSetup',1,10) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (475 ,'Others','ACCOUNT','ACCOUNTCATALOG','ACCOUNTCATALOGOTHERS','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (476 ,'Narration','ACCOUNT','ACCOUNTCATALOG','ACCOUNTCATALOGOTHERS','/AccountDepartment/Catalogue/Narration',1,2) ");
            // Rows 480 to 560 are one-row entries whose module, submodule, form_group and url all
            // equal a single word, each with active 0 and serial 1.
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (480 ,'Laboratory','Laboratory','Laboratory','Laboratory','Laboratory',0,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (500 , 'Pharmacy','Pharmacy','Pharmacy','Pharmacy','Pharmacy',0,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (540 ,'MENU','MENU','MENU','MENU','MENU',0,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (550 ,'SalesStatus','Sales','Sales','Sales','Sales',0,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (560 ,'HMIS','HMIS','HMIS','HMIS','HMIS',0,1) ");
            // EMR rows keep an image file name in form_group and a bare name in url. Each row is
            // its own form_group, so InsertByFormGroup with one of these values grants a single
            // form.
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (601 ,'Admission Form','EMR','EMR','AdmissionForm.png','AdmissionRecord',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (602 ,'Emergency Form','EMR','EMR','EmergencyForm.png','EmergencyIntakeForm',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (603 ,'History Finding Form','EMR','EMR','HistoryFindingForm.png','HistoryFinding',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (604 ,'Evaluation Form','EMR','EMR','EvaluationForm.png','EvaluationForm',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (605 ,'Progress Note','EMR','EMR','ClinicalForm.png','ClinicalForm',1,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (606 ,'TPR Sheet','EMR','EMR','NursingForm.png','NursingForm',1,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (607 ,'Intake-Output Form','EMR','EMR','IntakeOutputForm.png','IntakeOutput',1,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (608 ,'Billing Form','EMR','EMR','BillingForm.png','billingSheet',1,8) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (609 ,'Nursing Report','EMR','EMR','ICUNursingForm.png','IcuNursingForm',1,9) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (610 ,'Treatment Form','EMR','EMR','TreatmentForm.png','TreatmentForm',1,10) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (611 ,'Anesthesia Form','EMR','EMR','AnesthesiaForm.png','AnaesthesiaRecord',1,11) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (612 ,'Operation Form','EMR','EMR','Operationform.png','OperationForm',1,12) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (613 ,'Histopathology Form','EMR','EMR','HistopathologyForm.png','HistoPathology',1,13) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (614 ,'Consent Form','EMR','EMR','ConsentForm.png','ConsentForm',1,14) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (615 ,'BSI Form','EMR','EMR','BSIChartForm.png','BsiChart',1,15) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (616 ,'Checklist Form','EMR','EMR','ChecklistForm.png','CheckList',1,16) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (617 ,'Examination Sheet','EMR','EMR','ExaminationSheet.png','EmergencyExaminationSheet',1,17) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (618 ,'Doctors Round','EMR','EMR','DoctorsRounds.png','DoctorsRound',1,18) ");
            // The literal is spaced differently and has no trailing space, which makes no
            // difference to the INSERT.
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (619 ,'Discharge Sheet' , 'EMR' , 'EMR' , 'DischargeSheet.png' , 'DischargeSheet' , 1 , 19 )");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (620 ,'Consultation Note' , 'EMR' , 'EMR' , 'ConsultationNote.png' , 'ConsultationNote' , 1 , 20 )");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (621 ,'Pain Scoring Chart' , 'EMR' , 'EMR' , 'PainScoringChart.png' , 'PainScoringChart' , 1 , 21 )");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (622 ,'Encounter Form' , 'EMR' , 'EMR' , 'EncounterForm.png' , 'EncounterForm' , 1 , 22 )");
            // PHARMACY starts at 700. Its module value is 'PHARMACY', written differently from the
            // single-row 'Pharmacy' entry at 500.
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (700 ,'Good Sales Billing','PHARMACY','SALES','GOODSALESBILLING','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (701 ,'Sales Billing','PHARMACY','SALES','GOODSALESBILLING','/PharmacyDepartment/Sales/GoodSalesBilling/SalesBilling',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (702 ,'Sales Billing Batch','PHARMACY','SALES','GOODSALESBILLING','/PharmacyDepartment/Sales/GoodSalesBilling/SalesBillingBatch',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (703 ,'Sales Billing Open','PHARMACY','SALES','GOODSALESBILLING','/PharmacyDepartment/Sales/GoodSalesBilling/SalesBillingOpen',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (704 ,'Sales Return','PHARMACY','SALES','GOODSALESBILLING','/PharmacyDepartment/Sales/GoodSalesBilling/SalesReturn',1,5) ");
            sb.Append("  ");
            // 'Sales Register' is both the opening row of SALESREGISTER and its first entry, with
            // different urls and serials.
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (705 ,'Sales Register','PHARMACY','SALES','SALESREGISTER','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (706 ,'Sales Register','PHARMACY','SALES','SALESREGISTER','/PharmacyDepartment/Sales/SalesRegister/SalesRegister',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (707 ,'Datewise Sales Summary','PHARMACY','SALES','SALESREGISTER','/PharmacyDepartment/Sales/SalesRegister/DatewiseSalesSummary',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (708 ,'Userwise Sales Summary','PHARMACY','SALES','SALESREGISTER','/PharmacyDepartment/Sales/SalesRegister/UserwiseSalesSummary',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (709 ,'Partywise Sales Summary','PHARMACY','SALES','SALESREGISTER','/PharmacyDepartment/Sales/SalesRegister/PartywiseSalesSummary',1,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (710 ,'Productwise Sales By Category','PHARMACY','SALES','SALESREGISTER','/PharmacyDepartment/Sales/SalesRegister/ProductwiseSalesByCategory',1,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (711 ,'Sales Summary','PHARMACY','SALES','SALESREGISTER','/PharmacyDepartment/Sales/SalesRegister/SalesSummary',1,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (712 ,'Insurance Sales Report','PHARMACY','SALES','SALESREGISTER','/PharmacyDepartment/Sales/SalesRegister/InsuranceSalesReport',1,8) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (713 ,'Sales Book All (Materialized View)','PHARMACY','SALES','SALESREGISTER','/PharmacyDepartment/Sales/SalesRegister/SalesBookAll',1,9) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (714 ,'Sales Vat Register','PHARMACY','SALES','SALESREGISTER','/PharmacyDepartment/Sales/SalesRegister/SalesVatRegister',1,10) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (715 ,'Sales Vat Register Summary','PHARMACY','SALES','SALESREGISTER','/PharmacyDepartment/Sales/SalesRegister/SalesVatRegisterSummary',1,11) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (716 ,'Net Sales','PHARMACY','SALES','SALESREGISTER','/PharmacyDepartment/Sales/SalesRegister/NetSales',1,12) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (717 ,'Productwise Summary','PHARMACY','SALES','SALESREGISTER','/PharmacyDepartment/Sales/SalesRegister/ProductwiseSummary',1,13) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (718 ,'MR Sales Report','PHARMACY','SALES','SALESREGISTER','/PharmacyDepartment/Sales/SalesRegister/MrSalesReport',1,14) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (719 ,'Net Sales-All credit+Cash Party','PHARMACY','SALES','SALESREGISTER','/PharmacyDepartment/Sales/SalesRegister/NetSalesAllCreditCashParty',1,15) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (720 ,'Sales Return Register','PHARMACY','SALES','SALESRETURNREGISTER','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (721 ,'Sales Return Register','PHARMACY','SALES','SALESRETURNREGISTER','/PharmacyDepartment/Sales/SalesReturnRegister/SalesReturnRegister',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (722 ,'Datewise Sales Return Summary','PHARMACY','SALES','SALESRETURNREGISTER','/PharmacyDepartment/Sales/SalesReturnRegister/DatewiseSalesReturnSummary',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (723 ,'Userwise Sales Return Summary','PHARMACY','SALES','SALESRETURNREGISTER','/PharmacyDepartment/Sales/SalesReturnRegister/UserwiseSalesReturnSummary',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (724 ,'Partywise Sales Return Summary','PHARMACY','SALES','SALESRETURNREGISTER','/PharmacyDepartment/Sales/SalesReturnRegister/PartywiseSalesReturnSummary',1,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (725 ,'Productwise Sales Return Summary','PHARMACY','SALES','SALESRETURNREGISTER','/PharmacyDepartment/Sales/SalesReturnRegister/ProductwiseSalesReturnSummary',1,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (726 ,'Sales Summary','PHARMACY','SALES','SALESRETURNREGISTER','/PharmacyDepartment/Sales/SalesReturnRegister/SalesSummary',1,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (727 ,'Insurance Sales Report','PHARMACY','SALES','SALESRETURNREGISTER','/PharmacyDepartment/Sales/SalesReturnRegister/InsuranceSalesReport',1,8) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (728 ,'Sales Book All (Materialized View)','PHARMACY','SALES','SALESRETURNREGISTER','/PharmacyDepartment/Sales/SalesRegister/SalesBookAll',1,9) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (729 ,'Sales Vat Register','PHARMACY','SALES','SALESRETURNREGISTER','/PharmacyDepartment/Sales/SalesRegister/SalesVatRegister',1,10) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (730 ,'Sales Vat Register Summary','PHARMACY','SALES','SALESRETURNREGISTER','/PharmacyDepartment/Sales/SalesRegister/SalesVatRegisterSummary',1,11) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (731 ,'Net Sales','PHARMACY','SALES','SALESRETURNREGISTER','/PharmacyDepartment/Sales/SalesRegister/NetSales',1,12) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (732 ,'Productwise Summary','PHARMACY','SALES','SALESRETURNREGISTER','/PharmacyDepartment/Sales/SalesRegister/ProductwiseSummary',1,13) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (733 ,'MR Sales Report','PHARMACY','SALES','SALESRETURNREGISTER','/PharmacyDepartment/Sales/SalesRegister/MrSalesReport',1,14) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (734 ,'Net Sales-All Credit+Cash Party','PHARMACY','SALES','SALESRETURNREGISTER','/PharmacyDepartment/Sales/SalesReturnRegister/NetSalesAllCreditCash',1,15) ");
            sb.Append("  ");
            // Reuses the form_group 'ORGANIZATIONMEMBERSECTION' from BILLING (284 to 292), so
            // form_group-only procedures treat both blocks as one group.
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (740 ,'Organization Member Section','PHARMACY','SALES','ORGANIZATIONMEMBERSECTION','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (741 ,'Organization Statement','PHARMACY','SALES','ORGANIZATIONMEMBERSECTION','/PharmacyDepartment/Sales/OrganizationMemberSection/OrganizationStatement',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (742 ,'Organization Statement Summary','PHARMACY','SALES','ORGANIZATIONMEMBERSECTION','/PharmacyDepartment/Sales/OrganizationMemberSection/OrganizationStatementSummary',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (743 ,'Organization Department Summary','PHARMACY','SALES','ORGANIZATIONMEMBERSECTION','/PharmacyDepartment/Sales/OrganizationMemberSection/OrganizationDepartmentSummary',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (744 ,'Organization Member Statement','PHARMACY','SALES','ORGANIZATIONMEMBERSECTION','/PharmacyDepartment/Sales/OrganizationMemberSection/OrganizationMemberStatement',1,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (745 ,'Departmentwise Statement','PHARMACY','SALES','ORGANIZATIONMEMBERSECTION','/PharmacyDepartment/Sales/OrganizationMemberSection/DepartmentwiseStatement',1,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (746 ,'Member Statement','PHARMACY','SALES','ORGANIZATIONMEMBERSECTION','/PharmacyDepartment/Sales/OrganizationMemberSection/MemberStatement',1,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (747 ,'Servicewise Report','PHARMACY','SALES','ORGANIZATIONMEMBERSECTION','/PharmacyDepartment/Sales/OrganizationMemberSection/ServicewiseReport',1,8) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (748 ,'Service Centre Report','PHARMACY','SALES','ORGANIZATIONMEMBERSECTION','/PharmacyDepartment/Sales/OrganizationMemberSection/ServiceCentreReport',1,9) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (749 ,'Others','PHARMACY','SALES','SALESOTHERS','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (750 ,'Sales Reverse Entry','PHARMACY','SALES','SALESOTHERS','/PharmacyDepartment/Sales/SalesReverseEntry',0,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (751 ,'Print Invoice','PHARMACY','SALES','SALESOTHERS','/PharmacyDepartment/Sales/PrintInvoice',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (752 ,'Print Credit Note','PHARMACY','SALES','SALESOTHERS','/PharmacyDepartment/Sales/PrintCreditNote',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (753 ,'Userwise Cash Summary','PHARMACY','SALES','SALESOTHERS','/PharmacyDepartment/Sales/UserwiseCashSummary',1,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (754 ,'Companywise Sales','PHARMACY','SALES','SALESOTHERS','/PharmacyDepartment/Sales/CompanywiseSales',1,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (755 ,'Productwise Sales','PHARMACY','SALES','SALESOTHERS','/PharmacyDepartment/Sales/ProductwiseSales',1,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (756 ,'Invoicewise Profit/Loss','PHARMACY','SALES','SALESOTHERS','/PharmacyDepartment/Sales/InvoicewiseProfitLoss',1,8) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (757 ,'IPD Medicine Requisition','PHARMACY','SALES','SALESOTHERS','/PharmacyDepartment/Sales/IpdMedicineRequistion',0,9) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (758 ,'IPD Requisition Book','PHARMACY','SALES','SALESOTHERS','/PharmacyDepartment/Sales/IpdeRequisitionBook',0,10) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (759 ,'Cash To Teller','PHARMACY','SALES','SALESOTHERS','/PharmacyDepartment/Sales/CashToTeller',1,11) ");
            // Some rows, such as 760, have active 0 and an empty url.
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (760 ,'Cash Hand Over','PHARMACY','SALES','SALESOTHERS','',0,12) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (761 ,'Army Report','PHARMACY','SALES','SALESOTHERS','/PharmacyDepartment/Sales/ArmyReport',0,13) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (762 ,'IPD Requisition Print','PHARMACY','SALES','SALESOTHERS','',0,14) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (763 ,'Requisition Form','PHARMACY','SALES','SALESOTHERS','',0,15) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (764 ,'Cash From Cashier','PHARMACY','SALES','SALESOTHERS','/PharmacyDepartment/Sales/CashFromCashier',1,16) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (765 ,'Cash From Teller','PHARMACY','SALES','SALESOTHERS','/PharmacyDepartment/Sales/CashFromTeller',1,17) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (766 ,'Teller Report','PHARMACY','SALES','SALESOTHERS','/PharmacyDepartment/Sales/TellerReport',0,18) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (767 ,'Cash Collection Report','PHARMACY','SALES','SALESOTHERS','/PharmacyDepartment/Sales/CashCollectionReport',0,19) ");
            sb.Append("  ");
            sb.Append("  ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (780 ,'Purchase Section','PHARMACY','PURCHASE','PURCHASESECTION','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (781 ,'Purchase Entry','PHARMACY','PURCHASE','PURCHASESECTION','/PharmacyDepartment/Purchase/PurchaseSection/PurchaseEntry',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (782 ,'Purchase Order','PHARMACY','PURCHASE','PURCHASESECTION','/PharmacyDepartment/Purchase/PurchaseSection/PurchaseOrder',0,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (783 ,'Purchase Return','PHARMACY','PURCHASE','PURCHASESECTION','/PharmacyDepartment/Purchase/PurchaseSection/PurchaseReturn',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (784 ,'Purchase Return Settled','PHARMACY','PURCHASE','PURCHASESECTION','/PharmacyDepartment/Purchase/PurchaseSection/PurchaseReturnSettle',0,5) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (785 ,'Stock Adjustment Section','PHARMACY','PURCHASE','STOCKADJUSTMENTSECTION','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (786 ,'Stock Adjustment (Short)','PHARMACY','PURCHASE','STOCKADJUSTMENTSECTION','/PharmacyDepartment/Purchase/StockAdjustmentSection/StockAdjustmentShort',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (787 ,'Stock Adjustment (Xces)','PHARMACY','PURCHASE','STOCKADJUSTMENTSECTION','/PharmacyDepartment/Purchase/StockAdjustmentSection/StockAdjustmentXcess',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (788 ,'Edit Sales Price/Batch','PHARMACY','PURCHASE','STOCKADJUSTMENTSECTION','/PharmacyDepartment/Purchase/StockAdjustmentSection/EditSalesPriceBatch',0,4) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (789 ,'Purchase','PHARMACY','PURCHASE','PURCHASE','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (790 ,'Purchase Book','PHARMACY','PURCHASE','PURCHASE','/PharmacyDepartment/Purchase/PurchaseRegister/PurchaseRegister',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (791 ,'Productwise Supplier Purchase Detail','PHARMACY','PURCHASE','PURCHASE','/PharmacyDepartment/Purchase/PurchaseRegister/PurchaseProductwiseSupplier',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (792 ,'Companywise Purchase Summary','PHARMACY','PURCHASE','PURCHASE','/PharmacyDepartment/Purchase/PurchaseRegister/CompanywisePurchaseSummary',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (793 ,'Supplierwise Purchase Summary','PHARMACY','PURCHASE','PURCHASE','/PharmacyDepartment/Purchase/PurchaseRegister/SupplierwisePurchaseSummary',1,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (794 ,'Supplierwise Purchase Detail','PHARMACY','PURCHASE','PURCHASE','/PharmacyDepartment/Purchase/PurchaseRegister/SupplierwisePurchaseDetail',1,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (795 ,'Adjustment Stock List','PHARMACY','PURCHASE','PURCHASE','',0,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (796 ,'Purchase Detail','PHARMACY','PURCHASE','PURCHASE','/PharmacyDepartment/Purchase/PurchaseRegister/PurchaseDetail',0,8) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (797 ,'Companywise Purchase Summary','PHARMACY','PURCHASE','PURCHASE','/PharmacyDepartment/Purchase/PurchaseRegister/CompanywisePurchaseBook',1,9) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (798 ,'Product Price Compare','PHARMACY','PURCHASE','PURCHASE','/PharmacyDepartment/Purchase/PurchaseRegister/ProductPriceCompare',1,10) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (799 ,'Company vs Supplier','PHARMACY','PURCHASE','PURCHASE','/PharmacyDepartment/Purchase/PurchaseRegister/CompanyVsSupplier',1,11) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (800 ,'Purchase Vat Register','PHARMACY','PURCHASE','PURCHASE','',0,12) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (801 ,'Supplier Net Purchase','PHARMACY','PURCHASE','PURCHASE','',0,13) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (802 ,'Purchase/Sales(more than 100,000.00) Export','PHARMACY','PURCHASE','PURCHASE','/PharmacyDepartment/Purchase/PurchaseRegister/PurchaseSalesExport',1,14) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (803 ,'Purchase Return','PHARMACY','PURCHASE','PURCHASERETURN','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (804 ,'Purchase Return Register','PHARMACY','PURCHASE','PURCHASERETURN','/PharmacyDepartment/Purchase/PurchaseReturnRegister/PurchaseReturnRegister',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (805 ,'Productwise Supplier Purchase Detail','PHARMACY','PURCHASE','PURCHASERETURN','/PharmacyDepartment/Purchase/PurchaseReturnRegister/PurchaseReturnProductwiseSupplier',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (806 ,'Companywise Purchase Return Summary','PHARMACY','PURCHASE','PURCHASERETURN','/PharmacyDepartment/Purchase/PurchaseReturnRegister/CompanywisePurchaseReturnSummary',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (807 ,'Supplierwise Purchase Return Summary','PHARMACY','PURCHASE','PURCHASERETURN','/PharmacyDepartment/Purchase/PurchaseReturnRegister/SupplierwisePurchaseReturnSummary',1,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (808 ,'Supplierwise Purchase Return Detail','PHARMACY','PURCHASE','PURCHASERETURN','/PharmacyDepartment/Purchase/PurchaseReturnRegister/SupplierwisePurchaseReturnDetail',1,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (809 ,'Adjustment Stock List','PHARMACY','PURCHASE','PURCHASERETURN','',0,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (810 ,'Purchase Detail','PHARMACY','PURCHASE','PURCHASERETURN','',0,8) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (811 ,'Companywise Purchase Return Summary','PHARMACY','PURCHASE','PURCHASERETURN','/PharmacyDepartment/Purchase/PurchaseReturnRegister/CompanywisePurchaseReturnBook',1,9) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (812 ,'Product Price Compare','PHARMACY','PURCHASE','PURCHASERETURN','/PharmacyDepartment/Purchase/PurchaseReturnRegister/ProductPriceComparePurchaseReturn',1,10) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (813 ,'Company Vs Supplier','PHARMACY','PURCHASE','PURCHASERETURN','/PharmacyDepartment/Purchase/PurchaseReturnRegister/CompanyVsSupplierPurchaseReturn',1,11) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (814 ,'Purchase Vat Register','PHARMACY','PURCHASE','PURCHASERETURN','',0,12) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (815 ,'Supplier Net Purchase','PHARMACY','PURCHASE','PURCHASERETURN','',0,13) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (816 ,'Purchase/Sales(more than 100,000.00) Export','PHARMACY','PURCHASE','PURCHASERETURN','/PharmacyDepartment/Purchase/PurchaseReturnRegister/PurchaseSalesExportPurchaseReturn',1,14) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (817 ,'Adjustment','PHARMACY','PURCHASE','ADJUSTMENT','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (818 ,'Adjustment Register','PHARMACY','PURCHASE','ADJUSTMENT','/PharmacyDepartment/Purchase/AdjustmentRegister/AdjustmentRegister',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (819 ,'Productwise Supplier Purchase Detail','PHARMACY','PURCHASE','ADJUSTMENT','/PharmacyDepartment/Purchase/AdjustmentRegister/AdjustmentProductwiseSupplier',0,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (820 ,'Companywise Adjustment Summary','PHARMACY','PURCHASE','ADJUSTMENT','/PharmacyDepartment/Purchase/AdjustmentRegister/CompanywiseAdjustmentSummary',0,4) ");
            // form_id 844 appears between 820 and 821. Insert order has no effect on a table keyed
            // by form_id; within the group, serial 5 places it.
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (844 ,'Supplierwise Purchase Return Summary','PHARMACY','PURCHASE','ADJUSTMENT','',0,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (821 ,'Supplierwise Purchase Return Detail','PHARMACY','PURCHASE','ADJUSTMENT','',0,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (822 ,'Adjustment Stock List','PHARMACY','PURCHASE','ADJUSTMENT','/PharmacyDepartment/Purchase/AdjustmentRegister/AdjustmentStockList',1,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (823 ,'Purchase Detail','PHARMACY','PURCHASE','ADJUSTMENT','',0,8) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (824 ,'Companywise Adjustment Summary','PHARMACY','PURCHASE','ADJUSTMENT','/PharmacyDepartment/Purchase/AdjustmentRegister/CompanywiseAdjustmentBook',1,9) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (825 ,'Product Price Compare','PHARMACY','PURCHASE','ADJUSTMENT','/PharmacyDepartment/Purchase/AdjustmentRegister/ProductPriceCompareAdjustment',1,10) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (826 ,'Company VS Supplier','PHARMACY','PURCHASE','ADJUSTMENT','/PharmacyDepartment/Purchase/AdjustmentRegister/CompanyVsSupplierAdjustment',1,11) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (827 ,'Purchase Vat Register','PHARMACY','PURCHASE','ADJUSTMENT','',0,12) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (828 ,'Supplier Net Purchase','PHARMACY','PURCHASE','ADJUSTMENT','',0,13) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (829 ,'Purchase/Sales(more than 100,000.00) Export','PHARMACY','PURCHASE','ADJUSTMENT','/PharmacyDepartment/Purchase/AdjustmentRegister/PurchaseSalesExportAdjustment',1,14) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (830 ,'Others','PHARMACY','PURCHASE','PURCHASEOTHERS','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (831 ,'Chalan List','PHARMACY','PURCHASE','PURCHASEOTHERS','/PharmacyDepartment/Purchase/ChallanList',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (832 ,'Chalan Entry','PHARMACY','PURCHASE','PURCHASEOTHERS','/PharmacyDepartment/Purchase/ChallanEntry',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (833 ,'Requisition Form','PHARMACY','PURCHASE','PURCHASEOTHERS','/PharmacyDepartment/Purchase/RequisitionForm',0,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (834 ,'Purchase Order-1','PHARMACY','PURCHASE','PURCHASEOTHERS','',0,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (835 ,'Purchase Order Approved','PHARMACY','PURCHASE','PURCHASEOTHERS','/PharmacyDepartment/Purchase/PurchaseOrderApproved',0,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (836 ,'Purchase Order Approved Edit','PHARMACY','PURCHASE','PURCHASEOTHERS','/PharmacyDepartment/Purchase/PurchaseOrderApprovedEdit',0,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (837 ,'Modify Purchase','PHARMACY','PURCHASE','PURCHASEOTHERS','/PharmacyDepartment/Purchase/ModifyPurchase',0,8) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (838 ,'Purchase Return Cancel','PHARMACY','PURCHASE','PURCHASEOTHERS','/PharmacyDepartment/Purchase/PurchaseReturnCancel',0,9) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (839 ,'Purchase Expiry Return Settled Cancel','PHARMACY','PURCHASE','PURCHASEOTHERS','',0,10) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (840 ,'Stock Adjustment Cancel','PHARMACY','PURCHASE','PURCHASEOTHERS','/PharmacyDepartment/Purchase/StockAdjustmentCancel',0,11) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (841 ,'Print MRN','PHARMACY','PURCHASE','PURCHASEOTHERS','',0,12) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (842 ,'Purchase Return Slip','PHARMACY','PURCHASE','PURCHASEOTHERS','',0,13) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (843 ,'Stock Adjustment Slip','PHARMACY','PURCHASE','PURCHASEOTHERS','',0,14) ");
            sb.Append("  ");
            sb.Append("  ");
            sb.Append("  ");
            // The INPATIENT submodule uses the same name for its form_group, so submodule and
            // form_group procedures select the same rows, 860 to 871.
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (860 ,'Inpatient','PHARMACY','INPATIENT','INPATIENT','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (861 ,'In-patient Cash Receipt / Refund','PHARMACY','INPATIENT','INPATIENT','/PharmacyDepartment/Inpatient/CashReceiptRefund',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (862 ,'Insurrance Settlement [HIB]','PHARMACY','INPATIENT','INPATIENT','/PharmacyDepartment/Inpatient/InsuranceSettle',0,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (863 ,'Insurrance Settlement [SSF]','PHARMACY','INPATIENT','INPATIENT','',0,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (864 ,'In-Patient Cash Rebate','PHARMACY','INPATIENT','INPATIENT','/PharmacyDepartment/Inpatient/InPatientCashRebate',1,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (865 ,'Ipd Ledger','PHARMACY','INPATIENT','INPATIENT','/PharmacyDepartment/Inpatient/IpdLedger',0,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (866 ,'Ipd Trial','PHARMACY','INPATIENT','INPATIENT','/PharmacyDepartment/Inpatient/IpdTrial',0,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (867 ,'IPD Consumption Report','PHARMACY','INPATIENT','INPATIENT','/PharmacyDepartment/Inpatient/IpdConsumptionReport',1,8) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (868 ,'Discharge Report','PHARMACY','INPATIENT','INPATIENT','/PharmacyDepartment/Inpatient/DischargeReport',0,9) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (869 ,'Discharge Pc 2 Ledger','PHARMACY','INPATIENT','INPATIENT','/PharmacyDepartment/Inpatient/DischargeLedger',0,10) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (870 ,'Discharge Cancel','PHARMACY','INPATIENT','INPATIENT','/PharmacyDepartment/Inpatient/DischargeCancel',1,11) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (871 ,'Ward vs Item Report','PHARMACY','INPATIENT','INPATIENT','/PharmacyDepartment/Inpatient/WardVsItemReport',1,12) ");
            sb.Append("  ");
            sb.Append("  ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (880 ,'Debtor Account Entry','PHARMACY','ACCOUNT','DEBTORENTRY','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (881 ,'Cash Receipt Entry','PHARMACY','ACCOUNT','DEBTORENTRY','/PharmacyDepartment/Account/DebtorAccountEntry/CashReceipt/Entry',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (882 ,'Draft Receipt Entry','PHARMACY','ACCOUNT','DEBTORENTRY','/PharmacyDepartment/Account/DebtorAccountEntry/DraftReceipt/Entry',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (883 ,'Debit Note Entry','PHARMACY','ACCOUNT','DEBTORENTRY','/PharmacyDepartment/Account/DebtorAccountEntry/DebitNote/Entry',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (884 ,'Credit Note Entry','PHARMACY','ACCOUNT','DEBTORENTRY','/PharmacyDepartment/Account/DebtorAccountEntry/CreditNote/Entry',1,5) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (885 ,'Debtor Account Edit','PHARMACY','ACCOUNT','DEBTOREDIT','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (886 ,'Cash Receipt Edit','PHARMACY','ACCOUNT','DEBTOREDIT','/PharmacyDepartment/Account/DebtorAccountEntry/CashReceipt/Edit',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (887 ,'Draft Receipt Edit','PHARMACY','ACCOUNT','DEBTOREDIT','/PharmacyDepartment/Account/DebtorAccountEntry/DraftReceipt/Edit',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (888 ,'Debit Note Edit','PHARMACY','ACCOUNT','DEBTOREDIT','/PharmacyDepartment/Account/DebtorAccountEntry/DebitNote/Edit',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (889 ,'Credit Note Edit','PHARMACY','ACCOUNT','DEBTOREDIT','/PharmacyDepartment/Account/DebtorAccountEntry/CreditNote/Edit',1,5) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (890 ,'Debtor Account Print','PHARMACY','ACCOUNT','DEBTORPRINT','',0,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (891 ,'Cash Receipt Print','PHARMACY','ACCOUNT','DEBTORPRINT','',0,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (892 ,'Draft Receipt Print','PHARMACY','ACCOUNT','DEBTORPRINT','',0,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (893 ,'Debit Note Print','PHARMACY','ACCOUNT','DEBTORPRINT','',0,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (894 ,'Credit Note Print','PHARMACY','ACCOUNT','DEBTORPRINT','',0,5) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (895 ,'Cash Receipt','PHARMACY','ACCOUNT','CASHRECEIPT','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (896 ,'Cash Receipt Book','PHARMACY','ACCOUNT','CASHRECEIPT','/PharmacyDepartment/Account/CashReceipt/CashReceiptBook',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (897 ,'Datewise Cash Receipt Summary','PHARMACY','ACCOUNT','CASHRECEIPT','/PharmacyDepartment/Account/CashReceipt/DatewiseCashReceiptSummary',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (898 ,'Userwise Cash Receipt Summary','PHARMACY','ACCOUNT','CASHRECEIPT','/PharmacyDepartment/Account/CashReceipt/UserwiseCashReceiptSummary',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (899 ,'Partywise Cash Receipt Summary','PHARMACY','ACCOUNT','CASHRECEIPT','/PharmacyDepartment/Account/CashReceipt/PartywiseCashReceiptSummary',1,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (900 ,'Areawise Cash Receipt Summary','PHARMACY','ACCOUNT','CASHRECEIPT','/PharmacyDepartment/Account/CashReceipt/AreawiseCashReceiptSummary',1,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (901 ,'Partywise Cash Receipt Detail','PHARMACY','ACCOUNT','CASHRECEIPT','/PharmacyDepartment/Account/CashReceipt/PartywiseCashReceiptDetail',1,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (902 ,'Salesman Cash Report','PHARMACY','ACCOUNT','CASHRECEIPT','/PharmacyDepartment/Account/CashReceipt/SalesManCashReport',1,8) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (903 ,'Draft Receipt','PHARMACY','ACCOUNT','DRAFTRECEIPT','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (904 ,'Draft Receipt Book','PHARMACY','ACCOUNT','DRAFTRECEIPT','/PharmacyDepartment/Account/DraftReceipt/DraftReceiptBook',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (905 ,'Datewise Draft Receipt Summary','PHARMACY','ACCOUNT','DRAFTRECEIPT','/PharmacyDepartment/Account/DraftReceipt/DatewiseDraftReceiptSummary',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (906 ,'Userwise Draft Receipt Summary','PHARMACY','ACCOUNT','DRAFTRECEIPT','/PharmacyDepartment/Account/DraftReceipt/UserwiseDraftReceiptSummary',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (907 ,'Partywise Draft Receipt Summary','PHARMACY','ACCOUNT','DRAFTRECEIPT','/PharmacyDepartment/Account/DraftReceipt/PartywiseDraftReceiptSummary',1,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (908 ,'Areawise Draft Receipt Summary','PHARMACY','ACCOUNT','DRAFTRECEIPT','/PharmacyDepartment/Account/DraftReceipt/AreawiseDraftReceiptSummary',1,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (909 ,'Partywise Draft Receipt Detail','PHARMACY','ACCOUNT','DRAFTRECEIPT','/PharmacyDepartment/Account/DraftReceipt/PartywiseDraftReceiptDetail',1,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (910 ,'Salesman Cash Report','PHARMACY','ACCOUNT','DRAFTRECEIPT','/PharmacyDepartment/Account/CashReceipt/SalesManCashReport',1,8) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (911 ,'Debit Note','PHARMACY','ACCOUNT','DEBITNOTE','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (912 ,'Debit Note Book','PHARMACY','ACCOUNT','DEBITNOTE','/PharmacyDepartment/Account/DebitNote/DebitNoteBook',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (913 ,'Datewise Debit Note Summary','PHARMACY','ACCOUNT','DEBITNOTE','/PharmacyDepartment/Account/DebitNote/DatewiseDebitNoteSummary',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (914 ,'Userwise Debit Note Summary','PHARMACY','ACCOUNT','DEBITNOTE','/PharmacyDepartment/Account/DebitNote/UserwiseDebitNoteSummary',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (915 ,'Partywise Debit Note Summary','PHARMACY','ACCOUNT','DEBITNOTE','/PharmacyDepartment/Account/DebitNote/PartywiseDebitNoteSummary',1,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (916 ,'Areawise Debit Note Summary','PHARMACY','ACCOUNT','DEBITNOTE','/PharmacyDepartment/Account/DebitNote/AreawiseDebitNoteSummary',1,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (917 ,'Partywise Debit Note Detail','PHARMACY','ACCOUNT','DEBITNOTE','/PharmacyDepartment/Account/DebitNote/PartywiseDebitNoteDetail',1,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (918 ,'Salesman Cash Report','PHARMACY','ACCOUNT','DEBITNOTE','/PharmacyDepartment/Account/CashReceipt/SalesManCashReport',1,8) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (919 ,'Credit Note','PHARMACY','ACCOUNT','CREDITNOTE','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (920 ,'Credit Note Book','PHARMACY','ACCOUNT','CREDITNOTE','/PharmacyDepartment/Account/CreditNote/CreditNoteBook',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (921 ,'Datewise Credit Note Summary','PHARMACY','ACCOUNT','CREDITNOTE','/PharmacyDepartment/Account/CreditNote/DatewiseCreditNoteSummary',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (922 ,'Userwise Credit Note Summary','PHARMACY','ACCOUNT','CREDITNOTE','/PharmacyDepartment/Account/CreditNote/UserwiseCreditNoteSummary',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (923 ,'Partywise Credit Note Summary','PHARMACY','ACCOUNT','CREDITNOTE','/PharmacyDepartment/Account/CreditNote/PartywiseCreditNoteSummary',1,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (924 ,'Areawise Credit Note Summary','PHARMACY','ACCOUNT','CREDITNOTE','/PharmacyDepartment/Account/CreditNote/AreawiseCreditNoteSummary',1,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (925 ,'Partywise Credit Note Detail','PHARMACY','ACCOUNT','CREDITNOTE','/PharmacyDepartment/Account/CreditNote/PartywiseCreditNoteDetail',1,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (926 ,'Salesman Cash Report','PHARMACY','ACCOUNT','CREDITNOTE','/PharmacyDepartment/Account/CashReceipt/SalesManCashReport',1,8) ");
            sb.Append("  ");
            // This 'OTHERS' opening row has a url and serial 1, unlike most opening rows. The
            // form_group 'OTHERS' is also used under CATALOGUE at 1034.
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (927 ,'Other','PHARMACY','ACCOUNT','OTHERS','/PharmacyDepartment/',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (928 ,'Cash Collection','PHARMACY','ACCOUNT','OTHERS','/PharmacyDepartment/Account/CashCollection',1,2) ");
            sb.Append("  ");
            sb.Append("  ");
            sb.Append("  ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (940 ,'Stock Balance','PHARMACY','REPORTINVENTORY','STOCKBALANCE','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (941 ,'Stock Balance / Valuation','PHARMACY','REPORTINVENTORY','STOCKBALANCE','/PharmacyDepartment/ReportInventory/StockBalance/StockBalanceValuation',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (942 ,'Stock Balance Current on S Price','PHARMACY','REPORTINVENTORY','STOCKBALANCE','/PharmacyDepartment/ReportInventory/StockBalance/StockBalanceSPrice',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (943 ,'Rackwise Stock Balance','PHARMACY','REPORTINVENTORY','STOCKBALANCE','/PharmacyDepartment/ReportInventory/StockBalance/RackwiseStockBalance',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (944 ,'Stock Detail','PHARMACY','REPORTINVENTORY','STOCKBALANCE','/PharmacyDepartment/ReportInventory/StockBalance/StockDetail',1,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (945 ,'Itemwise Department Stock','PHARMACY','REPORTINVENTORY','STOCKBALANCE','/PharmacyDepartment/ReportInventory/StockBalance/ItemwiseDepartmentStockInsert',1,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (946 ,'Stock Balance All','PHARMACY','REPORTINVENTORY','STOCKBALANCE','/PharmacyDepartment/ReportInventory/StockBalance/StockBalanceAll',0,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (947 ,'Stock Balance All ( with Tran Id )','PHARMACY','REPORTINVENTORY','STOCKBALANCE','/PharmacyDepartment/ReportInventory/StockBalance/StockBalanceAllWithTranId',1,8) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (948 ,'Product Lock List','PHARMACY','REPORTINVENTORY','STOCKBALANCE','/PharmacyDepartment/ReportInventory/StockBalance/ProductLockList',1,9) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (949 ,'Stock Balance Register','PHARMACY','REPORTINVENTORY','STOCKBALANCE','/PharmacyDepartment/ReportInventory/StockBalance/StockBalanceRegister',1,10) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (950 ,'Stock Analysis','PHARMACY','REPORTINVENTORY','STOCKANALYSIS','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (951 ,'No Stock List','PHARMACY','REPORTINVENTORY','STOCKANALYSIS','/PharmacyDepartment/ReportInventory/StockAnalysis/NoStockList',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (952 ,'Stock Below Limit','PHARMACY','REPORTINVENTORY','STOCKANALYSIS','/PharmacyDepartment/ReportInventory/StockAnalysis/StockBelowLimit',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (953 ,'Over Stock/Ro Level','PHARMACY','REPORTINVENTORY','STOCKANALYSIS','/PharmacyDepartment/ReportInventory/StockAnalysis/OverStockRoLevel',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (954 ,'Near Expiry Product','PHARMACY','REPORTINVENTORY','STOCKANALYSIS','/PharmacyDepartment/ReportInventory/StockAnalysis/NearExpiryProduct',0,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (955 ,'Non-Slow Moving Product','PHARMACY','REPORTINVENTORY','STOCKANALYSIS','/PharmacyDepartment/ReportInventory/StockAnalysis/NonSlowMovingProduct',1,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (956 ,'Free Goods Analysis','PHARMACY','REPORTINVENTORY','STOCKANALYSIS','/PharmacyDepartment/ReportInventory/StockAnalysis/FreeGoodAnalysis',1,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (957 ,'Free Goods Monthly Sales','PHARMACY','REPORTINVENTORY','STOCKANALYSIS','/PharmacyDepartment/ReportInventory/StockAnalysis/FreeGoodMonthlySales',0,8) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (958 ,'Stock MIS','PHARMACY','REPORTINVENTORY','STOCKMIS','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (959 ,'Company Vs Sector','PHARMACY','REPORTINVENTORY','STOCKMIS','/PharmacyDepartment/ReportInventory/StockMIS/CompanyVsSector',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (960 ,'Company Vs Party','PHARMACY','REPORTINVENTORY','STOCKMIS','/PharmacyDepartment/ReportInventory/StockMIS/CompanyVsParty',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (961 ,'Product Vs Sector','PHARMACY','REPORTINVENTORY','STOCKMIS','/PharmacyDepartment/ReportInventory/StockMIS/ProductVsSector',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (962 ,'Product Vs Party','PHARMACY','REPORTINVENTORY','STOCKMIS','/PharmacyDepartment/ReportInventory/StockMIS/ProductVsParty',1,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (963 ,'Sector Vs Company','PHARMACY','REPORTINVENTORY','STOCKMIS','/PharmacyDepartment/ReportInventory/StockMIS/SectorVsCompany',1,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (964 ,'Sector Vs Product','PHARMACY','REPORTINVENTORY','STOCKMIS','/PharmacyDepartment/ReportInventory/StockMIS/SectorVsProduct',1,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (965 ,'Party Vs Company','PHARMACY','REPORTINVENTORY','STOCKMIS','/PharmacyDepartment/ReportInventory/StockMIS/PartyVsCompany',1,8) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (966 ,'Party Vs Product','PHARMACY','REPORTINVENTORY','STOCKMIS','/PharmacyDepartment/ReportInventory/StockMIS/PartyVsProduct',1,9) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (967 ,'Others','PHARMACY','REPORTINVENTORY','PHARMACYOTHERS','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (968 ,'Stock/Sales Summary','PHARMACY','REPORTINVENTORY','PHARMACYOTHERS','/PharmacyDepartment/ReportInventory/StockSalesSummary',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (969 ,'Stock Register','PHARMACY','REPORTINVENTORY','PHARMACYOTHERS','/PharmacyDepartment/ReportInventory/StockRegister',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (970 ,'Partywise Stock Register','PHARMACY','REPORTINVENTORY','PHARMACYOTHERS','/PharmacyDepartment/ReportInventory/PartywiseStockRegister',0,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (971 ,'Maximum Sales','PHARMACY','REPORTINVENTORY','PHARMACYOTHERS','/PharmacyDepartment/ReportInventory/MaximumSales',1,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (972 ,'Expiry Stock Register','PHARMACY','REPORTINVENTORY','PHARMACYOTHERS','/PharmacyDepartment/ReportInventory/ExpiryStockRegister',0,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (973 ,'Expiry Stock Balance','PHARMACY','REPORTINVENTORY','PHARMACYOTHERS','/PharmacyDepartment/ReportInventory/ExpiryStockBalance',0,7) ");
            sb.Append("  ");
            sb.Append("  ");
            // Every GENERALLEDGER row, 990 to 992, has active 0.
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (990 ,'General Ledger','PHARMACY','REPORTACCOUNTS','GENERALLEDGER','',0,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (991 ,'Suppliers Ageing','PHARMACY','REPORTACCOUNTS','GENERALLEDGER','/PharmacyDepartment/ReportAccounts/GeneralLedger/SupplierAgeing',0,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (992 ,'Supplier Ageing List','PHARMACY','REPORTACCOUNTS','GENERALLEDGER','/PharmacyDepartment/ReportAccounts/GeneralLedger/SupplierAgeingList',0,3) ");
            sb.Append("  ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (993 ,'Debtor Section','PHARMACY','REPORTACCOUNTS','DEBTORSECTION','',0,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (994 ,'Party-Sub-Ledger','PHARMACY','REPORTACCOUNTS','DEBTORSECTION','/PharmacyDepartment/ReportAccounts/DebtorSection/PartySubLedger',0,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (995 ,'Ageing Dues','PHARMACY','REPORTACCOUNTS','DEBTORSECTION','/PharmacyDepartment/ReportAccounts/DebtorSection/AgeingDues',0,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (996 ,'Ageing Monthly','PHARMACY','REPORTACCOUNTS','DEBTORSECTION','/PharmacyDepartment/ReportAccounts/DebtorSection/AgeingMonthly',0,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (997 ,'Party Interest','PHARMACY','REPORTACCOUNTS','DEBTORSECTION','/PharmacyDepartment/ReportAccounts/DebtorSection/PartyInterest',0,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (998 ,'Debtor List','PHARMACY','REPORTACCOUNTS','DEBTORSECTION','/PharmacyDepartment/ReportAccounts/DebtorSection/DebtorList',1,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (999 ,'Debtor List(1)','PHARMACY','REPORTACCOUNTS','DEBTORSECTION','/PharmacyDepartment/ReportAccounts/DebtorSection/DebtorList1',1,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1000 ,'Ageing List','PHARMACY','REPORTACCOUNTS','DEBTORSECTION','/PharmacyDepartment/ReportAccounts/DebtorSection/AgeingList',0,8) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1001 ,'Ageing List Monthly','PHARMACY','REPORTACCOUNTS','DEBTORSECTION','/PharmacyDepartment/ReportAccounts/DebtorSection/AgeingListMonthly',0,9) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1002 ,'Debtor Analysis','PHARMACY','REPORTACCOUNTS','DEBTORSECTION','/PharmacyDepartment/ReportAccounts/DebtorSection/DebtorAnalysis',1,10) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1003 ,'Transaction Letter','PHARMACY','REPORTACCOUNTS','DEBTORSECTION','/PharmacyDepartment/ReportAccounts/DebtorSection/TransactionLetter',0,11) ");
            sb.Append("  ");
            sb.Append("  ");
            // form_id passes 999 here. It is an int, so the width does not matter.
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1010 ,'Drug Setup','PHARMACY','CATALOGUE','DRUGSETUP','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1011 ,'Company Setup','PHARMACY','CATALOGUE','DRUGSETUP','/PharmacyDepartment/Catalogue/CompanySetup',1,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1012 ,'Drug Category Setup','PHARMACY','CATALOGUE','DRUGSETUP','/PharmacyDepartment/Catalogue/DrugCategory',1,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1013 ,'Drug Group Setup','PHARMACY','CATALOGUE','DRUGSETUP','/PharmacyDepartment/Catalogue/DrugGroup',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1014 ,'Generic Name Setup','PHARMACY','CATALOGUE','DRUGSETUP','/PharmacyDepartment/Catalogue/GenericSetup',1,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1015 ,'Product Division Setup','PHARMACY','CATALOGUE','DRUGSETUP','/PharmacyDepartment/Catalogue/DrugDivision',1,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1016 ,'Product Rack Group Setup','PHARMACY','CATALOGUE','DRUGSETUP','/PharmacyDepartment/Catalogue/RackGroupSetup',1,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1017 ,'Product Setup','PHARMACY','CATALOGUE','DRUGSETUP','/PharmacyDepartment/Catalogue/ProductSetup',1,8) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1018 ,'Open Stock ','PHARMACY','CATALOGUE','DRUGSETUP','/PharmacyDepartment/Catalogue/OpenStock',1,9) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1019 ,'Sales Template Setup','PHARMACY','CATALOGUE','DRUGSETUP','',0,10) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1020 ,'Companywise Party Discount','PHARMACY','CATALOGUE','DRUGSETUP','/PharmacyDepartment/Catalogue/CompanywisePartyDiscount',1,11) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1021 ,'Transporter Setup','PHARMACY','CATALOGUE','DRUGSETUP','/PharmacyDepartment/Catalogue/TransporterSetup',1,12) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1022 ,'Companywise Supplier Discount','PHARMACY','CATALOGUE','DRUGSETUP','',0,13) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1023 ,'Doses Setup','PHARMACY','CATALOGUE','DRUGSETUP','/PharmacyDepartment/Catalogue/DosesSetup',1,14) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1024 ,'Scheme Discount Catalogue','PHARMACY','CATALOGUE','DRUGSETUP','/PharmacyDepartment/Catalogue/SchemaDiscountSetup',1,15) ");
            sb.Append("  ");
            // Rows 1025 to 1032 all have active 0 and an empty url.
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1025 ,'Organization Member Master','PHARMACY','CATALOGUE','ORGANIZATIONMEMBER','',0,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1026 ,'Member Organization','PHARMACY','CATALOGUE','ORGANIZATIONMEMBER','',0,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1027 ,'Organization Department Setup','PHARMACY','CATALOGUE','ORGANIZATIONMEMBER','',0,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1028 ,'Member Setup','PHARMACY','CATALOGUE','ORGANIZATIONMEMBER','',0,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1029 ,'Insurance Member Setup','PHARMACY','CATALOGUE','ORGANIZATIONMEMBER','',0,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1030 ,'Sub Member Setup','PHARMACY','CATALOGUE','ORGANIZATIONMEMBER','',0,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1031 ,'Member Discount Master','PHARMACY','CATALOGUE','ORGANIZATIONMEMBER','',0,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1032 ,'Member Pharmacy Sales Template','PHARMACY','CATALOGUE','ORGANIZATIONMEMBER','',0,8) ");
            sb.Append("  ");
            // module, submodule and form_group are empty strings here. Only '' arguments select
            // this row in the procedures, and CountByUserID gives it its own '' group.
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1033 ,'Others','','','','',1,1) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1034 ,'Product Rack Group','PHARMACY','CATALOGUE','OTHERS','',0,2) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1035 ,'Product Rack  ','PHARMACY','CATALOGUE','OTHERS','/PharmacyDepartment/Catalogue/ProductRackSetup',0,3) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1036 ,'Drug Rack Mapping','PHARMACY','CATALOGUE','OTHERS','/PharmacyDepartment/Catalogue/DrugRackMapping',1,4) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1037 ,'Cash Party','PHARMACY','CATALOGUE','OTHERS','PharmacyDepartment/Catalogue/CashParty',1,5) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1038 ,'ICD Code Setup','PHARMACY','CATALOGUE','OTHERS','/PharmacyDepartment/Catalogue/ICDCodeSetup',1,6) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1039 ,'Place Order','PHARMACY','CATALOGUE','OTHERS','/PharmacyDepartment/Catalogue/PlaceOrder',0,7) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1040 ,'Fill Tender','PHARMACY','CATALOGUE','OTHERS','/PharmacyDepartment/Catalogue/FillTender',0,8) ");
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1041 ,'Re-Order','PHARMACY','CATALOGUE','OTHERS','/PharmacyDepartment/Catalogue/ReOrder',0,9) ");
            // Last row of the text; the whole text is sent in one call below.
            sb.Append(" insert into webmenusys (form_id,name,module,submodule,form_group,url,active,serial) values (1042 ,'Sales Template','PHARMACY','CATALOGUE','OTHERS','/PharmacyDepartment/Catalogue/SalesTemplate',1,10) ");
            




            // The single try block covers the whole seed text.
            try
            {

                // One call sends every INSERT. On a table that already holds these form_ids, each
                // INSERT hits the primary key.
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null);

            }

            catch (Exception ex)
            {


                // A failure is printed only, so a partly seeded table is not signalled to the
                // caller.
                System.Console.Write(" Error info:" + ex.Message);
            }



        }

        /// <summary>
        /// Resets user id 1 to hold exactly the active menu rows. Example: 101 (active 1) is
        /// granted and 111 (active 0) is not; a pair user 1 held for 111 before is removed.
        /// </summary>
        public void AdministratorMenuGrant()
        {

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // Deletes all of user 1's pairs first, so running this twice leaves one pair per
            // active form rather than two.
            sb.Append(" delete from webusermenu where userid=1 ");
            // Column order in the list is userid, then form_id, matching the SELECT below.
            sb.Append(" insert into webusermenu (userid,form_id)  ");
            // Reads webmenusys, so InsertModuleData must already have run for any pairs to be
            // inserted.
            sb.Append(" select 1, form_id from webmenusys where active=1");


            try
            {

                // Sends the delete and the insert as one text.
                belmedor.api.Belmedor.Helpers.DapperHelper.ExecuteSqlStatement(sb.ToString(), null);

            }

            catch (Exception ex)
            {

                // A failure is printed only, as in every other method.
                System.Console.Write(" Error info:" + ex.Message);
            }
        }


    }
}
