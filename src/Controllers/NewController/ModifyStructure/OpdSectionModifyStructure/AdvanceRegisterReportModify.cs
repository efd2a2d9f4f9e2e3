/*
 * Rebuilds the sp_AdvanceRegSelect stored procedure in two calls. DropProc removes any existing
 * one, and then AdvanceRegisterReportSelect creates it, so they must run in that order or the
 * create fails on an existing name. Each sends SQL text through DapperHelper.ExecuteSqlStatement
 * with no parameters and catches its own exceptions, writing them to the console. Only the create
 * step records an outcome through SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure
{
    public class AdvanceRegisterReportModify
    {
        public void DropProc()
        {
            StringBuilder sqlBuilder = new StringBuilder();
            // The guard skips the drop when no procedure name contains this text, so a first run
            // on a database without it does not error.
            sqlBuilder.Append(" if exists (select name from sys.procedures ");
            sqlBuilder.Append(" where (name like '%sp_AdvanceRegSelect%' ) ");
            sqlBuilder.Append(" ) ");
            sqlBuilder.Append(" begin ");
            sqlBuilder.Append(" drop proc sp_AdvanceRegSelect  ");
            sqlBuilder.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlBuilder.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        public void AdvanceRegisterReportSelect()
        {
            StringBuilder sqlBuilder = new StringBuilder();
            // CREATE PROCEDURE has to start its own batch, which is why it is sent in a call
            // separate from the drop. Both date bounds are inclusive.
            sqlBuilder.Append(" create procedure sp_AdvanceRegSelect(@initdate DateTime, @finaldate DateTime) ");
            sqlBuilder.Append(" as ");
            sqlBuilder.Append(" select a.*, b.pname, c.bs_date, d.username, e.username as receivedby ");
            sqlBuilder.Append(" from advance a left join ");
            sqlBuilder.Append(" member b on a.hospid=b.hospid left join calendar c on a.ddate=c.ad_Date ");
            // userlist is joined twice: d maps a.[user] to username, and e maps a.user1 to
            // receivedby.
            sqlBuilder.Append(" left join userlist d on a.[user]=d.userid ");
            sqlBuilder.Append(" left join userlist e on a.user1=e.userid ");
            sqlBuilder.Append(" where a.ddate>=@initdate and a.ddate<=@finaldate ");
            sqlBuilder.Append(" and b.pname like '%%' ");
            sqlBuilder.Append(" order by a.ddate ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlBuilder.ToString(), null);
                SharedModify.PostModifyLog("sp_AdvanceRegSelect", 1, "Success", "api/OpdSection/AdvanceRegister/Select", 123);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_AdvanceRegSelect", 0, ex.Message, "api/OpdSection/AdvanceRegister/Select", 123);
            }
        }
    }
}
