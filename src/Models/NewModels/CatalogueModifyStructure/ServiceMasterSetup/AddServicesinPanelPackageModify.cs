/*
 * Creates the SQL Server stored procedures behind service panels. A panel is a service row flagged
 * panel=1, and the panel table links each panel id to member service ids under its own plid key.
 * DropProc removes every procedure the other methods create, so it must run first: each create
 * method issues a plain CREATE, which fails when the procedure already exists. Each create method
 * builds the batch text in a StringBuilder, runs it through DapperHelper.ExecuteSqlStatement and
 * records the outcome with SharedModify.PostModifyLog: flag 1 with "Success", or flag 0 with the
 * exception message. Exceptions from the SQL execution are caught and printed rather than thrown.
 */
using System;
using System.Linq;
using System.Text;
using belmedor.api.Belmedor.Helpers;

namespace belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.ServiceMasterSetup
{
    /// <summary>
    /// Holds no state, so one instance can run the drop and then every create in turn; the only
    /// ordering rule between the methods is drop before create.
    /// </summary>
    public class AddServicesinPanelPackageModify
    {
        #region Drop Procedure

        /// <summary>
        /// Runs eight separate drop batches, one per procedure, reusing one builder. Each batch has
        /// its own try/catch, so a failed drop is printed to the console and the next drop still
        /// runs. Nothing is sent to the modify log from here.
        /// </summary>
        public void DropProc()
        {
            StringBuilder strSql = new StringBuilder();

            // Guarding the drop with IF EXISTS on sys.procedures lets this run without error on a
            // database where the procedure was never created.
            strSql.Append(" if exists (select name from sys.procedures ");
            strSql.Append(" where (name like '%sp_GetServicePanelList%' ) ");
            strSql.Append(" ) ");
            strSql.Append(" begin ");
            strSql.Append(" drop proc sp_GetServicePanelList  ");
            strSql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString());
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
            }

