/*
 * Installs the SQL Server stored procedures used by the web side of the application. Each method
 * builds T-SQL text in a StringBuilder and passes it to DapperHelper.ExecuteSqlStatement. DropProc
 * removes every procedure that the other methods create. The creating methods use plain CREATE, so
 * DropProc has to run before them on a database that already holds those procedures. The methods
 * share no state. Each catches its own exception and writes the message to the console, so a
 * failed step never stops the caller from going on to the next one.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Text;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;



namespace belmedor.api.Belmedor.Models.NewModels.WebModifyStructure
{
    /// <summary>
    /// Holds one installer method per stored procedure plus a single method that drops them all; it
    /// keeps no fields, so the methods can be called in any order apart from the drop-before-create
    /// rule.
    /// </summary>
    public class WebModify
    {
        /// <summary>
        /// Removes the thirteen procedures that the other methods in this class create, so those
        /// CREATE statements can succeed on a database where the procedures already exist.
        /// </summary>
        public void DropProc()
        {
            // One builder is reused for all thirteen drop batches; each block ends with Clear so
            // the next batch starts from empty text rather than appending to the previous one.
            StringBuilder Sb = new StringBuilder();
            // Each batch first checks sys.procedures with a LIKE pattern and then drops the
            // procedure by its exact name, so a database without the procedure skips the drop
            // instead of failing.
            Sb.Append("  if exists (select name from sys.procedures  ");
            Sb.Append("  where (name like '%sp_GetWebSpeciality%' )  ");
            Sb.Append("  )  ");
            Sb.Append("  begin  ");
            Sb.Append("  drop proc sp_GetWebSpeciality   ");
            Sb.Append("  end  ");
            // Each drop runs in its own try, so an error on one procedure is written to the
            // console and the remaining drops still run.
            try { DapperHelper.ExecuteSqlStatement(Sb.ToString()); } catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
            // Without this Clear the next batch would contain two IF blocks, and the earlier drop
            // would run again.
            Sb.Clear();
            Sb.Append("  if exists (select name from sys.procedures  ");
            Sb.Append("  where (name like '%sp_UsersRoles%' )  ");
            Sb.Append("  )  ");
            Sb.Append("  begin  ");
            Sb.Append("  drop proc sp_UsersRoles   ");
            Sb.Append("  end  ");
            try { DapperHelper.ExecuteSqlStatement(Sb.ToString()); } catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
            Sb.Clear();
            Sb.Append("  if exists (select name from sys.procedures  ");
            Sb.Append("  where (name like '%sp_GetWebReferer%' )  ");
            Sb.Append("  )  ");
            Sb.Append("  begin  ");
            Sb.Append("  drop proc sp_GetWebReferer   ");
            Sb.Append("  end  ");
            try { DapperHelper.ExecuteSqlStatement(Sb.ToString()); } catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
            Sb.Clear();
            Sb.Append("  if exists (select name from sys.procedures  ");
            Sb.Append("  where (name like '%sp_SelectRefererBySpid%' )  ");
            Sb.Append("  )  ");
            Sb.Append("  begin  ");
            Sb.Append("  drop proc sp_SelectRefererBySpid   ");
            Sb.Append("  end  ");
            try { DapperHelper.ExecuteSqlStatement(Sb.ToString()); } catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
            Sb.Clear();
            Sb.Append("  if exists (select name from sys.procedures  ");
            Sb.Append("  where (name like '%sp_SpecialityPublished%' )  ");
            Sb.Append("  )  ");
            Sb.Append("  begin  ");
            Sb.Append("  drop proc sp_SpecialityPublished   ");
            Sb.Append("  end  ");
            try { DapperHelper.ExecuteSqlStatement(Sb.ToString()); } catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
            Sb.Clear();
            Sb.Append("  if exists (select name from sys.procedures  ");
            Sb.Append("  where (name like '%sp_RefererPublished%' )  ");
            Sb.Append("  )  ");
            Sb.Append("  begin  ");
            Sb.Append("  drop proc sp_RefererPublished   ");
            Sb.Append("  end  ");
            try { DapperHelper.ExecuteSqlStatement(Sb.ToString()); } catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
            Sb.Clear();
            Sb.Append("  if exists (select name from sys.procedures  ");
            Sb.Append("  where (name like '%sp_DeletePageContent%' )  ");
            Sb.Append("  )  ");
            Sb.Append("  begin  ");
            Sb.Append("  drop proc sp_DeletePageContent   ");
            Sb.Append("  end  ");
            try { DapperHelper.ExecuteSqlStatement(Sb.ToString()); } catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
            Sb.Clear();
            Sb.Append("  if exists (select name from sys.procedures  ");
            Sb.Append("  where (name like '%sp_PhotoDelete%' )  ");
            Sb.Append("  )  ");
            Sb.Append("  begin  ");
            Sb.Append("  drop proc sp_PhotoDelete   ");
            Sb.Append("  end  ");
            try { DapperHelper.ExecuteSqlStatement(Sb.ToString()); } catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
            Sb.Clear();
            Sb.Append("  if exists (select name from sys.procedures  ");
            Sb.Append("  where (name like '%sp_Settings%' )  ");
            Sb.Append("  )  ");
            Sb.Append("  begin  ");
            Sb.Append("  drop proc sp_Settings   ");
            Sb.Append("  end  ");
            try { DapperHelper.ExecuteSqlStatement(Sb.ToString()); } catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
            Sb.Clear();
            Sb.Append("  if exists (select name from sys.procedures  ");
            Sb.Append("  where (name like '%sp_SettingsGetByName%' )  ");
            Sb.Append("  )  ");
            Sb.Append("  begin  ");
            Sb.Append("  drop proc sp_SettingsGetByName   ");
            Sb.Append("  end  ");
            try { DapperHelper.ExecuteSqlStatement(Sb.ToString()); } catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
            Sb.Clear();
            Sb.Append("  if exists (select name from sys.procedures  ");
            Sb.Append("  where (name like '%sp_SettingsInsert%' )  ");
            Sb.Append("  )  ");
            Sb.Append("  begin  ");
            Sb.Append("  drop proc sp_SettingsInsert   ");
            Sb.Append("  end  ");
            try { DapperHelper.ExecuteSqlStatement(Sb.ToString()); } catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
            Sb.Clear();
            Sb.Append("  if exists (select name from sys.procedures  ");
            Sb.Append("  where (name like '%sp_SettingsUpdate%' )  ");
            Sb.Append("  )  ");
            Sb.Append("  begin  ");
            Sb.Append("  drop proc sp_SettingsUpdate   ");
            Sb.Append("  end  ");
            try { DapperHelper.ExecuteSqlStatement(Sb.ToString()); } catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
            Sb.Clear();
            Sb.Append("  if exists (select name from sys.procedures  ");
            Sb.Append("  where (name like '%sp_SettingsPublished%' )  ");
            Sb.Append("  )  ");
            Sb.Append("  begin  ");
            Sb.Append("  drop proc sp_SettingsPublished   ");
            Sb.Append("  end  ");
            try { DapperHelper.ExecuteSqlStatement(Sb.ToString()); } catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
        }
        /// <summary>
        /// Creates sp_UsersRoles, which sets up user 1 as an administrator when executed; creating
        /// it does not run it.
        /// </summary>
        public void UserRoles()
        {
            StringBuilder Sb = new StringBuilder();
            Sb.Append(" CREATE proc sp_UsersRoles  ");
            Sb.Append(" as ");
            Sb.Append(" begin ");
            Sb.Append("  ");
            // Overwrites the stored password hash of user 1 on every execution, whether or not the
            // role rows below already exist.
            Sb.Append(" update userlist set hashpassword='<ADMIN_PASSWORD_HASH>' where userid=1 ");
            Sb.Append("  ");
            // The existence checks make the procedure repeatable: a second run inserts neither a
            // duplicate role 1 nor a duplicate user-role pair (1,1).
            Sb.Append(" If Not Exists(select * from roles where roleid = 1 and name='admin') ");
            Sb.Append(" begin ");
            Sb.Append(" insert into roles values(1,'admin') ");
            Sb.Append(" end ");
            Sb.Append("  ");
            Sb.Append(" If Not Exists(select * from userroles where roleid = 1 and userid=1) ");
            Sb.Append(" begin ");
            // The insert lists no column names, so it relies on the userroles column order that
            // the check above it implies, roleid first and userid second.
            Sb.Append(" insert into userroles values (1,1) ");
            Sb.Append(" end ");
            Sb.Append(" end ");

            try { DapperHelper.ExecuteSqlStatement(Sb.ToString()); } catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
        }
        /// <summary>
        /// Creates sp_SelectRefererBySpid, which lists published referers together with their
        /// speciality detail, either for one speciality or for all of them.
        /// </summary>
        public void SelectRefererBySpid()
        {
            StringBuilder Sb = new StringBuilder();
            Sb.Append("  ");
            Sb.Append(" create procedure   sp_SelectRefererBySpid @sp_id int  ");
            Sb.Append(" as ");
            Sb.Append(" begin ");
            Sb.Append(" select a.*,b.detail from referer a ");
            Sb.Append(" left join  ");
            // Passing 0 turns the filter into b.sp_id = b.sp_id, which lists every speciality; for
            // example, @sp_id 5 keeps only rows whose sp_id is 5. Because the WHERE clause tests
            // the joined speciality column, referers with no matching speciality row drop out even
            // though the join is a left join.
            Sb.Append(" speciality b on a.sp_id=b.sp_id where b.sp_id=case when  @sp_id  =0 then b.sp_id else @sp_id end and a.published=1 ");
            Sb.Append(" order by refid ");
            Sb.Append(" end ");
            Sb.Append("  ");
            try { DapperHelper.ExecuteSqlStatement(Sb.ToString()); } catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
        }
        /// <summary>
        /// Creates sp_GetWebReferer, a search over published referers that returns each match with
        /// its speciality detail.
        /// </summary>
        public void GetWebReferer()
        {
            StringBuilder Sb = new StringBuilder();
            Sb.Append(" CREATE procedure sp_GetWebReferer @search varchar(50) ");
            Sb.Append(" as ");
            Sb.Append(" begin ");
            // The search text is wrapped in % on both sides, so it matches anywhere inside refid
            // or referer. For example, searching 12 finds refid 112 and refid 1203. A left join
            // keeps referers whose sp_id has no speciality row, and those rows get a null detail.
            Sb.Append("select a.*,b.detail from referer a left join speciality b on a.sp_id = b.sp_id where  a.published=1 and ( a.refid like '%'+@search+'%' or a.referer like '%'+@search+'%' ) order by a.refid");
            Sb.Append("  ");
            Sb.Append(" end ");
            try { DapperHelper.ExecuteSqlStatement(Sb.ToString()); } catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
        }
        /// <summary>
        /// Creates sp_GetWebSpeciality, the speciality counterpart of sp_GetWebReferer.
        /// </summary>
        public void GetWebSpeciality()
        {
            StringBuilder Sb = new StringBuilder();
            Sb.Append(" create  procedure sp_GetWebSpeciality @search varchar(50) ");
            Sb.Append(" as ");
            Sb.Append(" begin ");
            // The same substring match is applied to sp_id and detail, results are limited to
            // published rows, and they are ordered by sp_id.
            Sb.Append(" select * from Speciality where  published=1 and (sp_id like '%'+@search+'%' or detail like '%'+@search+'%') order by sp_id ");
            Sb.Append(" end ");
            try { DapperHelper.ExecuteSqlStatement(Sb.ToString()); } catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
        }
        /// <summary>
        /// Creates sp_SpecialityPublished, which sets the published flag of one speciality to the
        /// bit it is given.
        /// </summary>
        public void SpecialityPublished()
        {
            StringBuilder Sb = new StringBuilder();
            Sb.Append(" CREATE procedure sp_SpecialityPublished @sp_id int , @published bit ");
            Sb.Append(" as ");
            Sb.Append(" begin ");
            Sb.Append("  ");
            // The update runs in an explicit transaction inside TRY/CATCH. An error jumps to the
            // catch block, which reports the message and rolls the work back.
            Sb.Append(" begin try  ");
            Sb.Append(" \t\t\tbegin transaction  ");
            Sb.Append(" update Speciality set published=@published where sp_id=@sp_id ");
            Sb.Append(" commit transaction ");
            Sb.Append(" \t end try  ");
            Sb.Append(" \t\tbegin catch  ");
            Sb.Append(" \t\tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            // The error number and state are read along with the message, but only the message is
            // passed on to raiserror.
            Sb.Append(" \t\tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            // Severity 16 returns the error to the caller without ending the batch, so the
            // rollback on the next line still runs.
            Sb.Append(" \t\traiserror(@err_msg,16,1) ");
            Sb.Append(" \t\trollback transaction ");
            Sb.Append(" \t\tend catch ");
            Sb.Append("  ");
            Sb.Append(" end ");
            try { DapperHelper.ExecuteSqlStatement(Sb.ToString()); } catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
        }
        /// <summary>
        /// Creates sp_RefererPublished, which has the same shape as sp_SpecialityPublished but
        /// works on referer rows matched by refid.
        /// </summary>
        public void RefererPublished()
        {
            StringBuilder Sb = new StringBuilder();
            Sb.Append("  ");
            Sb.Append(" create procedure sp_RefererPublished @refid int , @published bit ");
            Sb.Append(" as ");
            Sb.Append(" begin ");
            Sb.Append("  ");
            Sb.Append(" begin try  ");
            Sb.Append(" \t\t\tbegin transaction  ");
            // An id that matches no row updates nothing and commits without raising an error.
            Sb.Append(" update referer set published=@published where refid=@refid ");
            Sb.Append(" commit transaction ");
            Sb.Append(" \t end try  ");
            Sb.Append(" \t\tbegin catch  ");
            Sb.Append(" \t\tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            Sb.Append(" \t\tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            Sb.Append(" \t\traiserror(@err_msg,16,1) ");
            Sb.Append(" \t\trollback transaction ");
            Sb.Append(" \t\tend catch ");
            Sb.Append("  ");
            Sb.Append(" end ");
            try { DapperHelper.ExecuteSqlStatement(Sb.ToString()); } catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
        }
        /// <summary>
        /// Creates sp_DeletePageContent, which deletes the page_content row whose sn matches, using
        /// the same transaction and catch pattern as the publish procedures.
        /// </summary>
        public void DeletePageContent()
        {
            StringBuilder Sb = new StringBuilder();
            Sb.Append("  ");
            Sb.Append(" CREATE procedure sp_DeletePageContent @sn int ");
            Sb.Append(" as ");
            Sb.Append(" begin ");
            Sb.Append("  ");
            Sb.Append(" begin try  ");
            Sb.Append(" \t\t\tbegin transaction  ");
            // Every row with the given sn is removed, and a missing sn deletes nothing without
            // raising an error.
            Sb.Append(" delete from page_content where sn=@sn ");
            Sb.Append(" commit transaction ");
            Sb.Append(" \t end try  ");
            Sb.Append(" \t\tbegin catch  ");
            Sb.Append(" \t\tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            Sb.Append(" \t\tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            Sb.Append(" \t\traiserror(@err_msg,16,1) ");
            Sb.Append(" \t\trollback transaction ");
            Sb.Append(" \t\tend catch ");
            Sb.Append(" end ");
            try { DapperHelper.ExecuteSqlStatement(Sb.ToString()); } catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }

        }
        /// <summary>
        /// The C# method name differs from the procedure it creates, sp_PhotoDelete, which DropProc
        /// removes under that name.
        /// </summary>
        public void DeletePhoto()
        {
            StringBuilder Sb = new StringBuilder();
            Sb.Append(" CREATE procedure sp_PhotoDelete @id int  ");
            Sb.Append(" as ");
            Sb.Append(" begin ");
            Sb.Append("  ");
            Sb.Append(" begin try  ");
            Sb.Append(" \t\t\tbegin transaction  ");
            // Removes the patientfileupload row with the given id; this works only on database
            // rows.
            Sb.Append(" delete from patientfileupload where id=@id ");
            Sb.Append(" commit transaction ");
            Sb.Append(" \t end try  ");
            Sb.Append(" \t\tbegin catch  ");
            Sb.Append(" \t\tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            Sb.Append(" \t\tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            Sb.Append(" \t\traiserror(@err_msg,16,1) ");
            Sb.Append(" \t\trollback transaction ");
            Sb.Append(" \t\tend catch ");
            Sb.Append(" end ");
            try { DapperHelper.ExecuteSqlStatement(Sb.ToString()); } catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }

        }
        /// <summary>
        /// Creates sp_Settings. When executed, it creates the settings table and seeds it in a
        /// single transaction.
        /// </summary>
        public void Settings()
        {
            StringBuilder Sb = new StringBuilder();
            Sb.Append(" create proc sp_Settings ");
            Sb.Append(" as  ");
            Sb.Append(" begin ");
            Sb.Append("  ");
            Sb.Append(" begin try  ");
            Sb.Append(" \t\t\tbegin transaction  ");
            // The table is created at execution time, not when this method runs. A second
            // execution fails because the table already exists, and the catch block reports that
            // error and rolls back.
            Sb.Append(" create table settings( ");
            // id is the primary key, so the seed inserts below and sp_SettingsInsert must never
            // reuse an existing id.
            Sb.Append(" id int NOT NULL PRIMARY KEY  , ");
            Sb.Append(" name varchar(50), ");
            Sb.Append(" display_name varchar(50), ");
            Sb.Append(" value varchar(max), ");
            Sb.Append(" published bit, ");
            Sb.Append(" serial int, ");
            Sb.Append(" SettingGroup varchar(50) ");
            Sb.Append(" ); ");
            Sb.Append("  ");
            // Twenty-four rows are seeded with ids 1 to 24. Each row's serial equals its id, which
            // gives the display order used by sp_SettingsGetByName. SettingGroup puts each row
            // into a section such as top_header, contact, icon, location, email, others or color.
            Sb.Append(" insert into settings(id,name,display_name,value,published,serial,SettingGroup) values  ");
            Sb.Append(" (1,'firm_name','Firm Name',' ',1,1,'top_header') ");
            Sb.Append("  ");
            Sb.Append(" insert into settings(id,name,display_name,value,published,serial,SettingGroup) values  ");
            Sb.Append(" (2,'firm_slogan','Slogan','',1,2,'top_header') ");
            Sb.Append("  ");
            Sb.Append("  ");
            Sb.Append(" insert into settings(id,name,display_name,value,published,serial,SettingGroup) values  ");
            Sb.Append(" (3,'emergency_no','Emergrncy Number','',1,3,'contact') ");
            Sb.Append("  ");
            Sb.Append(" insert into settings(id,name,display_name,value,published,serial,SettingGroup) values  ");
            Sb.Append(" (4,'phone_no_one','Phone Number(first)','',1,4,'contact') ");
            Sb.Append("  ");
            Sb.Append(" insert into settings(id,name,display_name,value,published,serial,SettingGroup) values  ");
            Sb.Append(" (5,'phone_no_two','Phone Number(second)','',1,5,'contact') ");
            Sb.Append("  ");
            Sb.Append(" insert into settings(id,name,display_name,value,published,serial,SettingGroup) values  ");
            Sb.Append(" (6,'phone_no_three','Phone Number(third)','',1,6,'contact') ");
            Sb.Append("  ");
            Sb.Append(" insert into settings(id,name,display_name,value,published,serial,SettingGroup) values  ");
            Sb.Append(" (7,'phone_no_four','Phone Number(fourth)','',1,7,'contact') ");
            Sb.Append("  ");
            Sb.Append(" insert into settings(id,name,display_name,value,published,serial,SettingGroup) values  ");
            Sb.Append(" (8,'book_appointment_link','Book Appointment','',1,8,'top_header') ");
            Sb.Append("  ");
            Sb.Append(" insert into settings(id,name,display_name,value,published,serial,SettingGroup) values  ");
            Sb.Append(" (9,'patient_report_link','Patient Report','',1,9,'top_header') ");
            Sb.Append("  ");
            Sb.Append(" insert into settings(id,name,display_name,value,published,serial,SettingGroup) values  ");
            Sb.Append(" (10,'facebook_link','Facebook','',1,10,'icon') ");
            Sb.Append("  ");
            Sb.Append(" insert into settings(id,name,display_name,value,published,serial,SettingGroup) values  ");
            Sb.Append(" (11,'instagram_link','Instagram','',1,11,'icon') ");
            Sb.Append("  ");
            Sb.Append(" insert into settings(id,name,display_name,value,published,serial,SettingGroup) values  ");
            Sb.Append(" (12,'tiktok_link','Tiktok','',1,12,'icon') ");
            Sb.Append("  ");
            Sb.Append(" insert into settings(id,name,display_name,value,published,serial,SettingGroup) values  ");
            Sb.Append(" (13,'linkedin_link','Linkedin','',1,13,'icon') ");
            Sb.Append("  ");
            Sb.Append(" insert into settings(id,name,display_name,value,published,serial,SettingGroup) values  ");
            Sb.Append(" (14,'youtube_link','Youtube','',1,14,'icon') ");
            Sb.Append("  ");
            Sb.Append(" insert into settings(id,name,display_name,value,published,serial,SettingGroup) values  ");
            Sb.Append(" (15,'po_box','PO Box','',1,15,'location') ");
            Sb.Append("  ");
            Sb.Append(" insert into settings(id,name,display_name,value,published,serial,SettingGroup) values  ");
            Sb.Append(" (16,'address_one','Address one','',1,16,'location') ");
            Sb.Append("  ");
            Sb.Append(" insert into settings(id,name,display_name,value,published,serial,SettingGroup) values  ");
            Sb.Append(" (17,'address_two','Address Two','',1,17,'location') ");
            Sb.Append("  ");
            Sb.Append(" insert into settings(id,name,display_name,value,published,serial,SettingGroup) values  ");
            Sb.Append(" (18,'customer_support_email','Customer Support Email','',1,18,'email') ");
            Sb.Append("  ");
            Sb.Append(" insert into settings(id,name,display_name,value,published,serial,SettingGroup) values  ");
            Sb.Append(" (19,'email_one','Email One','',1,19,'email') ");
            Sb.Append("  ");
            Sb.Append(" insert into settings(id,name,display_name,value,published,serial,SettingGroup) values  ");
            Sb.Append(" (20,'email_two','Email Two','',1,20,'email') ");
            Sb.Append("  ");
            Sb.Append(" insert into settings(id,name,display_name,value,published,serial,SettingGroup) values  ");
            Sb.Append(" (21,'map_url','Map','',1,21,'location') ");
            Sb.Append("  ");
            Sb.Append(" insert into settings(id,name,display_name,value,published,serial,SettingGroup) values  ");
            Sb.Append(" (22,'remarks','Remarks','',1,22,'others') ");
            Sb.Append("  ");
            Sb.Append("  ");
            Sb.Append(" insert into settings(id,name,display_name,value,published,serial,SettingGroup) values  ");
            Sb.Append(" (23,'primary_color','Primary Color','',1,23,'color') ");
            Sb.Append("  ");
            Sb.Append(" insert into settings(id,name,display_name,value,published,serial,SettingGroup) values  ");
            Sb.Append(" (24,'secondary_color','Secondary Color','',1,24,'color') ");


            // The commit is reached only if the table creation and all 24 inserts succeed, so a
            // partial seed is never kept.
            Sb.Append(" commit transaction ");
            Sb.Append(" \t end try  ");
            // The catch block matches the one in the other procedures: it raises the message with
            // severity 16 and then rolls back.
            Sb.Append(" \t\tbegin catch  ");
            Sb.Append(" \t\tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            Sb.Append(" \t\tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            Sb.Append(" \t\traiserror(@err_msg,16,1) ");
            Sb.Append(" \t\trollback transaction ");
            Sb.Append(" \t\tend catch ");
            Sb.Append(" end ");
            Sb.Append("  ");
            Sb.Append("  ");

          // As with every other method, an error while creating the procedure is written to the
          // console and the method returns normally.
          try { DapperHelper.ExecuteSqlStatement(Sb.ToString()); } catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
        }
        /// <summary>
        /// Creates sp_SettingsGetByName, a lookup of settings by part of their name.
        /// </summary>
        public void SettingsGet()
        {
            StringBuilder Sb = new StringBuilder();
            Sb.Append(" CREATE  proc sp_SettingsGetByName @name varchar(50) ");
            Sb.Append(" as ");
            Sb.Append(" begin ");
            // Matching is by substring, so a name can return several rows. For example, email
            // returns customer_support_email, email_one and email_two in serial order 18, 19, 20.
            Sb.Append(" select * from settings where name like '%'+@name+'%' order by serial ");
            Sb.Append(" end ");
            try { DapperHelper.ExecuteSqlStatement(Sb.ToString()); } catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
        }
        /// <summary>
        /// Creates sp_SettingsInsert, which adds a settings row with the next free id.
        /// </summary>
        public void SettingInsert()
        {
            StringBuilder Sb = new StringBuilder();
            Sb.Append("  ");
            Sb.Append(" CREATE proc sp_SettingsInsert (@id int,@name varchar(50),@display_name varchar(50),@value varchar(max),@published bit,@serial int,@SettingGroup varchar(50)) ");
            Sb.Append(" as ");
            Sb.Append(" begin ");
            Sb.Append(" begin try  ");
            Sb.Append(" \t\t\tbegin transaction  ");
            Sb.Append(" declare @max_id int ");
            // The new id is the current maximum plus one. With the 24 seeded rows, the next insert
            // gets id 25.
            Sb.Append(" select @max_id = max(id)+1 from settings ");
            // On an empty table max(id) is null and so is max(id)+1, so ISNULL starts numbering at
            // 1.
            Sb.Append("       SET @max_id=ISNULL(@max_id,1) ");
            Sb.Append(" insert into settings(id,name,display_name,value,published,serial,SettingGroup) values  ");
            // The computed @max_id goes into the id column; every other column comes from the
            // matching parameter.
            Sb.Append(" (@max_id,@name,@display_name,@value,@published,@serial,@SettingGroup) ");
            Sb.Append(" commit transaction ");
            Sb.Append(" end try  ");
            Sb.Append(" \tbegin catch  ");
            Sb.Append(" \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            Sb.Append(" \tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            Sb.Append("     raiserror(@err_msg,16,1) ");
            Sb.Append(" \t ");
            Sb.Append(" \trollback transaction ");
            Sb.Append(" \t ");
            Sb.Append(" end catch ");
            Sb.Append(" end ");

            try { DapperHelper.ExecuteSqlStatement(Sb.ToString()); } catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
        }
        public void SettingUpdate()
        {
            StringBuilder Sb = new StringBuilder();
            Sb.Append("  ");
            Sb.Append(" CREATE proc sp_SettingsUpdate (@id int,@name varchar(50),@display_name varchar(50),@value varchar(max),@published bit,@serial int,@SettingGroup varchar(50)) ");
            Sb.Append(" as ");
            Sb.Append(" begin ");
            Sb.Append(" begin try  ");
            Sb.Append(" \t\t\tbegin transaction  ");
            Sb.Append(" update  settings set  ");
            // All six columns are set together, so a caller that wants to change one field must
            // pass the current values of the others. Otherwise they are overwritten, including
            // with nulls.
            Sb.Append(" name=@name ,display_name=@display_name ,value=@value,published=@published,serial=@serial,SettingGroup=@SettingGroup where id=@id ");
            Sb.Append(" commit transaction ");
            Sb.Append(" end try  ");
            Sb.Append(" \tbegin catch  ");
            Sb.Append(" \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            Sb.Append(" \tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            Sb.Append("     raiserror(@err_msg,16,1) ");
            Sb.Append(" \t ");
            Sb.Append(" \trollback transaction ");
            Sb.Append(" \t ");
            Sb.Append(" end catch ");
            Sb.Append(" end ");

            try { DapperHelper.ExecuteSqlStatement(Sb.ToString()); } catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
        }
        /// <summary>
        /// Creates sp_SettingsPublished, which sets the published flag of one settings row. Its
        /// shape matches sp_SpecialityPublished and sp_RefererPublished.
        /// </summary>
        public void SettingPublishedToggle()
        {
            StringBuilder Sb = new StringBuilder();
            Sb.Append(" create procedure sp_SettingsPublished @id int , @published bit ");
            Sb.Append(" as ");
            Sb.Append(" begin ");
            Sb.Append("  ");
            Sb.Append(" begin try  ");
            Sb.Append(" \t\t\tbegin transaction  ");
            // Rows are matched on the primary key, so at most one row changes. An unknown id
            // changes nothing and raises no error.
            Sb.Append(" update settings set published=@published where id=@id ");
            Sb.Append(" commit transaction ");
            Sb.Append(" \t end try  ");
            Sb.Append(" \t\tbegin catch  ");
            Sb.Append(" \t\tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            Sb.Append(" \t\tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            Sb.Append(" \t\traiserror(@err_msg,16,1) ");
            Sb.Append(" \t\trollback transaction ");
            Sb.Append(" \t\tend catch ");
            Sb.Append("  ");
            Sb.Append(" end ");
            // A failure here, for example when sp_SettingsPublished still exists because DropProc
            // did not run first, is only written to the console.
            try { DapperHelper.ExecuteSqlStatement(Sb.ToString()); } catch (Exception ex) { Console.Write(" Error info:" + ex.Message); }
        }

    }
}
