using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// The steps the billing report install classes of this folder share: dropping their
    /// procedures, running one CREATE PROCEDURE text and logging the result to
    /// modifyStructureHistory (status 1 on success, 0 with the error text on failure), and
    /// creating a work table once.
    /// </summary>
    internal static class ReportProcInstall
    {
        /// <summary>
        /// Drops each named procedure that exists, so that the plain CREATE PROCEDURE texts can
        /// run again. A failed drop is only written to the console and the next one is tried.
        /// </summary>
        internal static void DropProcs(params string[] procnames)
        {
            foreach (string procname in procnames)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(" if exists (select name from sys.procedures ");
                sb.Append(" where (name = '" + procname + "' ) ");
                sb.Append(" ) ");
                sb.Append(" begin ");
                sb.Append(" drop proc " + procname + " ");
                sb.Append(" end ");
                try
                {
                    DapperHelper.ExecuteSqlStatement(sb.ToString());
                }
                catch (Exception ex)
                {
                    Console.Write("Error info:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Runs one CREATE PROCEDURE text and logs it under the route that calls the procedure
        /// and the webmenusys form_id of the report page.
        /// </summary>
        internal static void CreateProc(string procname, StringBuilder text, string api, int formid)
        {
            try
            {
                DapperHelper.ExecuteSqlStatement(text.ToString());
                SharedModify.PostModifyLog(procname, 1, "Success", api, formid);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog(procname, 0, ex.Message, api, formid);
            }
        }

        /// <summary>
        /// Creates a work table when it does not exist yet; an existing table and its rows are
        /// kept. Like the other table builders, nothing is written to the modify log.
        /// </summary>
        internal static void CreateTable(string tablename, string columns)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" if not exists (select table_name from information_schema.tables ");
            sb.Append(" where table_name = '" + tablename + "' ) ");
            sb.Append(" create table " + tablename + " ( " + columns + " ) ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        }
    }
}
