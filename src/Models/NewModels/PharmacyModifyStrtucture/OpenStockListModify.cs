/*
 * Installs the stored procedure sp_OpenStockList, which lists a firm's opening-stock rows with
 * drug details. DropProc removes an existing copy, and OpenStockListGet sends the CREATE text
 * through DapperHelper.ExecuteSqlStatement and logs the result with SharedModify.PostModifyLog.
 * DropProc must run first if the procedure exists. Failures are written to the console and are not
 * rethrown.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture
{
    public class OpenStockListModify
    {
        public void DropProc()
        {
            StringBuilder builder = new StringBuilder();

            builder.Append(" if exists (select name from sys.procedures ");
            builder.Append(" where (name like '%sp_OpenStockList%' ) ");
            builder.Append(" ) ");
            builder.Append(" begin ");
            builder.Append(" drop proc sp_OpenStockList   ");
            builder.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());

            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

        }

        public void OpenStockListGet()
        {
            StringBuilder builder = new StringBuilder();

            // The procedure body has no BEGIN/END, so it runs to the end of the submitted text.
            builder.Append(" create proc sp_OpenStockList @firm int ");
            builder.Append(" as ");
            builder.Append("  ");
            // Each stopen row comes back with every column, plus the drug's name, unit and company
            // code. The inner join leaves out stopen rows that have no matching drug.
            builder.Append(" SELECT b.prodname, b.unit, b.compcode, a.* ");
            builder.Append(" FROM stopen a ");
            builder.Append(" JOIN drug b ON a.md_code = b.md_code ");
            // The subquery limits codes to those with opening stock for @firm, and the outer firm
            // test limits the rows themselves to that firm. Results are ordered by drug code.
            builder.Append(" WHERE a.md_code IN ( ");
            builder.Append("     SELECT md_code ");
            builder.Append("     FROM stopen ");
            builder.Append("     WHERE firm = @firm ");
            builder.Append("     GROUP BY md_code ");
            builder.Append(" ) ");
            builder.Append(" AND a.firm = @firm ");
            builder.Append(" order by md_code ");

            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());
                SharedModify.PostModifyLog("sp_OpenStockList", 1, "Success", "api/OpenStockList", 1018);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_OpenStockList", 0, e.Message, "api/OpenStockList", 1018);
            }

        }
    }
}
