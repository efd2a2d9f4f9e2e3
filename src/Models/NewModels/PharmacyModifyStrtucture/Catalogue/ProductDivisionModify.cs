/*
 * Builds and runs SQL Server DDL for three stored procedures over the product_division table: a
 * lookup joined to the company list, an update and an insert. CREATE PROCEDURE fails on a name
 * that already exists, so DropProc removes existing copies and must run before the create methods.
 * Each create method sends one batch through DapperHelper.ExecuteSqlStatement. It then passes the
 * outcome to SharedModify.PostModifyLog: status 1 with "Success", or 0 with the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.Catalogue
{
    /// <summary>
    /// Stateless: every method builds and sends its own statement, so only the drop-then-create
    /// order matters.
    /// </summary>
    public class ProductDivisionModify
    {
        /// <summary>
        /// Drops the select, update and insert procedures, each in its own batch and try block, so
        /// a failure on one is printed and the others still run. The existence test uses LIKE with
        /// % on both sides, so it is met by any procedure whose name contains the text.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sqlStatement = new StringBuilder();
            sqlStatement.Append(" if exists (select name from sys.procedures ");
            sqlStatement.Append(" where (name like '%sp_product_division_Select%' ) ");
            sqlStatement.Append(" ) ");
            sqlStatement.Append(" begin ");
            sqlStatement.Append(" drop proc sp_product_division_Select   ");
            sqlStatement.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlStatement.ToString());
            }
            catch (Exception ex)
            {
                // Drop failures are only printed, so a procedure that could not be dropped shows
                // up as a failed CREATE in its create method.
                Console.Write("Error info:" + ex.Message);
            }

            sqlStatement.Clear();
            sqlStatement.Append(" if exists (select name from sys.procedures ");
            sqlStatement.Append(" where (name like '%sp_product_division_Update%' ) ");
            sqlStatement.Append(" ) ");
            sqlStatement.Append(" begin ");
            sqlStatement.Append(" drop proc sp_product_division_Update   ");
            sqlStatement.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlStatement.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sqlStatement.Clear();
            sqlStatement.Append(" if exists (select name from sys.procedures ");
            sqlStatement.Append(" where (name like '%sp_product_division_Insert%' ) ");
            sqlStatement.Append(" ) ");
            sqlStatement.Append(" begin ");
            sqlStatement.Append(" drop proc sp_product_division_Insert   ");
            sqlStatement.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlStatement.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        public void ProductDivisionSelect()
        {
            StringBuilder sqlStatement = new StringBuilder();
            sqlStatement.Append("    ");
            sqlStatement.Append(" CREATE procedure sp_product_division_Select   ");
            // The default is written as the string '0', which SQL Server converts to the int 0 for
            // the comparison below.
            sqlStatement.Append(" (@div_id int ='0')   ");
            sqlStatement.Append(" as   ");
            sqlStatement.Append(" begin    ");
            sqlStatement.Append(" if (@div_id= 0)   ");
            sqlStatement.Append(" select    ");
            sqlStatement.Append("  a.div_id   ,   ");
            sqlStatement.Append("  a.compcode  ,   ");
            sqlStatement.Append("  a.division_name ,   ");
            sqlStatement.Append("  a.allsales,   ");
            sqlStatement.Append("  a.crdays ,   ");
            sqlStatement.Append("  a.lockdays,   ");
            sqlStatement.Append("  b.COMPNAME   ");
            sqlStatement.Append("  from product_division a   ");
            // The left join keeps divisions whose compcode has no match in CMPLIST; for those rows
            // COMPNAME comes back null.
            sqlStatement.Append("  left join CMPLIST b on a.compcode = b.COMPCODE   ");
            // if/else picks one of the two selects, and each branch is a single statement, so no
            // begin/end is needed.
            sqlStatement.Append(" else   ");
            sqlStatement.Append(" select    ");
            sqlStatement.Append("  a.div_id   ,   ");
            sqlStatement.Append("  a.compcode  ,   ");
            sqlStatement.Append("  a.division_name ,   ");
            sqlStatement.Append("  a.allsales,   ");
            sqlStatement.Append("  a.crdays ,   ");
            sqlStatement.Append("  a.lockdays,   ");
            sqlStatement.Append("  b.COMPNAME   ");
            sqlStatement.Append("  from product_division a   ");
            sqlStatement.Append("  left join CMPLIST b on a.compcode = b.COMPCODE   ");
            sqlStatement.Append("  where div_id=@div_id   ");
            sqlStatement.Append(" end   ");
            try
            {
                // The log call runs only when the batch executes without throwing; otherwise the
                // catch logs status 0 with the exception message under the same procedure name and
                // route.
                DapperHelper.ExecuteSqlStatement(sqlStatement.ToString());
                SharedModify.PostModifyLog("sp_product_division_Select", 1, "Success",
                "api/ProductDivision", 1015);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_product_division_Select", 0, ex.Message,
                "api/ProductDivision", 1015);
            }
        }

        public void ProductDivisionUpdate()
        {
            StringBuilder sqlStatement = new StringBuilder();
            sqlStatement.Append(" CREATE procedure sp_product_division_Update(     ");
            sqlStatement.Append("  @div_id int  ,     ");
            sqlStatement.Append("  @compcode int ,     ");
            sqlStatement.Append("  @division_name varchar(100) ,     ");
            sqlStatement.Append("  @allsales bit ,     ");
            sqlStatement.Append("  @crdays int ,     ");
            sqlStatement.Append("  @lockdays int      ");
            sqlStatement.Append(" )     ");
            sqlStatement.Append(" as     ");
            sqlStatement.Append(" begin     ");
            sqlStatement.Append(" begin try         ");
            sqlStatement.Append("               begin transaction    ");
            sqlStatement.Append(" update product_division     ");
            sqlStatement.Append(" set  compcode=@compcode  ,     ");
            sqlStatement.Append("   division_name=@division_name ,     ");
            sqlStatement.Append("   allsales= @allsales,     ");
            sqlStatement.Append("   crdays= @crdays ,     ");
            sqlStatement.Append("   lockdays =  @lockdays     ");
            sqlStatement.Append("      ");
            sqlStatement.Append(" where div_id=@div_id     ");
            sqlStatement.Append("   commit transaction         ");
            sqlStatement.Append("    end try         ");
            // On error the catch block raises the message again at severity 16 for the caller,
            // then rolls back the open transaction.
            sqlStatement.Append("    begin catch         ");
            sqlStatement.Append("    declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)         ");
            sqlStatement.Append("    select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE()         ");
            sqlStatement.Append("    raiserror(@err_msg,16,1)         ");
            sqlStatement.Append("    rollback transaction         ");
            sqlStatement.Append("    end catch       ");
            sqlStatement.Append(" end   ");
            sqlStatement.Append("      ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlStatement.ToString());
                SharedModify.PostModifyLog("sp_product_division_Update", 1, "Success",
                "api/ProductDivision/Update", 1015);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_product_division_Update", 0, ex.Message,
                "api/ProductDivision/Update", 1015);
            }
        }

        /// <summary>
        /// Creates sp_product_division_Insert, which adds one division under a newly computed id.
        /// The procedure has no transaction or try/catch, so an insert error goes straight back to
        /// the caller.
        /// </summary>
        public void ProductDivisionInsert()
        {
            StringBuilder sqlStatement = new StringBuilder();
            sqlStatement.Append("    ");
            sqlStatement.Append(" CREATE procedure [dbo].[sp_product_division_Insert](   ");
            sqlStatement.Append("  @div_id int  ,   ");
            sqlStatement.Append("  @compcode int ,   ");
            sqlStatement.Append("  @division_name varchar(100) ,   ");
            sqlStatement.Append("  @allsales bit ,   ");
            sqlStatement.Append("  @crdays int ,   ");
            sqlStatement.Append("  @lockdays int    ");
            sqlStatement.Append(" )   ");
            sqlStatement.Append(" as   ");
            sqlStatement.Append(" begin    ");
            sqlStatement.Append("    ");
            sqlStatement.Append(" declare @x int    ");
            // The new id is one past the highest div_id. On an empty table isnull turns the null
            // max into 100, so the first division gets 101; if the highest is 105, the next gets
            // 106.
            sqlStatement.Append(" select @x = isnull(max(div_id), 100)+1 from product_division   ");
            sqlStatement.Append("    ");
            sqlStatement.Append(" insert into product_division (   ");
            sqlStatement.Append("  div_id   ,   ");
            sqlStatement.Append("  compcode  ,   ");
            sqlStatement.Append("  division_name ,   ");
            sqlStatement.Append("  allsales,   ");
            sqlStatement.Append("  crdays ,   ");
            sqlStatement.Append("  lockdays     ");
            sqlStatement.Append(" )   ");
            sqlStatement.Append("    ");
            sqlStatement.Append(" values(   ");
            sqlStatement.Append("  @x   ,   ");
            sqlStatement.Append("  @compcode  ,   ");
            sqlStatement.Append("  @division_name ,   ");
            sqlStatement.Append("  @allsales,   ");
            sqlStatement.Append("  @crdays ,   ");
            sqlStatement.Append("  @lockdays     ");
            sqlStatement.Append(" )   ");
            sqlStatement.Append(" end   ");
            sqlStatement.Append("    ");
            sqlStatement.Append("    ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlStatement.ToString());
                SharedModify.PostModifyLog("sp_product_division_Insert", 1, "Success",
                "api/ProductDivision", 1015);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_product_division_Insert", 0, ex.Message,
                "api/ProductDivision", 1015);
            }
        }

    }

}
