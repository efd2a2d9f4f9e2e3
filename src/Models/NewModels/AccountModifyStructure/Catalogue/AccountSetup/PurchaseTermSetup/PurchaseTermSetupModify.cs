/*
 * Recreates the stored procedure that searches purchase terms. DropProc removes the existing
 * sp_purchaseTermsSearch, and PurchaseTermSelect then defines it again and records the outcome
 * through SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.AccountModifyStructure.Catalogue.AccountSetup.PurchaseTermSetup {

    public class PurchaseTermSetupModify {

        /// <summary>
        /// Drops sp_purchaseTermsSearch if present. A failure is only printed to the console.
        /// </summary>
        public void DropProc() {
            StringBuilder Sql = new StringBuilder();

            Sql.Append(" if exists (select name from sys.procedures ");
            Sql.Append(" where (name like '%sp_purchaseTermsSearch%' ) ");
            Sql.Append(" ) ");
            Sql.Append(" begin ");
            Sql.Append(" drop proc sp_purchaseTermsSearch   ");
            Sql.Append(" end ");

            try {
                DapperHelper.ExecuteSqlStatement(Sql.ToString(), null);
            }
            catch (Exception Ex) {
                Console.Write("Error info:" + Ex.Message);
            }
        }

        /// <summary>
        /// Defines sp_purchaseTermsSearch, which returns purchase terms whose particular contains
        /// the search text.
        /// </summary>
        public void PurchaseTermSelect() {
            StringBuilder Sql = new StringBuilder();

            Sql.Append("  create procedure sp_purchaseTermsSearch @search varchar(200)    ");
            Sql.Append("  as    ");
            // ac_code is joined twice: once on the term's account, giving acname, and once on its
            // tax code, giving tax_particular. Both are left joins, so a term with no matching
            // code still appears, with a null name.
            Sql.Append("  select a.*, b.particular as acname, c.particular as tax_particular    ");
            Sql.Append("  From purchaseTerms a    ");
            Sql.Append("  left join ac_code b on a.ac_code=b.ac_code    ");
            Sql.Append("  left join ac_code c on a.tax_code=c.ac_code    ");
            Sql.Append("  where a.particular like '%'+@search+'%'    ");

            try {
                DapperHelper.ExecuteSqlStatement(Sql.ToString(), null);

                SharedModifyStructure.SharedModify.PostModifyLog("sp_purchaseTermsSearch", 1, "Success", "api/PurchaseTerm/Select", 467);
            }
            catch (Exception Ex) {
                Console.Write("Error info:" + Ex.Message);

                SharedModifyStructure.SharedModify.PostModifyLog("sp_purchaseTermsSearch", 0, Ex.Message, "api/PurchaseTerm/Select", 467);
            }
        }
    }
}