            // Clearing empties the builder so the next batch doesn't still carry the previous drop
            // statement.
            strSql.Clear();
            strSql.Append(" if exists (select name from sys.procedures ");
            strSql.Append(" where (name like '%sp_GetServicePanelDetails%' ) ");
            strSql.Append(" ) ");
            strSql.Append(" begin ");
            strSql.Append(" drop proc sp_GetServicePanelDetails  ");
            strSql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString());
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
            }


            strSql.Clear();
            strSql.Append(" if exists (select name from sys.procedures ");
            strSql.Append(" where (name like '%sp_GetServiceDetailsSum%' ) ");
            strSql.Append(" ) ");
            strSql.Append(" begin ");
            strSql.Append(" drop proc sp_GetServiceDetailsSum  ");
            strSql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString());
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
            }


            // ServiceRptServGet is dropped with the panel procedures because ServiceSelect in this
            // class recreates it.
            strSql.Clear();
            strSql.Append(" if exists (select name from sys.procedures ");
            strSql.Append(" where (name like '%ServiceRptServGet%' ) ");
            strSql.Append(" ) ");
            strSql.Append(" begin ");
            strSql.Append(" drop proc ServiceRptServGet  ");
            strSql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString());
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
            }

            strSql.Clear();
            strSql.Append(" if exists (select name from sys.procedures ");
            strSql.Append(" where (name like '%sp_ServicePanelAdd%' ) ");
            strSql.Append(" ) ");
            strSql.Append(" begin ");
            strSql.Append(" drop proc sp_ServicePanelAdd  ");
            strSql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString());
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
            }

            strSql.Clear();
            strSql.Append(" if exists (select name from sys.procedures ");
            strSql.Append(" where (name like '%sp_ServicePanelEdit%' ) ");
            strSql.Append(" ) ");
            strSql.Append(" begin ");
            strSql.Append(" drop proc sp_ServicePanelEdit  ");
            strSql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString());
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
            }

            strSql.Clear();
            strSql.Append(" if exists (select name from sys.procedures ");
            strSql.Append(" where (name like '%sp_ServicePanelDelete%' ) ");
            strSql.Append(" ) ");
            strSql.Append(" begin ");
            strSql.Append(" drop proc sp_ServicePanelDelete  ");
            strSql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString());
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
            }


            strSql.Clear();
            strSql.Append(" if exists (select name from sys.procedures ");
            strSql.Append(" where (name like '%sp_ServicePanelReport%' ) ");
            strSql.Append(" ) ");
            strSql.Append(" begin ");
            strSql.Append(" drop proc sp_ServicePanelReport  ");
            strSql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString());
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
            }

        }


        #endregion

        #region PanelSelect
        /// <summary>
        /// Creates sp_GetServicePanelList, which returns the panel services that match a search
        /// term, together with their group's AC_CODE and disc_code.
        /// </summary>
        public void PanelSelect()
        {
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" create  procedure sp_GetServicePanelList @search varchar(50) ");
            strSql.Append(" as ");
            strSql.Append(" begin ");
            // The comma join acts as an inner join, so a panel service whose GRPID has no
            // SERVGROUP row is left out. Wrapping the search in % on both sides matches the text
            // anywhere in SERVNAME or SERVID, e.g. "ray" matches "X-Ray Chest".
            strSql.Append(" select A.*,B.AC_CODE, b.disc_code from service A, SERVGROUP B WHERE A.GRPID=B.GRPID AND A.panel=1 and (SERVNAME like '%'+@search+'%' or SERVID like  '%'+@search+'%' )  ");
            strSql.Append(" end ");

            try
            {
                // The success log follows the execute, so it is written only when the CREATE ran
                // without throwing; otherwise the catch logs flag 0 with the error text.
                DapperHelper.ExecuteSqlStatement(strSql.ToString());
                Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_GetServicePanelList", 1, "Success", "api/AddServPanel/Search", 286);
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_GetServicePanelList", 0, ex.Message, "api/AddServPanel/Search", 286);
            }
        }
        #endregion


        #region PanelDetailGet
        /// <summary>
        /// Creates sp_GetServicePanelDetails, which lists each member row of one panel with the
        /// member's name, group name and rate, plus that member's share of the panel.
        /// </summary>
        public void PanelDetailGet()
        {
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" create procedure sp_GetServicePanelDetails @panelid int  ");
            strSql.Append(" as ");
            strSql.Append(" begin ");
            // pc multiplies dbo.safeDivide(member rate, member total) by 100, and dist_rate
            // multiplies the same value by the panel's own rate; both are cast to two decimals. If
            // the function returns the plain quotient, a member rated 200 in a panel whose members
            // total 800 and whose price is 1000 gets pc 25.00 and dist_rate 250.00.
            strSql.Append(" select a.*, b.servname, c.groupname, b.ratea, CAST( dbo.safeDivide(b.RATEA, e.total)*100 AS NUMERIC(12,2)) as pc, ");
            strSql.Append(" CAST( dbo.safeDivide(b.RATEA, e.total)*d.RATEA AS NUMERIC(12,2)) as dist_rate  ");
            strSql.Append("  from panel a left join service b on a.servid=b.servid  ");
            strSql.Append("  left join servgroup c on b.grpid=c.grpid  ");
            // This second join to service matches the panel id itself against SERVID, so d is the
            // panel's own service row and d.RATEA is the panel's price.
            strSql.Append("  LEFT JOIN service d on a.PANELID=d.SERVID  ");
            // An aggregate with no GROUP BY always yields exactly one row, and joining it on 1=1
            // attaches that member-rate total to every detail row.
            strSql.Append("  left join (select SUM(ratea) as total from panel a left join service b on a.SERVID=b.SERVID where PANELID=@panelid  ) e on 1=1  ");
            strSql.Append("  where a.panelid=@panelid  ");
            strSql.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString());
                Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_GetServicePanelDetails", 1, "Success", "api/AddServPanel/SelectByPanelId", 286);
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_GetServicePanelDetails", 0, ex.Message, "api/AddServPanel/SelectByPanelId", 286);
            }
        }
        #endregion


        #region GetSum
        /// <summary>
        /// Creates sp_GetServiceDetailsSum, which returns the total of the member rates for one
        /// panel as rateb; it is the same total that sp_GetServicePanelDetails divides by.
        /// </summary>
        public void GetSum()
        {
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" create  procedure sp_GetServiceDetailsSum @panelid int  ");
            strSql.Append(" as ");
            strSql.Append(" begin ");
            // SUM without GROUP BY gives one row even for a panel with no members, and rateb is
            // NULL in that case.
            strSql.Append("  select sum(ratea) as rateb from panel a left join service b on a.servid=b.servid where a.panelid=@panelid ");
            strSql.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString());
                Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_GetServiceDetailsSum", 1, "Success", "api/AddServPanel/Total", 286);
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_GetServiceDetailsSum", 0, ex.Message, "api/AddServPanel/Total", 286);
            }
        }
        #endregion

        #region ServiceSelect
        /// <summary>
        /// Creates ServiceRptServGet, a service search for the routes named in its log entry. It
        /// returns only services whose status is 'Active', with group account code, discount code,
        /// plid and group name, ordered by service name.
        /// </summary>
        public void ServiceSelect()
        {
            StringBuilder strSql = new StringBuilder();

            // There is no BEGIN/END, so the procedure body is everything up to the end of the
            // batch, which here is the single SELECT.
            strSql.Append(" CREATE proc ServiceRptServGet @search varchar(50) ");
            strSql.Append(" as ");
            strSql.Append("  Select A.*, B.AC_CODE as grpAc_code,b.disc_code,b.plid,  ");
            // NetFee adds VAT as a percentage of the rate and casts to two decimals: a rate of 500
            // with vat 5 gives 500 + 500*5/100 = 525.00.
            strSql.Append("  cast(a.ratea+(a.ratea*a.vat/100) as numeric(16, 2)) as NetFee, b.groupname   ");
            strSql.Append("  from Service A, SERVGROUP B where A.GRPID=B.GRPID AND  ");
            strSql.Append("  a.status='Active' and (  ");
            strSql.Append("  A.servname like '%'+@search+'%' ");
            strSql.Append("  or a.servid like '%'+@search+'%' )  ");
            strSql.Append("  order by a.servname  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString());
                Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("ServiceRptServGet", 1, "Success", "api/ReportSection/ServiceWise/ServiceGet,api/ServanameGet", 286);
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("ServiceRptServGet", 0, ex.Message, "api/ReportSection/ServiceWise/ServiceGet,api/ServanameGet", 286);
            }
        }
        #endregion


        #region Add, Update, Delete

        /// <summary>
        /// Creates sp_ServicePanelAdd, which inserts one panel member row under a newly computed
        /// plid.
        /// </summary>
        public void ServicePanelAdd()
        {
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" create procedure sp_ServicePanelAdd @panelid int, @servid int  ");
            strSql.Append(" as ");
            strSql.Append(" begin ");
            strSql.Append("  begin try  ");
            strSql.Append(" begin transaction  ");
            strSql.Append(" declare @max_plid int ");
            // The new key is the current highest plid plus one, read inside the transaction. On an
            // empty panel table MAX returns NULL and NULL+1 stays NULL, so ISNULL makes the first
            // key 11. If the highest plid is 40, the next insert gets 41.
            strSql.Append(" select @max_plid= max(plid)+1  from panel ");
            strSql.Append(" set @max_plid=isnull(@max_plid,11) ");
            strSql.Append(" insert into panel (plid, panelid, servid) values (@max_plid, @panelid, @servid)  ");
            strSql.Append(" commit transaction ");
            strSql.Append(" end try  ");
            // Any error in the try block jumps here. RAISERROR at severity 16 passes the original
            // message back to the caller as an error, and the open transaction is rolled back.
            strSql.Append(" begin catch  ");
            strSql.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            strSql.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            strSql.Append(" raiserror(@err_msg,16,1) ");
            strSql.Append(" rollback transaction ");
            strSql.Append(" end catch ");
            strSql.Append(" end ");
            strSql.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString());
                Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_ServicePanelAdd", 1, "Success", "api/AddServPanel/Insert", 286);
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_ServicePanelAdd", 0, ex.Message, "api/AddServPanel/Insert", 286);
            }
        }


        /// <summary>
        /// Creates sp_ServicePanelEdit, which sets a new panel id and service id on the row with
        /// the given plid. A plid that matches no row updates nothing and raises no error.
        /// </summary>
        public void ServicePanelEdit()
        {
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" create procedure sp_ServicePanelEdit @plid int,@panelid int, @servid int  ");
            strSql.Append(" as ");
            strSql.Append(" begin ");
            strSql.Append("  begin try  ");
            strSql.Append(" begin transaction  ");
            strSql.Append(" update panel set panelid=@panelid, servid=@servid where plid=@plid  ");
            strSql.Append(" commit transaction ");
            strSql.Append(" end try  ");
            strSql.Append(" begin catch  ");
            strSql.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            strSql.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            strSql.Append(" raiserror(@err_msg,16,1) ");
            strSql.Append(" rollback transaction ");
            strSql.Append(" end catch ");
            strSql.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString());
                Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_ServicePanelEdit", 1, "Success", "api/AddServPanel/Update", 286);
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_ServicePanelEdit", 0, ex.Message, "api/AddServPanel/Update", 286);
            }
        }


        /// <summary>
        /// Creates sp_ServicePanelDelete, which removes the member row keyed by plid. As with the
        /// edit, a plid that matches no row deletes nothing and is not an error.
        /// </summary>
        public void ServicePanelDelete()
        {
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" create procedure sp_ServicePanelDelete @plid int  ");
            strSql.Append(" as ");
            strSql.Append(" begin ");
            strSql.Append("  begin try  ");
            strSql.Append(" begin transaction  ");
            strSql.Append(" delete from panel where plid=@plid ");
            strSql.Append(" commit transaction ");
            strSql.Append(" end try  ");
            strSql.Append(" begin catch  ");
            strSql.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            strSql.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            strSql.Append(" raiserror(@err_msg,16,1) ");
            strSql.Append(" rollback transaction ");
            strSql.Append(" end catch ");
            strSql.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString());
                Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_ServicePanelDelete", 1, "Success", "api/ServPanel/Delete", 286);
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_ServicePanelDelete", 0, ex.Message, "api/ServPanel/Delete", 286);
            }
        }
        #endregion


        #region Report
        /// <summary>
        /// Creates sp_ServicePanelReport, which lists every panel with its members. Each panel
        /// service row is joined to its panel rows, then to each member's service row to get the
        /// member name; rows are ordered by panel name.
        /// </summary>
        public void ServicePanelReport()
        {
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" CREATE procedure sp_ServicePanelReport   ");
            strSql.Append(" as   ");
            strSql.Append(" begin   ");
            // The panel's servname is renamed panelname so it doesn't clash with the member's
            // servname from d. ratea and disc come from the panel's own service row, not from the
            // member.
            strSql.Append("  select C.*,a.servname as panelname ,d.servname ,a.ratea,a.disc from service A left join SERVGROUP B on A.GRPID=B.GRPID  ");
            // Because these are left joins starting from the panel service, a panel with no
            // members still appears once, with NULL member columns. A panel with three members
            // appears three times.
            strSql.Append(" left join panel c on  a.servid=c.panelid  ");
            strSql.Append(" left join service d on c.servid=d.servid ");
            strSql.Append(" where A.panel=1 order by a.servname  ");
            strSql.Append(" end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(strSql.ToString());
                Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_ServicePanelReport", 1, "Success", "api/ServPanel/Report", 286);
            }
            catch (System.Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                Models.NewModels.SharedModifyStructure.SharedModify.PostModifyLog("sp_ServicePanelReport", 0, ex.Message, "api/ServPanel/Report", 286);
            }
        }
        #endregion


    }
}
